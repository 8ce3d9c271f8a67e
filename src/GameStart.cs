using UnityEngine;
using Sdkbox;

/// <summary>
/// Does what the game's scene would: puts the scripts on one GameObject, joins them and runs the
/// ad cycle each frame.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Awake()
    {
        gameObject.AddComponent<UnityMainThreadDispatcher>();
        IPACallBack store = gameObject.AddComponent<IPACallBack>();
        store.mainIAP = gameObject.AddComponent<IAP>();
        // IPACallBack.purchase shows this node without checking it for null.
        store.SetloadingNode(new GameObject("Loading"));
        gameObject.AddComponent<JoQQGroup>();
    }

    void Start()
    {
        AdsManager.Instance.Init();
    }

    void Update()
    {
        AdsManager.Instance.Update();
    }
}
