/*
 * Connects Sdkbox in-app purchase callbacks to the game. Awake publishes the component through the
 * static instance and Start subscribes one handler to each IAP event, so mainIAP must be set
 * before Start. purchase and restore store the caller's callback in buySuccessAction, which a
 * successful purchase or a restore reporting true later runs; every result handler also hides
 * loadingNode when it is set. Logging is off because showLog returns false.
 */
using UnityEngine;
using Sdkbox;
using UnityEngine.Events;
using UnityEngine.UI;

public class IPACallBack : MonoBehaviour {


    public IAP mainIAP;
    public static IPACallBack instance;

    public GameObject loadingNode;

    /// <summary>
    /// Shared by purchase and restore, so the most recent call decides what a later success runs;
    /// the handlers never clear it.
    /// </summary>
    public System.Action buySuccessAction;

    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    public void Start () {


        mainIAP.callbacks.onInitialized.AddListener(onInitialized);      
        mainIAP.callbacks.onSuccess.AddListener(onSuccess);
        mainIAP.callbacks.onFailure.AddListener(onFailure);
        mainIAP.callbacks.onCanceled.AddListener(onCanceled);
        mainIAP.callbacks.onProductRequestSuccess.AddListener (onProductRequestSuccess);
        mainIAP.callbacks.onProductRequestFailure.AddListener (onProductRequestFailure);
        mainIAP.callbacks.onRestoreComplete.AddListener (onRestoreComplete);
       
    }

    public void SetloadingNode(GameObject g)
    {
        loadingNode = g;
    }

    public void onInitialized (bool state)
    {
        if (showLog())
        {
            Debug.Log("onInitialized # " + state);
        }
    }

    public void onSuccess (Product pt)
    {
        if (showLog())
        {
            Debug.Log("onSuccess # " + pt.name);
        }

        if (null != loadingNode)
        {
            loadingNode.SetActive(false);
        }

        if (null != buySuccessAction)
        {
            buySuccessAction();
        }
    }

    public void onFailure (Product pt, string str)
    {
        if (showLog())
        {
            Debug.Log("onFailure # " + pt.name + "str # " + str);
        }
        if (null != loadingNode)
        {
            loadingNode.SetActive(false);
        }
    }

    public void onCanceled (Product pt)
    {
        if (showLog())
        {
            Debug.Log("onCanceled # " + pt.name);
        }
        if (null != loadingNode)
        {
            loadingNode.SetActive(false);
        }
    }

    public void onProductRequestSuccess (Product[] pts)
    {
        if (showLog())
        {
            Debug.Log("onProductRequestSuccess # " + pts.Length);
        }
        if (null != loadingNode)
        {
            loadingNode.SetActive(false);
        }
    }

    public void onProductRequestFailure (string str)
    {
        if (showLog())
        {
            Debug.Log("onProductRequestFailure # " + str);
        }
        if (null != loadingNode)
        {
            loadingNode.SetActive(false);
        }
    }
    public void onRestoreComplete (bool bl, string str)
    {
        if (showLog())
        {
            Debug.Log("onRestoreComplete # " + bl + "str # " + str);
        }
        if (null != loadingNode)
        {
            loadingNode.SetActive(false);
        }
        // A failed restore only hides loadingNode; the stored callback stays for a later call.
        if (bl)
        {
            if (null != buySuccessAction)
            {
                buySuccessAction();
            }
        }
    }
    public void purchase(string itemName, System.Action funs)
    {

        // Reset for multiple buy
        buySuccessAction = funs;
        mainIAP.purchase(itemName);

        // Unlike the handlers, this line has no null check, so loadingNode must be set, by the
        // Inspector or SetloadingNode, before purchase is called.
        loadingNode.SetActive(true);
    }


    public void restore(System.Action funs)
    {


        // Stores the callback that onRestoreComplete runs when bl is true, then asks the store.
        buySuccessAction = funs;
        // Unlike purchase, restore does not show loadingNode, though onRestoreComplete hides it.
        mainIAP.restore();
    }


    /// <summary>
    /// Hard-wired to false, which silences every Debug.Log in the handlers.
    /// </summary>
    public bool showLog()
    {
        return false;
    }
}
