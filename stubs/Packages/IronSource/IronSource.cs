// Stand-in for the IronSource ads SDK. No ad network can be reached here: nothing ever loads, no
// ad is ready, and no event fires by itself. A test may make an ad ready (InterstitialReady,
// RewardedVideoReady) and play the network's callbacks with IronSourceEvents.Raise*.
using System;
using UnityEngine;

public class IronSource
{
    public static IronSourceAgent Agent { get; } = new IronSourceAgent();
}

public class IronSourceAgent
{
    // Test-facing: whether an ad counts as loaded. Showing one uses it up.
    public bool InterstitialReady;
    public bool RewardedVideoReady;
    // Test-facing: how many interstitials were shown, and the banner asked for (size and position), null when none.
    public int InterstitialShows;
    public string BannerRequest;

    public void init(string appKey, params string[] adUnits)
    {
        Debug.Log("[ironsource] init " + appKey + " " + string.Join(",", adUnits) + ": no ad network here");
    }

    public void onApplicationPause(bool isPaused)
    {
    }

    // No advertising id can be had here.
    public string getAdvertiserId()
    {
        return "";
    }

    public void validateIntegration()
    {
        Debug.Log("[ironsource] validateIntegration: stand-in SDK, no ad network");
    }

    // The position is the game's own enum (IronSourceBannerPosition), defined with the scripts.
    public void loadBanner(IronSourceBannerSize size, Enum position)
    {
        BannerRequest = size + " " + position;
        Debug.Log("[ironsource] loadBanner " + BannerRequest);
    }

    public void displayBanner()
    {
    }

    public void hideBanner()
    {
    }

    public void destroyBanner()
    {
        BannerRequest = null;
    }

    public void loadInterstitial()
    {
        Debug.Log("[ironsource] loadInterstitial");
    }

    public bool isInterstitialReady()
    {
        return InterstitialReady;
    }

    // The game shows an ad only once it is ready.
    public void showInterstitial()
    {
        InterstitialReady = false;
        InterstitialShows++;
        Debug.Log("[ironsource] showInterstitial");
    }

    public bool isRewardedVideoAvailable()
    {
        return RewardedVideoReady;
    }

    public void showRewardedVideo()
    {
        RewardedVideoReady = false;
        Debug.Log("[ironsource] showRewardedVideo");
    }
}
