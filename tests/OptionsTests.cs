/*
 * Covers the options screens: the music and effects steppers, the options scene slider, eco and
 * game mode, language, and the walker menu's canvases and cameras. Restart shuts the engine down
 * and calls Game.Start again on the prefs file Fresh chose for the test. Values read after it can
 * come only from what was saved. The asserted volumes show the Music source playing at the saved
 * music level times 0.65.
 */
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 29-31 (audio, other options, language) and the walker menu of job 2.</summary>
public class OptionsTests : Fresh
{
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static void Restart()
    {
        // Shutdown before Game.Start acts as a relaunch that keeps this test's PlayerPrefs file.
        EngineHost.Shutdown();
        Game.Start();
    }

    [Fact]
    public void MusicAndEffectsSteppersAreSavedAppliedAndSurviveARestart()
    {
        Game.Start();
        Game.Tap("OptionsButton");
        Assert.Equal("80%", Shown("Music_Value"));
        // One step down takes music from 80% to 70%. The effects Next then Prev leaves 90%, and
        // the Music source plays 0.7 × 0.65 = 0.455.
        Game.Tap("MusicPrev");
        Game.Tap("SoundEffectsNext");
        Game.Tap("SoundEffectsPrev");

        Assert.Equal("70%", Shown("Music_Value"));
        Assert.Equal("90%", Shown("SoundEffects_Value"));
        Assert.Equal(0.7f * 0.65f, GameObject.Find("Music").GetComponent<AudioSource>().volume, 4);
        // After the relaunch, music still shows 70% and effects read 0.9 from the prefs.
        Restart();
        Game.Tap("OptionsButton");
        Assert.Equal("70%", Shown("Music_Value"));
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("SoundEffectsVolume"), 4);
    }

    [Fact]
    public void MusicStepperStopsAtOffAndTheMenuToggleRestoresSixtyFivePercent()
    {
        Game.Start();
        Game.Tap("OptionsButton");
        // Eight steps take 80% to 0. The ninth shows that the value stays at the bottom: it reads
        // OFF and 0 is saved.
        for (var i = 0; i < 9; i++)
            Game.Tap("MusicPrev", 0.1f);
        Assert.Equal("OFF", Shown("Music_Value"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));

        Game.Tap("OptionsBackButton");
        // The menu toggle turns music back on at 0.65, not at the earlier 80%. Its image is
        // disabled, while the effects toggle, now at 0, has its image enabled.
        Game.Tap("MusicButton");
        Assert.Equal(0.65f, PlayerPrefs.GetFloat("MusicVolume"), 4);
        Assert.False(GameObject.Find("MusicButton").GetComponent<Image>().enabled);
        Game.Tap("SoundEffectsButton");
        Assert.Equal(0f, PlayerPrefs.GetFloat("SoundEffectsVolume"));
        Assert.True(GameObject.Find("SoundEffectsButton").GetComponent<Image>().enabled);
    }

    [Fact]
    public void OptionsSceneSliderShowsAndSavesTheMusicVolume()
    {
        LevelTests.Play();
        Game.Tap("LevelManager:_6_LoadOption");
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
        Assert.Equal("80%", Shown("MusicVolumeCoefText"));

        // Setting the slider to 0.3 shows 30% and plays 0.3 × 0.65 = 0.195. After
        // Options_BackButton returns to MainMenu, 0.3 is in the prefs.
        GameObject.Find("MusicVolumeSlider").GetComponent<Slider>().value = 0.3f;
        EngineHost.RunFrames(2);
        Assert.Equal("30%", Shown("MusicVolumeCoefText"));
        Assert.Equal(0.3f * 0.65f, GameObject.Find("Music").GetComponent<AudioSource>().volume, 4);
        Game.Tap("Options_BackButton");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"), 4);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EcoModeGameModeAndPagesAreSavedAndReadBack()
    {
        Game.Start();
        Game.Tap("OptionsButton");
        // Eco mode starts ON. The first page has no Prev button, and two Next taps reach the last
        // page, which has no Next.
        Assert.Equal("ON", Shown("EcoMode_Value"));
        Assert.Null(GameObject.Find("OptionsPagePrev"));
        Game.Tap("EcoModeNext");
        Game.Tap("OptionsPageNext");
        Game.Tap("OptionsPageNext");
        // GameMode_3 saves 3, and the eco switch saved 0.
        Game.Tap("GameMode_3");

        Assert.Null(GameObject.Find("OptionsPageNext"));
        Assert.Equal(0, PlayerPrefs.GetInt("EcoMode"));
        Assert.Equal(3, PlayerPrefs.GetInt("GameMode"));
        Game.Tap("OptionsBackButton");
        // Reopening options starts again on the first page and reads OFF from the saved value. One
        // Next turns it back ON.
        Game.Tap("OptionsButton");
        Assert.Equal("OFF", Shown("EcoMode_Value"));
        Assert.Null(GameObject.Find("OptionsPagePrev"));
        Game.Tap("EcoModeNext");
        Assert.Equal("ON", Shown("EcoMode_Value"));
    }

    [Fact]
    public void LanguageSwitchChangesTextsAndIsRememberedAtTheNextStart()
    {
        Game.Start();
        Game.Tap("OptionsButton");
        // One step from English gives Chinese, and the save key holds "Chinese". A key with no row
        // is returned unchanged by GetText.
        Game.Tap("LanguageNext");

        Assert.Equal("中文", Shown("Language_Value"));
        Assert.Equal("节能模式", Shown("EcoMode_Label"));
        Assert.Equal("Chinese", PlayerPrefs.GetString("UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY"));
        Assert.Equal("NoRowKey", TextLocalizerFunctions.GetText("NoRowKey"));
        // After the relaunch, the title and the eco value are shown in the saved language.
        Restart();
        Game.Tap("OptionsButton");
        Assert.Equal("设置", Shown("Options_Title"));
        Assert.Equal("开", Shown("EcoMode_Value"));
    }

    [Fact]
    public void LanguageButtonsCycleTheOfferedLanguagesAndStopAtTheFirst()
    {
        Game.Start();
        Game.Tap("OptionsButton");
        // Prev at English stays at English, the first language.
        Game.Tap("LanguagePrev");
        Assert.Equal("English", Shown("Language_Value"));
        var seen = "";
        // Four Next taps run through the three other offered languages and wrap back to English.
        for (var i = 0; i < 4; i++)
        {
            Game.Tap("LanguageNext", 0.1f);
            seen += Shown("Language_Value") + " ";
        }
        Assert.Equal("中文 Русский Українська English ", seen);
    }

    [Fact]
    public void WalkerMenuSwitchesCanvasesAndCameras()
    {
        Game.Start();
        Game.Tap("OptionsButton");
        // Options shows its own camera, hides the walker camera and the main canvas, and pauses
        // the splineMove walker.
        Assert.NotNull(GameObject.Find("Options_Menu_Camera"));
        Assert.Null(GameObject.Find("Walker_Camera"));
        Assert.Null(GameObject.Find("MainMenu_Canvas"));
        Assert.True(Object.FindObjectOfType<splineMove>().IsPaused);

        // Going back swaps the cameras again and resumes the walker.
        Game.Tap("OptionsBackButton");
        Assert.NotNull(GameObject.Find("Walker_Camera"));
        Assert.Null(GameObject.Find("Options_Menu_Camera"));
        Assert.False(Object.FindObjectOfType<splineMove>().IsPaused);
        // The statistics and mode select canvases each open and close back to MainMenu_Canvas.
        Game.Tap("StatisticsButton");
        Assert.Contains("[GameStatistic_Canvas]", Game.Screen());
        Game.Tap("StatisticCloseButton");
        Game.Tap("ModeSelectButton");
        Assert.Contains("[Mode_Select_Canvas]", Game.Screen());
        Game.Tap("ModeSelectBackButton");
        Assert.Contains("[MainMenu_Canvas]", Game.Screen());
        Assert.DoesNotContain("Mode_Select", Game.Screen());

        // Opening the car shop through its controller method turns off the Directional Light. The
        // main menu turns it back on and the shop camera off.
        Game.Tap("MainMenu_Controller:OpenCarsShop_Menu");
        Assert.Null(GameObject.Find("Directional Light"));
        Game.Tap("MainMenu_Controller:OpenMain_Menu");
        Assert.NotNull(GameObject.Find("Directional Light"));
        Assert.Null(GameObject.Find("CarsShop_Camera"));
    }
}
