/*
 * Calls into Android Java helpers to read free disk space and to restart the game.
 */
using UnityEngine;
using System;


public class DevicesInfoUtil
{
    public static long GetFreeDiskSpace()
    {
        try
        {
            AndroidJavaClass da = new AndroidJavaClass("com.ixrinia.dog.lib.DevicesInfoUtil");
            return da.CallStatic<long>("GetFreeDiskSpace");
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
        // Any exception from the Java call is logged and 1024 is returned instead.
        return 1024;
    }
    //重启游戏
    public static void GameReStart()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.ixrinia.dog.lib.Restart");
        AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getInstance", new object[] { "ReStart" });
        jo.Call("restart");
    }
}
