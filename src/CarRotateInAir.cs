using UnityEngine;

public class CarRotateInAir : MonoBehaviour
{
    public float Power = 100;
    public float PowerDown = 100;
    Rigidbody Car;

    AxisCarController CarInput;
    Drivetrain CarDrivetrain;
    float TimeInAir;
    float SteerTime;
    float ThrottleTime;
    float BrakeTime;
    bool isOnGround;

    private void Start()
    {
        Car = GetComponent<Rigidbody>();
        CarInput = GetComponent<AxisCarController>();
        CarDrivetrain = GetComponent<Drivetrain>();
    }

    private void Update()
    {
        // Skips while paused, since PauseMenu sets timeScale near zero rather than to 0.
        if(Time.timeScale > 0.5f)
        {
            isOnGround = CarDrivetrain.isOnGround;

            if (isOnGround)
                TimeInAir = 0;
            else
                TimeInAir += Time.deltaTime;

            if (CarInput.steerInput == 0)
                SteerTime = 0;
            else
                SteerTime += Time.deltaTime;

            if (!isOnGround)
            {
                // Extra downward push while airborne, scaled by the frame's share of a physics step
                // so the total force does not depend on frame rate.
                Car.AddForce(Vector3.down * PowerDown * Time.deltaTime / Time.fixedDeltaTime);
            }
        }
    }
}
