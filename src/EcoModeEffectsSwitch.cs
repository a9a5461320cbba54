/*
 * Toggles an on/off setting stored under EcoMode, defaulting to 1, shown with the localized ON or
 * OFF label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EcoModeEffectsSwitch : MonoBehaviour
{

    private int Parametr;
    public Text text;

    public void Start()
    {
        Parametr = PlayerPrefs.GetInt("EcoMode", 1);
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



    private void Save()
    {
        if (Parametr > 1)
        {
            Parametr = 0;
        }

        if (Parametr < 0)
        {
            Parametr = 1;
        }
        if (Parametr == 0)
        {
            text.text = TextLocalizerFunctions.GetText("OFF");
        }
        else
        {
            text.text = TextLocalizerFunctions.GetText("ON");
        }
        PlayerPrefs.SetInt("EcoMode", Parametr);
    }

    private void OnEnable()
    {
        // Running Start on every enable keeps the label in step with the saved value, and Start
        // clamps the value and writes it back through Save.
        Start();
    }
}
