// Part of the start, not of the game: the scenes the game loads, as builders of the objects each scene
// holds and the fields its editor file sets. Only what the scripts look up or reference is here.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, "Boot", Boot);
        EngineHost.RegisterScene(1, "Loading", Loading);
        EngineHost.RegisterScene(2, "MainMenu", MainMenu);
        EngineHost.RegisterScene(3, "FpsTest", FpsTest);
        EngineHost.RegisterScene(4, "Level_1", () => Level(false));
        EngineHost.RegisterScene(5, "Versus_1", () => Level(true));
        EngineHost.RegisterScene(6, "Options", Options);
    }

    /// <summary>First-run defaults, remote settings and the music player, then on to the main menu.</summary>
    static void Boot()
    {
        var boot = Go("Boot");
        Add<PlayerPrefsCheck>(boot);
        Add<SetLanguageForFirstStart>(boot);
        Add<RemoteSettingData>(boot);
        Add<LevelManager_LoadLevelOnStart>(boot, l => l.LevelName = "MainMenu");
        var music = Go("Music");
        Add<AudioSource>(music);
        Add<RandomMusicPlayer>(music, m =>
        {
            m.MenuTracks = new[] { Asset<AudioClip>("MenuTrack") };
            m.MusicTracks = new[] { Asset<AudioClip>("MusicTrack_1"), Asset<AudioClip>("MusicTrack_2") };
        });
        End();
    }

    static void Loading()
    {
        Add<LevelManager_LoadSceneFromLoadingScreen>(Go("Loader"));
        End();
    }

    /// <summary>The first-launch benchmark: measures the frame rate, saves QualityLevel, back to the menu.</summary>
    static void FpsTest()
    {
        var canvas = Canvas("FpsTest_Canvas");
        var cam = Go("Main Camera");
        Add<Camera>(cam);
        Add<AutoQualityTest>(cam, t =>
        {
            t.FpsText = Text("FpsText", canvas);
            t.CurrentFpsText = Text("CurrentFpsText", canvas);
        });
        End();
    }
}
