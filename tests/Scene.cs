using System;
using System.IO;
using UnityEngine;
using Xunit;

// The singletons are shared by every test, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts GameStart on a GameObject and sends it frames, as the example's player does.
/// </summary>
static class Scene
{
    public static GameObject Start()
    {
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<GameStart>();
        scene.SendMessage("Start");
        return scene;
    }

    public static void Frame(GameObject scene, float deltaTime = 0.1f)
    {
        Time.deltaTime = deltaTime;
        scene.SendMessage("Update");
    }

    /// <summary>
    /// The lines that the action logs.
    /// </summary>
    public static string[] Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }
}
