/*
 * Moves the object back and forth along the line between two positions captured at Start.
 * CurrentOffset is the 0 to 1 position and changes by Time.deltaTime / MoveTime, so MoveTime 5
 * gives five seconds per leg. Motion waits stayToStartTime seconds, which are counted only while
 * Trigger reports an entry when one is assigned. Motion freezes while Data.GO_ExplodeCar is set.
 */
using UnityEngine;

public class ST_MoveBetween2Point : MonoBehaviour
{
    public Transform Point1;
    public Transform Point2;
    public ST_TriggerCheck Trigger;
    public Collider StopCollider;

    bool Move1To2 = true;
    public bool Loop = true;
    public float MoveTime = 5;
    private Vector3 LockedPoint1;
    private Vector3 LockedPoint2;

    public float stayToStartTime;
    private float localTime = 0;

    [Header("Start Offset (Max 1)")]
    public float Offset;
    public bool IsWorking = true;
    float CurrentOffset;
    void Start()
    {
        CurrentOffset = Offset;
        LockedPoint1 = Point1.position;
        // Copied once, so moving Point1 or Point2 later does not change the path.
        LockedPoint2 = Point2.position;
    }

    private void Update()
    {
        if (Trigger != null)
        {
            if (Trigger.IsTriggerEnter)
            {
                localTime += Time.deltaTime;

                if (localTime > stayToStartTime)
                {
                    IsWorking = true;
                }
            }
        }
        else
        {
            localTime += Time.deltaTime;
        }

        if ((IsWorking == true) && (localTime > stayToStartTime) && (!Data.GO_ExplodeCar))
        {
            if (Move1To2)
            {
                CurrentOffset += Time.deltaTime / MoveTime;
            }

            // With Loop off, nothing lowers the offset after the far end, and Mathf.Lerp clamps
            // it, so the object rests at Point2.
            if ((Move1To2 == false) && (Loop == true))
            {
                CurrentOffset -= Time.deltaTime / MoveTime;
            }

            if (CurrentOffset > 1)
            {
                Move1To2 = false;
                if (StopCollider != null)
                {
                    StopCollider.enabled = false;
                }

            }
            if (CurrentOffset < 0)
            {
                Move1To2 = true;
                // Resetting localTime makes the object wait stayToStartTime at Point1 again before
                // the next trip.
                localTime = 0;
                if (StopCollider != null)
                {
                    StopCollider.enabled = true;
                }
            }

            float x, y, z;
            x = Mathf.Lerp(LockedPoint1.x, LockedPoint2.x, CurrentOffset);
            y = Mathf.Lerp(LockedPoint1.y, LockedPoint2.y, CurrentOffset);
            z = Mathf.Lerp(LockedPoint1.z, LockedPoint2.z, CurrentOffset);

            transform.position = new Vector3(x, y, z);
        }

    }
}
