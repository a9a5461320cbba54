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
    }
}
