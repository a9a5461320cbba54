/*
 * Flashes two alarm objects in turn while Alarm is set. Each FixedUpdate calls HeadLights, which
 * counts physics steps and every 20 steps flips headLightsOn, showing one side and hiding the
 * other. When Alarm is cleared, FixedUpdate hides both sides and resets the state once.
 * ChangeMaterial tracks which side is showing so that work is not repeated.
 */
using UnityEngine;

public class AlarmMision : MonoBehaviour {

    public GameObject LeftAlarm;
    public GameObject RightAlarm;
    public bool headLightsOn;
    public bool Alarm;
    private int time;
    private AudioSource AlarmSound;
    public AudioClip[] AlarmClip;
    private bool m_StartedSound;
    /// <summary>
    /// 0 means both sides are hidden, 1 means the left side is shown, and 2 means the right side is
    /// shown.
    /// </summary>
    private int ChangeMaterial;

    private int maxDistanceEnableSource = 50;

    void Start() {
        LeftAlarm.SetActive(false);
        RightAlarm.SetActive(false);
        ChangeMaterial = 0;
    }

    void FixedUpdate() {
        if (Alarm) {
            HeadLights();
        } else {
            Alarm = false;
        }

        if (!Alarm && ChangeMaterial != 0) {
            Alarm = false;
            m_StartedSound = false;
            LeftAlarm.SetActive(false);
            RightAlarm.SetActive(false);
            ChangeMaterial = 0;
        }
    }

    private void HeadLights() {
        time++;

        // Each side stays lit for 20 physics steps before the other takes over.
        if (time == 20) {
            headLightsOn = !headLightsOn;

            if (headLightsOn && ChangeMaterial != 1) {
                LeftAlarm.SetActive(true);
                RightAlarm.SetActive(false);
                ChangeMaterial = 1;
            } else if (!headLightsOn && ChangeMaterial != 2) {
                LeftAlarm.SetActive(false);
                RightAlarm.SetActive(true);
                ChangeMaterial = 2;
            }

            time = 0;
        }
    }
}
