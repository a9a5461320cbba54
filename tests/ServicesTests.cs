/*
 * Checks the main menu's side services: the daily bonus, the lifetime statistics screen, the
 * rewarded and interstitial ad wrapper, the start-of-game analytics event, and the developer
 * speed, XP and gold tools. Screen tests reset the engine, write saves, flush them and only then
 * start the game, so the screens read those values on their first load. The ad tests drive the
 * fake IronSource agent directly through its ready flags and raised events.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 32-36: daily bonus, statistics, ads, analytics and stats, developer tools.</summary>
public class ServicesTests : Fresh
{
    static string Shown(string path) => GameObject.Find(path).GetComponent<Text>().text;

    /// <summary>From a start on the given saves into the screen the button opens.</summary>
    static void Open(string button, Action saves)
    {
        // Unlike mission select, these screens read their saves at start, so the reset and the
        // writes come before Game.Start.
        EngineHost.Reset();
        saves();
        PlayerPrefs.Save();
        Game.Start();
        Game.Tap(button);
    }

    [Theory]
    [InlineData(1, 2, 3)]
    [InlineData(3, 4, 1)]
    [InlineData(1, 7, 1)]
    public void DailyBonusLightsTodaysSlotAndClaimingGreysIt(int daysSinceLast, int slotLast, int slotToday)
    {
        // Slots run 1 to 7. A claim yesterday moves one slot on (2 gives 3), a gap of three days
        // restarts at 1, and slot 7 wraps to 1.
        Open("DailyBonusButton", () =>
        {
            PlayerPrefs.SetInt("DailyBonus", DateTime.Now.DayOfYear - daysSinceLast);
            PlayerPrefs.SetInt("OpenDayBonus", slotLast);
        });
        var today = GameObject.Find("Day_" + slotToday).GetComponent<Button>();

        Assert.True(today.interactable);
        Assert.Equal("Get", today.transform.Find("GetText").GetComponent<Text>().text);
        Assert.Equal(slotToday, PlayerPrefs.GetInt("OpenDayBonus"));
        var log = Log(() => Game.Tap("Day_" + slotToday));
        // The bonus is the slot number times 100, so slot 3 logs 300.
        Assert.Contains("Add bonus. Value = " + slotToday * 100, log);
        Assert.False(today.interactable);
        Assert.Equal(Color.gray, today.GetComponent<Image>().color);
        Assert.Equal("Done", today.transform.Find("GetText").GetComponent<Text>().text);
    }

    [Fact]
    public void DailyBonusOffersNoSlotOnASecondLaunchTheSameDay()
    {
        Open("DailyBonusButton", () =>
        {
            PlayerPrefs.SetInt("DailyBonus", DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("OpenDayBonus", 1);
        });
        // Having already claimed on the same day, none of the seven slots can be tapped.
        for (var day = 1; day <= 7; day++)
            Assert.False(Game.Tap("Day_" + day, 0.1f));
    }

    [Fact]
    public void StatisticsShowTheLifetimeTotals()
    {
        Open("StatisticsButton", () =>
        {
            PlayerPrefs.SetFloat("TotalDrivingTime", 5400f);
            PlayerPrefs.SetFloat("TotalTraveledDistance", 30f);
            PlayerPrefs.SetInt("TotalCarHit", 4);
            PlayerPrefs.SetString("Unlocked_2", "0000/");
            PlayerPrefs.SetString("Unlocked_4", "0000/");
        });

        // 5400 seconds is 1 h 30 min. 30 km over 1.5 h gives the 20.0 km/h average.
        Assert.Equal("Driving time = 1H 30M", Shown("TotalDrivingTime"));
        Assert.Equal("Average speed = 20.0 KM/H", Shown("TotalAverageSpeed"));
        Assert.Equal("Distance = 30.000 KM", Shown("TotalTraveledDistance"));
        Assert.Equal("Cars hit = 4", Shown("TotalCarHit"));
        // Each season save held adds a license: Unlocked_2 gives SEASON 2 and Unlocked_4 gives
        // SEASON 3.
        Assert.Equal("Licenses : SEASON 2, SEASON 3.", Shown("AllLicense"));
    }

    [Fact]
    public void StatisticsOfAFreshSaveShowNoSpeedAndOnlyTheHeldSeason()
    {
        Open("StatisticsButton", () => PlayerPrefs.SetString("Unlocked_4", "0000/"));
        // With no driving time saved, the average speed shows 0.0.
        Assert.Equal("Average speed = 0.0 KM/H", Shown("TotalAverageSpeed"));
        Assert.Equal("Licenses : SEASON 3.", Shown("AllLicense"));
    }

    [Fact]
    public void RewardedVideoPaysOnlyWhenTheNetworkRewardsAndOnlyOnce()
    {
        Game.Start();
        var agent = IronSource.Agent;
        var paid = 0;
        agent.RewardedVideoReady = false;
        // With no video ready, a close pays nothing.
        ADs.ShowRewardedVideo(x => paid++);
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        Assert.Equal(0, paid);

        agent.RewardedVideoReady = true;
        // A ready video that is closed without the rewarded event also pays nothing.
        ADs.ShowRewardedVideo(x => paid++);
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        Assert.Equal(0, paid);
        agent.RewardedVideoReady = true;
        ADs.ShowRewardedVideo(x => paid++);
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "coins", 1));
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        // A second close after the reward does not pay again, and the loaded flag is cleared.
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        Assert.Equal(1, paid);
        Assert.False(Data.RewardedVideoIsLoaded);
    }

    [Fact]
    public void InterstitialShowsOnlyWhenReadyElseOneIsLoaded()
    {
        Game.Start();
        var agent = IronSource.Agent;
        var shows = agent.InterstitialShows;
        agent.InterstitialReady = false;
        // When no interstitial is ready, the call logs a load request and shows nothing.
        Assert.Contains("[ironsource] loadInterstitial", Log(ADs.ShowInterstitialAuto));
        Assert.Equal(shows, agent.InterstitialShows);
        agent.InterstitialReady = true;
        ADs.ShowInterstitialAuto();
        Assert.Equal(shows + 1, agent.InterstitialShows);
    }

    [Fact]
    public void LaunchSendsStartGameWithTheDaysSinceTheLastLaunch()
    {
        // The first launch reports day 0 and a range of 0.
        Assert.Contains("[analytics] START_GAME day=0 days_range=0", Log(() => Game.Start()));
        EngineHost.Shutdown();

        var tenDaysAgo = DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("Stats_FirstLaunchDate", tenDaysAgo);
        Stats.Instance.SetParam("prev_day", 7);
        PlayerPrefs.Save();
        // The first launch ten days ago and prev_day 7 give day=10 and days_range=3, which is 10
        // minus 7. prev_day is then saved as 10.
        Assert.Contains("[analytics] START_GAME day=10 days_range=3", Log(() => Game.Start()));
        Assert.Equal(10, Stats.Instance.GetParamInt("prev_day", 0));
    }

    [Fact]
    public void DeveloperToolsChangeGameSpeedAndAddXpAndGold()
    {
        // This static enables the developer buttons and would outlive the test, so the finally
        // block always sets it back to 0.
        RemoteSettingData.ShowAddMoneyButtons = 1;
        try
        {
            Game.Start();
            Game.Tap("AddXP");
            Game.Tap("AddGold");
            Game.Tap("AddGold");
            Assert.Equal(1000, PlayerPrefs.GetInt("XP"));
            // One AddXP gives 1000 XP, and each AddGold adds 100, so two taps give 200.
            Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
            Game.Tap("GameSpeedPlus");
            Assert.Equal(1.5f, Time.timeScale, 4);
            // The P key resets the game speed to 1.
            Input.PressKey(KeyCode.P);
            EngineHost.RunFrames(1);
            Input.ReleaseKey(KeyCode.P);
            Assert.Equal(1f, Time.timeScale);
            Game.Tap("GameSpeedMinus");
            // Minus divides the speed by 1.5, so from 1 it goes to about 0.6667.
            Assert.Equal(1f / 1.5f, Time.timeScale, 4);
        }
        finally
        {
            RemoteSettingData.ShowAddMoneyButtons = 0;
        }
    }

    [Fact]
    public void GameSpeedKeysStopAtTheUpperLimit()
    {
        Game.Start();
        for (var i = 0; i < 6; i++)
        {
            // Each press is released and a frame is run so the next press counts as a new one.
            Input.PressKey(KeyCode.Equals);
            EngineHost.RunFrames(1);
            Input.ReleaseKey(KeyCode.Equals);
            EngineHost.RunFrames(1);
        }
        // 1.5 to the fourth power is 5.0625, so after four presses the fifth and sixth change
        // nothing.
        Assert.Equal(5.0625f, Time.timeScale, 4);
    }
}
