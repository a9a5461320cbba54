/*
 * Turns all volumetric light beams under this object on at night and off by day, following
 * Data.IsNight. IsEnable remembers the last state, so the beams are only looped over when it
 * changes.
 */
using UnityEngine;
using VLB;

public class Point_light_Controller : MonoBehaviour
{
    VolumetricLightBeam[] Point_light;
    bool IsEnable;

    void Awake()
    {
        // Gathered in Awake, so the array is ready before Start and FixedUpdate use it.
        Point_light = gameObject.GetComponentsInChildren<VolumetricLightBeam>();
    }

    void Start()
    {
        // At night nothing is done here: IsEnable stays false, so the first FixedUpdate enables
        // the beams and sets the flag.
        if (!Data.IsNight)
        {
            for (int i = 0; i < Point_light.Length; i++)
            {

                Point_light[i].enabled = false;

            }
            IsEnable = false;
        }

    }


    void FixedUpdate()
    {

        if (Data.IsNight)
        {
            if (!IsEnable)
            {
                for (int i = 0; i < Point_light.Length; i++)
                {

                    Point_light[i].enabled = true;

                }
                IsEnable = true;
            }
        }
        else
        {
            if (IsEnable)
            {
                for (int i = 0; i < Point_light.Length; i++)
                {

                    Point_light[i].enabled = false;

                }
                IsEnable = false;
            }
        }

    }


}
