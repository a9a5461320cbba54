/*
 * Checks startup: a first launch lands on the main menu with quality 10, control type 1, a top
 * banner request and music playing, while a launch with a stored level keeps that level and
 * applies its camera and shadow settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : Fresh
{
    [Fact]
    public void FirstLaunchRunsTheBenchmarkThenShowsTheMainMenu()
    {
        Game.Start();

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("[MainMenu_Canvas]", Game.Screen());
        Assert.Equal(10, PlayerPrefs.GetInt("QualityLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("ControlType"));
        Assert.Equal("SMART TOP", IronSource.Agent.BannerRequest);
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // Expected volume is 0.8 × 0.65 = 0.52, compared to three decimal places.
        Assert.Equal(0.8f * 0.65f, music.volume, 3);
    }

    [Fact]
    public void LaterLaunchAppliesTheSavedPresetWithoutTheBenchmark()
    {
        PlayerPrefs.SetInt("QualityLevel", 3);
        PlayerPrefs.Save();

        Game.Start();

        Assert.Equal(3, PlayerPrefs.GetInt("QualityLevel"));
        Assert.Equal(190f, Camera.main.farClipPlane);
        Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
        Assert.Equal(50f, QualitySettings.shadowDistance);
    }

    [Fact]
    public void OnlyAStoredMinusOneHidesLowQualityObjects()
    {
        // Each pair is a stored level and whether Details_HighQuality should exist after playing:
        // -1 expects it gone, 1 present.
        foreach (var (level, shown) in new[] { (-1, false), (1, true) })
        {
            PlayerPrefs.SetInt("QualityLevel", level);
            PlayerPrefs.Save();
            LevelTests.Play();
            Assert.Equal(shown, GameObject.Find("Details_HighQuality") != null);
        }
    }
}
