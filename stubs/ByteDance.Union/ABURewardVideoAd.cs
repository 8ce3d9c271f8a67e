// Stand-in for the GroMore ad SDK, an ad service that is not here: only what MSDManager calls.
// There is no ad network, so a load is answered at once and a showing plays through at once.
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class ABUAdUnit
    {
        public string CodeId { get; private set; }

        public sealed class Builder
        {
            private readonly ABUAdUnit unit = new ABUAdUnit();

            public Builder SetCodeId(string codeId)
            {
                unit.CodeId = codeId;
                return this;
            }

            /// <summary>
            /// These setters drop their argument in this stub, and only SetCodeId reaches the built
            /// unit, unlike the SDK's builder, which keeps these settings for the ad request.
            /// </summary>
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetRewardName(string rewardName) => this;
            public Builder SetRewardAmount(int rewardAmount) => this;
            public Builder SetUserID(string userId) => this;
            public Builder SetMediaExtra(string mediaExtra) => this;
            public Builder SetExpressIfCan(bool express) => this;
            public Builder SetTTVideoOption(AndroidJavaObject option) => this;

            public ABUAdUnit Build()
            {
                return unit;
            }
        }
    }

    public static class ABUAdSDK
    {
        public static AndroidJavaObject GetAdManager()
        {
            return new AndroidJavaObject("ABUAdManager");
        }
    }

    public static class ABUConstantHelper
    {
        public const string ABUShowExtroInfoKeySceneType = "sceneType";
        public const string ABUShowExtroInfoKeySceneDescription = "sceneDescription";
    }

    public enum ABURitSceneType
    {
        BURitSceneType_custom,
        ABURitSceneType_game_finish_rewards
    }

    public enum ABUAdnType
    {
        None
    }

    public interface ABURewardVideoAdCallback
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(object ad);
        void OnRewardVideoAdCached();
    }

    public interface ABURewardAdInteractionCallback
    {
        void OnAdShow();
        void OnViewRenderFail(int code, string message);
        void OnRewardVerifyFail();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError(int errCode, string errMsg);
        void OnRewardVerify(bool rewardVerify);
        void OnSkippedVideo();
        void OnWaterfallRitFillFail(string fillFailMessageInfo);
        void OnAdShowFailed(int errcode, string errorMsg);
    }

    public static class ABURewardVideoAd
    {
        // Only tests set these: fill false stands for a network with no ad, watchToEnd false for
        // a player who skips.
        public static bool fill = true;
        public static bool watchToEnd = true;

        private static ABUAdUnit unit;
        private static bool ready;

        public static void LoadRewardVideoAd(ABUAdUnit adUnit, ABURewardVideoAdCallback callback)
        {
            unit = adUnit;
            ready = fill;
            if (!fill)
            {
                callback.OnError(20001, "no ad to fill");
                return;
            }
            callback.OnRewardVideoAdLoad(adUnit);
            callback.OnRewardVideoAdCached();
        }

        public static bool isReady()
        {
            return ready;
        }

        public static void ShowRewardVideoAdWithRitScene(ABURewardAdInteractionCallback callback,
            Dictionary<string, object> extraInfo)
        {
            if (!ready)
            {
                callback.OnAdShowFailed(-1, "no ad ready");
                return;
            }
            // An ad is shown once.
            ready = false;
            callback.OnAdShow();
            if (watchToEnd)
            {
                callback.OnVideoComplete();
                callback.OnRewardVerify(true);
            }
            else
            {
                callback.OnSkippedVideo();
            }
            callback.OnAdClose();
        }

        public static string GetPreEcpm()
        {
            return "0";
        }

        public static string GetAdNetworkRitId()
        {
            return unit.CodeId;
        }

        public static ABUAdnType GetAdNetworkPlaformId()
        {
            return ABUAdnType.None;
        }
    }
}
