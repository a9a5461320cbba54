/*
 * Music volume setting in steps of ten percent: Parametr runs from 0 to 10, Data.MusicVolume is
 * Parametr / 10, and every change is shown and saved at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSwitch : MonoBehaviour
{
    public int Parametr;
    public Text text;

    public void Start()
    {
        Data.MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
        // Converts the saved volume to a step; 0.73 becomes 7.
        Parametr = (int)Mathf.Round(Data.MusicVolume * 10);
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
        if (Parametr < 0)
            Parametr = 0;
        Data.MusicVolume = Parametr / 10f;
        // Step 0 shows the localized "OFF" text; step 7 shows "70%".
        if (Parametr == 0)
        {
            text.text = TextLocalizerFunctions.GetText("OFF");
        }
        else text.text = (Parametr * 10).ToString() + "%";

        PlayerPrefs.SetFloat("MusicVolume", Data.MusicVolume);
    }
}
