/*
 * Makes this object physical on the first trigger entry by any collider, adding a Rigidbody with
 * the set Mass and Drag. Later entries change nothing.
 */
using UnityEngine;

public class ST_AddRigIfTriggered : MonoBehaviour
{
    public float Mass = 10;
    public float Drag = 0.1f;

    void OnTriggerEnter(Collider other)
    {
        if (gameObject.GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
            gameObject.GetComponent<Rigidbody>().mass = Mass;
            gameObject.GetComponent<Rigidbody>().drag = Drag;
        }
    }

}
