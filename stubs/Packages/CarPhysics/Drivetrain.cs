// Stand-in for the car physics package: the car's engine and gearbox settings. No driving is
// simulated; the car counts as standing on the ground.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
    public float maxPower = 100f;
    public float maxTorque = 200f;
    public Rigidbody body;
    public Wheel[] poweredWheels;
    public bool isOnGround = true;

    public Transform myTransform
    {
        get { return transform; }
    }
}
