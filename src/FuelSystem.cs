/*
 * Tracks a car's fuel. Start picks the tank size and the starting level, FixedUpdate turns the
 * shared static FuelInTank into a fill fraction and a fuel-out flag in Data, and FuelSave writes
 * the level and running totals to PlayerPrefs at a fixed interval. Inspector fields are copied
 * into static fields so other code can read and change them without a reference, and each physics
 * step the static values are copied back into the instance fields for display. Local mode takes
 * both capacity and level from the static LocalFuelTank and never saves.
 */
using UnityEngine;

[DefaultExecutionOrder(0)]
public class FuelSystem : MonoBehaviour
{

    public bool _IsLocalFuel;
    [Header("Fuel System Data")]
    [Tooltip("FuelTank capacity in Litres")]
    public static float _FuelTank = 25f;
    [Tooltip("Fuel Remaining in Litres")]
    public float _FuelInTank;
    [Tooltip("Consumption of fuel when car stay (Litre per hour)")]
    public float _BaseConsumption = 50f;
    [Tooltip("Max Consumption Of fuel (Litre per hour)")]
    public float _MaxConsumption = 300f;
    [Header("Fuel Consumption per 1 mission")]
    public float _MissionFuelConsumption;

    [Header("for Global Fuel")]
    public float _LitersInCanister = 5f;

    [Header("for Local Fuel")]
    public float _PercentagesLitersInCanister = 25f;

    [Tooltip("Timer to auto save remaining fuel (in sec)")]
    float SaveTime = 8f;
    public string FuelName;
    public static string FuelText = "FuelInTank_";
    public float _CurrentConsumptionAtFrame;
    public float _CurrentConsumption;
    public static float FuelInTank;
    public static float FuelTank;
    public static float LocalFuelTank;
    public static float FuelFillAmount;
    public static float GetFuelInTankSave;
    public static float BaseConsumption;
    public static float MaxConsumption;
    public static float CurrentConsumptionAtFrame;
    public static float CurrentConsumption;
    public static float LitersInCanister;
    public static float PercentagesLitersInCanister;
    public static bool IsLocalFuel;
    bool FuelConsumptionShodew;
    float FuelConsumedForSave;
    float DrivingTimeForSave;
    public void Start()
    {
        FuelName = GetFuelName();
        BaseConsumption = _BaseConsumption;
        MaxConsumption = _MaxConsumption;
        LitersInCanister = _LitersInCanister;
        PercentagesLitersInCanister = _PercentagesLitersInCanister;
        IsLocalFuel = _IsLocalFuel;

        FuelConsumptionShodew = false;
        if (IsLocalFuel)
        {
            FuelInTank = LocalFuelTank;
            FuelTank = LocalFuelTank;
        }
        else
        {
            // Global mode resumes the level saved under the per-group key and starts full at
            // _FuelTank when nothing is saved. Capacity is scaled by the upgrade stage, e.g. 25
            // litres at a stage factor of 2 gives a 50 litre tank.
            FuelInTank = PlayerPrefs.GetFloat(FuelName, _FuelTank);
            FuelTank = _FuelTank * CarUpgrade.Stages[CarUpgrade.FuelTank];
        }


        _FuelInTank = FuelInTank;

        if (!IsLocalFuel)
        {
            // The first save runs after SaveTime seconds and then repeats at that same interval.
            InvokeRepeating("FuelSave", SaveTime, SaveTime);
        }
    }

    void FuelSave()
    {
        // A negative level is stored as 0, so the next session never starts with a negative tank.
        if (FuelInTank >= 0)
        {
            PlayerPrefs.SetFloat(FuelName, FuelInTank);
        }else
        {
            PlayerPrefs.SetFloat(FuelName, 0);
        }

        // Each total adds only what has built up since the previous save, and the accumulator is
        // then zeroed so nothing is counted twice.
        float TotalFuelSpend = PlayerPrefs.GetFloat("TotalFuelSpend") + FuelConsumedForSave;
        PlayerPrefs.SetFloat("TotalFuelSpend", TotalFuelSpend);
        FuelConsumedForSave = 0;

        float TotalDrivingTime = PlayerPrefs.GetFloat("TotalDrivingTime") + DrivingTimeForSave;
        PlayerPrefs.SetFloat("TotalDrivingTime", TotalDrivingTime);
        DrivingTimeForSave = 0;
    }

    public static string GetFuelName()
    {
        string FuelName = string.Empty;

        // GetFuelName also reloads the upgrade config for the selected group, which the tank
        // capacity in Start depends on.
        FuelName = FuelText + LevelManager_Data.SelectedGroups;
        CarUpgrade.ReadCarUpgradeConfig(LevelManager_Data.SelectedGroups);
        return FuelName;
    }

    void FixedUpdate()
    {
        _FuelInTank = FuelInTank;
        _CurrentConsumptionAtFrame = CurrentConsumptionAtFrame;
        _CurrentConsumption = CurrentConsumption;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this adds physics time.
        FuelConsumedForSave += CurrentConsumptionAtFrame;
        DrivingTimeForSave += Time.deltaTime;
        // Fill fraction, e.g. 12.5 litres in a 25 litre tank gives 0.5; at 0 or below, GO_FuelOff
        // is raised.
        Data.Fuel_fillAmount = FuelFillAmount = FuelInTank / FuelTank;

        if (Data.Fuel_fillAmount <= 0)
        {
            Data.GO_FuelOff = true;
        }
        else
        {
            Data.GO_FuelOff = false;
        }
        if (Data.LevelFinished==false && Data.GameOver==false)
        {
            // Consumption for the current mission only; it stops growing once the level is
            // finished or lost.
            _MissionFuelConsumption += CurrentConsumptionAtFrame;
        }
        
        if(Data.LevelFinished==true && !FuelConsumptionShodew)
        {
            FuelConsumptionShodew = true;
        }

    }
}
