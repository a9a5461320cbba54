// Part of the start, not of the game: the main menu's the car showroom canvas: car groups, icons, preview model, crate window, upgrades.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Showroom(UI_MainMenuCanvasController menu)
    {
    }
}
