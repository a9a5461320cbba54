/*
 * Wraps the IronSource agent as static calls for rewarded video, interstitial and banner ads, and
 * forwards its events to ADs callbacks tagged "ironsource". Init must run first: it subscribes the
 * event handlers and starts the SDK for the chosen ad units. The rewarded flow shares the
 * _rewardedFinished flag: ShowRewardedVideo clears it, the rewarded event sets it, and the close
 * event reports only when it is set. Each closed interstitial starts loading the next one.
 */
using UnityEngine;

using System;

public class ADs_Iron
{
    /// <summary>
    /// Set once Init passes its guard, so any later Init call returns early and never subscribes
    /// the handlers a second time.
    /// </summary>
    static bool _initialized = false;

    #region External Interfaces

    public static void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }
    #endregion

    #region Public API

    public static void Init(ADType adType = ADType.All)
    {
        if (_initialized)
        {

            return;
        }

        Debug.Log("IronSource.Agent.getAdvertiserId: " + IronSource.Agent.getAdvertiserId());

        IronSource.Agent.validateIntegration();

        _initialized = true;

        string appKey = "YOUR_IRONSOURCE_APP_KEY";

        // Every handler is attached before init, whatever the ad type, including handlers for
        // units that this call does not start.
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        // Only one branch matches the requested type; All and Interstitial also begin loading an
        // interstitial right after init.
        if (adType == ADType.All)
        {
            IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER);
            IronSource.Agent.loadInterstitial();
        } 
        if (adType == ADType.Rewarded)
        {
            IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO);
        }

        if (adType == ADType.Interstitial)
        {
            IronSource.Agent.init(appKey, IronSourceAdUnits.INTERSTITIAL);
            IronSource.Agent.loadInterstitial();
        }

        if (adType == ADType.Banner)
        {
            IronSource.Agent.init(appKey, IronSourceAdUnits.BANNER);
        }
    }

    static void RewardedVideoAdStartedEvent()
    {
    }

    static void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
    }

    static System.Action<int> _RewardedCompleted;
    static bool _rewardedFinished = false;

    public static void Cache(ADType adType)
    {
        if (adType == ADType.Interstitial )
        {
            IronSource.Agent.loadInterstitial();
        }
    }
    public static bool HasInterstitial()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    public static bool ShowInterstitial()
    {
        if (HasInterstitial())
        {
            IronSource.Agent.showInterstitial();
            return true;
        }
        return false;
    }

    #region Rewarded

    public static bool HasRewardedVideo()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

   
    public static bool ShowRewardedVideo()
    {
        // Cleared before each attempt so that a reward from an earlier video cannot make this
        // video's close count as earned.
        _rewardedFinished = false;
        if (HasRewardedVideo())
        {
            IronSource.Agent.showRewardedVideo();
            return true;
        }
        return false;
    }
    #endregion


    #region Banner

    public static bool ShowBanner(bool top)
    {
        // Each call loads a new SMART banner at the top or bottom and displays it, and it returns
        // true without checking whether the load succeeded.
        IronSource.Agent.loadBanner(IronSourceBannerSize.SMART, top ? IronSourceBannerPosition.TOP : IronSourceBannerPosition.BOTTOM);
        IronSource.Agent.displayBanner();
        return true;
    }
    

    /// <summary>
    /// The top argument is unused; the banner is hidden and destroyed, so the next ShowBanner has
    /// to load it again.
    /// </summary>
    public static void HideBanner(bool top)
    {
        IronSource.Agent.hideBanner();
        IronSource.Agent.destroyBanner();
    }

   
    public static bool HasBanner()
    {
        return true;
    }

   
    static void BannerAdLoadedEvent()
    {
        
        ADs.onBannerLoaded("ironsource");
    }
    #endregion
    #endregion
    #region Callbacks

    static void InterstitialAdClosedEvent()
    {
        // Queues the next interstitial load before telling ADs that the current one closed.
        Cache(ADType.Interstitial);
        ADs.onInterstitialClosed();
    }

    static void InterstitialAdShowSucceededEvent()
    {
        
        ADs.onInterstitialCompleted("ironsource");
    }

    static void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        _rewardedFinished = true;
        ADs.onRewardedCompleted("ironsource");
    }
    static void RewardedVideoAdClosedEvent()
    {
        // Closing a video that never granted the reward sends no ADs callback; after reporting
        // with 0, the flag is cleared.
        if (_rewardedFinished)
        {
            ADs.onRewardedClosed("ironsource",0);
            _rewardedFinished = false;
        }
    }
    #endregion

}
