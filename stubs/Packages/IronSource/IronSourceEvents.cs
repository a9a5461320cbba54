// Stand-in for the IronSource ads SDK: the SDK's callbacks. Nothing raises them by itself; a test
// plays the network's part for a rewarded video with the Raise* methods. The other callbacks never
// come here, so their handlers are not kept.
using System;

public static class IronSourceEvents
{
    public static event Action onBannerAdLoadedEvent { add { } remove { } }
    public static event Action onInterstitialAdShowSucceededEvent { add { } remove { } }
    public static event Action onInterstitialAdClosedEvent { add { } remove { } }
    public static event Action onRewardedVideoAdStartedEvent { add { } remove { } }
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent { add { } remove { } }
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;

    public static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
    }

    public static void RaiseRewardedVideoAdClosed()
    {
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}
