/*
 * Drives the Android-bound scripts through the AndroidJavaObject stub. A test seeds Answers by
 * method name, runs the code under Scene.Log, and checks the logged Java calls, their order and
 * receivers, and what the code makes of each answer. Dispose clears Answers, since it is static
 * and xUnit disposes the class after each test.
 */
using System;
using UnityEngine;
using Xunit;

public class AndroidTests : IDisposable
{
    public void Dispose()
    {
        AndroidJavaObject.Answers.Clear();
    }

    [Fact]
    public void QQGroupButtonAsksToJoinWithAndroidKeyAndWarnsOnlyOnFalse()
    {
        var scene = Scene.Start();
        // The same scene is clicked twice, so only the answer differs between the two logs.
        AndroidJavaObject.Answers["joinQQGroup"] = false;
        string[] refused = Scene.Log(() => scene.SendMessage("OnClick"));
        AndroidJavaObject.Answers["joinQQGroup"] = true;
        string[] joined = Scene.Log(() => scene.SendMessage("OnClick"));

        Assert.Contains("[Android] common.plus.joinqqgrouplibrary.JoinQQGroups.joinQQGroup(YOUR_QQ_GROUP_ANDROID_KEY)", refused);
        Assert.Contains("Warning: 未安装手Q或者版本不支持！", refused);
        Assert.DoesNotContain("Warning: 未安装手Q或者版本不支持！", joined);
    }

    [Fact]
    public void FreeDiskSpaceIsTheJavaAnswerOr1024WhenTheCallThrows()
    {
        AndroidJavaObject.Answers["GetFreeDiskSpace"] = 5000L;
        Assert.Equal(5000L, DevicesInfoUtil.GetFreeDiskSpace());
        // The stub throws an Exception placed in Answers, as a failing Java call would, and
        // GetFreeDiskSpace falls back to 1024.
        AndroidJavaObject.Answers["GetFreeDiskSpace"] = new Exception("no such class");
        Assert.Equal(1024L, DevicesInfoUtil.GetFreeDiskSpace());
    }

    [Fact]
    public void GameReStartCallsRestartOnTheRestartInstance()
    {
        string[] log = Scene.Log(DevicesInfoUtil.GameReStart);

        Assert.Equal(new[]
        {
            "[Android] com.ixrinia.dog.lib.Restart.getInstance(ReStart)",
            "[Android] com.ixrinia.dog.lib.Restart.getInstance(ReStart).restart()"
        }, log);
    }

    [Fact]
    public void ToastIsMadeAndShownOnTheUiThread()
    {
        string[] log = Scene.Log(() => ToastManager.Instance.ShowToast("hello"));

        string activity = "com.unity3d.player.UnityPlayer.currentActivity";
        string toast = "android.widget.Toast.makeText(" + activity + ", hello, 0)";
        Assert.Equal(new[]
        {
            "[Android] " + activity,
            "[Android] " + activity + ".runOnUiThread(UnityEngine.AndroidJavaRunnable)",
            "[Android] " + toast,
            "[Android] " + toast + ".show()"
        }, log);
    }
}
