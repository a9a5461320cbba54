/*
 * Keeps per-level game state: inspector fuel settings, static mission timing values and three
 * timed power-ups. Awake publishes the scene's GameManager through the static _GameManager and
 * resets the shared Data flags for power-ups, game-over causes and level finish, so the static
 * PowerUp_*_Public wrappers work only after it has run. Each wrapper forwards to an instance
 * method, which sets the instance flag and its Data counterpart to true and restarts a coroutine.
 * That coroutine counts elapsed time past 15 seconds and then sets both flags back to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Header("Fuel System Data")]
    [Tooltip("FuelTank capacity in Litres")]
    public float FuelTank = 100f;

    [Tooltip("Fuel Remaining in Litres")]
    public float FuelInTank;

    [Tooltip("Consumption of fuel when car stay (Litre per hour)")]
    public float BaseConsumption = 5f;

    [Tooltip("Consumption at this moment (Litre per hour)")]
    public float CurrentConsumption;

    [Tooltip("Max Consumption Of fuel (Litre per hour)")]
    public float MaxConsumption = 25f;

    [Tooltip("Timer to auto save remeinin fuel in sec")]
    float SaveTime = 10f;
    float SaveTimer;

    float PU_Timer_StopMision;
    float PU_Timer_StopAICars;
    float PU_Timer_Add_AIDetour;
    float PU_Timer_NoLossSrast;

    public bool StopMisionTime;
    public bool StopAICars;
    public bool Add_AIDetour;
    public bool NoLossSrast;

    public static GameManager _GameManager;

    public static float MissionTime;
    public static float MissionTimer;
    public static float UsedTime;
    public static float FastDeliveryTime;

    public bool Mission1Comleted = false, Mission2Comleted = false, Mission3Comleted = false;

    private void Awake()
    {
        _GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        // These Data members are static and outlive the scene, so each level starts by clearing
        // them.
        Data.PowerUp_StopMisionTime = false;
        Data.PowerUp_StopAICars = false;
        Data.PowerUp_NoLossSrast = false;
        Data.PowerUp_Add_AIDetour = false;

        Data.GO_FuelOff = false;
        Data.GO_WaterOff = false;
        Data.GO_TimeOff = false;
        Data.GO_ExplodeCar = false;
        Data.AI_LevelFinished = false;

        Data.GameOver = false;

        Data.LevelFinished = false;

        FastDeliveryTime = 0;

        Data.LevelFinished = false;
    }

    public static void PowerUp_NoLossSrast_Public()
    {
        _GameManager.PowerUp_NoLossSrast();
    }

    public void PowerUp_NoLossSrast()
    {
        // Picking up the same power-up again while it runs restarts its coroutine and timer, so
        // the effect lasts 15 seconds from the last pick-up.
        StopCoroutine("IE_PowerUp_NoLossSrast");
        // Resetting the timer here, and not only at the coroutine's end, makes the restarted
        // coroutine count from zero. StopCoroutine with a string stops only coroutines started
        // with that same string, which is why StartCoroutine also takes the name.
        PU_Timer_NoLossSrast = 0;
        StartCoroutine("IE_PowerUp_NoLossSrast");

        NoLossSrast = Data.PowerUp_NoLossSrast = true;

    }

    IEnumerator IE_PowerUp_NoLossSrast()
    {
        // Time.deltaTime is scaled time, so changing Time.timeScale stretches or shortens the
        // effect in real seconds. The loop yields once per frame and exits on the first frame the
        // total passes 15.
        while (PU_Timer_NoLossSrast <= 15)
        {
            PU_Timer_NoLossSrast += Time.deltaTime;
            yield return true;
        }

        PU_Timer_NoLossSrast = 0;

        NoLossSrast = Data.PowerUp_NoLossSrast = false;
    }

    public static void PowerUp_StopAICars_Public()
    {
        _GameManager.PowerUp_StopAICars();
    }

    public void PowerUp_StopAICars()
    {
        // Same restart pattern as PowerUp_NoLossSrast, here for StopAICars.
        StopCoroutine("IE_PowerUp_StopAICars");
        PU_Timer_StopAICars = 0;
        StartCoroutine("IE_PowerUp_StopAICars");

        StopAICars = Data.PowerUp_StopAICars = true;

    }

    IEnumerator IE_PowerUp_StopAICars()
    {
        while (PU_Timer_StopAICars <= 15)
        {
            PU_Timer_StopAICars += Time.deltaTime;
            yield return true;
        }

        PU_Timer_StopAICars = 0;

        StopAICars = Data.PowerUp_StopAICars= false;
    }

    public static void PowerUp_StopMisionTime_Public()
    {
        _GameManager.PowerUp_StopMisionTime();
    }

    public void PowerUp_StopMisionTime()
    {
        // Same restart pattern as PowerUp_NoLossSrast, here for StopMisionTime.
        StopCoroutine("IE_PowerUp_StopMisionTime");
        PU_Timer_StopMision = 0;
        StartCoroutine("IE_PowerUp_StopMisionTime");

        StopMisionTime = Data.PowerUp_StopMisionTime = true;
    }

    IEnumerator IE_PowerUp_StopMisionTime()
    {
        while (PU_Timer_StopMision <= 15)
        {
            PU_Timer_StopMision += Time.deltaTime;
            // Logs on every frame while the effect runs.
            Debug.Log("PU_Timer_StopMision = " + PU_Timer_StopMision);
            yield return true;
        }

        PU_Timer_StopMision = 0;

        StopMisionTime = Data.PowerUp_StopMisionTime = false;
    }

}
