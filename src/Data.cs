using UnityEngine;

/// <summary>
/// Game state shared by every scene. All fields are static, so they outlive scene loads.
/// </summary>
public class Data
{
    // Settings. The defaults match the first-run values PlayerPrefsCheck writes.
    public static float MusicVolume = 0.8f;
    public static float SoundEffects = 1f;
    public static int ControlType = 1;
    public static int _dTouch_Control;
    public static float SteeringWheelGfactor = 1f;
    public static float TiltAcelerometrGfactor = 1f;
    public static bool PortationMode;

    // 3D touch pressures, 0..1 (steer -1..1).
    public static float TouchThrottleGS;
    public static float TouchBrakeGS;
    public static float TouchSteerGS;
    public static float TouchHBrakeGS;

    // Quality distances; AutoQuality and AutoQualityIOS overwrite them.
    public static float CamRenderDistance = 225;
    public static float StreetLightsLOD = 200;
    public static float StaticCarSpawnDistance = 150;

    // The run in progress.
    public static bool LevelFinished;
    public static bool AI_LevelFinished;
    public static bool GameOver;
    public static bool GO_ExplodeCar;
    public static bool GO_FuelOff;
    public static bool GO_TimeOff;
    public static bool GO_WaterOff;
    public static int CarHP = 3;
    public static bool PowerUp_NoLossSrast;
    public static bool PowerUp_StopAICars;
    public static bool PowerUp_StopMisionTime;
    public static bool PowerUp_Add_AIDetour;
    public static int[] FindLootBoxInLevel = new int[5];
    public static bool IsCheckPoint;
    public static bool IsCrateFound;
    public static bool ShowAddRestarCountForCheckPoint;
    public static int SaveAdsRestartLevel;
    public static float CarSpeed;
    public static float Fuel_fillAmount;
    public static Transform PlayerCarTransormForCamera;
    public static bool ReversActive;
    public static bool mouseOrbit;
    public static bool IsNight;
    public static bool LowFinalDriveRatioEnable;
    public static string CarName;
    public static bool DailyMissionFinish;

    // Showroom. The selected car starts as the one IconCarsButton saved.
    public static int SelectedCarsGroupNum = PlayerPrefs.GetInt("SelectedCarsGroupNum", 0);
    public static int SelectedCarIconNum = PlayerPrefs.GetInt("SelectedCarIcon", 0);
    public static GameObject SelectedIconCars_Button;
    public static int SelectedUnlocedCarsForAds;
    public static bool OpenComingSoonForCarsShop;
    public static bool OpenLockSeasonForCarsShop;
    public static bool OpenLootBoxWinodwsForCarsShop;
    public static bool NoOpenCrasInGroup;

    // Kept up to date by ADs from the ad network.
    public static bool RewardedVideoIsLoaded;

    /// <summary>
    /// Whole seconds as "mm:ss", e.g. 75.6 gives "01:15". Like GetGroupNameForSave, the second
    /// argument is overwritten and returned.
    /// </summary>
    public static string floatTimeToString(float seconds, string TimeString)
    {
        int time = (int)seconds;
        TimeString = (time / 60).ToString("00") + ":" + (time % 60).ToString("00");
        return TimeString;
    }
}
