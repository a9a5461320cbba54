/*
 * Runs the level's control options through the pause menu, event triggers and simulated touches,
 * then checks the saved PlayerPrefs values, UI texts and Data fields. Play, Go and Txt come from
 * LevelTests through the static import. Play reaches the first level from a first launch.
 * Play(false) re-enters it through the main-menu button code, which lets a test change engine
 * settings after Game.Start and before the level loads. The last test puts back the screen values
 * it changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static LevelTests;

/// <summary>The driving controls of a level: scheme, sensitivity, 3D touch, handbrake, layouts.</summary>
public class ControlsTests : Fresh
{
    [Fact]
    public void ControlSchemeAndSensitivityAreSavedAndShown()
    {
        // On a first launch the button scheme is active, and the wrap to 1 asserted below shows
        // its number is 1.
        Play();
        Assert.NotNull(Go("ButtonControl"));
        Game.Tap("PauseButton");
        // The new scheme is already saved while paused. The scene objects are checked only after
        // ResumeButton.
        Game.Tap("ControlTypeNext");
        Assert.Equal(2, PlayerPrefs.GetInt("ControlType"));
        Game.Tap("ResumeButton");
        Assert.Null(Go("ButtonControl"));
        Assert.True(Go("SteeringWheelControl").GetComponent<Animator>().GetBool("Open"));
        Assert.Equal("50%", Txt("Sensitivity_Text"));
        // One step adds 10 points (50% to 60%), and the saved wheel factor becomes 1.1. So 50%
        // maps to 1.0 and each step to 0.1.
        Game.Tap("SensitivityNext");
        Assert.Equal("60%", Txt("Sensitivity_Text"));
        Assert.Equal(1.1f, PlayerPrefs.GetFloat("SteeringWheelGfactor"), 3);

        // Tilt keeps its own factor; the scheme wraps from 3 back to 1.
        Game.Tap("PauseButton");
        Game.Tap("ControlTypeNext");
        Game.Tap("ResumeButton");
        Assert.NotNull(Go("AccControl"));
        Assert.Equal("50%", Txt("Sensitivity_Text"));
        // One step down from 50% gives a tilt factor of 0.9, the same 0.1 step in the other
        // direction.
        Game.Tap("SensitivityPrev");
        Assert.Equal(0.9f, Data.TiltAcelerometrGfactor, 3);
        Game.Tap("PauseButton");
        // This is the third Next, taking the scheme from 3 back to 1. That brings back the button
        // controls and removes the tilt object.
        Game.Tap("ControlTypeNext");
        Game.Tap("ResumeButton");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlType"));
        Assert.NotNull(Go("ButtonControl"));
        Assert.Null(Go("AccControl"));
    }

    [Fact]
    public void HandbrakeButtonAndPressureTouchSetTheInputs()
    {
        Play();
        // The handbrake is pressed through its EventTrigger rather than a tap. One frame runs
        // before Data.TouchHBrakeGS is read: 1 while held, 0 after release.
        var hb = Go("HandBrakeButton").GetComponent<EventTrigger>();
        hb.OnPointerDown(new PointerEventData(EventSystem.current));
        EngineHost.RunFrames(1);
        Assert.Equal(1f, Data.TouchHBrakeGS);
        hb.OnPointerUp(new PointerEventData(EventSystem.current));
        EngineHost.RunFrames(1);
        Assert.Equal(0f, Data.TouchHBrakeGS);

        // Pressure support is turned on before the level is loaded again. The 3D touch option is
        // then switched on in the pause menu.
        Game.Start();
        Input.touchPressureSupported = true;
        Play(false);
        Game.Tap("PauseButton");
        Game.Tap("3DTouchNext");
        Assert.Equal(1, PlayerPrefs.GetInt("3dTouch_Control"));
        Assert.Equal("ON", Txt("3DTouch_Text"));
        Game.Tap("ResumeButton");
        // This touch at x 1700 gives a throttle of 0.5 after two frames and marks
        // SkillMissionController.stratUsedTime.
        Input.SetTouches(new Touch { position = new Vector2(1700, 300), pressure = 3.33f, phase = TouchPhase.Began });
        EngineHost.RunFrames(2);
        Assert.Equal(0.5f, Data.TouchThrottleGS, 2);
        Assert.True(SkillMissionController.stratUsedTime);
        // Replacing the touch list with one at x 200 leaves the throttle at 0 and the steering at
        // full left, -1.
        Input.SetTouches(new Touch { position = new Vector2(200, 200), pressure = 6.66f, phase = TouchPhase.Began });
        EngineHost.RunFrames(2);
        Assert.Equal(0f, Data.TouchThrottleGS);
        Assert.Equal(-1f, Data.TouchSteerGS);
        Input.SetTouches();
    }

    [Fact]
    public void PortraitAndWideScreenLayoutsMoveTheControls()
    {
        Game.Start();
        // Portrait mode and a 2436 x 1125 screen are set before the level loads, so the control
        // positions below come from these values.
        Data.PortationMode = true;
        Screen.width = 2436;
        Screen.height = 1125;
        Play(false);
        Assert.Equal(new Vector3(800, 300, 0), Go("MoveButtons").transform.position);
        Assert.NotNull(Go("RestartCheckPoint_Portrait"));
        Assert.Null(Go("RestartCheckPoint_Landscape"));
        Assert.Equal(new Vector3(1700, 500, 0), Go("HandBrakeButton").transform.position);
        // Turning to LandscapeRight moves the handbrake from x 1700 to 1600, which is checked
        // after 2.1 s have run.
        Screen.orientation = ScreenOrientation.LandscapeRight;
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(new Vector3(1600, 500, 0), Go("HandBrakeButton").transform.position);

        // These screen values are put back by hand. Fresh renews only the PlayerPrefs file.
        Data.PortationMode = false;
        Screen.width = 1920;
        Screen.height = 1080;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
