// Plays the Unity player for the example: the scene's GameObject with GameStart, about ten frames
// a second, and typed commands handed to the main thread as clicks would come.
using System;
using System.Threading;
using BundleSolutionSDK;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Ends the frame loop in Main; it is set by an action that the dispatcher runs during a
    /// frame's Update.
    /// </summary>
    private static volatile bool quit;

    public static void Main()
    {
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<GameStart>();
        // AddComponent has already run each Awake, so Start is sent by hand once all the scripts
        // exist.
        scene.SendMessage("Start");
        // Reading the console blocks, so it happens on a background thread, which does not keep
        // the process alive after Main returns.
        new Thread(() => ReadCommands(scene)) { IsBackground = true }.Start();
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!quit)
        {
            Thread.Sleep(100);
            // This is the measured time since the last frame: about 0.1 s, but more when a frame's
            // work runs long.
            Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            scene.SendMessage("Update");
        }
    }

    private static void ReadCommands(GameObject scene)
    {
        string line;
        // The loop ends at the end of input, where ReadLine gives null, or at a line that trims to
        // quit.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string command = line.Trim();
            // Click is not called here: each command runs on the main thread during a later frame,
            // as a click would.
            UnityMainThreadDispatcher.Instance().Enqueue(() => Click(scene, command));
        }
        // Queued too, so the commands before it are done first.
        UnityMainThreadDispatcher.Instance().Enqueue(() => quit = true);
    }

    private static void Click(GameObject scene, string command)
    {
        // The command is split on single spaces, so "buy  gem" with two spaces gives three words,
        // fails the length guard and falls to default.
        string[] words = command.Split(' ');
        switch (words[0])
        {
            case "ad":
                AdsManager.Instance.ShowRewardedVideo("example", () => Debug.Log("reward paid"));
                break;
            case "buy" when words.Length == 2:
                IPACallBack.instance.purchase(words[1], () => Debug.Log("bought " + words[1]));
                break;
            case "restore":
                IPACallBack.instance.restore(() => Debug.Log("restored"));
                break;
            case "qq":
                scene.SendMessage("OnClick");
                break;
            case "disk":
                Debug.Log(DevicesInfoUtil.GetFreeDiskSpace());
                break;
            case "restart":
                DevicesInfoUtil.GameReStart();
                break;
            case "get" when words.Length == 2 || words.Length == 4:
                // The bundle SDK's part: it yields Send, then reads the answer.
                HttpRequest request = words.Length == 2 ? new MyHttp().Get(words[1])
                    : new MyHttp().Get(words[1], long.Parse(words[2]), int.Parse(words[3]));
                // The logging action is queued after the Send routine, so it reads the answer only
                // once the request has run.
                UnityMainThreadDispatcher.Instance().Enqueue(request.Send());
                UnityMainThreadDispatcher.Instance().Enqueue(() =>
                    Debug.Log(request.IsError() ? "error: " + request.ErrorMessage() : request.Text()));
                break;
            default:
                Debug.Log("unknown command: " + command);
                break;
        }
    }
}
