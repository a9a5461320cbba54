// Part of the start, not of the game: a mission level scene's objects (versus: with a rival racer).
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Level(bool versus)
    {
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        End();
    }
}
