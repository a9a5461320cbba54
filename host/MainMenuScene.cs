// Part of the start, not of the game: the main menu scene's objects.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void MainMenu()
    {
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        Add<AutoQuality>(cam);

        Add<ST_MoveMenuCarsForPoints>(Go("MenuCars"), m => m.MovePoints = new[] { Go("Point_0").transform, Go("Point_1").transform });

        var main = Canvas("MainMenu_Canvas");
        var menu = Add<UI_MainMenuCanvasController>(main);
        menu.GroupSelect_CanvasMenu = Canvas("GroupSelect_Canvas", main, false);
        menu.MissionSelect_CanvasMenu = Canvas("MissionSelect_Canvas", main, false);
        menu.CarsShop_CanvasMenu = Canvas("CarsShop_Canvas", main, false);
        menu.Options_CanvasMenu = Canvas("Options_Canvas", main, false);
        menu.TopMenu_text = Text("TopMenu_Text", main);
        menu.BackButton = Button("BackButton", main, menu.BackButton_topMenu).gameObject;
        menu.LikeButton = Button("LikeButton", main, menu.LikeButton_topMenu).gameObject;
        menu.Music_Button = Button("MusicButton", main, menu.MusicVolume_CanvasMenu).GetComponent<Image>();
        menu.SoundEffects_Button = Button("SoundEffectsButton", main, menu.SoundEffectsVolume_CanvasMenu).GetComponent<Image>();
        menu.SoundEffects = Add<AudioSource>(main);
        Button("GroupSelectButton", main, menu.Open_GroupSelect_CanvasMenu);
        Button("MissionSelectButton", main, menu.Open_MissionSelect_CanvasMenu);
        Button("CarsShopButton", main, menu.Open_CarsShop_CanvasMenu);
        MissionSelect(menu);
        Showroom(menu);
        Options(menu);
        End();
    }

    /// <summary>Group select and mission select: seasons, level rows, level info, versus.</summary>
    static void MissionSelect(UI_MainMenuCanvasController menu)
    {
    }
}
