/*
 * Checks AdsManager's rewarded video against the GroMore stub through GameStart's frames: by the
 * first frame an ad is loaded, and a showing pays the given callback and then rewardAction, once
 * per ad. Skipped, unfilled and beak-ads cases are each checked on their own. Tests flip the
 * stub's static fill and watchToEnd and AdsManager's isBeakAds, and restore each in finally, since
 * every test shares them.
 */
using System.Collections.Generic;
using ByteDance.Union;
using Xunit;

public class AdsTests
{
    private readonly List<string> paid = new List<string>();

    public AdsTests()
    {
        // This is set in the constructor because xUnit makes a new instance for each test, so the
        // shared singleton's hook always fills the current test's paid list.
        AdsManager.Instance.rewardAction = () => paid.Add("rewardAction");
    }

    private void Show()
    {
        AdsManager.Instance.ShowRewardedVideo("test", () => paid.Add("callback"));
    }

    [Fact]
    public void LoadedAdPaysCallbackThenRewardActionOnce()
    {
        var scene = Scene.Start();
        Scene.Frame(scene);

        Show();

        Assert.Equal(new[] { "callback", "rewardAction" }, paid);
    }

    [Fact]
    public void SecondShowAtOncePaysNothingAndOneASecondLaterPays()
    {
        var scene = Scene.Start();
        Scene.Frame(scene);
        Show();
        paid.Clear();

        Show();
        Assert.Empty(paid);

        // Frames' deltaTime adds up: after 0.5 s there is no new ad yet, and after 1.0 s in total
        // the reload has run.
        Scene.Frame(scene, 0.5f);
        Assert.False(ABURewardVideoAd.isReady());
        Scene.Frame(scene, 0.5f);
        Show();
        Assert.Equal(new[] { "callback", "rewardAction" }, paid);
    }

    [Fact]
    public void BeakAdsPaysAtOnceWithNoAdShown()
    {
        var scene = Scene.Start();
        Scene.Frame(scene);
        AdsManager.Instance.isBeakAds = true;
        try
        {
            Show();
        }
        finally
        {
            AdsManager.Instance.isBeakAds = false;
        }

        Assert.Equal(new[] { "callback", "rewardAction" }, paid);
        // isBeakAds pays without showing, so the loaded ad stays ready.
        Assert.True(ABURewardVideoAd.isReady());
    }

    [Fact]
    public void SkippedAdPaysNothing()
    {
        var scene = Scene.Start();
        Scene.Frame(scene);
        ABURewardVideoAd.watchToEnd = false;
        try
        {
            Show();
        }
        finally
        {
            ABURewardVideoAd.watchToEnd = true;
        }

        Assert.Empty(paid);
    }

    [Fact]
    public void UnfilledLoadIsTriedAgainASecondLater()
    {
        var scene = Scene.Start();
        ABURewardVideoAd.fill = false;
        try
        {
            Scene.Frame(scene);
        }
        finally
        {
            ABURewardVideoAd.fill = true;
        }
        Assert.False(ABURewardVideoAd.isReady());

        Scene.Frame(scene, 0.5f);
        Assert.False(ABURewardVideoAd.isReady());
        Scene.Frame(scene, 0.5f);
        Assert.True(ABURewardVideoAd.isReady());
    }
}
