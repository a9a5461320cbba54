/*
 * Sets up graphics for iOS without reading saved settings. Start caches the attached Camera, turns
 * off vSync, shadows and anti-aliasing, and caps frames at 60. SetQuality then picks one of five
 * hard-coded tiers by QualityLevel. Each tier sets the camera far clip, the shadow distance and
 * resolution, and the draw distance, street-light range and static-car range in Data.
 */
using UnityEngine;

/// <summary>
/// iOS quality setup. QualityLevel is never changed from 1, so only the level 1
/// preset applies.
/// </summary>
public class AutoQualityIOS : MonoBehaviour {

    private string DeviceName;
    private string CPU;

    private Camera _Camera;

    private int QualityLevel = 1;
    void Start ()
    {
        _Camera = GetComponent<Camera>();
   
        QualitySettings.vSyncCount = 0;
        // SetQuality only assigns a shadow distance and resolution and never sets the shadow mode,
        // so the Disable set here stays in effect.
        QualitySettings.shadows = ShadowQuality.Disable;
        QualitySettings.antiAliasing = 0;
        Application.targetFrameRate = 60;

        SetQuality();
    }

   /// <summary>
   /// Each branch keeps Data.CamRenderDistance equal to the far clip. The ifs are separate, so a
   /// level matching none leaves everything as Start set it.
   /// </summary>
   private void SetQuality()
    {
        if (QualityLevel == 1)
        {
            _Camera.farClipPlane = 225;
            QualitySettings.shadowDistance = 100;
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;

            Data.CamRenderDistance = 225;
            Data.StreetLightsLOD = 200;
            Data.StaticCarSpawnDistance = 150;
        }

        if (QualityLevel == 2)
        {
            _Camera.farClipPlane = 250;
            QualitySettings.shadowDistance = 110;
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;

            Data.CamRenderDistance = 250;
            Data.StreetLightsLOD = 220;
            Data.StaticCarSpawnDistance = 160;
        }

        if (QualityLevel == 3)
        {
            _Camera.farClipPlane = 275;
            QualitySettings.shadowDistance = 120;
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;

            Data.CamRenderDistance = 275;
            Data.StreetLightsLOD = 240;
            Data.StaticCarSpawnDistance = 180;
        }

        if (QualityLevel == 4)
        {
            _Camera.farClipPlane = 300;
            QualitySettings.shadowDistance = 140;
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;

            Data.CamRenderDistance = 300;
            Data.StreetLightsLOD = 260;
            Data.StaticCarSpawnDistance = 200;
        }

        // Level 0 is the widest tier here: far clip 325, shadows to 150, static cars within 200.
        if (QualityLevel == 0)
        {
            _Camera.farClipPlane = 325f;
            QualitySettings.shadowDistance = 150;
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;

            Data.CamRenderDistance = 325;
            Data.StreetLightsLOD = 280;
            Data.StaticCarSpawnDistance = 200;
        }

        Debug.Log(" Camera = " + _Camera.farClipPlane + " / Shadow Dist = " + QualitySettings.shadowDistance);
        Debug.Log("Application.targetFrameRate = " + Application.targetFrameRate);

    }
}
