/*
 * Cycles Data.ControlType through 1 to 3 with wraparound, so 3 steps to 1 and 1 steps back to 3,
 * and stores the result in PlayerPrefs.
 */
using UnityEngine;

public class ControlTypeSwitch : MonoBehaviour
{
    public void NextControlType()
    {
        Data.ControlType++;
        SaveControlType();
    }

    public void PrevControlType()
    {
        Data.ControlType--;
        SaveControlType();
    }

    public void SaveControlType()
    {
        if (Data.ControlType > 3)
            Data.ControlType = 1;
        if (Data.ControlType < 1)
            Data.ControlType = 3;
        PlayerPrefs.SetInt("ControlType", Data.ControlType);
    }
}
