/*
 * Blows up a car when it touches a collider tagged Destroy. For the player's car in a running
 * level, ExplodeCar replaces the wheels with loose physics copies pushed upward, cuts driver
 * control and spawns the explosion effect at the body, and a level failure is reported. An AI car
 * is flagged through its AiCarController instead. isExplode stops the player explosion from
 * happening twice.
 */
using UnityEngine;

public class ST_ExplodeWhenFall : MonoBehaviour
{

    public Wheel[] WheelsScript;
    public GameObject[] Wheels;
    public GameObject CarBody;
    public GameObject ExpoldeEffect;
    public AxisCarController _AxisController;
    public PhysicMaterial Rubber;
    bool isExplode;
    PauseMenu _PauseMenu;
    // Use this for initialization
    void Start()
    {
        // An extra explosion instance is created at start and parked out of view at (-999, -999,
        // -999).
        GameObject Expolde = Instantiate(ExpoldeEffect);
        Expolde.transform.position = new Vector3(-999, -999, -999);
        _PauseMenu = FindObjectOfType(typeof(PauseMenu)) as PauseMenu;

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Destroy"))
        {
            if (!isExplode)
            {
                // A finished level or an AI-driven car skips the player explosion and falls
                // through to the AI check.
                if (!Data.LevelFinished && !_AxisController.isAI)
                {
                    ExplodeCar();
                    Data.GO_ExplodeCar = true;
                    // The failure event is sent only when a scene name is set. Progress is
                    // reported as a whole percent of StatusBar_fillAmount, e.g. 0.734 gives 73.
                    if (LevelManager_Data.LevelManager_SceneNameToLoad != null)
                    {
                        Analytics.SendEvent("LEVEL_FAIL",
                                            "day", Stats.Instance.DaysFromStart(),
                                            "level_name", LevelManager_Data.LevelManager_SceneNameToLoad,
                                            "level_num", LevelManager_Data.MissionLoadLevelNum,
                                            "check_point", SkillMissionController.intSavePoint,
                                            "int_check_point", SkillMissionController.intCheckPoint,
                                            "main_percent", (int)(SkillMissionController.StatusBar_fillAmount * 100)
                                            );
                    }
                }
                else if (gameObject.GetComponentInParent<AiCarController>() != null && !gameObject.GetComponentInParent<AiCarController>().stopAIInFinish)
                {
                    // The AI car is flagged unless it was told to stop at the finish.
                    gameObject.GetComponentInParent<AiCarController>().AI_Destroy = true;
                }

            }
        }

    }
    void ExplodeCar()
    {
        for (int i = 0; i < WheelsScript.Length; i++)
        {
            WheelsScript[i].enabled = false;
        }

        for (int i = 0; i < Wheels.Length; i++)
        {
            GameObject _Wheels = Instantiate(Wheels[i]);
            _Wheels.transform.position = Wheels[i].transform.position;
            _Wheels.transform.rotation = Wheels[i].transform.rotation;

            _Wheels.AddComponent<MeshCollider>();
            // A MeshCollider must be convex to sit on a non-kinematic Rigidbody, so each loose
            // wheel can collide.
            _Wheels.GetComponent<MeshCollider>().convex = true;
            _Wheels.GetComponent<MeshCollider>().material = Rubber;
            _Wheels.AddComponent<Rigidbody>();
            _Wheels.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            _Wheels.GetComponent<Rigidbody>().mass = 50;
            _Wheels.GetComponent<Rigidbody>().AddForce(transform.up * 100000);

            // The original wheel is hidden, so only its loose copy, placed at the same pose, is
            // visible.
            Wheels[i].SetActive(false);
        }
        if (_AxisController != null)
        {
            _AxisController.ActiveControl = false;
        }

        isExplode = true;
        GameObject Expolde = Instantiate(ExpoldeEffect);
        Expolde.transform.position = CarBody.transform.position;
    }

}
