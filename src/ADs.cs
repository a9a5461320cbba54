using System;
using UnityEngine;

/// <summary>
/// The game's ad calls, over the IronSource network in ADs_Iron. The first call initialises the
/// network; a small hidden object then copies rewarded-video availability into
/// Data.RewardedVideoIsLoaded every frame.
/// </summary>
public class ADs
{
    static bool _initialized;
    static Watcher _watcher;
    static Action<int> _rewardedCallback;

    class Watcher : MonoBehaviour
    {
        void Update()
        {
            Data.RewardedVideoIsLoaded = ADs_Iron.HasRewardedVideo();
        }
    }

    static void Init()
    {
        if (!_initialized)
        {
            _initialized = true;
            ADs_Iron.Init();
        }
        // Recreated if a reset destroyed it.
        if (_watcher == null)
        {
            GameObject go = new GameObject("ADs");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _watcher = go.AddComponent<Watcher>();
        }
        Data.RewardedVideoIsLoaded = ADs_Iron.HasRewardedVideo();
    }

    public static void ShowBanner(bool top)
    {
        Init();
        ADs_Iron.ShowBanner(top);
    }

    public static void ShowInterstitial()
    {
        Init();
        ADs_Iron.ShowInterstitial();
    }

    /// <summary>
    /// The interstitial shown by the game itself at scene changes: shown when one is ready,
    /// otherwise one is loaded for the next time.
    /// </summary>
    public static void ShowInterstitialAuto()
    {
        Init();
        if (!ADs_Iron.ShowInterstitial())
        {
            ADs_Iron.Cache(ADType.Interstitial);
        }
    }

    /// <summary>
    /// The callback runs once, when the network reports the reward and the video is closed; with no
    /// video ready it never runs.
    /// </summary>
    public static void ShowRewardedVideo(Action<int> callback)
    {
        Init();
        _rewardedCallback = callback;
        if (!ADs_Iron.ShowRewardedVideo())
        {
            _rewardedCallback = null;
            Debug.Log("ADs: no rewarded video ready");
        }
        Data.RewardedVideoIsLoaded = ADs_Iron.HasRewardedVideo();
    }

    // Called by ADs_Iron.

    public static void onBannerLoaded(string network)
    {
        Debug.Log("ADs: banner loaded (" + network + ")");
    }

    public static void onInterstitialCompleted(string network)
    {
        Debug.Log("ADs: interstitial shown (" + network + ")");
    }

    public static void onInterstitialClosed()
    {
        Debug.Log("ADs: interstitial closed");
    }

    public static void onRewardedCompleted(string network)
    {
        Debug.Log("ADs: rewarded video completed (" + network + ")");
    }

    /// <summary>
    /// ADs_Iron calls this only after the reward event, so the reward is paid here.
    /// </summary>
    public static void onRewardedClosed(string network, int amount)
    {
        Action<int> callback = _rewardedCallback;
        _rewardedCallback = null;
        Data.RewardedVideoIsLoaded = ADs_Iron.HasRewardedVideo();
        if (callback != null)
        {
            callback(amount);
        }
    }
}
