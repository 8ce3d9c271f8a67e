/*
 * Plain lazily created singleton that fronts reward ads: Init hands itself to MSDManager, whose
 * load cycle advances only when something calls Update each frame.
 */
using System;
using UnityEngine;

public class AdsManager
{
    private static AdsManager instance;

    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdsManager();
            }
            return instance;
        }
    }
    
    public Action rewardAction;
    public void Init()
    {
        MSDManager.Instance.Init(this);
    }

    public void Update()
    {
        MSDManager.Instance.Update();
    }

    public bool isBeakAds = false;
    private AdsManager()
    {
    }
    
    public void ShowRewardedVideo(string place, Action receiveRewardCallback)
    {
        // Bypass path pays without an ad; rewardAction runs here even when receiveRewardCallback
        // is null, unlike the ad path.
        if (isBeakAds)
        {
            if (receiveRewardCallback!=null)
            {
                receiveRewardCallback();
            }

            if (rewardAction!=null)
            {
                rewardAction();
            }

            return;
        }
        
        MSDManager.Instance.ShowRewardAds(receiveRewardCallback);
    }

}
