/*
 * Animates a checkpoint marker and reports when it is reached. Until TriggerCheck is set, each
 * physics step spins RotatorIcon about Y (except on the finish checkpoint) and pulses LightBeam's
 * scale up and down between LightScaleMin and LightScaleMax. Once the player enters, the icon
 * fades and the beam stretches over 0.8 s of game time, and then both are hidden. Entering also
 * sets SkillMissionController.TriggerCheckPoint, and a bot car reaching the finish checkpoint sets
 * Data.AI_LevelFinished. Destroy skips the fade and hides the whole checkpoint at once.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public bool TriggerCheck = false;
    public bool FinishCheckPoint = false;

    public Transform CheckTransform;

    public GameObject LightBeam;
    public GameObject RotatorIcon;

    public float rotationIcon_Y = 0.1f;
    public float LightScaleMin = 1;
    public float LightScaleMax = 1.05f;
    public float LightScaleSpeed = 0.001f;

    Vector3 rotation = new Vector3(0f, 0.1f, 0f);
    Vector3 LightBeamScale = new Vector3(0.001f, 0.001f, 0.001f);
    Vector3 LightBeamScaleForTriggerCheck = new Vector3(0.001f, 0.001f, -0.003f);

    bool BeamScale, stopAnimation;
    float RotatorIcon_Transparency = 1;
    Material RotatorIconMaterial;

    private void Awake()
    {
        BeamScale = stopAnimation = false;

        // Recomputed from the inspector values, overriding the field initializers above.
        rotation = new Vector3(0f, rotationIcon_Y, 0f);
        LightBeamScale = new Vector3(LightScaleSpeed, LightScaleSpeed, LightScaleSpeed);

        RotatorIconMaterial = RotatorIcon.gameObject.GetComponent<Renderer>().material;
    }

    public void Destroy()
    {
        // Setting stopAnimation as well makes the fade branch in FixedUpdate do nothing.
        TriggerCheck = stopAnimation = true;
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (!TriggerCheck)
        {
            // Rebuilt every step, so inspector edits to rotationIcon_Y and LightScaleSpeed apply
            // while playing.
            rotation = new Vector3(0f, rotationIcon_Y, 0f);
            LightBeamScale = new Vector3(LightScaleSpeed, LightScaleSpeed, LightScaleSpeed);


            if (!FinishCheckPoint)
            {
                RotatorIcon.transform.localEulerAngles = RotatorIcon.transform.localEulerAngles + rotation;
            }

            // BeamScale is the pulse direction: false grows, true shrinks, and only the x scale is
            // tested. With a step of 0.001 starting at 1, it takes about 51 steps to grow past
            // 1.05 before it turns.
            if (!BeamScale)
            {
                LightBeam.transform.localScale = LightBeam.transform.localScale + LightBeamScale;

                if (LightBeam.transform.localScale.x > LightScaleMax)
                {
                    BeamScale = true;
                }
            }
            else
            {
                LightBeam.transform.localScale = LightBeam.transform.localScale - LightBeamScale;
                if (LightBeam.transform.localScale.x < LightScaleMin)
                {
                    BeamScale = false;
                }
            }
        }
        else
        {
            if (!stopAnimation)
            {
                // Drops 1.25 per second, so the fade from 1 to 0 takes 0.8 s.
                RotatorIcon_Transparency = RotatorIcon_Transparency - Time.deltaTime * 1.25f;

                if (!FinishCheckPoint)
                {
                RotatorIcon.transform.localEulerAngles = RotatorIcon.transform.localEulerAngles + rotation;
                // rotation has only a Y part, so while spinning the icon also sinks by 0.4 ×
                // rotationIcon_Y per step.
                RotatorIcon.transform.localPosition = RotatorIcon.transform.localPosition - rotation * 0.4f;
                }
                else
                {
                RotatorIconMaterial.SetFloat("_Transparency", RotatorIcon_Transparency);
                }


                // On each step x and y grow by 0.003 and z shrinks by 0.009.
                LightBeam.transform.localScale = LightBeam.transform.localScale + LightBeamScaleForTriggerCheck * 3f;
                LightBeam.gameObject.GetComponentInChildren<Renderer>().material.SetFloat("_AlphaInside", RotatorIcon_Transparency);

                if (RotatorIcon_Transparency <= 0)
                {
                    RotatorIcon.SetActive(false);
                    LightBeam.gameObject.SetActive(false);
                    stopAnimation = true;
                }

            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        // TriggerCheck keeps a second player entry from reporting again.
        if ((!TriggerCheck) && other.gameObject.tag == "Player")
        {
            SkillMissionController.TriggerCheckPoint = true;
            TriggerCheck = true;
        }

        // Для Машины оппонента

        if ((!Data.AI_LevelFinished) && FinishCheckPoint && (other.gameObject.tag == "Car_bot"))   
        {
            Data.AI_LevelFinished = true;
        }
    }

}
