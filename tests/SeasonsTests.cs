/*
 * Drives the mission select screen end to end. Each test clears the menu's static flags, starts
 * the game, writes saves into PlayerPrefs and opens mission select. It then taps buttons and
 * checks the texts, sprites, saved strings and scenes that follow. Rewarded videos are faked by
 * marking the ad agent ready and then raising the network's rewarded and closed events in that
 * order. In these tests Unlocked_1, Unlocked_2 and Unlocked_4 hold seasons 1, 2 and 3, and
 * Unlocked_3 holds the versus races. A "0000" slot reads as an open level and "****" as a locked
 * one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 4-9: seasons carousel, level row, play, ad unlocks, saved progress, versus battle.</summary>
public class SeasonsTests : Fresh
{
    /// <summary>
    /// Unlock string for a season whose five levels are all open. It is paired with times on every
    /// level to model a finished season.
    /// </summary>
    const string AllDone = "0000/0000/0000/0000/0000/";

    /// <summary>Starts at the main menu with the given saves and opens mission select.</summary>
    static void OpenMissionSelect(params (string key, string value)[] saves)
    {
        // Static fields keep their values from one test to the next, so the menu flags, the
        // selected level and versus button, and ad readiness are reset here. That way each test
        // starts from the same menu state whatever ran before it.
        UI_MainMenuCanvasController.GroupSelectisOpened = UI_MainMenuCanvasController.MissionSelectisOpened = false;
        UI_MainMenuCanvasController.CarsShopisOpened = UI_MainMenuCanvasController.OptionsisOpened = false;
        LevelManager_Data.LevelManager_SelectedButton = 0;
        UI_MissionSelectMenu.VersusBattleButtonSelect = 0;
        // With no ad ready, the ad unlock buttons stay untappable until a test marks a video
        // ready.
        IronSource.Agent.RewardedVideoReady = false;
        Game.Start();
        // Saves are written after Game.Start and before the tap, so mission select reads them when
        // it opens.
        foreach (var (key, value) in saves)
            PlayerPrefs.SetString(key, value);
        // Tap reports whether the button could be tapped, so a failure here means the main menu
        // did not offer mission select.
        Assert.True(Game.Tap("MissionSelectButton"));
    }

    /// <summary>
    /// A name that is not found makes GetComponent throw, so a missing label fails the test instead
    /// of reading as empty text.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// GameObject.Find only returns active objects, so this is true only when the object is present
    /// and active in the hierarchy.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    static GameObject LevelButton(int num, string part)
    {
        // transform.Find also reaches inactive children, so callers can read activeSelf on a
        // hidden Lock or frame.
        return GameObject.Find("Level " + num).transform.Find(part).gameObject;
    }

    /// <summary>A rewarded video the network has ready, watched to the end: the reward is paid.</summary>
    static void WatchRewardedVideo(string button)
    {
        IronSource.Agent.RewardedVideoReady = true;
        // Two frames let the ad button notice the ready video and become interactable before it is
        // tapped.
        EngineHost.RunFrames(2);
        Assert.True(Game.Tap(button, 0.1f));
        // Rewarded must come before closed: a close with no reward pays nothing, as the early
        // close below shows.
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "Unlock", 1));
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        // Half a second lets the menu refresh its counters and panels after the reward.
        EngineHost.RunSeconds(0.5f);
    }

    [Fact]
    public void SeasonCarouselShowsProgressAndTheLockedSeasonPanel()
    {
        // Levels 1 and 2 have times and 29% comes out, which matches two items done out of seven
        // (five levels plus two versus races): 2/7 is about 28.6.
        OpenMissionSelect(("Unlocked_1", "0000/0000/0000/****/****/"), ("Mission_Season1_Data", "40/55/0/*/*/"));

        Assert.Equal("SEASON 1", Text("SeasonsName"));
        Assert.Equal("29%", Text("SeasonsStatusPercentage"));
        Assert.False(Active("SeasonsInfo"));
        Assert.True(Active("Play"));

        Game.Tap("Next_Season");
        Assert.Equal("SEASON 2", Text("SeasonsName"));
        Assert.Equal("0%", Text("SeasonsStatusPercentage"));
        Assert.Equal("SEASON 2 IS LOCKED. COMPLETE SEASON 1 TO UNLOCK.", Text("LockedText"));
        Assert.Equal("3", Text("AdsUnlokedSeason_Text"));
        Assert.False(Active("Play"));
        // Showing a locked season in the carousel does not change the saved selection, which stays
        // on Season1.
        Assert.Equal("Season1", PlayerPrefs.GetString("SelectedGroups"));

        // From season 2, one Prev reaches season 1 and the next wraps round to season 3.
        Game.Tap("Prev_Season");
        Game.Tap("Prev_Season");
        Assert.Equal("SEASON 3 IS LOCKED. COMPLETE SEASON 2 TO UNLOCK.", Text("LockedText"));
    }

    [Fact]
    public void LockedSeasonUnlocksAfterItsRewardedVideosOnly()
    {
        OpenMissionSelect();
        Game.Tap("Next_Season");

        // With no video ready, the tap only logs a message and the counter is untouched.
        Assert.Contains("no rewarded video ready", Log(() => Game.Tap("AdsUnlokedSeason")));
        // Leaving season 2 and coming back shows the counter is still 3, since no video has been
        // paid.
        Game.Tap("Prev_Season");
        Game.Tap("Next_Season");
        Assert.Equal("3", Text("AdsUnlokedSeason_Text"));

        WatchRewardedVideo("AdsUnlokedSeason");
        Assert.Equal("2", Text("AdsUnlokedSeason_Text"));
        WatchRewardedVideo("AdsUnlokedSeason");
        WatchRewardedVideo("AdsUnlokedSeason");

        Assert.False(Active("SeasonsInfo"));
        Assert.True(Active("Play"));
        // Paying the last of the three videos saves season 2 with its first level open and selects
        // it.
        Assert.StartsWith("0000/****/", PlayerPrefs.GetString("Unlocked_2"));
        Assert.Equal("Season2", PlayerPrefs.GetString("SelectedGroups"));
    }

    [Fact]
    public void ANeverSeenLockedSeasonShowsItsLevelsLocked()
    {
        OpenMissionSelect();
        Game.Tap("Next_Season");
        // A season with no save of its own still draws its levels with the lock on.
        Assert.True(LevelButton(1, "Lock").activeSelf);
    }

    [Fact]
    public void OlderGroupSelectReadsTheLockTheCarouselSaved()
    {
        OpenMissionSelect();
        Game.Tap("Next_Season");
        Game.Tap("GroupSelectButton");
        // The group select screen reads the lock the carousel saved, so the Season2 button cannot
        // be tapped.
        Assert.False(Game.Tap("Group_Season2"));
    }

    [Fact]
    public void OlderGroupSelectPagesStayWithinTheSeasons()
    {
        OpenMissionSelect();
        Game.Tap("GroupSelectButton");
        Game.Tap("OpenLevels_Page");
        // Opening the levels page starts on page 1.
        Assert.Equal(1, LevelManager_Data.LevelManager_Page);
        for (var i = 0; i < 3; i++)
            Game.Tap("NextPage");
        // Three Next taps stop at page 3, the last season page, instead of going past it.
        Assert.Equal(3, LevelManager_Data.LevelManager_Page);
        Game.Tap("PrevPage");
        Assert.Equal(2, LevelManager_Data.LevelManager_Page);
        // Paging selects the season of the page, so page 2 writes Season2.
        Assert.Equal("Season2", PlayerPrefs.GetString("SelectedGroups"));
        Game.Tap("MissionSelectButton");
        // Back in mission select, season 2 is still locked: the ad button shows and Play does not.
        Assert.True(Active("AdsUnlokedSeason") && !Active("Play"));
    }

    [Fact]
    public void LevelRowShowsTheMarksAndTheSelectedLevelFillsTheInfoPanel()
    {
        // Level 1 done in 50 s (target 60) with its crate, level 2 done in 80 s (target 75), level 3 open.
        OpenMissionSelect(("Unlocked_1", "1000/1000/0000/****/****/"), ("Mission_Season1_Data", "50/80/0/*/*/"));

        Assert.Equal("GoldCheckDone", LevelButton(1, "Check").GetComponent<Image>().sprite.name);
        Assert.Equal("CheckDone", LevelButton(2, "Check").GetComponent<Image>().sprite.name);
        Assert.Equal("CheckNoDone", LevelButton(3, "Check").GetComponent<Image>().sprite.name);
        Assert.False(LevelButton(3, "Lock").activeSelf);
        Assert.True(LevelButton(4, "Lock").activeSelf);
        // The selection frame starts on level 3, the first open level without a time.
        Assert.True(LevelButton(3, "SelectionFrame").activeSelf);
        Assert.Equal("Level 3", Text("LevelNum_Text"));

        Game.Tap("Level 1");
        Assert.Equal("Level 1", Text("LevelNum_Text"));
        // 50 seconds is shown as minutes and seconds, "00:50". The 60-second target shows as
        // "01:00".
        Assert.Equal("00:50", Text("BestTimeData_Text"));
        Assert.Equal("01:00", Text("FinishInData_Text"));
        // Level 1 reaches all three goals. Level 2, at 80 s against a 75 s target, reaches only
        // one.
        Assert.Equal("3/3", Text("GoalNum_Text"));

        Game.Tap("Level 2");
        Assert.Equal("01:20", Text("BestTimeData_Text"));
        Assert.Equal("01:15", Text("FinishInData_Text"));
        Assert.Equal("1/3", Text("GoalNum_Text"));
        Assert.Equal("CratesDone", GameObject.Find("Crate_1").GetComponent<Image>().sprite.name);
        Assert.Equal("CratesNoDone", GameObject.Find("Crate_2").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PlayLoadsTheSelectedLevelThroughTheLoadingScene()
    {
        OpenMissionSelect();
        // After one frame the Loading scene is active. After two more seconds it has handed over
        // to Level_1.
        Game.Tap("Play", 0);
        EngineHost.RunFrames(1);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        EngineHost.RunSeconds(2);

        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
        // The name to load matches the season name followed by the level number: Season1 and 1
        // give Season11.
        Assert.Equal("Season11", LevelManager_Data.LevelManager_LevelNameToLoad);
        // Starting a level writes the default versus record with six zero slots.
        Assert.Equal("0/0/0/0/0/0/", PlayerPrefs.GetString("Mission_VersusBattle_Data"));
    }

    [Fact]
    public void LockedLevelNeedsItsRewardedVideosToOpen()
    {
        OpenMissionSelect();
        Game.Tap("Level 2");
        // Level 2 is locked on a fresh save, so the Locked panel shows with three videos to go.
        Assert.True(Active("Locked"));
        Assert.Equal("3", Text("AdsUnlokedLevel_Text"));
        Assert.False(Game.Tap("AdsUnlokedLevel"));
        // Play on a locked level does not leave the main menu.
        Game.Tap("Play");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // The network shows the video but the player closes it early: nothing is paid.
        IronSource.Agent.RewardedVideoReady = true;
        EngineHost.RunFrames(2);
        Game.Tap("AdsUnlokedLevel", 0.1f);
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        EngineHost.RunSeconds(0.5f);
        Assert.Equal("3", Text("AdsUnlokedLevel_Text"));

        WatchRewardedVideo("AdsUnlokedLevel");
        Assert.Equal("2", Text("AdsUnlokedLevel_Text"));
        WatchRewardedVideo("AdsUnlokedLevel");
        WatchRewardedVideo("AdsUnlokedLevel");

        Assert.False(Active("Locked"));
        Assert.True(Active("Play"));
        // After the third video, level 2's slot becomes "0000" and the rest are saved as "****".
        Assert.Equal("0000/0000/****/****/****/", PlayerPrefs.GetString("Unlocked_1"));
        Assert.False(LevelButton(2, "Lock").activeSelf);
    }

    [Fact]
    public void ProgressIsReadBackAfterARestart()
    {
        OpenMissionSelect();
        // Saves are written through the static helpers. Shutdown then ends the session so that the
        // second OpenMissionSelect reads them back from PlayerPrefs.
        LevelManager_Functions.UnlockLevel("Season1", 2);
        LevelManager_Functions.SetMissionData_forPlayerPrefs(1, 1, 42.5f);
        LevelManager_Functions.SetMissionData2_forPlayerPrefs(1, 4, 1);
        LevelManager_Functions.Set_LootBoxData_forPlayerPrefs(1, 1, 1, 1);
        EngineHost.Shutdown();

        OpenMissionSelect();
        Assert.Equal(42.5f, LevelManager_Functions.GetMissionData_forPlayerPrefs(1, 1));
        Assert.Equal(1, LevelManager_Functions.GetMissionData2_forPlayerPrefs(1, 4));
        Assert.Equal("1", LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(1, 1, 1));
        Assert.True(LevelManager_Functions.IsNextLevel(1, 1, false));
        Assert.Equal(1, LevelManager_Functions.Get_SumOpenLootBox_forPlayerPref(1));
        Assert.False(LevelButton(2, "Lock").activeSelf);
        Assert.Equal("GoldCheckDone", LevelButton(1, "Check").GetComponent<Image>().sprite.name);
        Game.Tap("Level 1");
        // 42.5 seconds is shown as "00:42", so the fraction is dropped and not rounded up.
        Assert.Equal("00:42", Text("BestTimeData_Text"));
    }

    [Fact]
    public void UnlockStaticsKeepSavesAndWriteTheSlashFormat()
    {
        Game.Start();
        // On an empty save this writes season 1 with only its first level open. Called again after
        // UnlockNextLevel, it keeps the existing save.
        LevelManager_Functions.UnLockedAll_UnUnLockedLevels_inPlayerPrefs();
        Assert.Equal("0000/****/****/****/****/", PlayerPrefs.GetString("Unlocked_1"));
        LevelManager_Functions.UnlockNextLevel(1, 1);
        LevelManager_Functions.UnLockedAll_UnUnLockedLevels_inPlayerPrefs();
        LevelManager_Functions.AddUnlockGroup("Season1");
        Assert.Equal("0000/0000/****/****/****/", PlayerPrefs.GetString("Unlocked_1"));
        // Season3 is stored under Unlocked_4, and a newly added group gets all five slots locked.
        LevelManager_Functions.AddUnlockGroup("Season3");
        Assert.Equal("****/****/****/****/****/", PlayerPrefs.GetString("Unlocked_4"));

        Assert.True(Game.Tap("MissionSelectButton"));
        // Unlocking by XP at 500 does not create season 2's save; UnlockNextGroup_Mode(0) does,
        // with its first level open.
        UnityEngine.Object.FindObjectOfType<LevelManager_Functions>().UnlockNextGroupByXP_pub("Season1", 500);
        Assert.False(PlayerPrefs.HasKey("Unlocked_2"));
        LevelManager_Functions.UnlockNextGroup_Mode(0);
        Assert.StartsWith("0000/****/", PlayerPrefs.GetString("Unlocked_2"));
        Game.Tap("Next_Season");
        Assert.True(Active("Play"));
    }

    [Fact]
    public void VersusBattleLoadsAnUnplayedRaceAndCountsTheWin()
    {
        // Season 1 done; of its races (1 and 2) the first is played already.
        OpenMissionSelect(("Unlocked_1", AllDone), ("Mission_Season1_Data", "50/50/50/50/50/"),
            ("Unlocked_3", "000000"), ("Mission_VersusBattle_Data", "0/0/0/0/0/0/"), ("Mission_VersusBattle_Data2", "1/0/0/0/0/0/"));

        // Season 1 is done and race 1 is already played, so the versus panel shows and race 2 is
        // preselected.
        Assert.True(Active("VersusBattleInfo"));
        Assert.Equal("WIN 2 RACE 0/2", Text("VersusComlete_Text"));
        Assert.Equal("71%", Text("SeasonsStatusPercentage"));
        Assert.Equal("Versus2", LevelManager_Data.LevelManager_LevelNameToLoad);

        // Playing race 2 opens the Versus_1 scene, so scene names do not follow the race number.
        Game.Tap("Play", 3);
        Assert.Equal("Versus_1", SceneManager.GetActiveScene().name);

        // The player crosses the line first: the finish screen counts the win.
        Data.AI_LevelFinished = false;
        // Showing the finish canvas while the AI has not finished counts a win. The first slot of
        // the win data goes to 1, and the second race is marked played in Data2.
        Build.Canvases.Single(c => c != null && c.name == "Finish_Canvas").SetActive(true);
        Assert.Equal("1/0/0/0/0/0/", PlayerPrefs.GetString("Mission_VersusBattle_Data"));
        Assert.Equal("1/1/0/0/0/0/", PlayerPrefs.GetString("Mission_VersusBattle_Data2"));

        EngineHost.LoadScene("MainMenu");
        EngineHost.RunSeconds(2);
        Assert.Equal("WIN 2 RACE 1/2", Text("VersusComlete_Text"));
        Assert.Equal("1/2", Text("VersusGoalNum_Text"));
        // After the win, 86% matches six of seven items done: five levels plus one race.
        Assert.Equal("86%", Text("SeasonsStatusPercentage"));
    }

    [Fact]
    public void VersusIconTapSelectsTheRace()
    {
        OpenMissionSelect(("Unlocked_1", AllDone), ("Mission_Season1_Data", "50/50/50/50/50/"),
            ("Unlocked_3", "000000"), ("Mission_VersusBattle_Data", "0/0/0/0/0/0/"), ("Mission_VersusBattle_Data2", "1/0/0/0/0/0/"));
        Game.Tap("Level 2");
        // Picking a level hides the versus panel, and tapping the versus icon brings it back with
        // race 2 selected.
        Assert.False(Active("VersusBattleInfo"));

        Game.Tap("VersusBattle");
        Assert.True(Active("VersusBattleInfo"));
        Assert.Equal("Versus2", LevelManager_Data.LevelManager_LevelNameToLoad);
    }

    [Theory]
    [InlineData(1, "Season1", "SEASON 2")]
    [InlineData(2, "Season2", "SEASON 3")]
    public void CompletedSeasonShowsItsPopUpAndOpensTheNextSeason(int group, string name, string next)
    {
        // A finished season with both races won shows the completion pop-up on opening, and the
        // carousel has already moved to the next season.
        OpenMissionSelect(("SelectedGroups", name), ("Unlocked_" + group, AllDone), ("Mission_" + name + "_Data", "50/50/50/50/50/"),
            ("Unlocked_3", "000000"), ("Mission_VersusBattle_Data", "2/2/0/0/0/0/"), ("Mission_VersusBattle_Data2", "1/1/1/1/0/0/"));

        Assert.True(Active("PopUpWindow"));
        Assert.Equal(next, Text("SeasonsName"));
        Assert.False(Active("SeasonsInfo"));
        Assert.Equal(3, LevelManager_Functions.GetMissionData_forPlayerPrefs(3, group));
        // The versus played-record is left as it was saved.
        Assert.Equal("1/1/1/1/0/0/", PlayerPrefs.GetString("Mission_VersusBattle_Data2"));

        Game.Tap("ClosePopUpWindow");
        Assert.False(Active("PopUpWindow"));
        Assert.True(Active("Play"));
        // Closing the pop-up leaves the next season open to play, with the carousel still able to
        // move on.
        Assert.True(Active("Next_Season"));
    }
}
