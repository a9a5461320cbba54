// Part of the start, not of the game: the main menu's options canvas (audio, language, eco mode, game mode, pages),
// the walker menu (MainMenu_Controller, its cameras and tagged objects), the statistics, daily bonus and mode select
// canvases, the developer tools, and the Options scene with the music slider.
using AutoLocalization;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Builds the options side of the main menu around one MainMenu_Controller. It first makes the
    /// roots that the controller finds by tag and name, the walker with its spline mover, and three
    /// cameras, then the controller, whose canvas fields are filled here and by Statistics and
    /// DailyBonusCanvas. The options canvas, made under the main canvas in MainMenu, is moved to
    /// the root. It gets audio, language with eco mode, and game mode pages, each bound to a switch
    /// component's methods. Options() builds the separate options scene, and Localized adds a
    /// TextLocalizer to a new text.
    /// </summary>
    static void Options(UI_MainMenuCanvasController menu)
    {
        // main is the main canvas, the object the UI_MainMenuCanvasController was added to.
        var main = menu.gameObject;

        // What MainMenu_Controller finds by tag and name when it wakes: these roots wake before it.
        var walker = Go("Walker");
        Add<splineMove>(walker);
        Go("Directional Light").tag = "Directional_Light";
        Go("Options_Menu_Object").tag = "OptionsMenu";
        Go("CarsShop_Menu_Object").tag = "CarsShop_Menu_Object";
        var walkerCam = Go("Walker_Camera");
        Add<Camera>(walkerCam);
        // The walker camera is aimed at the walker's transform.
        Add<LookAtTarget>(walkerCam, l => l.target = walker.transform);
        var optionsCam = Go("Options_Menu_Camera");
        Add<Camera>(optionsCam);
        Add<AudioListener>(optionsCam);
        // Only the options camera gets an audio listener, and its look targets come in this order:
        // mission select first, showroom second.
        Add<CamSmoothLookAt>(optionsCam, c => c.Targets = new[] { Go("MissionSelect_Target").transform, Go("CarsShop_Target").transform });
        Add<Camera>(Go("CarsShop_Camera"));

        var ctl = Add<MainMenu_Controller>(Go("MainMenu_Controller"));
        ctl.MainMenu_Canvas = main;
        ctl.CarsShop_Canvas = menu.CarsShop_CanvasMenu;
        // ButtonUI is an empty array, not null.
        ctl.ButtonUI = new GameObject[0];
        Button("OptionsButton", main, ctl.OpenOptions_Menu);
        Button("StatisticsButton", main, ctl.OpenGameStatistic_Menu);
        Button("ModeSelectButton", main, ctl.OpenMode_Select_Menu);

        // The options canvas is opened by the walker menu, which hides the main canvas: so it is a root of its own.
        var opts = menu.Options_CanvasMenu;
        // An inactive parent makes every child inactive in the hierarchy, so staying under main
        // would hide this canvas with it; passing false keeps its local position, rotation and
        // scale unchanged.
        opts.transform.SetParent(null, false);
        ctl.Options_Menu_Canvas = opts;
        Button("OptionsBackButton", opts, ctl.OpenMain_Menu);
        Localized("Options_Title", opts, "OPTIONS");
        Add<VersionAutoText>(Text("Version_Text", opts).gameObject);
        Add<AudioSource>(opts);
        Add<SoundEffectsVolumeChanger>(opts);
        // The swipe control is added to the same canvas inside the callback and given to the page
        // switcher.
        var pages = Add<Options_PageButtonsSwitch>(opts, p => p.swipeControl = Add<SwipeControl>(opts));
        // The switcher keeps the buttons' objects as its icons, while the clicks call its own Next
        // and Prev.
        pages.PageNext_icon = Button("OptionsPageNext", opts, pages.Next).gameObject;
        pages.PagePrev_icon = Button("OptionsPagePrev", opts, pages.Prev).gameObject;

        var audio = Go("Page_Audio", opts);
        // Each stepper's value text is a child of the stepper, set in the callback before its two
        // buttons are bound.
        var music = Add<MusicSwitch>(Go("Music_Stepper", audio), m => m.text = Text("Music_Value", m.gameObject));
        Button("MusicNext", audio, music.Next);
        Button("MusicPrev", audio, music.Prev);
        var effects = Add<SoundEffectsSwitch>(Go("SoundEffects_Stepper", audio), m => m.text = Text("SoundEffects_Value", m.gameObject));
        Button("SoundEffectsNext", audio, effects.Next);
        Button("SoundEffectsPrev", audio, effects.Prev);

        // The language buttons turn their page off and on after the switch, so its texts are localized again.
        var language = Go("Page_Language", opts);
        var round = Add<LanguageRoundSwitch>(language);
        Add<SetTextOnAwake>(Localized("Language_Value", language, "Language").gameObject);
        // The actions run in the order given: switch the language, then turn the page off, then
        // turn it on again.
        Button("LanguageNext", language, round.NextLanguage, () => language.SetActive(false), () => language.SetActive(true));
        Button("LanguagePrev", language, round.PrevLanguage, () => language.SetActive(false), () => language.SetActive(true));
        // The label's key is used as it stands.
        Localized("EcoMode_Label", language, "BattarySave");
        var eco = Add<EcoModeEffectsSwitch>(Go("EcoMode", language), e => e.text = Text("EcoMode_Value", e.gameObject));
        Button("EcoModeNext", language, eco.Next);
        Button("EcoModePrev", language, eco.Prev);
        // Five buttons, one per game mode method, all children of the game mode page.
        var modes = Add<GameModeChanger>(Go("Page_GameMode", opts));
        Button("GameMode_1", modes.gameObject, modes.SelectGameMode1);
        Button("GameMode_2", modes.gameObject, modes.SelectGameMode2);
        Button("GameMode_3", modes.gameObject, modes.SelectGameMode3);
        Button("GameMode_4", modes.gameObject, modes.SelectGameMode4);
        Button("GameMode_5", modes.gameObject, modes.SelectGameMode5);

        // The mode select canvas is a root like the options canvas and is passed false; its back
        // button calls the controller's own back method.
        var modeSelect = ctl.Mode_Select_Canvas = Canvas("Mode_Select_Canvas", null, false);
        Button("ModeSelectBackButton", modeSelect, ctl.BackButtonInMode_Select_Menu);

        // Each helper sets its own canvas on the controller.
        Statistics(ctl);
        DailyBonusCanvas(ctl, main);

        Add<UI_Text_Select_Car_Level>(Text("SelectCar_Text", menu.CarsShop_CanvasMenu).gameObject);

        // Developer tools: speed keys everywhere; the test buttons only when the remote setting asks for them.
        Add<GameSpeed>(Go("GameSpeed"));
        // The panel is passed false and stored on the controller as DevTestButton.
        var dev = ctl.DevTestButton = Go("DevTest_Panel", main, false);
        var tests = Add<TestButtons>(dev);
        Button("AddXP", dev, tests._AddXP);
        Button("AddGold", dev, tests._AddGold);
        // testDebug is added and its Debug_ bound in one step.
        Button("DebugButton", dev, Add<testDebug>(dev).Debug_);
        var changer = Add<GameSpeedChanger>(dev);
        // Plus and Minus hold the Button components, not their objects.
        changer.Plus = Button("GameSpeedPlus", dev, changer.PlusTime);
        changer.Minus = Button("GameSpeedMinus", dev, changer.MinusTime);
    }

    /// <summary>The options scene that _6_LoadOption loads: the music slider and the volume texts, saved on the way back.</summary>
    static void Options()
    {
        // The scene has a single canvas carrying both the saver and the loader, so one back button
        // can call each.
        var canvas = Canvas("Options_Canvas");
        var save = Add<SaveAudioChange>(canvas);
        var load = Add<LevelManager_LoadLevelFromFunction>(canvas);
        Add<MusicVolumeSlider>(Add<Slider>(Go("MusicVolumeSlider", canvas)).gameObject);
        Add<MusicVolumeCoefText>(Text("MusicVolumeCoefText", canvas).gameObject);
        Add<SoundEffectsVolumeCoefText>(Text("SoundEffectsVolumeCoefText", canvas).gameObject);
        // SaveAudio runs before the call that loads MainMenu by name, so the change is saved
        // before the scene is left.
        Button("Options_BackButton", canvas, save.SaveAudio, () => load.BackButtonInLevelManager_string("MainMenu"));
        End();
    }

    /// <summary>
    /// Makes a text, adds a TextLocalizer that looks up the text by key, and returns the text so
    /// callers can add more components, as the language value does.
    /// </summary>
    static Text Localized(string name, GameObject parent, string key)
    {
        var text = Text(name, parent);
        Add<TextLocalizer>(text.gameObject, t =>
        {
            t.StringId = true;
            t.StringKey = key;
        });
        return text;
    }

    static void Statistics(MainMenu_Controller ctl)
    {
        // A root canvas passed false; every statistic text is a direct child of it, and the close
        // button goes back through OpenMain_Menu.
        var canvas = ctl.GameStatistic_Canvas = Canvas("GameStatistic_Canvas", null, false);
        Add<GameStatistic>(canvas, s =>
        {
            s.GameStatisticText = Text("GameStatistic_Title", canvas);
            s.TotalCoinEarn = Text("TotalCoinEarn", canvas);
            s.TotalGoldEarn = Text("TotalGoldEarn", canvas);
            s.TotalTraveledDistance = Text("TotalTraveledDistance", canvas);
            s.TotalDrivingTime = Text("TotalDrivingTime", canvas);
            s.TotalAverageSpeed = Text("TotalAverageSpeed", canvas);
            s.TotalFuelSpend = Text("TotalFuelSpend", canvas);
            s.TotalTasksStarted = Text("TotalTasksStarted", canvas);
            s.TotalTasksFinished = Text("TotalTasksFinished", canvas);
            s.TotalCarHit = Text("TotalCarHit", canvas);
            s.TotalPedestrianHit = Text("TotalPedestrianHit", canvas);
            s.AllLicense = Text("AllLicense", canvas);
        });
        Button("StatisticCloseButton", canvas, ctl.OpenMain_Menu);
    }

    /// <summary>Seven day slots; the main menu's button shows the calendar over the menu.</summary>
    static void DailyBonusCanvas(MainMenu_Controller ctl, GameObject main)
    {
        // A root canvas passed false: the main menu's button only activates it, while closing goes
        // through OpenMain_Menu.
        var canvas = ctl.DailyBonus_Canvas = Canvas("DailyBonus_Canvas", null, false);
        Button("DailyBonusButton", main, () => canvas.SetActive(true));
        Button("DailyBonusCloseButton", canvas, ctl.OpenMain_Menu);
        var bonus = Add<DailyBonus>(canvas);
        // Every per-day array has days entries, and index i is the slot named Day_(i+1).
        const int days = 7;
        bonus.Button_Day = new Button[days];
        bonus.Image_Day = new Image[days];
        bonus.Text_Day = new Text[days];
        bonus.CoinsImage = new Image[days];
        bonus.GoldImage = new Image[days];
        bonus.CoinsText = new Text[days];
        bonus.GoldText = new Text[days];
        bonus.BackGroundImage = new Image[days];
        bonus.GetText = new Text[days];
        bonus.OpenButtonIcon = Asset<Sprite>("OpenButtonIcon");
        bonus.LockButtonIcon = Asset<Sprite>("LockButtonIcon");
        for (var i = 0; i < days; i++)
        {
            // value is declared inside the loop, so each lambda keeps its own copy. Day_3 passes
            // 300 to GetBonus_button, shows 300 $ and has a gold text of 3.
            var value = (i + 1) * 100;
            var day = bonus.Button_Day[i] = Button("Day_" + (i + 1), canvas, () => bonus.GetBonus_button(value));
            day.interactable = false; // until the calendar opens today's slot
            // RectTransform is added to the button's own object.
            Add<RectTransform>(day.gameObject);
            var slot = day.gameObject;
            bonus.BackGroundImage[i] = Image("Background", slot);
            bonus.Image_Day[i] = Image("Icon", slot);
            bonus.Text_Day[i] = Text("DayText", slot);
            bonus.CoinsImage[i] = Image("Coins", slot);
            bonus.GoldImage[i] = Image("Gold", slot);
            bonus.CoinsText[i] = Text("CoinsText", slot, value + " $");
            bonus.GoldText[i] = Text("GoldText", slot, (i + 1).ToString());
            bonus.GetText[i] = Text("GetText", slot);
        }
    }
}
