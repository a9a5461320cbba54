/*
 * Runs a checkpoint course for the player car and drives a progress bar. Static fields carry the
 * save point and timing across a restart. Awake disables checkpoints up to intSavePoint and, after
 * a restart, reloads loot box finds and clears the clock; Start places the car at the saved
 * checkpoint and sets the bar. Each FixedUpdate advances the bar's target marker, saves progress
 * when TriggerCheckPoint is raised, and stops the car's control at the finish; setting
 * RestartPlayerCar reruns Awake and Start. Update counts the time used from the first throttle or
 * brake input.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillMissionController : MonoBehaviour {
    [Header("Машини игрока")]
    public GameObject PlayerCar;
    private CarCameras1 CarCameras;
    public CheckPoint[] checkPoint;
    public CheckPoint FinishPoint;
    public StatusBarCheck statusBarCheck;
    /// <summary>
    /// Index in checkPoint of the last checkpoint passed; the car respawns at its CheckTransform,
    /// and the index resets to 0 at the finish.
    /// </summary>
    public static int intSavePoint;
    /// <summary>
    /// The marker index saved together with intSavePoint; Start copies it back into intCheckPoint.
    /// </summary>
    public static int intCheckPointRestart;
    public static int intCheckPoint = 0;
    public static bool TriggerCheckPoint;
    public static float StatusBar_fillAmount;

    public static bool RestartTime;
    public static bool RestartPlayerCar;
    public static bool stratUsedTime;

    [Header("CheckPointDistance")]
    public float CheckPointDistance;
    [Header("CheckPointDistance")]
    public float StartCheckPointDistance;
    [Header("CheckPointDistance")]
    public float valueDistance;
    public float deltaStatusBar;
    public float minStatusBar;
    public float maxStatusBar;

    public float StatusBar_fill;

    public void Awake() {
        // The bound is inclusive, so checkPoint needs at least intSavePoint + 1 entries; with 0,
        // only the first checkpoint is disabled.
        for (int i = 0; i <= intSavePoint; i++) {
            checkPoint[i].Destroy();
        }

        if (RestartTime) {
            for (int i = 0; i < Data.FindLootBoxInLevel.Length; i++) {
                string lootBoxData = LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, i + 1);
                // Slots with a "*" or empty entry keep their current value.
                if (lootBoxData != "*" && lootBoxData != string.Empty) {
                    if (int.Parse(lootBoxData) > 0) {
                        Data.FindLootBoxInLevel[i] = int.Parse(lootBoxData);
                    } else {
                        Data.FindLootBoxInLevel[i] = 0;
                    }
                }
            }

            LevelManager_Data.AdsRestartLevel = Data.SaveAdsRestartLevel;

            GameManager.UsedTime = 0f;
            AiCarController.SavePoint = 0;
            stratUsedTime = false;
            RestartTime = false;
        }
    }

    void Start() {
        StatusBar_fillAmount = 0;
        TriggerCheckPoint = false;
        Data.LevelFinished = false;

        CarCameras = FindObjectOfType(typeof(CarCameras1)) as CarCameras1;

        if (statusBarCheck == null) {
            statusBarCheck = FindObjectOfType(typeof(StatusBarCheck)) as StatusBarCheck;
        }

        intCheckPoint = intCheckPointRestart;

        // The car is placed and stopped at the saved checkpoint before the camera is started.
        PlayerCar.transform.position = checkPoint[intSavePoint].CheckTransform.position;
        PlayerCar.transform.rotation = checkPoint[intSavePoint].CheckTransform.rotation;

        PlayerCar.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        PlayerCar.GetComponent<AerodynamicResistance>().dragForce = 0f;
        PlayerCar.GetComponent<AxisCarController>().ActiveControl = true;
        PlayerCar.GetComponent<CarColliderCounterForStars>().enabled = true;

        Data.PlayerCarTransormForCamera = PlayerCar.transform;

        CarCameras.StartCam();

        if (statusBarCheck != null) {
            if (intCheckPoint == 0) {
                deltaStatusBar = 0f;
            } else {
                deltaStatusBar = 1f / statusBarCheck.CheckPoint.Count;
            }

            minStatusBar = intCheckPoint / (float)statusBarCheck.CheckPoint.Count;
            maxStatusBar = (intCheckPoint + 1) / (float)statusBarCheck.CheckPoint.Count;
            // Measures to the next marker, so the list needs at least intCheckPoint + 2 entries.
            CheckDistance(statusBarCheck.CheckPoint[intCheckPoint + 1].transform);
        }

        // Using the current distance as the reference makes valueDistance 0, so the bar starts at
        // the marker's lower bound.
        StartCheckPointDistance = CheckPointDistance;

        valueDistance = 1 - CheckPointDistance / StartCheckPointDistance;
        // The same formula as FixedUpdate. Example with 4 markers at index 1: 0.25 + Lerp(0.25,
        // 0.5, 0) = 0.5.
        StatusBar_fill = StatusBar_fillAmount = deltaStatusBar + Mathf.Lerp(minStatusBar, maxStatusBar, valueDistance);
    }

    /// <summary>
    /// The caller passes the index of the first checkpoint not yet triggered, so value - 1 is the
    /// last one passed; with 0 to 2 triggered and 3 not, 3 saves 2. The finish passes
    /// checkPoint.Length.
    /// </summary>
    private void CheckPoint(int value) {
        intSavePoint = value - 1;
        intCheckPointRestart = intCheckPoint;

        Data.IsCheckPoint = true;
        // Clearing the flag allows only one save each time TriggerCheckPoint is raised.
        TriggerCheckPoint = false;

        // Sends analytics only when the level was loaded by name.
        if (LevelManager_Data.LevelManager_LevelNameToLoad != null) {
            Analytics.SendEvent("REACH_CHECK_POINT", "day", Stats.Instance.DaysFromStart(),
                    "lelve_name", LevelManager_Data.LevelManager_LevelNameToLoad,
                    "level_num", LevelManager_Data.MissionLoadLevelNum,
                    "check_point", intSavePoint,
                    "time", GameManager.UsedTime);
        }
    }

    private void CheckDistance(Transform value) {
        CheckPointDistance = Vector3.Distance(value.position, PlayerCar.transform.position);
    }

    private void FixedUpdate() {
        if (!RestartPlayerCar) {
            // Within 17 units of the next marker, the target moves one marker ahead and the
            // distance reference is reset; the last marker stays the target.
            if (CheckPointDistance < 17f && statusBarCheck != null && intCheckPoint + 2 < statusBarCheck.CheckPoint.Count) {
                intCheckPoint++;
                if (intCheckPoint >= statusBarCheck.CheckPoint.Count) {
                    intCheckPoint = statusBarCheck.CheckPoint.Count - 2;
                }

                if (intCheckPoint + 1 < statusBarCheck.CheckPoint.Count) {
                    CheckDistance(statusBarCheck.CheckPoint[intCheckPoint + 1].transform);
                }

                StartCheckPointDistance = CheckPointDistance;
            }

            if (!Data.LevelFinished) {
                for (int i = 0; i < checkPoint.Length; i++) {
                    // After the first match clears TriggerCheckPoint, later checkpoints in the
                    // loop are not saved.
                    if (!checkPoint[i].TriggerCheck && TriggerCheckPoint) {
                        CheckPoint(i);
                    }
                }

                if (!FinishPoint.TriggerCheck && TriggerCheckPoint) {
                    CheckPoint(checkPoint.Length);
                }

                if (statusBarCheck != null) {
                    if (intCheckPoint + 1 < statusBarCheck.CheckPoint.Count) {
                        CheckDistance(statusBarCheck.CheckPoint[intCheckPoint + 1].transform);
                    }

                    // With a reference of 100 and 40 left, this gives 0.6; with 4 markers at index
                    // 1, the fill is 0.25 + Lerp(0.25, 0.5, 0.6) = 0.65.
                    valueDistance = 1 - CheckPointDistance / StartCheckPointDistance;

                    minStatusBar = intCheckPoint / (float)statusBarCheck.CheckPoint.Count;
                    maxStatusBar = (intCheckPoint + 1) / (float)statusBarCheck.CheckPoint.Count;
                    if (intCheckPoint == 0) {
                        deltaStatusBar = 0f;
                    } else {
                        deltaStatusBar = 1f / statusBarCheck.CheckPoint.Count;
                    }

                    StatusBar_fill = StatusBar_fillAmount = deltaStatusBar + Mathf.Lerp(minStatusBar, maxStatusBar, valueDistance);
                }
            }

            // Reaching the finish resets the static save points, so the next load starts from the
            // beginning, and turns off player control.
            if (FinishPoint.TriggerCheck) {
                Data.LevelFinished = true;

                intSavePoint = intCheckPointRestart = 0;
                PlayerCar.GetComponent<AerodynamicResistance>().dragForce = 0f;
                PlayerCar.GetComponent<AxisCarController>().ActiveControl = false;
            }
        } else {
            // The flag is cleared first, so the reset runs only once.
            RestartPlayerCar = false;
            Awake();
            Start();
        }
    }

    void Update() {
        if (!Data.LevelFinished) {
            if (stratUsedTime) {
                GameManager.UsedTime += Time.deltaTime;
            } else {
                // The clock starts at the first touch input above zero and then runs every frame
                // until the level finishes.
                if (Data.TouchBrakeGS > 0f || Data.TouchThrottleGS > 0f) {
                    stratUsedTime = true;
                }
            }
        }
    }
}
