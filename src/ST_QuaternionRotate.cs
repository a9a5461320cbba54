/*
 * Swings the object about one axis as a sine wave. Each physics step the chosen Euler component
 * becomes sin(Time.time × speed) × angle degrees, the other two keep their values from Start, and
 * the result replaces localRotation. With a Trigger assigned, the swing waits until the trigger
 * reports an entry. With Loop off, it stops once the swing comes within one degree of its peak,
 * leaving the pose of the step before, and nothing here clears stop. It also pauses while
 * Data.GO_ExplodeCar is set.
 */
using UnityEngine;

public class ST_QuaternionRotate : MonoBehaviour
{
    public enum directionRotation
    {
        none,
        fwdX,
        fwdY,
        fwdZ
    }

    public ST_TriggerCheck Trigger;

    public directionRotation setDirectionRotation;
    public int angle;
    float currentAngle;

    public float speed;
    float startPosX;
    float startPosY;
    float startPosZ;

    bool stop = false;
    public bool Loop = true;
    public bool IsWorking = true;

    void Start()
    {
        stop = false;
        currentAngle = angle;

        startPosX = gameObject.transform.localEulerAngles.x;
        startPosY = gameObject.transform.localEulerAngles.y;
        startPosZ = gameObject.transform.localEulerAngles.z;
        if (Trigger == null)
        {
            IsWorking = true;
        }
        else
        {
            IsWorking = false;
        }

        switch (setDirectionRotation)
        {
            case directionRotation.none:
                startPosX = startPosY = startPosZ = 0;
                break;
            case directionRotation.fwdX:
                // Start only precomputes the value; nothing is applied until FixedUpdate.
                startPosX = Mathf.Sin(Time.time * speed) * currentAngle;
                break;
            case directionRotation.fwdY:
                startPosY = Mathf.Sin(Time.time * speed) * currentAngle;
                break;
            case directionRotation.fwdZ:
                startPosZ = Mathf.Sin(Time.time * speed) * currentAngle;
                break;
        }
    }

    void FixedUpdate()
    {
        if (Trigger != null && Trigger.IsTriggerEnter)
        {
            IsWorking = true;
        }
        

        if (IsWorking == true && !Data.GO_ExplodeCar)
        {
            // Refreshed every step, so changing angle in the inspector takes effect at once.
            currentAngle = angle;

            switch (setDirectionRotation)
            {
                case directionRotation.none:
                    // With Loop off, this case sets stop before the write, so the object keeps its
                    // rotation.
                    startPosX = startPosY = startPosZ = 0;
                    if (!Loop)
                    {
                        stop = true;
                    }
                    break;
                case directionRotation.fwdX:
                    // The phase comes from Time.time and not from when the trigger fired, so the
                    // swing can start mid-cycle.
                    startPosX = Mathf.Sin(Time.time * speed) * currentAngle;
                    // Example: with angle 30, it stops once the value reaches plus or minus 29.
                    if (!Loop && (Mathf.Abs(startPosX) >= currentAngle - 1))
                    {
                        stop = true;
                    }
                    break;
                case directionRotation.fwdY:
                    startPosY = Mathf.Sin(Time.time * speed) * currentAngle;
                    if (!Loop && (Mathf.Abs(startPosY) >= currentAngle - 1))
                    {
                        stop = true;
                    }
                    break;
                case directionRotation.fwdZ:
                    startPosZ = Mathf.Sin(Time.time * speed) * currentAngle;
                    if (!Loop && (Mathf.Abs(startPosZ) >= currentAngle - 1))
                    {
                        stop = true;
                    }
                    break;
            }

            if (!stop)
            {
                gameObject.transform.localRotation = Quaternion.Euler(startPosX, startPosY, startPosZ);
            }
        }

    }
}
