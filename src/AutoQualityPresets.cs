/*
 * Holds ten fixed graphics tiers as static methods, so they are called on the class without an
 * instance. Each tier sets Unity's global shadow mode, shadow distance and shadow resolution. It
 * then returns a distance that AutoQuality assigns to its camera's far clip plane. Tiers 1 and 2
 * turn shadows off, and tiers 3 to 10 turn them all on with a distance rising from 50 to 180.
 */
using UnityEngine;

public class AutoQualityPresets : MonoBehaviour {

    /// <summary>
    /// Writes go to QualitySettings, which applies to all rendering and not just the caller's
    /// camera.
    /// </summary>
    public static int SetQuality_1()
    {
        QualitySettings.shadows = ShadowQuality.Disable;
        // The returned distance is not ordered by tier. Tiers 1 and 3 both return 190, and tiers 2
        // and 5 both return 220, so the early tiers differ mainly in shadows rather than range.
        int LODFarDistance = 190;
        QualitySettings.shadowDistance = 0;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_2()
    {
        QualitySettings.shadows = ShadowQuality.Disable;
        int LODFarDistance = 220;
        QualitySettings.shadowDistance = 0;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_3()
    {
        // From this tier on ShadowQuality.All is set, and the shadow distance of 50 limits how far
        // from the camera shadows are drawn.
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 190;
        QualitySettings.shadowDistance = 50;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_4()
    {
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 210;
        QualitySettings.shadowDistance = 80;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_5()
    {
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 220;
        QualitySettings.shadowDistance = 100;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_6()
    {
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 255;
        QualitySettings.shadowDistance = 100;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_7()
    {
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 275;
        QualitySettings.shadowDistance = 120;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_8()
    {
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 300;
        QualitySettings.shadowDistance = 140;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_9()
    {
        QualitySettings.shadows = ShadowQuality.All;
        int LODFarDistance = 350;
        QualitySettings.shadowDistance = 160;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }

    public static int SetQuality_10()
    {
        QualitySettings.shadows = ShadowQuality.All;
        // Widest tier: a far clip of 400 and shadows to 180.
        int LODFarDistance = 400;
        QualitySettings.shadowDistance = 180;
        QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        return LODFarDistance;
    }
}
