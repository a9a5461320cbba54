// Part of the start, not of the game: the main menu scene's objects.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Builds the main menu scene's objects and wires them into the components that use them. It
    /// makes an event system, a main camera, the menu cars with their two move points, and the main
    /// canvas, whose UI_MainMenuCanvasController receives its four sub-canvases, its top texts and
    /// its buttons. MissionSelect, Showroom and Options then fill those sub-canvases through the
    /// same controller, and End is the last call. The order is needed. MissionSelect must create
    /// StartHint before the event system selects it, and Showroom looks up the menu cars'
    /// ST_MoveMenuCarsForPoints, which must already exist.
    /// </summary>
    static void MainMenu()
    {
        // The event system is kept so that its first selected object can be set once MissionSelect
        // has made the start hint.
        var events = Add<EventSystem>(Go("EventSystem"));
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        Add<AutoQuality>(cam);

        // The two points are roots of their own, made inside this call; Showroom later finds this
        // object by its component and puts the showroom stand under it.
        Add<ST_MoveMenuCarsForPoints>(Go("MenuCars"), m => m.MovePoints = new[] { Go("Point_0").transform, Go("Point_1").transform });

        var main = Canvas("MainMenu_Canvas");
        var menu = Add<UI_MainMenuCanvasController>(main);
        // The four sub-canvases are children of the main canvas and are passed false; Options
        // later takes the options canvas out of this parent.
        menu.GroupSelect_CanvasMenu = Canvas("GroupSelect_Canvas", main, false);
        menu.MissionSelect_CanvasMenu = Canvas("MissionSelect_Canvas", main, false);
        menu.CarsShop_CanvasMenu = Canvas("CarsShop_Canvas", main, false);
        menu.Options_CanvasMenu = Canvas("Options_Canvas", main, false);
        menu.TopMenu_text = Text("TopMenu_Text", main);
        // Back and like are stored as game objects and the two sound buttons as their Image
        // components, so the controller reaches a different part of each.
        menu.BackButton = Button("BackButton", main, menu.BackButton_topMenu).gameObject;
        menu.LikeButton = Button("LikeButton", main, menu.LikeButton_topMenu).gameObject;
        menu.Music_Button = Button("MusicButton", main, menu.MusicVolume_CanvasMenu).GetComponent<Image>();
        menu.SoundEffects_Button = Button("SoundEffectsButton", main, menu.SoundEffectsVolume_CanvasMenu).GetComponent<Image>();
        // The audio source sits on the main canvas itself, not on a button.
        menu.SoundEffects = Add<AudioSource>(main);
        Button("GroupSelectButton", main, menu.Open_GroupSelect_CanvasMenu);
        Button("MissionSelectButton", main, menu.Open_MissionSelect_CanvasMenu);
        Button("CarsShopButton", main, menu.Open_CarsShop_CanvasMenu);

        // A confirm window that opens and closes by its animator; a tap outside the UI closes it.
        var window = Go("InfoWindow", main);
        // The animator and the confirm panel are set inside Add's callback; the returned component
        // then gives UIOpen and UIClose to the two buttons.
        var open = Add<UI_OpenAnimation>(window, o =>
        {
            o.UI_Menu = Add<Animator>(window);
            o.Close_CoinsConfirmWindows_Panel = Go("ConfirmPanel", window, false);
        });
        Button("InfoOpenButton", main, open.UIOpen);
        Button("InfoCloseButton", window, open.UIClose);
        Add<CloseWindowsTouch>(main, c => c.ConfirmWindows = window);

        MissionSelect(menu);
        // Transform.Find only searches direct children by name, so StartHint must stay a direct
        // child of the mission select canvas; if it moves, Find returns null and reading
        // gameObject throws.
        events.firstSelectedGameObject = menu.MissionSelect_CanvasMenu.transform.Find("StartHint").gameObject;
        // Showroom and Options take the same controller and read the canvases assigned above.
        Showroom(menu);
        Options(menu);
        End();
    }

    /// <summary>Group select and mission select: seasons, level rows, level info, versus.</summary>
    static void MissionSelect(UI_MainMenuCanvasController menu)
    {
        // The season list from this resource sets the counts below: one group button and one level
        // page per entry, in list order.
        var modes = Resources.Load<LM_ModeLevelGroups>("LM_ModeLevelGroups").ModeObject_;

        // The older group select: one button per season, its info page and its level pages.
        var groups = menu.GroupSelect_CanvasMenu;
        Add<GraphicRaycaster>(groups);
        var info = Go("Group_info", groups);
        var pages = Go("Levels_Page", groups, false);
        // LM_PageEnabler gets the info page and the level pages; the two buttons that switch
        // between them are bound after the loop.
        var enabler = Add<LM_PageEnabler>(groups, p =>
        {
            p.Group_info = info;
            p.Levels_Page = pages;
        });
        for (var i = 0; i < modes.Count; i++)
        {
            // Each button is named after its season, so a GroupName of X gives Group_X, and its
            // texts and images are children of the button.
            var b = Button("Group_" + modes[i].GroupName, info);
            var g = Add<LevelManager_ModeLevelGroupsButtons>(b.gameObject, x =>
            {
                // The season's index is cast to LM_MisionEnum, so the list order must match the
                // enum: the third entry becomes value 2.
                x.GroupSwitch = (LM_MisionEnum)i;
                x._GroupName = modes[i].GroupName;
                x.ButtonImage = b.GetComponent<Image>();
                x.ButtonText = Text("Name", b.gameObject);
                x.ButtonLevelsText = Text("Levels", b.gameObject);
                x.ButtonStarsText = Text("Stars", b.gameObject);
                x.LockedText = Text("LockedText", b.gameObject, "COMPLETE THE SEASON BEFORE");
                x.Locked_On = Go("Open", b.gameObject);
                x.UnUnLockedImage = Image("LockImage", b.gameObject);
            });
            // The listener is added only after Add returns the component, since ModeSelectedGroups
            // belongs to it.
            b.onClick.AddListener(g.ModeSelectedGroups);
        }
        Button("OpenLevels_Page", info, enabler.OpenLevels_Page);
        Button("OpenGroup_info", pages, enabler.OpenGroup_info);
        // The swipe control sits on its own child of the level pages and is handed to the page
        // switcher, which the next and previous buttons also drive.
        var swipe = Add<SwipeControl>(Go("SwipeControl", pages));
        var paging = Add<LevelManager_LevelsPageSwithButtons>(pages, p => p.swipeControl = swipe);
        Button("NextPage", pages, paging.NextPage);
        Button("PrevPage", pages, paging.PrevPage);

        // Mission select: the seasons carousel, the season's level row, the info panels.
        var canvas = menu.MissionSelect_CanvasMenu;
        // functions is kept for the Play button further down.
        var functions = Add<LevelManager_Functions>(canvas);
        Add<SwipeControl>(canvas);
        Add<CloseInfoWindows_Touch>(canvas);
        var m = Add<UI_MissionSelectMenu>(canvas);
        m.StatusBarSeasons = Image("StatusBarSeasons", canvas);
        m.SeasonsName = Text("SeasonsName", canvas);
        m.SeasonsStatusPercentage = Text("SeasonsStatusPercentage", canvas);
        m.SwithSeasonsButton = Go("SwithSeasons", canvas);
        // Both season switch buttons and the animated arrow are children of SwithSeasons.
        Button("Prev_Season", m.SwithSeasonsButton, m.Prev_Season);
        Button("Next_Season", m.SwithSeasonsButton, m.Next_Season);
        Add<LevelManager_ArrowAnim>(Go("Arrow", m.SwithSeasonsButton));

        // The template lives under an unparented root passed false, and each level page keeps a
        // reference to it as VersusBattleIcon.
        var prefabs = Go("Prefabs", null, false);
        // Its size is fixed at 160 by 160. Its tap is stored as a persistent call because those
        // belong to the button's serialized data and come along when the object is copied, unlike
        // listeners added with AddListener; the method is matched by name on the target object.
        var versus = Add<RectTransform>(Go("VersusBattleIcon", prefabs));
        versus.sizeDelta = new Vector2(160, 160);
        // Its persistent call, which the row's copy keeps: the tap selects the race.
        Add<Button>(versus.gameObject).onClick.m_PersistentCalls.Add(new PersistentCall { target = versus.gameObject, method = "LoadVersusBattle" });
        // LevelNum shows VS, and the selection frame is passed false and carries its own animator.
        Add<VersusBattleButton>(versus.gameObject, v =>
        {
            v.LevelNumTex = Text("LevelNum", versus.gameObject, "VS");
            v.SelectionFrame = Image("SelectionFrame", versus.gameObject, false);
            Add<Animator>(v.SelectionFrame.gameObject);
            v.Lock = Image("Lock", versus.gameObject);
        });
        var rows = Go("GroupLevels", canvas);
        // The container array is sized to the season count, and slot i holds the page named
        // GroupName plus _Page for season i.
        m.groupLevelsContainer = new GameObject[modes.Count];
        for (var i = 0; i < modes.Count; i++)
        {
            var page = m.groupLevelsContainer[i] = Go(modes[i].GroupName + "_Page", rows, false);
            var row = Add<RectTransform>(Go("Levels", page));
            Add<LevelManager_LevelPage>(row.gameObject, p =>
            {
                p.GroupName = modes[i].GroupName;
                // Levels starts empty, and every page shares the one versus template.
                p.Levels = new Transform[0];
                p.VersusBattleIcon = versus.gameObject;
            });
        }
        Add<LevelManager_GroupSelect>(rows);

        // m.LevelInfo is the parent of three panels: the level panel is made without false, and
        // the versus and season panels with it.
        var panels = m.LevelInfo = Go("LevelInfo", canvas);
        var level = Go("LevelInfoMenu", panels);
        m.UI_LevelInfoMenu = Add<UI_LevelInfoMenu>(level, l =>
        {
            l.LevelNum_text = Text("LevelNum_Text", level);
            // BestTime_Object is set on the mission menu inside the level panel's callback,
            // because the two best-time texts are its children.
            m.BestTime_Object = Go("BestTime", level);
            l.BestTimeData_text = Text("BestTimeData_Text", m.BestTime_Object);
            l.Finish_In_Data_text = Text("FinishInData_Text", m.BestTime_Object);
            l.GoalNum_text = Text("GoalNum_Text", level);
            var crates = Go("Crates", level);
            // Starting from 1, this gives Crate_1 to Crate_4.
            l.CratesPanel = Images("Crate_", crates, 4, 1);
            l.CratesNoDone = Asset<Sprite>("CratesNoDone");
            l.CratesDone = Asset<Sprite>("CratesDone");
            l.ComleteNoDone = Asset<Sprite>("ComleteNoDone");
            l.ComleteDone = Asset<Sprite>("ComleteDone");
            l.Comlete_Level_Image = Image("Comlete_Level", level);
            l.Comlete_Time_Image = Image("Comlete_Time", level);
            l.Comlete_Crates_Image = Image("Comlete_Crates", level);
            l.Comlete_Crates = Image("Comlete_CratesIcon", level);
            // Both versus lists start empty, not null.
            l.VersusBattleEnabled = new GameObject[0];
            l.VersusBattleDisabled = new GameObject[0];
        });
        // Locked is set on the mission menu after Add returns.
        m.Locked = Go("Locked", level, false);

        var vs = Go("VersusBattleInfo", panels, false);
        m.UI_VersusBattleInfo = Add<UI_VersusBattleInfo>(vs, v =>
        {
            v.LevelNum_text = Text("VersusName_Text", vs, "VERSUS BATTLE");
            v.BestTimeData_text = Text("VersusBestTime_Text", vs);
            v.GoalNum_text = Text("VersusGoalNum_Text", vs);
            v.Comlete_Text = Text("VersusComlete_Text", vs);
            v.ComleteNoDone = Asset<Sprite>("ComleteNoDone");
            v.ComleteDone = Asset<Sprite>("ComleteDone");
            v.Comlete_VersusBattle_Image = Image("Comlete_VersusBattle", vs);
        });

        var season = Go("SeasonsInfo", panels, false);
        m.UI_SeasonsInfo = Add<UI_SeasonsInfo>(season, s =>
        {
            s.SeasonNameText = Text("SeasonLocked_Text", season);
            s.LockedText = Text("LockedText", season);
            s.LockedText2 = Text("LockedText2", season);
            s.UnUnLockedImage = Image("SeasonLockImage", season);
            s.GoalNum_text = Text("SeasonGoalNum_Text", season);
            s.ComleteNoDone = Asset<Sprite>("ComleteNoDone");
            s.ComleteDone = Asset<Sprite>("ComleteDone");
            s.Comlete_Image = Image("Comlete_Season", season);
        });

        // The buttons under the panels; the two ad buttons show the ads still needed.
        m.Play_Button = Button("Play", canvas, () => functions.UnlockGroupLevels_NonStatic("VersusBattle"), m.LoadLevel).gameObject;
        // The Play button passes two actions in this order: the unlock call for the VersusBattle
        // group, then LoadLevel. The animator is added to that same object.
        Add<Animator>(m.Play_Button);
        m.ShopButton = Button("ShopButton", canvas, menu.Open_CarsShop_CanvasMenu).gameObject;
        Add<Animator>(m.ShopButton);
        m.Shop_Warning_Image = Image("Shop_Warning", m.ShopButton);
        // Each ad button's count text is a child of the button it belongs to.
        m.AdsButtonUnlokedLevel = Button("AdsUnlokedLevel", canvas, m.AdsUnlokedLevel).gameObject;
        m.Ads_data_UnlokedLevel_Text = Text("AdsUnlokedLevel_Text", m.AdsButtonUnlokedLevel);
        m.AdsUnlokedSeason_Button = Button("AdsUnlokedSeason", canvas, m.AdsUnlokedSeason).gameObject;
        m.Ads_data_UnlokedSeasons_Text = Text("AdsUnlokedSeason_Text", m.AdsUnlokedSeason_Button);
        m.PopUpWindow = Go("PopUpWindow", canvas, false);
        Button("ClosePopUpWindow", m.PopUpWindow, m.ClosePopUpWindow);
        // This StartHint is the object that MainMenu makes the event system's first selection.
        Add<LevelManager_DisableStartButton>(Go("StartHint", canvas));

        // The unlock pop-up: a tap outside the UI closes it.
        var popup = Go("UnlockLevelWindow", canvas);
        Add<RectTransform>(popup);
        var unlock = Add<Open_UnlockedLevel>(popup, u =>
        {
            u.UI_Menu = Add<Animator>(popup);
            u.MenuText = Text("UnlockMenu_Text", popup);
            // Unlock_Button calls UnlockedLevel, both No buttons call UIClose, and BuyFuel_Button
            // calls Open_BuyFuel, all methods of this popup's own component.
            u.Unlock_button = Button("Unlock_Button", popup, u.UnlockedLevel).gameObject;
            u.No_button = Button("No_Button", popup, u.UIClose).gameObject;
            u.Fuel_button_No = Button("FuelNo_Button", popup, u.UIClose).gameObject;
            u.BuyFuel_button_Yes = Button("BuyFuel_Button", popup, u.Open_BuyFuel).gameObject;
        });
        // The opener sits on the canvas, outside the popup it opens.
        Button("UnlockInfoButton", canvas, unlock.UIOpen);
    }
}
