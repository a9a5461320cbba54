/*
 * Marks a loot box or pickup point on the map, numbered from 1 by NumLootBoxInMaps. Awake checks
 * the saved data for the current group and level, along with the session array
 * Data.FindLootBoxInLevel, and removes the point if it has already been found or has no saved
 * entry. While untouched, FixedUpdate spins the icon and pulses the light beam between
 * LightScaleMin and LightScaleMax. When the player enters the trigger, the find is recorded and an
 * event is sent. The icon and beam then fade out and are hidden.
 */
using UnityEngine;

public class LootBoxPoint : MonoBehaviour {
    public int NumLootBoxInMaps;
    public float rotationIcon_Y = 0.1f;
    public bool TriggerCheck = false;
    public bool IsLootBox = false;
    public Material IsLootBoxMaterial;
    public GameObject LightBeam;
    public GameObject RotatorIcon;
    public ParticleSystem FX_ExclaimationIcon;

    public float LightScaleMin = 1f;
    public float LightScaleMax = 1.05f;
    public float LightScaleSpeed = 0.001f;



    /// <summary>
    /// False while the beam grows, true while it shrinks.
    /// </summary>
    bool BeamScale = false;
    private Vector3 rotation = new Vector3(0, 0.1f, 0);
    private Vector3 LightBeamScale = new Vector3(0.001f, 0.001f, 0.001f);
    private Vector3 LightBeamScaleForTriggerCheck = new Vector3(0.001f, 0.001f, -0.003f);

    private bool stopAnimation = false;
    private float RotatorIcon_Transparency = 1;
    private Material RotatorIconMaterial;
    private Renderer[] RotatorIconRenderers;

    void Awake() {
        string lootBoxData = LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, NumLootBoxInMaps);
        // An entry of "*" or an empty string counts as missing, and the point is removed.
        if (lootBoxData != "*" && lootBoxData != string.Empty) {
            if (int.Parse(lootBoxData) > 0) {
                Destroy();
            }

            if (Data.FindLootBoxInLevel.Length >= NumLootBoxInMaps) {
                // The number is 1-based, so point n is stored at index n - 1; a value above 0
                // means it was found this session.
                if (Data.FindLootBoxInLevel[NumLootBoxInMaps - 1] > 0) {
                    Destroy();
                }
            }
        } else {
            Destroy();
        }

        BeamScale = stopAnimation = false;
        rotation = new Vector3(0, rotationIcon_Y, 0);

        LightBeamScale = new Vector3(LightScaleSpeed, LightScaleSpeed, LightScaleSpeed);
        // Reading Renderer.material gives this renderer its own copy, so setting the transparency
        // affects only this icon.
        RotatorIconMaterial = RotatorIcon.gameObject.GetComponent<Renderer>().material;
    }

    /// <summary>
    /// Hides the object and removes only this component. Destroy(this) binds to
    /// UnityEngine.Object.Destroy because it takes an argument, so it does not call itself.
    /// </summary>
    public void Destroy() {
        if (IsLootBox) {
            FX_ExclaimationIcon.Stop();
        }

        TriggerCheck = stopAnimation = true;
        gameObject.SetActive(false);
        Destroy(this);
    }

    private void FixedUpdate() {
        if (!TriggerCheck) {
            // Rebuilt every step, so changes to rotationIcon_Y and LightScaleSpeed take effect
            // while running.
            rotation = new Vector3(0, rotationIcon_Y, 0);

            LightBeamScale = new Vector3(LightScaleSpeed, LightScaleSpeed, LightScaleSpeed);

            RotatorIcon.transform.eulerAngles += rotation;

            // With the defaults, the scale grows by 0.001 per step from 1 until x passes 1.05,
            // about 50 steps, then shrinks back below 1.
            if (!BeamScale) {
                LightBeam.transform.localScale += LightBeamScale;
                if (LightBeam.transform.localScale.x > LightScaleMax) {
                    BeamScale = true;
                }
            } else {
                LightBeam.transform.localScale -= LightBeamScale;
                if (LightBeam.transform.localScale.x < LightScaleMin) {
                    BeamScale = false;
                }
            }
        } else {
            if (!stopAnimation) {
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so transparency falls from
                // 1 to 0 in 0.8 s of game time.
                RotatorIcon_Transparency -= Time.deltaTime * 1.25f;
                RotatorIcon.transform.eulerAngles += rotation;

                if (!IsLootBox) {
                    // Uses the rotation vector as an offset: with rotationIcon_Y at 0.1, the icon
                    // sinks 0.04 per step for a plain point and rises 0.06 for a loot box.
                    RotatorIcon.transform.localPosition -= rotation * 0.4f;
                } else {
                    RotatorIcon.transform.localPosition += rotation * 0.6f;
                    // The icon and its children take the loot box material once; each renderer's own
                    // copy of it then fades.
                    if (RotatorIconRenderers == null) {
                        RotatorIconRenderers = RotatorIcon.gameObject.GetComponentsInChildren<Renderer>();
                        foreach (Renderer iconRenderer in RotatorIconRenderers) iconRenderer.material = IsLootBoxMaterial;
                    }
                    foreach (Renderer iconRenderer in RotatorIconRenderers) iconRenderer.material.SetFloat("_Transparency", RotatorIcon_Transparency);
                }

                // Each fading step widens the beam by 0.003 on x and y and shortens it by 0.009 on
                // z.
                LightBeam.transform.localScale += LightBeamScaleForTriggerCheck * 3;
                LightBeam.gameObject.GetComponentInChildren<Renderer>().material.SetFloat("_AlphaInside", RotatorIcon_Transparency);

                // Once faded out, stopAnimation ends all further per-step work.
                if (RotatorIcon_Transparency <= 0) {
                    RotatorIcon.SetActive(false);
                    LightBeam.gameObject.SetActive(false);
                    stopAnimation = true;
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (!TriggerCheck) {
            if (other.gameObject.tag == "Player") {
                // Only numbers 1 to 4 are stored in the session array; higher numbers still play
                // the effect and send the event.
                if (NumLootBoxInMaps <= 4) {
                    Data.FindLootBoxInLevel[NumLootBoxInMaps - 1] = NumLootBoxInMaps;
                }

                FX_ExclaimationIcon.Play();

                Analytics.SendEvent("FIND_LOOTBOX", "day", Stats.Instance.DaysFromStart(),
                        "level_name", LevelManager_Data.LevelManager_LevelNameToLoad,
                        "level_num", LevelManager_Data.MissionLoadLevelNum,
                        "Name", NumLootBoxInMaps);

                // Setting TriggerCheck stops the idle animation and starts the fade on the next
                // physics step.
                Data.IsCrateFound = TriggerCheck = true;
            }
        }
    }
}
