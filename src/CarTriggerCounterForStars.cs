using UnityEngine;



/// <summary>
/// Lowers Data.CarHP when the car's trigger hits an untagged object on the default layer, at most
/// once every 50 fixed steps, never below zero and not while the no-loss power-up is active.
/// </summary>
public class CarTriggerCounterForStars : MonoBehaviour
{

    public GameObject TouchedCollider;
    int timer;

    void Start()
    {


    }

    void FixedUpdate()
    {
        timer++;
    }

    void OnTriggerEnter(Collider Collider)
    {
        // The counter also blocks hits during the first 50 fixed steps after spawn.
        if (timer > 50)
        {
            TouchedCollider = Collider.gameObject;
            Debug.Log("TriggerTouched by - " + Collider.gameObject.name);
            if (TouchedCollider.tag != "NoTriggerCheck")
            {
                if (TouchedCollider.layer == 0 && !Data.PowerUp_NoLossSrast && Data.CarHP > 0)
                {
                    Data.CarHP--;
                    timer = 0;
                }

            }
        }

    }
}
