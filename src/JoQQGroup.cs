/*
 * Opens a QQ group through an Android Java library: Start creates the Java object and OnClick
 * calls its joinQQGroup with the Android key, logging a warning when it returns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoQQGroup : MonoBehaviour
{
    //以下两个Key为管理 API 生成
    private static readonly string AndroidKey = "YOUR_QQ_GROUP_ANDROID_KEY";
    private static readonly string iOSUid = "YOUR_QQ_GROUP_IOS_UID";
    private static readonly string iOSKey = "YOUR_QQ_GROUP_IOS_KEY";

    private AndroidJavaObject _jo;
	
    // Use this for initialization
    void Start ()
    {
        _jo = new AndroidJavaObject("common.plus.joinqqgrouplibrary.JoinQQGroups");
    }

    public void OnClick()
    {
        Debug.LogWarning("OnClick()");

        //Android下通过接口打开手Q
        if (!JoinQQGroup())
        {
            Debug.LogWarning("未安装手Q或者版本不支持！");
        }
    }

    //调用手Q加群API
    private bool JoinQQGroup()
    {
        return _jo.Call<bool>("joinQQGroup", AndroidKey);
    }

    /// <summary>
    /// Generic pass-through that calls any method on the same Java object and returns its result as
    /// ReturnType.
    /// </summary>
    private ReturnType CallAndroidMethod<ReturnType>(string method, params object[] args)
    {
        return _jo.Call<ReturnType>(method, args);
    }
}
