// Stand-in for the car physics package: the car's input controller. It holds the inputs the
// scripts write (the Ai* values when an AI drives); no driving is simulated.
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
    public bool ActiveControl = true;
    public bool isAI;
    public float steerInput;
    public float AiThrottle;
    public float AiBrake;
    public float AiSteer;
    public float AiHandbrake;

    // Speed in km/h, from the car's rigidbody.
    public float veloKmh
    {
        get
        {
            Rigidbody body = GetComponent<Rigidbody>();
            return body != null ? body.velocity.magnitude * 3.6f : 0f;
        }
    }
}
