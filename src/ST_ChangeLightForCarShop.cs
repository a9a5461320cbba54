/*
 * Dims the shop's volumetric light beams while a lock-season, coming-soon or loot-box window is
 * open, and restores them once all three are closed.
 */
using UnityEngine;
using VLB;

public class ST_ChangeLightForCarShop : MonoBehaviour
{
    public VolumetricLightBeam[] Lights;
    int changeSelectedCarIcon = 0;
    int changeSelectedCarGroupIcon = 0;
    public Color[] colorForLights;
    bool changeColor;

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (Data.OpenLockSeasonForCarsShop || Data.OpenComingSoonForCarsShop || Data.OpenLootBoxWinodwsForCarsShop)
        {
            // changeColor records the dimmed state, so the beams are rebuilt only when the state
            // changes and not on every physics step.
            if (!changeColor)
            {
                for (int i = 0; i < Lights.Length; i++)
                {
                    Lights[i].alphaInside = 0.1f;
                    Lights[i].alphaOutside = 0;
                    Lights[i].GenerateGeometry();
                    Lights[i].colorFromLight = true;
                }
                changeColor = true;
                Debug.Log(changeColor);
            }

        }
        // Restore values are 0.45 inside and 1 outside, against 0.1 and 0 while dimmed.
        if (!Data.OpenLockSeasonForCarsShop && !Data.OpenComingSoonForCarsShop && !Data.OpenLootBoxWinodwsForCarsShop && changeColor)
        {
            for (int i = 0; i < Lights.Length; i++)
            {
                Lights[i].alphaInside = 0.45f;
                Lights[i].alphaOutside = 1;
                Lights[i].GenerateGeometry();
                Lights[i].colorFromLight = true;
            }
            changeColor = false;
            Debug.Log(changeColor);

        }
    }

}
