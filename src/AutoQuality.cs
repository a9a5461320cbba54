/*
 * Applies a saved graphics preset when the component starts. Start reads the integer stored under
 * the PlayerPrefs key QualityLevel and writes fixed draw distances into Data. It then turns off
 * vSync, shadows and anti-aliasing and caps the frame rate at 60. Last, it passes the level to the
 * matching AutoQualityPresets method, which sets the shadow options and returns the far clip
 * distance for the attached Camera.
 */
using UnityEngine;

public class AutoQuality : MonoBehaviour
{
    private Camera _Camera;
    private int QualityLevel = 1;
    public void Start()
    {
        // With no saved level it requests the FpsTest level, but the rest of Start still runs.
        // GetInt then yields 0, which matches no branch below, so the camera keeps its own far
        // clip plane.
        if (!PlayerPrefs.HasKey("QualityLevel"))
        {
            LevelManager_Functions.LoadLevelByLevelName("FpsTest");
        }

        _Camera = GetComponent<Camera>();

        Application.targetFrameRate = 60;

        QualityLevel = PlayerPrefs.GetInt("QualityLevel");
        Debug.Log("QualityLevel = " + QualityLevel);
        // These Data values are the same for every level; only the camera clip and the shadows
        // vary below.
        Data.CamRenderDistance = 225;
        Data.StreetLightsLOD = 200;
        Data.StaticCarSpawnDistance = 150;

        QualitySettings.vSyncCount = 0;
        QualitySettings.shadows = ShadowQuality.Disable;
        QualitySettings.antiAliasing = 0;
        Application.targetFrameRate = 60;

        // Levels outside 1 to 10 match no branch. Example: level 7 gives a far clip of 275 and
        // shadows out to 120.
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

    /// <summary>
    /// Not called anywhere in the code.
    /// </summary>
    public void SetMaxQuality()
    {
        // Overrides any preset with full shadows, a far clip of 1000 and 4x anti-aliasing. It uses
        // _Camera, so Start must have run first.
        QualitySettings.shadows = ShadowQuality.All;
        _Camera.farClipPlane = 1000f;
        QualitySettings.shadowDistance = 500f;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        QualitySettings.antiAliasing = 4;

    }

}
