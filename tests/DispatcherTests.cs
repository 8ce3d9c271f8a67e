/*
 * Checks that UnityMainThreadDispatcher holds work queued from another thread until the next
 * Update, then runs it in queue order on the thread that sends frames. It also checks that a
 * second dispatcher's OnDestroy leaves Instance on the first one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class DispatcherTests
{
    [Fact]
    public void ActionAndCoroutineFromAnotherThreadRunOnMainThreadAtNextUpdateInOrder()
    {
        var scene = Scene.Start();
        int mainThread = Environment.CurrentManagedThreadId;
        var ran = new List<string>();
        var other = new Thread(() =>
        {
            UnityMainThreadDispatcher.Instance().Enqueue(() => ran.Add("action " + Environment.CurrentManagedThreadId));
            UnityMainThreadDispatcher.Instance().Enqueue(Routine(ran));
        });
        other.Start();
        other.Join();
        // Join makes both Enqueue calls finish before this check, so the empty list shows nothing
        // ran on the queuing thread.
        Assert.Empty(ran);

        Scene.Frame(scene);

        Assert.Equal(new[] { "action " + mainThread, "routine " + mainThread }, ran);
    }

    [Fact]
    public void DestroyingALaterDispatcherKeepsTheFirst()
    {
        Scene.Start();
        UnityMainThreadDispatcher first = UnityMainThreadDispatcher.Instance();
        GameObject later = new GameObject("Later");
        later.AddComponent<UnityMainThreadDispatcher>();

        // As Unity does when the later one's scene unloads.
        later.SendMessage("OnDestroy");

        Assert.Same(first, UnityMainThreadDispatcher.Instance());
    }

    private static IEnumerator Routine(List<string> ran)
    {
        ran.Add("routine " + Environment.CurrentManagedThreadId);
        yield return null;
    }
}
