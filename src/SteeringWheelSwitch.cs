/*
 * Sensitivity setting that follows the saved ControlType. Type 2 edits SteeringWheelGfactor and
 * type 3 edits TiltAcelerometrGfactor, and both are mapped as factor = Parametr * 0.1 + 0.5. A
 * factor of 1 gives Parametr 5 and shows "50%". For any other type, Parametr keeps its previous
 * value, nothing is stored, and only the label updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteeringWheelSwitch : MonoBehaviour
{
    public float Parametr;
    public Text text;

    public void Start()
    {
        if (PlayerPrefs.GetInt("ControlType") == 2)
        {
            Data.SteeringWheelGfactor = PlayerPrefs.GetFloat("SteeringWheelGfactor", 1);
            Parametr = (Data.SteeringWheelGfactor - 0.5f) * 10;
        }
        if (PlayerPrefs.GetInt("ControlType") == 3)
        {
            Data.TiltAcelerometrGfactor = PlayerPrefs.GetFloat("TiltAcelerometrGfactor", 1);
            Parametr = (Data.TiltAcelerometrGfactor - 0.5f) * 10;
        }
        // The label is set here and again in Save, after clamping.
        text.text = Mathf.Round(Parametr * 10).ToString() + "%";
        Save();
    }

    public void Next()
    {
        Parametr++;
        Save();
    }

    public void Prev()
    {
        Parametr--;
        Save();
    }

    public void Save()
    {
        if (Parametr > 10)
            Parametr = 10;
        // The lower bound is 1, so the smallest factor is 0.6 and the largest is 1.5.
        if (Parametr < 1)
            Parametr = 1;
        if (PlayerPrefs.GetInt("ControlType") == 2)
        {
            Data.SteeringWheelGfactor = Parametr * 0.1f + 0.5f;
            PlayerPrefs.SetFloat("SteeringWheelGfactor", Data.SteeringWheelGfactor);
        }

        if (PlayerPrefs.GetInt("ControlType") == 3)
        {
            Data.TiltAcelerometrGfactor = Parametr * 0.1f + 0.5f;
            PlayerPrefs.SetFloat("TiltAcelerometrGfactor", Data.TiltAcelerometrGfactor);
        }

        text.text = Mathf.Round(Parametr * 10).ToString() + "%";

    }
}
