/*
 * Runs a short benchmark scene and stores a graphics quality level for later scenes. Start mutes
 * audio, caps the frame rate at 60 and forces heavy shadow and draw-distance settings. Update
 * averages the frame rate after the first second, and once past three seconds GetQuality maps that
 * average to a level from 1 to 10. SetQuality then applies the matching AutoQualityPresets call
 * and uses its return value as the camera's far clip distance. The level is saved in PlayerPrefs
 * under QualityLevel, ExitFpsTest restores volume and loads MainMenu, and IsSaved limits the
 * pick-and-save step to one run.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoQualityTest : MonoBehaviour
{
    
    private float FpsSumm;
    private float TimeSumm;
    private float FPS;
    private int QualityLevel = 1;
    private Camera _Camera;
    private float Timer;


    public Text FpsText;
    public Text CurrentFpsText;
    
	void Start ()
    {
        AudioListener.volume = 0;
        _Camera = GetComponent<Camera>();
        Application.targetFrameRate = 60;
        _Camera.farClipPlane = 500;
        QualitySettings.shadowDistance = 200;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        QualitySettings.shadows = ShadowQuality.All;
        // ShowFPS starts at three seconds and repeats every second, showing the running average
        // rather than the rate of the latest frame.
        InvokeRepeating("ShowFPS", 3,1);
        CurrentFpsText.text = "NOT OPTIMIZED";
    }
    private bool IsSaved;
    void Update ()
    {
        Timer += Time.deltaTime;
        // The first second is skipped so start-up frames do not count; each later frame adds one
        // frame and its duration, so 120 frames over 2 s gives an FPS of 60.
        if (Timer > 1)
        {
            FpsSumm++;
            TimeSumm += Time.deltaTime;
            FPS = FpsSumm / TimeSumm;
        }

        if (Timer > 3 && !IsSaved)
        {
            GetQuality();
            IsSaved = true;
            SetQuality();
            FpsSumm = TimeSumm = 0;
            PlayerPrefs.SetInt("QualityLevel",QualityLevel);
            ExitFpsTest();
        }

        if (Timer>5)
        {
            ExitFpsTest();
        }
        
	}

    void ShowFPS()
    {
        FpsText.text = FPS.ToString();
    }

    void GetQuality()
    {
        // Rates of 20 or below stay at level 1; each later band is half-open, so exactly 25 gives
        // 2, 25.1 gives 3 and anything above 58 gives 10.
        QualityLevel = 1;
        if (FPS > 10) { QualityLevel = 1; }
        if (FPS > 20&& FPS <=25) { QualityLevel = 2; }
        if (FPS > 25 && FPS <= 30) { QualityLevel = 3; }
        if (FPS > 30 && FPS <= 35) { QualityLevel = 4; }
        if (FPS > 35 && FPS <= 40) { QualityLevel = 5; }
        if (FPS > 40 && FPS <= 45) { QualityLevel = 6; }
        if (FPS > 45 && FPS <= 50) { QualityLevel = 7; }
        if (FPS > 50 && FPS <= 55) { QualityLevel = 8; }
        if (FPS > 55 && FPS <= 58) { QualityLevel = 9; }
        if (FPS > 58) { QualityLevel = 10; }
    }

    void ExitFpsTest()
    {
        AudioListener.volume = 1;
        LevelManager_Functions.LoadLevelByLevelName("MainMenu");
    }


    void SetQuality()
    {
        CurrentFpsText.text = "OPTIMIZED TO QUALITY #" + QualityLevel;
        if (QualityLevel == 1)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_1();
            
        }

        if (QualityLevel == 2)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_2();
        }

        if (QualityLevel == 3)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_3();
        }

        if (QualityLevel == 4)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_4();
        }

        if (QualityLevel == 5)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_5();
        }

        if (QualityLevel == 6)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_6();
        }

        if (QualityLevel == 7)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_7();
        }

        if (QualityLevel == 8)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_8();
        }

        if (QualityLevel == 9)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_9();
        }

        if (QualityLevel == 10)
        {
            _Camera.farClipPlane = AutoQualityPresets.SetQuality_10();
        }
    }

}
