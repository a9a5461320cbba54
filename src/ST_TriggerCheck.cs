/*
 * Latches IsTriggerEnter to true when any collider enters, with no tag check; nothing here clears
 * it.
 */
using UnityEngine;

public class ST_TriggerCheck : MonoBehaviour
{
    public bool IsTriggerEnter;

    void Start()
    {
        gameObject.layer = 2;   //Ignore Raycast
    }

    void OnTriggerEnter(Collider other)
    {
        IsTriggerEnter = true;
    }

}
