/*
 * Deactivates the parent of any Car_bot-tagged collider on layer 0 that enters this trigger, and
 * adds one to a static total shared by every instance.
 */
using UnityEngine;

public class AI_EnablerCar : MonoBehaviour {

    public static int clonedestroy = 0;

    private  LayerMask Layermask;

    void Awake ()
                {

        Layermask = LayerMask.GetMask("Default");
        // The mask ends at 0, and the trigger check compares it with the layer index, so only
        // layer 0 matches; each instance's Awake also resets the shared counter.
        Layermask = 0;
        clonedestroy = 0; }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layermask)
        {
            if (col.gameObject.tag == "Car_bot")
            {
                clonedestroy++;
                col.gameObject.transform.parent.gameObject.SetActive(false);
            }

        }

    }

        
}
