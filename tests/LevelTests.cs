/*
 * Plays the first mission level and a versus level through taps, trigger messages, teleports and
 * frame steps, then checks what the game saves, shows and logs. Play, Go, Txt and Enter are shared
 * helpers: ControlsTests and OptionsTests use them too. Play reaches a level either from a first
 * launch through mission select, or through a level's main-menu button code after prefs were
 * changed. Enter and DriveTo take the place of real driving and contact, and each runs a few
 * frames so the game's update code can react. Static game state that outlives a PlayerPrefs file,
 * such as stars, save points and menu flags, is set by the tests themselves.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Inside a mission level: checkpoints, fuel, stars, power-ups, crates, finish, fail, pause, cameras, rival.</summary>
public class LevelTests : Fresh
{
    /// <summary>
    /// To the first level as a player gets there: mission select, then Play. Not from the start: first back to
    /// the menu through the code of a level's main-menu button.
    /// </summary>
    internal static void Play(bool fromStart = true)
    {
        if (fromStart)
        {
            Game.Start();
            Game.Tap("MissionSelectButton");
        }
        else
        {
            // The main-menu load method is called on a new GameObject instead of a tapped button,
            // so this works from any scene. Two seconds then run before Play is tapped.
            new GameObject("MainMenuButton").AddComponent<LevelManager_LoadLevelFromFunction>()._1_LoadMainMenu();
            EngineHost.RunSeconds(2);
        }
        Game.Tap("Play", 1);
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, which is how these tests
    /// check that something is hidden.
    /// </summary>
    internal static GameObject Go(string name) => GameObject.Find(name);

    /// <summary>
    /// A missing object makes this throw. So reading a text also checks that the object is shown.
    /// </summary>
    internal static string Txt(string name) => Go(name).GetComponent<Text>().text;

    /// <summary>The engine's trigger message: other's collider enters target's trigger.</summary>
    internal static void Enter(string target, string other)
    {
        // The game gets the same message and collider it would get on contact. The three frames
        // let its follow-up logic run.
        Go(target).SendMessage("OnTriggerEnter", Go(other).GetComponent<Collider>());
        EngineHost.RunFrames(3);
    }

    static void DriveTo(float z)
    {
        // Moving the car along z is enough for the status bar, checkpoints and finish checks read
        // below.
        Go("PlayerCar").transform.position = new Vector3(0, 0, z);
        EngineHost.RunFrames(3);
    }

    [Fact]
    public void CheckpointMissionSavesProgressAndRespawnsThere()
    {
        Play();
        // Mission select followed by Play opens scene Level_1, and its UI already shows 2 as the
        // next level's number.
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
        Assert.Equal("2", Go("GameUI_Canvas").GetComponent<GameUiController>().nextLevelNum.text);
        EngineHost.RunSeconds(1);
        // The timer still reads 00:00 after a second of standing. It then counts only the 2 s of
        // throttle, as the 00:02 at the checkpoint shows.
        Assert.Equal("00:00", Txt("Timer_Text"));

        Data.TouchThrottleGS = 1;
        EngineHost.RunSeconds(2);
        Data.TouchThrottleGS = 0;
        DriveTo(60);
        // At z 60 the status bar fill must fall between 0.1 and 0.25.
        var fill = Go("GameUI_Canvas").GetComponent<GameUiController>().statusBarSign.fillAmount;
        Assert.InRange(fill, 0.1f, 0.25f);
        DriveTo(100);
        // Entering CheckPoint_1 stores save point 1 and shows "Check Point".
        Enter("CheckPoint_1", "PlayerCar");
        Assert.Equal(1, SkillMissionController.intSavePoint);
        Assert.Equal("Check Point", Txt("Found_Text"));
        Assert.Equal("00:02", Txt("Timer_Text"));

        // The checkpoint restart puts the car back at z 100, where CheckPoint_1 was entered. That
        // checkpoint is gone, and the next one is still in the scene.
        Assert.True(Game.Tap("RestartCheckPoint_Landscape"));
        Assert.Equal(new Vector3(0, 0, 100), Go("PlayerCar").transform.position);
        Assert.Null(Go("CheckPoint_1"));
        Assert.NotNull(Go("CheckPoint_2"));

        DriveTo(300);
        // The finish sets LevelFinished, clears the save point to 0 and shows Finish_Canvas in
        // Game.Screen().
        Enter("Finish", "PlayerCar");
        Assert.True(Data.LevelFinished);
        Assert.Equal(0, SkillMissionController.intSavePoint);
        Assert.Contains("[Finish_Canvas]", Game.Screen());
    }

    [Fact]
    public void FuelTankFollowsTheGroupUpgradeAndIsSaved()
    {
        Game.Start();
        // The config is written after Game.Start and before the level loads, so the level reads it
        // on entry and sets a tank of 37.5.
        PlayerPrefs.SetString("CarConfig_Season1", "00005");
        Play(false);
        Assert.Equal(37.5f, FuelSystem.FuelTank);
        // A first launch holds 25 units, so the gauge fill is 25 / 37.5, about 0.667.
        Assert.Equal(25f / 37.5f, Data.Fuel_fillAmount, 3);
        Assert.False(Data.GO_FuelOff);
        // Eight seconds without throttle save the fuel left, still 25, and add about 8 s to
        // TotalDrivingTime.
        EngineHost.RunSeconds(8);
        Assert.Equal(25f, PlayerPrefs.GetFloat("FuelInTank_Season1"));
        Assert.InRange(PlayerPrefs.GetFloat("TotalDrivingTime"), 7f, 9f);

        // An empty tank ends the run: the fail reason reads it.
        PlayerPrefs.SetFloat("FuelInTank_Season1", 0);
        Play(false);
        Assert.True(Data.GO_FuelOff);
        // With GO_FuelOff set, raising AI_LevelFinished ends the run. The fail screen then shows
        // "NO FUEL!" and the in-game canvas is removed.
        Data.AI_LevelFinished = true;
        EngineHost.RunFrames(3);
        Assert.Equal("NO FUEL!", Txt("FailedReason_Text"));
        Assert.Null(Go("GameUI_Canvas"));
    }

    [Fact]
    public void HitsCostStarsWithCooldownUnlessProtected()
    {
        // Nothing in the game resets the stars between runs; this run starts from the default.
        Data.CarHP = 3;
        Play();
        var car = Go("PlayerCar");
        var wall = new GameObject("Wall", typeof(BoxCollider));
        var bot = new GameObject("Bot", typeof(BoxCollider)) { tag = "Car_bot" };
        void Hit(GameObject o) => car.SendMessage("OnCollisionEnter", new Collision { collider = o.GetComponent<Collider>() });

        // A wall hit right after the start costs nothing. The wall and bot hits 4 s later cost one
        // star in total (3 to 2), and TotalCarHit counts 1.
        Hit(wall);
        Assert.Equal(3, Data.CarHP);
        EngineHost.RunSeconds(4);
        Hit(wall);
        Hit(bot);
        Assert.Equal(2, Data.CarHP);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalCarHit"));

        EngineHost.RunSeconds(4.1f);
        // After another 4.1 s, the no-loss power-up keeps the next wall hit from costing a star.
        GameManager.PowerUp_NoLossSrast_Public();
        Hit(wall);
        Assert.Equal(2, Data.CarHP);
        // A collider tagged NoTriggerCheck is ignored at the bumper trigger.
        wall.tag = "NoTriggerCheck";
        Enter("Bumper", "Wall");
        Assert.Equal(2, Data.CarHP);
        // An untagged wall at the bumper still costs nothing while the power-up lasts. After 15
        // more seconds, when it has run out, the same contact takes the stars from 2 to 1.
        wall.tag = "Untagged";
        Enter("Bumper", "Wall");
        Assert.Equal(2, Data.CarHP);
        EngineHost.RunSeconds(15);
        Enter("Bumper", "Wall");
        Assert.Equal(1, Data.CarHP);
    }

    [Fact]
    public void PowerUpsLastFifteenSeconds()
    {
        Play();
        GameManager.PowerUp_NoLossSrast_Public();
        GameManager.PowerUp_StopAICars_Public();
        GameManager.PowerUp_StopMisionTime_Public();
        // At 14.5 s all three flags are still on. One more second, past 15 s, turns all three off.
        EngineHost.RunSeconds(14.5f);
        Assert.True(Data.PowerUp_NoLossSrast && Data.PowerUp_StopAICars && Data.PowerUp_StopMisionTime);
        EngineHost.RunSeconds(1);
        Assert.False(Data.PowerUp_NoLossSrast || Data.PowerUp_StopAICars || Data.PowerUp_StopMisionTime);
    }

    [Fact]
    public void CrateFoundIsKeptOnlyWhenTheLevelIsFinished()
    {
        Play();
        // Log captures console output. The pickup logs FIND_LOOTBOX, sets index 0 of
        // FindLootBoxInLevel to 1 and shows "Crate Found".
        var log = Log(() => Enter("Crate_1", "PlayerCar"));
        Assert.Contains("FIND_LOOTBOX", log);
        Assert.Equal(1, Data.FindLootBoxInLevel[0]);
        Assert.Equal("Crate Found", Txt("Found_Text"));

        // A full restart drops a crate found in this run only.
        Game.Tap("LevelManager:_Restart_loadedLevel");
        // After the full restart the run's flag is back to 0, and the crate is in the scene again.
        Assert.Equal(0, Data.FindLootBoxInLevel[0]);
        Assert.NotNull(Go("Crate_1"));

        Enter("Crate_1", "PlayerCar");
        DriveTo(300);
        Enter("Finish", "PlayerCar");
        // Finishing writes the crate to the saved loot-box data, which reads "1". The next visit
        // to the level then leaves the crate out.
        Assert.Equal("1", LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(1, 1, 1));
        Play(false);
        Assert.Null(Go("Crate_1"));
    }

    [Fact]
    public void LevelCompleteSavesTimeUnlocksNextAndOpensCratesIntoCars()
    {
        Play();
        Enter("Crate_1", "PlayerCar");
        Data.TouchThrottleGS = 1;
        EngineHost.RunSeconds(5);
        Data.TouchThrottleGS = 0;
        DriveTo(300);
        // Five seconds of throttle give a best time of 00:05 and a saved mission time between 5
        // and 5.1 s. The unlock data at index 2 then reads "0000".
        var log = Log(() => Enter("Finish", "PlayerCar"));
        Assert.Contains("LEVEL_COMPL", log);
        Assert.Equal("BEST TIME", Txt("BestTime_Text"));
        Assert.Equal("00:05", Txt("BestTimeData_Text"));
        Assert.InRange(LevelManager_Functions.GetMissionData_forPlayerPrefs(1, 1), 5f, 5.1f);
        Assert.Equal("0000", LevelManager_Functions.Get_NewCharSaveforPlayerPrefs(PlayerPrefs.GetString("Unlocked_1"), 2));
        Assert.True(Go("ConfettiFX").activeSelf);
        // The found crate and the first completion's open into two cars, even where both draws meet (seed 0).
        Assert.Equal("2", Txt("NumCrate_Text"));

        // Random.InitState(0) makes Unity's draws repeatable. Opening the two crates then adds
        // exactly two cars, and the seeded draw unlocks Card_2_4_1's car, which reads "*".
        Func<int> unlockedCars = Cars_Parameters_MeshAndIcon.GetSumAllUnlokedCars_forPlayerPrefs;
        var unlocked = unlockedCars();
        UnityEngine.Random.InitState(0);
        Game.Tap("OpenCrateButton");
        Assert.Equal(unlocked + 2, unlockedCars());
        var card = Go("Card_2_4_1").GetComponent<IconCarsButton>();
        Assert.Equal("*", Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(card.CarsGroupNum, card.CarsIconNum));

        // One more car for a rewarded video: none without an ad, one when the network pays.
        IronSource.Agent.RewardedVideoReady = true;
        // Tapping the ad button with a video ready grants nothing on its own. The car comes only
        // after the rewarded event and then the closed event.
        EngineHost.RunFrames(2);
        Game.Tap("AdsCrateButton");
        Assert.Equal(unlocked + 2, unlockedCars());
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "Car", 1));
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        Assert.Equal(unlocked + 3, unlockedCars());

        // The new car is picked from its card: saved, and back to the showroom.
        card = Go("Card_1_5_0").GetComponent<IconCarsButton>();
        // Picking the card saves its group as SelectedCarsGroupNum and sets CarsShopisOpened, so
        // the main menu opens on the showroom.
        Game.Tap("Card_1_5_0", 4);
        Assert.Equal(card.CarsGroupNum, PlayerPrefs.GetInt("SelectedCarsGroupNum"));
        Assert.True(UI_MainMenuCanvasController.CarsShopisOpened);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FinishScreenRunsWithoutErrorsWhileTheCrateIsClosed()
    {
        Play();
        DriveTo(300);
        var log = Log(() =>
        {
            // A second runs after the finish while the crate stays closed, and no "[error]" line
            // may be logged.
            Enter("Finish", "PlayerCar");
            EngineHost.RunSeconds(1);
        });
        Assert.True(Go("OpenCrateButton").activeSelf);
        Assert.DoesNotContain("[error]", log);
    }

    [Fact]
    public void ExplodingInAKillZoneOffersTheCheckpointRestart()
    {
        Play();
        // Entering Water logs LEVEL_FAIL, sets GO_ExplodeCar, spawns an ExplosionFX clone at the
        // car and turns control off. The big restart button replaces the landscape one.
        var log = Log(() => Enter("PlayerCar", "Water"));
        Assert.Contains("LEVEL_FAIL", log);
        Assert.True(Data.GO_ExplodeCar);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "ExplosionFX(Clone)" && t.position == Go("PlayerCar").transform.position);
        Assert.False(Go("PlayerCar").GetComponent<AxisCarController>().ActiveControl);
        Assert.NotNull(Go("RestartCheckPoint_Big"));
        Assert.Null(Go("RestartCheckPoint_Landscape"));

        // Restarting from the big button gives control back and hides that button.
        Game.Tap("RestartCheckPoint_Big");
        Assert.True(Go("PlayerCar").GetComponent<AxisCarController>().ActiveControl);
        Assert.Null(Go("RestartCheckPoint_Big"));
    }

    [Fact]
    public void ContinueFromCheckpointNeedsARewardedVideo()
    {
        Play();
        DriveTo(100);
        Enter("CheckPoint_1", "PlayerCar");
        // The flag opens the continue-for-ad canvas and freezes time.
        Data.ShowAddRestarCountForCheckPoint = true;
        EngineHost.RunFrames(3);
        Assert.Contains("[AddRestartCount_Canvas]", Game.Screen());
        Assert.True(Time.timeScale < 0.001f);

        // RewardedVideoReady is set only further down. Before that, the tap just closes the canvas
        // and sets timeScale back to 1.
        Game.Tap("ContinueForAdsButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("[AddRestartCount_Canvas]", Game.Screen());
        DriveTo(250);

        Data.ShowAddRestarCountForCheckPoint = true;
        EngineHost.RunFrames(3);
        // With a video ready and its reward paid, the car goes back from z 250 to the saved
        // checkpoint at z 100.
        IronSource.Agent.RewardedVideoReady = true;
        Game.Tap("ContinueForAdsButton");
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "Restart", 1));
        IronSourceEvents.RaiseRewardedVideoAdClosed();
        EngineHost.RunSeconds(1);
        Assert.Equal(new Vector3(0, 0, 100), Go("PlayerCar").transform.position);
    }

    [Fact]
    public void PauseStopsTimeMutesAndShowsProgress()
    {
        Play();
        DriveTo(150);
        // The volume is set to 0.5 first to show that Resume restores this value and not a fixed
        // one.
        AudioListener.volume = 0.5f;
        Game.Tap("PauseButton");
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, Data.MusicVolume);
        Assert.Null(Go("GameUI_Canvas"));
        // At z 150 the pause panel shows the progress, the level number and the 01:00 target.
        Assert.Equal("PASSED 12%", Txt("Passed_Text"));
        Assert.Equal("Level 1", Txt("LevelNum_Text"));
        Assert.Equal("01:00", Txt("FinishIn_Text"));

        Game.Tap("ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.8f, Data.MusicVolume);
        Assert.NotNull(Go("GameUI_Canvas"));

        // Escape, pressed and released, also opens the pause panel, two frames later.
        Input.PressKey(KeyCode.Escape);
        Input.ReleaseKey(KeyCode.Escape);
        EngineHost.RunFrames(2);
        Assert.NotNull(Go("PauseMenu_Panel"));
    }

    [Fact]
    public void LeavingAPausedLevelByItsButtonsRestoresTimeAndSound()
    {
        Play();
        Game.Tap("PauseButton");
        // Restarting from the pause panel resets timeScale and AudioListener.volume to 1.
        Game.Tap("Pause_RestartButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);

        Game.Tap("PauseButton");
        // The main-menu button also restores the volume, and music goes back to 0.8.
        Game.Tap("Pause_MainMenuButton", 4);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0.8f, Data.MusicVolume);
    }

    [Fact]
    public void FollowCameraTurnsForReverseAndFinishAndSeesThroughBuildings()
    {
        Play();
        var cam = Go("Main Camera").GetComponent<CarCameras1>();
        var car = Go("PlayerCar").transform;
        EngineHost.RunSeconds(1);
        // Camera index 1 is the follow view, more than 5 units behind the car in z. Reverse
        // switches to index 3, and releasing it switches back.
        Assert.Equal(1, cam.index);
        Assert.True(cam.transform.position.z < car.position.z - 5);
        Data.ReversActive = true;
        EngineHost.RunFrames(2);
        Assert.Equal(3, cam.index);
        Data.ReversActive = false;
        EngineHost.RunFrames(2);
        Assert.Equal(1, cam.index);

        // Swipe orbit inside the mouse zone.
        Go("MouseZone").GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(EventSystem.current));
        // The orbit needs the pointer down on MouseZone first, then a touch that begins and moves
        // 200 pixels. After that, Data.mouseOrbit is set.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) });
        EngineHost.RunFrames(1);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(700, 500) });
        EngineHost.RunFrames(1);
        Assert.True(Data.mouseOrbit);
        Input.SetTouches();
        EngineHost.RunFrames(2);

        // The building is tagged Cargo and given a material. Two line-of-sight hits make its
        // material's _Transparency drop below 1.
        var building = new GameObject("Building", typeof(BoxCollider), typeof(MeshRenderer)) { tag = "Cargo" };
        building.GetComponent<MeshRenderer>().sharedMaterial = new Material();
        cam.HitCollider(building.GetComponent<Collider>(), 0);
        cam.HitCollider(building.GetComponent<Collider>(), 0);
        EngineHost.RunFrames(1);
        Assert.True(building.GetComponent<Renderer>().material.GetFloat("_Transparency") < 1);
        // Out of the line of sight again, it turns back to the town material.
        EngineHost.RunSeconds(3);
        Assert.Equal("Town", building.GetComponent<Renderer>().sharedMaterial.name);

        var orbit = Go("OrbitCamera").GetComponent<CarCameras12>();
        // Each CameraSwitchButton tap moves the orbit camera to the next view: height 9, then 2.
        Game.Tap("CameraSwitchButton");
        Assert.Equal(9f, orbit.height);
        Game.Tap("CameraSwitchButton");
        Assert.Equal(2f, orbit.height);
        // The lateral view: beside the car, not behind it.
        Assert.InRange(orbit.transform.position.x - car.position.x, -5.5f, -4.5f);

        // At the finish the follow camera switches to index 0.
        DriveTo(300);
        Enter("Finish", "PlayerCar");
        Assert.Equal(0, cam.index);
    }

    internal static void PlayVersus()
    {
        Game.Start();
        // What the season's versus button sets (VersusBattleButton), and the versus group's save.
        foreach (var key in new[] { "Mission_VersusBattle_Data", "Mission_VersusBattle_Data2" })
            if (!PlayerPrefs.HasKey(key))
                PlayerPrefs.SetString(key, "0/0/0/0/0/0/");
        // The same static selection the versus button sets is written here, then Versus2 is loaded
        // by level name. The save points are cleared so no checkpoint from an earlier run carries
        // in.
        LevelManager_Data.LevelManager_SelectedButton = 0;
        LevelManager_Data.MissionGroupNum = 0;
        LevelManager_Data.MissionLoadGroupsNum = 3;
        LevelManager_Data.MissionLoadLevelNum = 2;
        LevelManager_Data.SelectedGroups = "Season1";
        SkillMissionController.intSavePoint = SkillMissionController.intCheckPointRestart = 0;
        SkillMissionController.RestartTime = true;
        LevelManager_Functions.LoadLevelByLevelName("Versus2");
        EngineHost.RunSeconds(1);
    }

    [Fact]
    public void RivalFollowsItsRouteBrakesRespawnsAndStopsAtTheFinish()
    {
        PlayVersus();
        // Level name Versus2 loads scene Versus_1. The rival starts at (5, 4, 0).
        Assert.Equal("Versus_1", SceneManager.GetActiveScene().name);
        Assert.NotNull(Go("VersusBattleInfo"));
        var rival = Go("RivalCar");
        var ai = rival.GetComponent<AiCarController>();
        var axis = rival.GetComponent<AxisCarController>();
        Assert.Equal(new Vector3(5, 4, 0), rival.transform.position);

        // The next waypoint lies to the right: it steers right; passing it moves on and publishes progress.
        rival.transform.position = new Vector3(0, 0, 40);
        EngineHost.RunFrames(5);
        Assert.True(axis.AiSteer > 0);
        // Placing the rival 2 units short of z 50, 100 and 150 passes three waypoints.
        // waypointsInt ends at 4, SavePoint at 3, and the shared progress fill falls between 0.5
        // and 0.8.
        for (var z = 50; z <= 150; z += 50)
        {
            rival.transform.position = new Vector3(5, 0, z - 2);
            EngineHost.RunFrames(3);
        }
        Assert.Equal(4, ai.waypointsInt);
        Assert.Equal(3, AiCarController.SavePoint);
        Assert.InRange(AiCarController.AI_StatusBar_fillAmount, 0.5f, 0.8f);

        // Entering BrakeZone sets inBrakeZone on the rival's controller.
        Enter("RivalCar", "BrakeZone");
        Assert.True(ai.inBrakeZone);

        // Standing still it first reverses, then is put back at its restart waypoint.
        EngineHost.RunSeconds(2.5f);
        // After another 3 s the rival is placed at (5, 4, 150), the last waypoint it passed, at
        // height 4.
        Assert.True(ai.MoveRear || ai.MoveBrake);
        EngineHost.RunSeconds(3);
        Assert.Equal(new Vector3(5, 4, 150), rival.transform.position);

        // The pause panel shows the standings.
        Game.Tap("PauseButton");
        // The rival is ranked first in the paused standings.
        Assert.Equal("1.  OPPONENT", Txt("VB_Num1_Text"));
        Game.Tap("ResumeButton");

        // The trigger message is sent both ways. The rival finishing first stops it with full
        // brake and shows the fail canvas.
        Enter("RivalCar", "Finish");
        Enter("Finish", "RivalCar");
        Assert.True(ai.stopAIInFinish);
        Assert.Equal(1f, axis.AiBrake);
        Assert.Contains("[Failed_Canvas]", Game.Screen());

        // A mission level afterwards starts clean.
        Game.Tap("Failed_MainMenuButton", 4);
        // Re-entering a mission level must not bring back the versus fail canvas.
        Play(false);
        EngineHost.RunFrames(3);
        Assert.DoesNotContain("[Failed_Canvas]", Game.Screen());
    }

    [Fact]
    public void WinningAVersusRaceCountsTheWin()
    {
        PlayVersus();
        // A player finish in versus shows Finish_Canvas and "YOU WIN!". Both accessors of the
        // versus group's data read 1.
        DriveTo(300);
        Enter("Finish", "PlayerCar");
        Assert.Contains("[Finish_Canvas]", Game.Screen());
        Assert.Equal(1f, LevelManager_Functions.GetMissionData_forPlayerPrefs(3, 1));
        Assert.Equal(1, LevelManager_Functions.GetMissionData2_forPlayerPrefs(3, 2));
        Assert.Equal("YOU WIN!", Txt("VersusWin_Text"));
    }

    [Fact]
    public void NextLevelButtonLoadsTheNextLevelsTargetAndCrates()
    {
        Play();
        DriveTo(300);
        Enter("Finish", "PlayerCar");
        // The next level's pause panel shows Level 2, its 01:15 target and its Crate2 icon.
        Game.Tap("NextLevelButton", 4);
        Game.Tap("PauseButton");
        Assert.Equal("Level 2", Txt("LevelNum_Text"));
        Assert.Equal("01:15", Txt("FinishIn_Text"));
        Assert.True(Go("Crate2").GetComponent<Image>().enabled);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        Play();
        // Each LevelManager method, tapped by name, loads its scene. _LoadNextLevel stays in scene
        // Level_1 but sets level name Season12 and start number 2, and the restart keeps that
        // name.
        Game.Tap("LevelManager:_7_LoadShop");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Play(false);
        Game.Tap("LevelManager:_9_LoadFpsTest", 0.5f);
        Assert.Equal("FpsTest", SceneManager.GetActiveScene().name);
        Play(false);
        Game.Tap("LevelManager:_LoadNextLevel");
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
        Assert.Equal("Season12", LevelManager_Data.LevelManager_LevelNameToLoad);
        Assert.Equal("2", Go("GameUI_Canvas").GetComponent<GameUiController>().startLevelNum.text);
        Game.Tap("LevelManager:Restart_Non_Static");
        Assert.Equal("Season12", LevelManager_Data.LevelManager_LevelNameToLoad);
        // The non-static load of level 2 in Season1 sets the level name to Season13.
        Go("LevelManager").GetComponent<LevelManager_Functions>().LoadLevelBySceneNumInGroup_NonStatic("2", "Season1");
        EngineHost.RunSeconds(2);
        Assert.Equal("Season13", LevelManager_Data.LevelManager_LevelNameToLoad);
        Game.Tap("LevelManager:NexLvlv");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Play(false);
        // _DeleteSaves removes the saved unlock data, so Unlocked_1 no longer exists.
        Game.Tap("LevelManager:_DeleteSaves");
        Assert.False(PlayerPrefs.HasKey("Unlocked_1"));
    }

    [Fact]
    public void AButtonWhoseCallThrowsIsLoggedAndTheGameGoesOn()
    {
        // Next level after the season's last one: past the end of the season's list.
        Game.Start();
        // This unlock string lets Level 5, the season's last, be chosen from mission select.
        PlayerPrefs.SetString("Unlocked_1", "0000/0000/0000/0000/0000/");
        Game.Tap("MissionSelectButton");
        Game.Tap("Level 5");
        Game.Tap("Play", 1);
        DriveTo(300);
        Enter("Finish", "PlayerCar");

        // NextLevelButton still counts as tapped, and its ArgumentOutOfRangeException is logged as
        // "[error]". The restart button afterwards still leaves the finish screen.
        var log = Log(() => Assert.True(Game.Tap("NextLevelButton")));
        Assert.Contains("[error] System.ArgumentOutOfRangeException", log);
        Game.Tap("Finish_RestartButton");
        Assert.DoesNotContain("[Finish_Canvas]", Game.Screen());
    }

    [Fact]
    public void RestartFromCheckpointShowsAnInterstitialEveryNthTime()
    {
        Play();
        // The temp counter starts at 1 and the interval param is 2. Four restarts, each with an
        // interstitial marked ready, show two interstitials, and the scene stays Level_1.
        Stats.Instance.SetTempVar("interst_show_rest", 1);
        Stats.Instance.SetParam("ad_interstitial_restart", 2);
        var shows = IronSource.Agent.InterstitialShows;
        for (var i = 0; i < 4; i++)
        {
            IronSource.Agent.InterstitialReady = true;
            Game.Tap("RestartCheckPoint_Landscape");
        }
        Assert.Equal(shows + 2, IronSource.Agent.InterstitialShows);
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);

        // Leaving by the main menu button clears the saved checkpoint and the crates of the run.
        DriveTo(100);
        // The main-menu path clears save point 1 and sets MissionSelectisOpened, so the menu
        // reopens on mission select.
        Enter("CheckPoint_1", "PlayerCar");
        Game.Tap("PauseButton");
        Game.Tap("Pause_MainMenuButton", 4);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, SkillMissionController.intSavePoint);
        Assert.True(UI_MainMenuCanvasController.MissionSelectisOpened);
    }
}
