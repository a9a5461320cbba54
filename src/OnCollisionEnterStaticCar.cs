/*
 * When anything collides with this parked car, its StaticCarAlarm is enabled and set to alarm.
 * Each wheel collider without a WheelPush also gets one.
 */
using UnityEngine;

public class OnCollisionEnterStaticCar : MonoBehaviour {

    WheelCollider[] AllWheel;

    void Start () {
        AllWheel = gameObject.GetComponentsInChildren<WheelCollider>();
    }
	
	void OnCollisionEnter (Collision collision)
    {
        gameObject.GetComponent<StaticCarAlarm>().enabled = true;
        gameObject.GetComponent<StaticCarAlarm>().Alarm = true;

        for (int i = 0; i < AllWheel.Length; i++)
        {
            if (AllWheel[i].GetComponent<WheelPush>() == null)
            {
                AllWheel[i].gameObject.AddComponent<WheelPush>();
                // Runs WheelPush's setup at once, instead of waiting for Unity to call Start.
                AllWheel[i].GetComponent<WheelPush>().Start();
            }
        }
    }
}
