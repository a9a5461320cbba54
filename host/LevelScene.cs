// Part of the start, not of the game: a mission level scene's objects (versus: with a rival racer).
// The road runs along +z: start at 0, checkpoints at 100 and 200, the finish at 300.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Every root built here and in City and Rival stays asleep until End on the last line. The
    /// scene wakes at once, as a loaded scene does, after all fields are set.
    /// </summary>
    static void Level(bool versus)
    {
        // The event system is built first. Game.Tap selects through EventSystem.current, and the
        // EventTrigger entries on the handbrake and mouse zone need an event system to receive
        // pointer events.
        Add<EventSystem>(Go("EventSystem"));
        Add<SwipeControl>(Go("SwipeControl"));
        var levelManager = Go("LevelManager");
        // This loader is kept because the restart, main-menu and next-level buttons below all call
        // its methods.
        var load = Add<LevelManager_LoadLevelFromFunction>(levelManager);
        Add<LevelManager_Functions>(levelManager);
        // LevelNumer is fixed at 2 for every level built here.
        Add<loadLevelMenagerScene>(levelManager, l => l.LevelNumer = 2);
        Add<GameManager>(Go("GameManager"));

        // The player's car, with the explosion and ragdoll prefabs it spawns.
        var car = Go("PlayerCar");
        // The car is tagged Player, and a Rigidbody and collider sit on the same root as its
        // driving scripts.
        car.tag = "Player";
        Add<Rigidbody>(car);
        Add<BoxCollider>(car);
        Add<AerodynamicResistance>(car);
        var axis = Add<AxisCarController>(car);
        Add<Drivetrain>(car);
        Add<Axles>(car);
        // Arcader and the collider star counter are added but start disabled.
        Add<Arcader>(car, a => a.enabled = false);
        Add<CarUpgradeApplyer>(car);
        Add<FuelSystem>(car);
        Add<CarColliderCounterForStars>(car, c => c.enabled = false);
        var wheel = Go("Wheel", car);
        // The ragdoll prefab gets its random-look component here, so whatever the car's pedestrian
        // trigger spawns carries a mesh, a material and a root joint.
        var ragdoll = EngineHost.Prefab("PedestrianRagdoll");
        Add<CharacterRandomTexture>(ragdoll, p =>
        {
            p.mash = Renderer("Mesh", ragdoll).gameObject;
            p.material = new[] { Asset<Material>("Walker") };
            p.AllRoot_jnt = new[] { Go("Root_jnt", ragdoll).transform };
        });
        Add<Trigger_Ped>(car, t => t.Pedestrian = ragdoll);
        Add<ST_ExplodeWhenFall>(car, e =>
        {
            // The single wheel is given twice, as its Wheel script and as its GameObject. The
            // explode script also gets the car root and the axis controller built above.
            e.WheelsScript = new[] { Add<Wheel>(wheel) };
            e.Wheels = new[] { wheel };
            e.CarBody = car;
            e.ExpoldeEffect = EngineHost.Prefab("ExplosionFX");
            e._AxisController = axis;
        });
        // The trigger star counter sits on a Bumper child, not on the car root.
        Add<CarTriggerCounterForStars>(Go("Bumper", car));

        // Cameras: the follow camera and the older switchable one.
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        // The follow camera's target is the player car's transform. Both materials are named
        // assets.
        Add<CarCameras1>(cam, c =>
        {
            c.target = car.transform;
            c.simpleTownes = Asset<Material>("Town");
            c.Transparency = Asset<Material>("Transparent");
        });
        Add<CarCameras12>(Go("OrbitCamera"));

        // Checkpoints: [0] is the start, removed on load; the finish is separate.
        var points = new CheckPoint[3];
        for (var i = 0; i < 3; i++)
            points[i] = CheckPointAt(i == 0 ? "Start" : "CheckPoint_" + i, 100 * i, false);
        // The finish at z 300 is the only checkpoint with finish set, and it is kept out of the
        // checkPoint array.
        var finish = CheckPointAt("Finish", 300, true);
        var bar = Add<StatusBarCheck>(Go("StatusBarCheck"));
        // The status bar gets four transforms in road order: start, 100, 200, then the finish.
        foreach (var p in points)
            bar.CheckPoint.Add(p.transform);
        bar.CheckPoint.Add(finish.transform);
        Add<SkillMissionController>(Go("MissionController"), m =>
        {
            m.PlayerCar = car;
            m.checkPoint = points;
            m.FinishPoint = finish;
            m.statusBarCheck = bar;
        });

        // The level's crates: as many as the loading level's Argument promises.
        int.TryParse(LevelManager_Data.Argument, out var crates);
        for (var i = 1; i <= crates; i++)
        {
            var crate = Go("Crate_" + i);
            crate.transform.position = new Vector3(20, 0, 120 + 30 * i);
            Add<LootBoxPoint>(crate, l =>
            {
                // The lambda reads the loop variable i while Add runs it, so crate numbers go 1,
                // 2, 3, matching the names Crate_1 to Crate_3.
                l.NumLootBoxInMaps = i;
                l.IsLootBox = true;
                l.IsLootBoxMaterial = Asset<Material>("CrateOpen");
                l.LightBeam = Go("LightBeam", crate);
                Renderer("Beam", l.LightBeam);
                // The beam renderer is a child of LightBeam, but the icon renderer is a direct
                // child of the crate.
                l.RotatorIcon = Renderer("Icon", crate).gameObject;
                l.FX_ExclaimationIcon = Add<ParticleSystem>(Go("FX", crate));
            });
        }
        var killZone = Go("KillZone");
        // The kill zone sits 20 units below the road, and its Water child carries the collider.
        killZone.transform.position = new Vector3(0, -20, 0);
        Add<SetDestroyTagOnStart>(killZone);
        Add<BoxCollider>(Go("Water", killZone));

        // HUD.
        var hud = Canvas("GameUI_Canvas");
        var control = Canvas("Control_Canvas");
        var ui = Add<GameUiController>(hud);
        ui.ControlButton = control;
        ui.StatusBarObject = Go("StatusBar", hud);
        // The status bar object gets a RectTransform before its children are created.
        Add<RectTransform>(ui.StatusBarObject);
        ui.statusBarSign = Image("StatusBarFill", ui.StatusBarObject);
        ui.statusBarProgres_Text = Text("StatusBarProgress_Text", ui.StatusBarObject);
        ui.startLevelNum = Text("StartLevelNum", ui.StatusBarObject);
        ui.nextLevelNum = Text("NextLevelNum", ui.StatusBarObject);
        ui.StatusBarTopPos = Go("StatusBarTopPos", hud).transform;
        ui.StatusBarDownPos = Go("StatusBarDownPos", hud).transform;
        ui.Timer_Text = Text("Timer_Text", hud);
        // Found_Text starts inactive with empty text, so Game.Screen does not show it until
        // something activates it and sets it.
        ui.Found_Text = Text("Found_Text", hud, "", false);
        Add<Animator>(ui.Found_Text.gameObject);
        // All three restart buttons call the loader's checkpoint restart. Each also gets an
        // Animator from RestartButton.
        ui.Restart_CheckPoint_Button_Portrait = RestartButton("RestartCheckPoint_Portrait", hud, load);
        ui.Restart_CheckPoint_Button_Landscape = RestartButton("RestartCheckPoint_Landscape", hud, load);
        ui.Restart_CheckPoint_Button_Landscape_Big = RestartButton("RestartCheckPoint_Big", hud, load);
        // The two restart counts are children of the landscape buttons. Game.Screen lists them
        // under the HUD canvas, the nearest recorded canvas above them.
        ui.RestartCountNum = Text("RestartCount_Text", ui.Restart_CheckPoint_Button_Landscape);
        ui.RestartCountNumBig = Text("RestartCountBig_Text", ui.Restart_CheckPoint_Button_Landscape_Big);
        ui.VersusBattleInfo = Go("VersusBattleInfo", hud);
        ui.VersusBattlePosition_Animator = Add<Animator>(Go("VersusPosition", ui.VersusBattleInfo));
        var findCamera = Add<FindCamera>(Go("CameraSwitch", hud));
        // The camera switch button calls SwitchCamera on the FindCamera component of a separate
        // object.
        Button("CameraSwitchButton", hud, findCamera.SwitchCamera);
        Controls(control);

        // Pause: the toggle and its panel with progress and the control settings.
        var pauseCanvas = Canvas("Pause_Canvas");
        var pauseGo = Go("PauseButton", pauseCanvas);
        // The Toggle and PauseMenu share one object. Game.Tap flips isOn, which always changes the
        // value, so each tap fires onValueChanged and calls OnMenuStatusChange once, whatever the
        // new value.
        var toggle = Add<Toggle>(pauseGo);
        var pause = Add<PauseMenu>(pauseGo);
        toggle.onValueChanged.AddListener(on => pause.OnMenuStatusChange());
        // The pause panel starts inactive under the active pause canvas.
        pause.MenuPause = Go("PauseMenu_Panel", pauseCanvas, false);
        pause.GameUI = hud;
        pause.Control = control;
        PausePanel(pause.MenuPause, pause, load);

        // End of run screens.
        var finishCanvas = Canvas("Finish_Canvas", null, false);
        var failed = Canvas("Failed_Canvas", null, false);
        var addRestart = Canvas("AddRestartCount_Canvas", null, false);
        var canvasControl = Add<CanvasControl>(Go("CanvasControl"), c =>
        {
            // On game over, CanvasControl is given the HUD and control canvases as the ones to
            // disable.
            c.GameOverDisable = new[] { hud, control };
            c.FinishScren = finishCanvas;
            c._PauseMenu = pause;
            c.Failed_Screen = failed;
            c.AddRestarCountMenu = addRestart;
        });
        // The continue button sits on the restart-count canvas and calls CanvasControl, not the
        // loader.
        Button("ContinueForAdsButton", addRestart, canvasControl.AddRestarCountForCheckPoint);
        Add<UI_FailedScreen>(failed);
        // The failed screen's text starts as LEVEL FAILED. UI_StartFailedText sits on that text
        // object.
        Add<UI_StartFailedText>(Text("FailedReason_Text", failed, "LEVEL FAILED").gameObject);
        Button("Failed_RestartCheckPointButton", failed, load._Restart_for_CheckPoint);
        Button("Failed_RestartButton", failed, load._Restart_loadedLevel);
        Button("Failed_MainMenuButton", failed, load._1_LoadMainMenu);
        FinishScreen(finishCanvas, load);
        // Inside init, c.gameObject is the Confetti object just made, so ConfettiFX becomes its
        // child.
        Add<ConfettiController>(Go("Confetti"), c => c.Confetti = Go("ConfettiFX", c.gameObject));

        // City runs after the HUD exists because it puts the coin text on it. Rival is built only
        // for versus, and End comes last to wake every root.
        City(car, hud);
        if (versus)
            Rival();
        End();
    }

    /// <summary>
    /// Each renderer gets its own material asset named like the object, so Game-visible names and
    /// material names match.
    /// </summary>
    static Renderer Renderer(string name, GameObject parent)
    {
        var r = Add<MeshRenderer>(Go(name, parent));
        r.sharedMaterial = Asset<Material>(name);
        return r;
    }

    static CheckPoint CheckPointAt(string name, float z, bool finish)
    {
        // Checkpoints are roots placed on the road centre at x 0. Each has a collider, a Spawn
        // child for the restart spot and the same beam and icon parts as the crates.
        var go = Go(name);
        go.transform.position = new Vector3(0, 0, z);
        Add<BoxCollider>(go);
        return Add<CheckPoint>(go, c =>
        {
            c.FinishCheckPoint = finish;
            c.CheckTransform = Go("Spawn", go).transform;
            c.LightBeam = Go("LightBeam", go);
            Renderer("Beam", c.LightBeam);
            c.RotatorIcon = Renderer("Icon", go).gameObject;
        });
    }

    static GameObject RestartButton(string name, GameObject parent, LevelManager_LoadLevelFromFunction load)
    {
        // The button's onClick calls the checkpoint restart, and the returned value is its
        // GameObject, since the HUD fields take objects.
        var b = Button(name, parent, load._Restart_for_CheckPoint).gameObject;
        Add<Animator>(b);
        return b;
    }

    static RectTransform RectAt(string name, GameObject parent, float x, float y)
    {
        // RectAt sets the world position of a new RectTransform under the parent. The portrait and
        // iPhone X layouts use it as target spots.
        var rt = Add<RectTransform>(Go(name, parent));
        rt.position = new Vector3(x, y, 0);
        return rt;
    }

    /// <summary>The driving controls: buttons (with 3D touch), tilt and wheel panels, handbrake.</summary>
    static void Controls(GameObject control)
    {
        // ControlChanger sits on the control canvas itself. The button, tilt and steering-wheel
        // panels are children it is given.
        var changer = Add<ControlChanger>(control);
        changer.ButtonControl = Go("ButtonControl", control);
        var touch = Add<_dTouchControll>(changer.ButtonControl);
        var moveButtons = Go("MoveButtons", changer.ButtonControl);
        var steerButtons = Go("SteerButtons", changer.ButtonControl);
        // Move buttons sit on the right at x 1700 and 1500, and steer buttons sit on the left at x
        // 200 and 450, in screen coordinates.
        touch.TouchUpImag = TouchImage("TouchUp", moveButtons, 1700, 300);
        touch.TouchDownImag = TouchImage("TouchDown", moveButtons, 1500, 200);
        touch.TouchLeftImag = TouchImage("TouchLeft", steerButtons, 200, 200);
        touch.TouchRighitImag = TouchImage("TouchRight", steerButtons, 450, 200);
        changer.AccControl = Go("AccControl", control);
        changer.AnAccControl = Add<Animator>(changer.AccControl);
        // The tilt and wheel panels both get a RectTransform offset 100 down from their anchor.
        Add<RectTransform>(changer.AccControl).anchoredPosition = new Vector2(0, -100);
        Add<TiltAcelerometrSwitch>(changer.AccControl, t => t.text = Text("TiltSens_Text", changer.AccControl));
        changer.SteeringWheelControl = Go("SteeringWheelControl", control);
        changer.AnSteeringWheelControl = Add<Animator>(changer.SteeringWheelControl);
        Add<RectTransform>(changer.SteeringWheelControl).anchoredPosition = new Vector2(0, -100);
        // The sensitivity text is a child of the canvas, not of the Sensitivity object, and the
        // Next and Prev buttons call that switch.
        var sens = Add<SteeringWheelSwitch>(Go("Sensitivity", control), s => s.text = Text("Sensitivity_Text", control));
        Button("SensitivityNext", control, sens.Next);
        Button("SensitivityPrev", control, sens.Prev);

        var hb = Image("HandBrakeButton", control);
        // The handbrake image is handed to HandBrakeUI with red as its colour.
        var hbUi = Add<HandBrakeUI>(hb.gameObject, h =>
        {
            h.image = hb;
            h.colorimage = Color.red;
        });
        var trigger = Add<EventTrigger>(hb.gameObject);
        // Pointer down calls HBrakeOn and pointer up calls HBrakeOff, so the brake holds only
        // while pressed.
        trigger.triggers.Add(Entry(EventTriggerType.PointerDown, hbUi.HBrakeOn));
        trigger.triggers.Add(Entry(EventTriggerType.PointerUp, hbUi.HBrakeOff));
        Add<IconsMoveForIphoneX>(hb.gameObject, i =>
        {
            // The left and right spots for the handbrake sit 100 apart in x at height 500.
            i.LeftOrientationPosX = RectAt("HandBrake_LeftPos", control, 1700, 500);
            i.RightOrientationPosX = RectAt("HandBrake_RightPos", control, 1600, 500);
        });
        Add<IconMoveForPortation>(control, i =>
        {
            i.MoveButton = moveButtons;
            i.SteerButtons = steerButtons;
            i.SteeringWheel = changer.SteeringWheelControl;
            i.MovePosition_PortationPos = RectAt("MoveButtons_PortraitPos", control, 800, 300);
            i.Sterring_PortationPos = RectAt("SteerButtons_PortraitPos", control, 300, 300);
            i.SteeringWheel_PortationPos = RectAt("SteeringWheel_PortraitPos", control, 300, 400);
        });
        // moveButtons and steerButtons get their RectTransforms only after the portrait script has
        // been handed them.
        Add<RectTransform>(moveButtons);
        Add<RectTransform>(steerButtons);
        var zone = Add<MousZonePanel>(Go("MouseZone", control));
        var zoneTrigger = Add<EventTrigger>(zone.gameObject);
        // The mouse zone moves up on pointer down and stops on pointer up, the same
        // press-and-release pattern as the handbrake.
        zoneTrigger.triggers.Add(Entry(EventTriggerType.PointerDown, zone.MoveUp));
        zoneTrigger.triggers.Add(Entry(EventTriggerType.PointerUp, zone.NoMove));
    }

    static Image TouchImage(string name, GameObject parent, float x, float y)
    {
        // Each touch image gets a sprite named like itself, with a 200 by 200 rect, and a
        // RectTransform placed at the given screen spot.
        var image = Image(name, parent);
        Add<RectTransform>(image.gameObject).position = new Vector3(x, y, 0);
        image.sprite = Asset<Sprite>(name);
        image.sprite.rect = new Rect(0, 0, 200, 200);
        return image;
    }

    static EventTrigger.Entry Entry(EventTriggerType id, UnityAction call)
    {
        var e = new EventTrigger.Entry { eventID = id };
        // The listener drops the event data and calls the parameterless action, so handbrake and
        // mouse-zone methods can be wired without a BaseEventData parameter.
        e.callback.AddListener(d => call());
        return e;
    }

    static void PausePanel(GameObject panel, PauseMenu pause, LevelManager_LoadLevelFromFunction load)
    {
        // The pause info script lives on the panel, and every text it fills is a direct child of
        // the panel.
        var info = Add<UI_LevelInfoMenuPause>(panel);
        info.Passed_text = Text("Passed_Text", panel);
        info.LevelNum_text = Text("LevelNum_Text", panel);
        info.TimeData_text = Text("TimeData_Text", panel);
        info.GoalNum_text = Text("GoalNum_Text", panel);
        info.Finish_In_Data_text = Text("FinishIn_Text", panel);
        // The versus text starts inactive, so it shows only after a script activates it.
        info.VersusBattle_text = Text("VersusBattle_Text", panel, "VERSUS BATTLE", false);
        var standings = Go("Standings", panel);
        info.VB_Num1_Text = Text("VB_Num1_Text", standings);
        info.VB_Num2_Text = Text("VB_Num2_Text", standings);
        var crates = Go("Crates", panel);
        info.CratesPanel = Images("Crate", crates, 4, 1);
        info.CratesNoDone = Asset<Sprite>("CrateNoDone");
        info.CratesDone = Asset<Sprite>("CrateDone");
        info.Comlete_Crates = Image("Complete_Image", panel);
        info.VersusBattleEnabled = new[] { crates };
        info.VersusBattleDisabled = new[] { standings };
        // Listeners run in the order added, so the restart and main-menu buttons close the pause
        // menu before the loader acts.
        Button("ResumeButton", panel, pause.MenuOff);
        Button("Pause_RestartButton", panel, pause.MenuOff, load._Restart_loadedLevel);
        Button("Pause_MainMenuButton", panel, pause.MenuOff, load._1_LoadMainMenu);

        // The control type row has its own Next and Prev buttons as children.
        var types = Add<ControlTypeSwitch>(Go("ControlTypeRow", panel));
        Button("ControlTypeNext", types.gameObject, types.NextControlType);
        Button("ControlTypePrev", types.gameObject, types.PrevControlType);
        var row = Go("3DTouchRow", panel);
        var dTouch = Add<_DTouchSwitch>(row, d =>
        {
            // The 3D touch switch is handed its own row's RectTransform, set 50 below the row, and
            // the control type row's RectTransform.
            d._DTouchSupported = Add<RectTransform>(row);
            d._DTouchSupported.localPosition = new Vector3(0, -50, 0);
            d.OtheControlSwitch = Add<RectTransform>(types.gameObject);
            d.text = Text("3DTouch_Text", row);
        });
        Button("3DTouchNext", row, dTouch.Next);
    }

    /// <summary>The level complete screen: times, crate opening into cars, the next level.</summary>
    static void FinishScreen(GameObject canvas, LevelManager_LoadLevelFromFunction load)
    {
        // The finish info script and its texts sit on a LevelCompleted child of the finish canvas.
        var done = Go("LevelCompleted", canvas);
        var info = Add<UI_LevelInfoMenu>(done);
        info.LevelNum_text = Text("Finish_LevelNum_Text", done);
        info.BestTimeData_text = Text("Finish_BestTimeData_Text", done);
        info.GoalNum_text = Text("Finish_GoalNum_Text", done);
        info.Finish_In_Data_text = Text("Finish_FinishIn_Text", done);
        info.CratesPanel = Images("FCrate", done, 4, 1);
        // Chained assignment gives the crate and complete fields the same sprite asset: one NoDone
        // and one Done.
        info.CratesNoDone = info.ComleteNoDone = Asset<Sprite>("NoDone");
        info.CratesDone = info.ComleteDone = Asset<Sprite>("Done");
        info.Comlete_Level_Image = Image("CompleteLevel", done);
        info.Comlete_Time_Image = Image("CompleteTime", done);
        info.Comlete_Crates_Image = Image("CompleteCrates", done);
        info.Comlete_Crates = Image("CompleteCratesIcon", done);
        // The win text starts inactive, with YOU WIN! already set.
        var versusWin = Text("VersusWin_Text", done, "YOU WIN!", false).gameObject;
        info.VersusBattleEnabled = new[] { info.GoalNum_text.gameObject };
        info.VersusBattleDisabled = new[] { versusWin };

        // The revenue script sits on the canvas root, and its crate menu, cards and buttons are
        // built below.
        var revenue = Add<MissionFinishRevenue>(canvas);
        revenue.LevelCompletedMenu = done;
        revenue.PositionForLevelInfo_forCrace = Go("LevelInfoPos_Crates", canvas).transform;
        revenue.LevelCompletedText = Text("LevelCompleted_Text", done, "LEVEL COMPLETED");
        revenue.BestTimeText = Text("BestTime_Text", done);
        revenue.BestTimeDataText = Text("BestTimeData_Text", done);
        var crateMenu = revenue.CrateMenu = Go("CrateMenu", canvas);
        revenue.CrateCards_1_5 = new Image[5];
        // There are five cards for one layout and four for the other, all children of the crate
        // menu and all starting hidden.
        for (var i = 0; i < 5; i++)
            revenue.CrateCards_1_5[i] = CarCard("Card_1_5_" + i, crateMenu);
        revenue.CrateCards_2_4 = new Image[4];
        for (var i = 0; i < 4; i++)
            revenue.CrateCards_2_4[i] = CarCard("Card_2_4_" + i, crateMenu);
        // The ads and open buttons call the revenue script, and each gets an Animator. The crate
        // count text is a child of the open button.
        revenue.AdsButton = Button("AdsCrateButton", crateMenu, revenue.OpenCrateForAds).gameObject;
        Add<Animator>(revenue.AdsButton);
        revenue.CrateButton = Button("OpenCrateButton", crateMenu, revenue.OpenCrate).gameObject;
        Add<Animator>(revenue.CrateButton);
        revenue.NumCrateText = Text("NumCrate_Text", revenue.CrateButton);
        revenue.LootBoxisClose = Image("LootBoxClosed", crateMenu);
        revenue.LootBoxisOpen = Image("LootBoxOpen", crateMenu);
        // Exit loads the level manager, Next loads the next level and Restart reloads this level,
        // all through the loader.
        revenue.ExitButton = Button("Finish_ExitButton", canvas, load._4_LoadLevelManager).gameObject;
        Button("NextLevelButton", canvas, load._LoadNextLevel);
        Button("Finish_RestartButton", canvas, load._Restart_loadedLevel);
    }

    static Image CarCard(string name, GameObject parent)
    {
        // Button already adds an Image to the card, and that Image is what the card returns.
        var b = Button(name, parent);
        var icon = Add<IconCarsButton>(b.gameObject, c =>
        {
            c.UsedIconForFinishRevenue = true;
            c.SelectionFrame = Image("Frame", b.gameObject);
        });
        // The click listener is added after the icon script exists, so the card calls
        // SelectButtonFromFinishScreen on it.
        b.onClick.AddListener(icon.SelectButtonFromFinishScreen);
        // The card is deactivated under its parent, so it stays hidden after End until the revenue
        // script shows it.
        b.gameObject.SetActive(false);
        return b.GetComponent<Image>();
    }

    /// <summary>The rival racer on its waypoint route, with a brake zone before the bend.</summary>
    static void Rival()
    {
        // The rival's seven waypoints run along x 5 at z 0, 50, up to 300, so the last one lines
        // up with the finish.
        var route = Add<AIRandomTraficWaypointsContainer>(Go("RivalRoute"));
        for (var i = 0; i < 7; i++)
        {
            var w = Go("Waypoint_" + i, route.gameObject);
            w.transform.position = new Vector3(5, 0, 50 * i);
            // Waypoint_3, at z 150, is the only one tagged as the AI restart point.
            if (i == 3)
                w.tag = "restartAI_CheckPoint";
            route.waypoints.Add(w.transform);
        }
        var zone = Go("BrakeZone");
        // The brake zone at z 120 lies between Waypoint_2 at 100 and Waypoint_3 at 150, and asks
        // for speed 40.
        zone.transform.position = new Vector3(5, 0, 120);
        Add<BoxCollider>(zone);
        Add<AiBrakeZone>(zone, z => z.targetSpeed = 40);

        var rival = Go("RivalCar");
        // The rival carries the traffic bot tag, and its axis controller is set to AI.
        rival.tag = "Car_bot";
        var body = Add<Rigidbody>(rival);
        Add<BoxCollider>(rival);
        Add<AerodynamicResistance>(rival);
        Add<AxisCarController>(rival, a => a.isAI = true);
        Add<Drivetrain>(rival, d =>
        {
            // The drivetrain is given the rival's own Rigidbody and its single wheel as the
            // powered one.
            d.body = body;
            d.poweredWheels = new[] { Add<Wheel>(Go("Wheel", rival)) };
        });
        Add<AiCarController>(rival, a =>
        {
            a.AIRandomTraficWaypointsContainer = route;
            // The rays reach 20 ahead wide, 15 ahead tight and 8 to the side. The rear and brake
            // times are set to 100 and 150.
            a.wideRayLength = 20;
            a.tightRayLength = 15;
            a.sideRayLength = 8;
            a.MoveRearTime = 100;
            a.MoveBrakeTime = 150;
        });
        var model = Go("Model", rival);
        Add<ChangeModelForCarsShop>(model, m =>
        {
            // The shop model script gets empty arrays for move points, wheels and alarms, one
            // exhaust particle system and one lights object.
            m.MoveAnimationForShop = false;
            m.MovePoints = new Transform[0];
            m.PlayerBodyMesh = Add<MeshFilter>(Go("Body", model));
            m.PlayerWheels = new MeshFilter[0];
            m.AllGasSystem = new[] { new ChangeModelForCarsShop.GasSystem { Gas = new[] { Add<ParticleSystem>(Go("Exhaust", model)) } } };
            m.AllLightsForBody = new[] { Go("Lights", model) };
            m.AlarmMision = new AlarmMision[0];
        });
    }
}
