/*
 * Hides the hydrant's water at start, shows it when Contact is called on a hit, and destroys the
 * water object 3000 fixed steps later.
 */
using UnityEngine;

public class WaterHydrant_onContact : MonoBehaviour
{


    public GameObject HydrantWater;
    public GameObject hydrant_down;
    public bool contact;
    int timer;

    void Start()
    {

        HydrantWater.SetActive(false);

        contact = false;
    }

    void FixedUpdate()
    {
        if (contact)
        {
            timer++;

            if (timer > 3000)
            {
                timer = 0;
                Destroy(HydrantWater);


            }
        }

    }

    public void Contact()
    {
        contact = true;
        HydrantWater.SetActive(true);
    }



}
