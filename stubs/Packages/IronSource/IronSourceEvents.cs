// Stand-in for the IronSource ads SDK: the SDK's callbacks. Nothing raises them by itself; a test
// plays the network's part with the Raise* methods.
using System;

public static class IronSourceEvents
{
    public static event Action onBannerAdLoadedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action onInterstitialAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    public static void RaiseBannerAdLoaded()
    {
        onBannerAdLoadedEvent?.Invoke();
    }

    public static void RaiseInterstitialAdShowSucceeded()
    {
        onInterstitialAdShowSucceededEvent?.Invoke();
    }

    public static void RaiseInterstitialAdClosed()
    {
        onInterstitialAdClosedEvent?.Invoke();
    }

    public static void RaiseRewardedVideoAdStarted()
    {
        onRewardedVideoAdStartedEvent?.Invoke();
    }

    public static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
    }

    public static void RaiseRewardedVideoAdClosed()
    {
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    public static void RaiseRewardedVideoAdShowFailed(IronSourceError error)
    {
        onRewardedVideoAdShowFailedEvent?.Invoke(error);
    }
}
