// Stand-in for the car-audio helpers' AI brake zone: a trigger zone telling AI cars the speed to brake to.
using UnityEngine;

public class AiBrakeZone : MonoBehaviour
{
    public float targetSpeed = 50f;
}
