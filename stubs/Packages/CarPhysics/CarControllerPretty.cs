// Stand-in for the car physics package: the traffic car's controller. It holds the lights, the
// settings and the last inputs given to Move; no driving is simulated and no sound is made.
using UnityEngine;

public class CarControllerPretty : MonoBehaviour
{
    public GameObject Front_light_left;
    public GameObject Front_light_right;
    public GameObject Turn_light_left;
    public GameObject Turn_light_right;
    public WheelCollider m_WheelCollidersLeft;
    public MeshFilter[] deformableMeshFilters;
    public float maxDistanceEnableSource = 50f;
    public bool changingGear;

    // The inputs of the last Move call.
    public float SteerInput { get; private set; }
    public float AccelInput { get; private set; }
    public float FootbrakeInput { get; private set; }
    public float HandbrakeInput { get; private set; }

    // Speed in km/h, from the car's rigidbody.
    public float speed
    {
        get
        {
            Rigidbody body = GetComponent<Rigidbody>();
            return body != null ? body.velocity.magnitude * 3.6f : 0f;
        }
    }

    // Nothing to set up: no engine sound or wheel physics here.
    public void Initialization()
    {
    }

    public void Move(float steering, float accel, float footbrake, float handbrake)
    {
        SteerInput = steering;
        AccelInput = accel;
        FootbrakeInput = footbrake;
        HandbrakeInput = handbrake;
    }

    // No engine sound is made, so there is none to stop.
    public void StopSound()
    {
    }
}
