/*
 * Checks main menu navigation: page buttons, the top title text, back, the rate link, the start
 * hint, and windows that a touch outside the UI closes. StartAtMainMenu clears the static page
 * flags of UI_MainMenuCanvasController before Game.Start, because the menu opens on a page those
 * flags name. TapOutside plays a full touch at (500, 500): began, ended, then an empty list, with
 * one frame after each.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 2: the main menu's pages, back, the rate link and the windows a tap outside closes.</summary>
public class MenuTests : Fresh
{
    static void StartAtMainMenu()
    {
        UI_MainMenuCanvasController.GroupSelectisOpened = UI_MainMenuCanvasController.MissionSelectisOpened = false;
        UI_MainMenuCanvasController.CarsShopisOpened = UI_MainMenuCanvasController.OptionsisOpened = false;
        Game.Start();
    }

    static string Top() => GameObject.Find("TopMenu_Text").GetComponent<Text>().text;

    static void TapOutside()
    {
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) });
        EngineHost.RunFrames(1);
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(500, 500) });
        EngineHost.RunFrames(1);
        Input.SetTouches();
        EngineHost.RunFrames(1);
    }

    [Fact]
    public void MenuButtonsSwitchThePageAndBackReturns()
    {
        StartAtMainMenu();

        // Group select hides BackButton.
        Game.Tap("GroupSelectButton");
        Assert.Equal("GROUP SELECT", Top());
        Assert.Contains("[GroupSelect_Canvas]", Game.Screen());
        Assert.Null(GameObject.Find("BackButton"));
        // On a first launch the Season2 tap does not count, so Tap returns false.
        Assert.False(Game.Tap("Group_Season2"));

        // Season1 opens mission select, closes group select and saves "Season1" as SelectedGroups.
        Game.Tap("Group_Season1");
        Assert.Equal("MISSION SELECT", Top());
        Assert.DoesNotContain("[GroupSelect_Canvas]", Game.Screen());
        Assert.Equal("Season1", PlayerPrefs.GetString("SelectedGroups"));

        Game.Tap("CarsShopButton");
        Assert.Equal("CAR SHOWROOM", Top());
        // The showroom hides LikeButton. Back on mission select it is there again, and it is
        // tapped below.
        Assert.Null(GameObject.Find("LikeButton"));
        Game.Tap("BackButton");
        Assert.Equal("MISSION SELECT", Top());
        Assert.Contains("[MissionSelect_Canvas]", Game.Screen());

        // The rate button opens a store page through Application.OpenURL and logs the
        // CLICK_RATE_MAIN event.
        var log = Log(() => Game.Tap("LikeButton"));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=", log);
        Assert.Contains("CLICK_RATE_MAIN", log);
    }

    [Fact]
    public void OpenWindowsCloseOnATapOutsideTheUi()
    {
        StartAtMainMenu();
        Game.Tap("InfoOpenButton");
        Assert.NotNull(GameObject.Find("ConfirmPanel"));
        TapOutside();
        Assert.Null(GameObject.Find("ConfirmPanel"));

        Game.Tap("MissionSelectButton");
        var window = GameObject.Find("UnlockLevelWindow").GetComponent<Animator>();
        Game.Tap("UnlockInfoButton");
        Assert.True(window.GetBool("Open"));
        // After onClick, the next outside touch leaves the window open. After offClick, the same
        // touch closes it.
        Game.Tap("UnlockLevelWindow:onClick");
        TapOutside();
        Assert.True(window.GetBool("Open"));
        Game.Tap("UnlockLevelWindow:offClick");
        TapOutside();
        Assert.False(window.GetBool("Open"));
    }

    [Fact]
    public void TheStartHintGoesWhenAnotherButtonIsPressed()
    {
        UI_MainMenuCanvasController.GroupSelectisOpened = UI_MainMenuCanvasController.CarsShopisOpened = false;
        // Other page flags are cleared, but this one stays set.
        UI_MainMenuCanvasController.MissionSelectisOpened = true; // back from a level: mission select opens at once
        Game.Start();
        // The hint is the EventSystem's selected object when mission select opens.
        var hint = EventSystem.current.currentSelectedGameObject;
        Assert.True(hint.activeInHierarchy);

        Game.Tap("Level 1");

        // Unity's overloaded == reports a destroyed object as null, which shows the level tap
        // destroyed the hint.
        Assert.True(hint == null);
    }
}
