/*
 * Shows short Android toast messages through the current Unity activity, using a lazily created
 * singleton.
 */
using UnityEngine;

public class ToastManager
{
    public static ToastManager instance;
    public static ToastManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ToastManager();
            }
            return instance;
        }
    }
    
    public void ShowToast(string str)
    {
        // Android shows a toast only from its UI thread.
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
            // The last argument 0 is Toast.LENGTH_SHORT; activity and str are captured by the
            // lambda, which runs later on the UI thread.
            toast.CallStatic<AndroidJavaObject>("makeText", activity, str, 0).Call("show");
        }));
    }
}
