// Part of the start, not of the game: the main menu's the options canvas, language, daily bonus and statistics canvases, the walker menu.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Options(UI_MainMenuCanvasController menu)
    {
    }
}
