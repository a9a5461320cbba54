/*
 * Cycles a two-state driving mode stored in PlayerPrefs under Arcader, defaulting to 0; 0 shows
 * Simulator and any other value shows Arcade.
 */
using UnityEngine;
using UnityEngine.UI;

public class Driving_modeSwitch : MonoBehaviour
{

    public int Parametr;
    public Text text;

    public void Start()
    {
        Parametr = PlayerPrefs.GetInt("Arcader",0);
        if (Parametr == 0)
        {
            text.text = "Simulator";

        }
        else
        {
            text.text = "Arcade";
        }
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
        // Next and Prev wrap around, so 1 plus one becomes 0 and 0 minus one becomes 1; the label
        // is updated before the value is saved.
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
            text.text = "Simulator";
        }
        else
        {
            text.text = "Arcade";
        }
        PlayerPrefs.SetInt("Arcader", Parametr);
    }
}
