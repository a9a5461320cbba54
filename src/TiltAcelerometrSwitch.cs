/*
 * Tilt sensitivity setting: Parametr 1 to 10 maps to TiltAcelerometrGfactor = Parametr * 0.1 +
 * 0.5, and each change is saved to PlayerPrefs. A saved factor of 1 gives step 5 and "50%"; the
 * default factor is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiltAcelerometrSwitch : MonoBehaviour
{
    public float Parametr;
    public Text text;

    public void Start()
    {
        Data.TiltAcelerometrGfactor = PlayerPrefs.GetFloat("TiltAcelerometrGfactor", 1);
        Parametr = (Data.TiltAcelerometrGfactor - 0.5f) * 10;
        Save();
        // Rewrites the label Save has just set, using the clamped Parametr without rounding.
        text.text = (Parametr * 10).ToString() + "%";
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
        // Clamped to 1..10, which keeps the factor between 0.6 and 1.5.
        if (Parametr < 1)
            Parametr = 1;
        Data.TiltAcelerometrGfactor = Parametr * 0.1f + 0.5f;
        text.text = (Parametr * 10).ToString() + "%";
        PlayerPrefs.SetFloat("TiltAcelerometrGfactor", Data.TiltAcelerometrGfactor);
    }
}
