/*
 * Loads and shows rewarded video ads through the ABU ad SDK and pays the reward once the ad
 * closes. Init puts the cycle in START_LOADING, and while in that state each Update call counts
 * errorTime down and then starts one load. SDK callbacks report back through two listener classes
 * that call SetCurrentState, where failures schedule a retry one second later and a close
 * schedules the next load and may pay. ShowRewardAds stores the caller's callback in adsAction,
 * and rewardAutoIndex, reset on each show, counts a passed verification and the close, so the
 * reward needs both. The static rewardVideoAdLoadSuccess flag records whether a loaded ad is
 * waiting.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

public class MSDManager : Singleton<MSDManager>
{
    private AdsManager adsManager;

    /// <summary>
    /// Reset to 0 by ShowRewardAd and raised by OnRewardVerify(true) and OnAdClose; SetCurrentState
    /// pays when it reaches 2 on close.
    /// </summary>
    public int rewardAutoIndex = 0;
    /// <summary>
    /// Callback for the pending reward; cleared after a close that pays, but left set when a close
    /// pays nothing.
    /// </summary>
    public Action adsAction;

    #region 广告相关

    /// <summary>
    /// Values start at 1; LOADING_ERROR_STTAE and SHOW_CLOSE are never kept, since SetCurrentState
    /// turns both into START_LOADING.
    /// </summary>
    public enum LOADING_STATE
    {
        COMMON_STATE = 1,//默认状态
        LOADINGING_STATE,//加载中
        START_LOADING, //开始加载
        DOWN_STATE, //下载完成状态
        LOADING_OK_STATE, //加载完成状态
        LOADING_ERROR_STTAE, //加载无材料状态
        
        SHOW_ERROR, //显示错误
        SHOW_ING, //显示中
        SHOW_CLOSE, //关闭
        SHOW_EXIT //退出
    }

    LOADING_STATE m_CurrentState = LOADING_STATE.COMMON_STATE;


    /// <summary>
    /// Seconds left before the next load; counted down only while the state is START_LOADING.
    /// </summary>
    private float errorTime = 0f;

    /// <summary>
    /// errorTime of 0 makes the first Update start a load at once.
    /// </summary>
    public void Init(AdsManager ads)
    {
        m_CurrentState = LOADING_STATE.START_LOADING;
        errorTime = 0;
        adsManager = ads;
        
    }

    public void Update()
    {
        // Only START_LOADING advances here; leaving it at once for LOADINGING_STATE ensures a
        // single load per countdown.
        if (m_CurrentState == LOADING_STATE.START_LOADING)
        {
            errorTime -= Time.deltaTime;
            if (errorTime <= 0f)
            {
                m_CurrentState = LOADING_STATE.LOADINGING_STATE;
                Debug.Log("#开始加载广告#");
                LoadExpressRewardAdV();
            }
        }
    }
    

    public void ShowRewardAds(Action action)
    {
        // Stored even when ShowRewardAd then finds no ad ready; it is replaced by the next call.
        adsAction = action;
        ShowRewardAd();
    }

    public void LoadExpressRewardAdV()
    {
        Debug.Log("<Unity Log>...Load ExpressReward Vertical");
        string unitID = "YOUR_REWARD_AD_UNIT_ID";
        LoadRewardAd(unitID, true);
    }

    public void LoadRewardAd(string unitID, bool getExpress)
    {
        ABUAdUnit rewardAdUnit = new ABUAdUnit.Builder().SetCodeId(unitID).SetImageAcceptedSize(1080, 1920)
            .SetRewardName("金币") // 奖励的名称
            .SetRewardAmount(3) // 奖励的数量
            .SetUserID("user123") // 用户id,必传参数
            .SetMediaExtra("media_extra") //附加参数，可选
            .SetExpressIfCan(getExpress) //根据UnitId,判断激励广告是否是模板广告
            .SetTTVideoOption(getRewardVideoTTVideoOption()).Build();

        // Each load passes a fresh RewardVideoAdListener, whose callbacks move this manager's
        // state.
        ABURewardVideoAd.LoadRewardVideoAd(rewardAdUnit, new RewardVideoAdListener(this));
    }

    private AndroidJavaObject mAdManager;
    private AndroidJavaObject getRewardVideoTTVideoOption()
    {
        // The SDK's ad manager is fetched once and cached in mAdManager for later loads.
        if (mAdManager == null)
        {
            mAdManager = ABUAdSDK.GetAdManager();
        }

        return mAdManager.Call <AndroidJavaObject>("getRewardTTVideoOption");
    }

    public void ShowRewardAd()
    {
        // Both the local flag, set only by OnRewardVideoAdCached, and the SDK's isReady must agree
        // before showing.
        if (!rewardVideoAdLoadSuccess || !ABURewardVideoAd.isReady())
        {
            string msg = "请先加载广告或等广告加载完成";
            Debug.Log("<Unity Log>..." + msg);
            ToastManager.Instance.ShowToast(msg);
            // Goes through the error state, so SetCurrentState sets errorTime to 1 and
            // START_LOADING, and Update starts a new load a second later.
            SetCurrentState(LOADING_STATE.LOADING_ERROR_STTAE);
            return;
        }

        Dictionary<string, object> customExtraData = new Dictionary<string, object>();
        customExtraData.Add(ABUConstantHelper.ABUShowExtroInfoKeySceneType,
                            ABURitSceneType.ABURitSceneType_game_finish_rewards);
        //开发者根据业务自定义的场景值，String字段 注：若需统计分类的报表数据，建议传值      
        Dictionary<string, object> customScene = new Dictionary<string, object>();
        customScene.Add(ABUConstantHelper.ABUShowExtroInfoKeySceneType, ABURitSceneType.BURitSceneType_custom);
        customScene.Add(ABUConstantHelper.ABUShowExtroInfoKeySceneDescription, "custom info");
        // Reset right before showing, so verification and close of this ad count from zero.
        rewardAutoIndex = 0;
        ABURewardVideoAd.ShowRewardVideoAdWithRitScene(new RewardAdInteractionListener(this), customExtraData);
        // Cleared so the same loaded ad is not offered twice; the next one must be cached again.
        rewardVideoAdLoadSuccess = false;
    }

    public void SetCurrentState(LOADING_STATE state)
    {
        m_CurrentState = state;
        // Example: after a failure errorTime becomes 1.0, and at 60 frames per second Update
        // starts the next load after about 60 frames.
        if (m_CurrentState == LOADING_STATE.LOADING_ERROR_STTAE)
        {
            //广告加载无材料，重制状态
            errorTime = 1.0f;
            m_CurrentState = LOADING_STATE.START_LOADING;
        }

        // The recursive call below switches the state to START_LOADING, so a close logs twice,
        // both times as START_LOADING.
        if (m_CurrentState == LOADING_STATE.SHOW_CLOSE)
        {
            // A reload starts without setting errorTime, so it begins once any remaining countdown
            // is spent.
            SetCurrentState(MSDManager.LOADING_STATE.START_LOADING);
            // Example: a passed verify then close gives 2 and pays. A close alone gives 1 and pays
            // nothing.
            if (rewardAutoIndex >= 2)
            {
                //关闭的时候获得奖励
                if (adsAction!=null)
                {
                    adsAction();
                    // rewardAction from AdsManager runs only after adsAction, and only when
                    // adsAction is set.
                    if (adsManager.rewardAction!=null)
                    {
                        adsManager.rewardAction();
                    }
                }

                // Cleared after a paying close so a later close cannot pay the same callback
                // again.
                adsAction = null;
            }
        }

        Debug.Log("m_CurrentState [" + m_CurrentState + "]");
    }

    #endregion
    /// <summary>
    /// 激励视频回调监听类
    /// </summary>
    private sealed class RewardVideoAdListener : ABURewardVideoAdCallback
    {
        private readonly MSDManager manager;

        public RewardVideoAdListener(MSDManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Load failure goes through the error state, retrying one second later.
        /// </summary>
        public void OnError(int code, string message)
        {
            string msg = "OnRewardVideoAdLoadError-- code : " + code + "--message : " + message;
            Debug.LogError("<Unity Log>..." + msg);
            ToastManager.Instance.ShowToast(msg);
            manager.SetCurrentState(LOADING_STATE.LOADING_ERROR_STTAE);
        }

        public void OnRewardVideoAdLoad(object ad)
        {
            ToastManager.Instance.ShowToast("OnRewardVideoAdLoad");
            Debug.Log("<Unity Log>...OnRewardVideoAdLoad");
            // DOWN_STATE only records the load; showing still waits for OnRewardVideoAdCached.
            manager.SetCurrentState(LOADING_STATE.DOWN_STATE);
        }

        public void OnRewardVideoAdCached()
        {
            Debug.Log("<Unity Log>...OnRewardVideoCached");
            ToastManager.Instance.ShowToast("OnRewardVideoCached");
            manager.SetCurrentState(LOADING_STATE.LOADING_OK_STATE);
            // Sets the flag that ShowRewardAd checks; it is static, so every MSDManager instance
            // shares it.
            rewardVideoAdLoadSuccess = true;
        }
    }
    /// <summary>
    /// Set only when an ad is cached, and cleared on show, on OnAdShow and on close.
    /// </summary>
    private static bool rewardVideoAdLoadSuccess = false;
    private sealed class RewardAdInteractionListener : ABURewardAdInteractionCallback
    {
        private readonly MSDManager manager;

        public RewardAdInteractionListener(MSDManager manager)
        {
            this.manager = manager;
        }

        public void OnAdShow()
        {
            Debug.Log("<Unity Log>...expressRewardAd show");
            ToastManager.Instance.ShowToast("expressRewardAd show");
            rewardVideoAdLoadSuccess = false;
            string ecpm = ABURewardVideoAd.GetPreEcpm();
            string ritid = ABURewardVideoAd.GetAdNetworkRitId();
            ABUAdnType adType = ABURewardVideoAd.GetAdNetworkPlaformId();
            Debug.Log("<Unity Log>...Best RewardVideoAd adnType:" + adType + ", ecpm:" + ecpm + ",  ritID:" + ritid);
            manager.SetCurrentState(LOADING_STATE.SHOW_ING);
        }

        public void OnViewRenderFail(int code, string message)
        {
            string msg = "code : " + code + "--message = " + message;
            Debug.Log("<Unity Log>..." + msg);
            ToastManager.Instance.ShowToast(msg);
            manager.SetCurrentState(LOADING_STATE.LOADING_ERROR_STTAE);
        }

        public void OnRewardVerifyFail()
        {
            ToastManager.Instance.ShowToast("OnRewardVerifyFail");
            Debug.Log("<Unity Log>...OnRewardVerifyFail");
            manager.SetCurrentState(LOADING_STATE.LOADING_ERROR_STTAE);
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("<Unity Log>...expressRewardAd bar click");
            ToastManager.Instance.ShowToast("expressRewardAd bar click");
        }

        public void OnAdClose()
        {
            Debug.Log("<Unity Log>...expressRewardAd close");
            ToastManager.Instance.ShowToast("expressRewardAd close");

            manager.rewardAutoIndex = manager.rewardAutoIndex + 1;
            rewardVideoAdLoadSuccess = false;
            // Order matters: the count is raised before SetCurrentState reads it to decide on the
            // reward.
            manager.SetCurrentState(LOADING_STATE.SHOW_CLOSE);
        }

        public void OnVideoComplete()
        {
            Debug.Log("<Unity Log>...expressRewardAd complete");
            ToastManager.Instance.ShowToast("expressRewardAd complete");
            // The ad stays on screen until OnAdClose, which starts the next load.
            manager.SetCurrentState(LOADING_STATE.SHOW_ING);
        }

        public void OnVideoError(int errCode, string errMsg)
        {
            string msg = " < Unity Log > ...play error code:" + errCode + ",errMsg:" + errMsg;
            Debug.LogError(msg);
            ToastManager.Instance.ShowToast(msg);
            manager.SetCurrentState(LOADING_STATE.LOADING_ERROR_STTAE);
        }

        public void OnRewardVerify(bool rewardVerify)
        {
            string msg = "verify:" + rewardVerify;
            Debug.Log("<Unity Log>..." + msg);
            ToastManager.Instance.ShowToast(msg);
            // Only a passed verification counts toward the reward.
            if (rewardVerify)
            {
                manager.rewardAutoIndex = manager.rewardAutoIndex + 1;
            }
        }

        public void OnSkippedVideo()
        {
            string msg = "expressrewardAd OnSkippedVideo for Android";
            Debug.Log("<Unity Log>..." + msg);
            ToastManager.Instance.ShowToast(msg);
        }

        public void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Debug.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }

        public void OnAdShowFailed(int errcode, string errorMsg)
        {
            // Only logged; the state is left unchanged, so no reload is scheduled from here.
            Debug.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
        }
    }
}
