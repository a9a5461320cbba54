/*
 * Sound effects volume in ten steps: Parametr 0 to 10 maps to Data.SoundEffects 0 to 1, and each
 * change is shown and saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffectsSwitch : MonoBehaviour
{
    public float Parametr;
    public Text text;

    public void Start()
    {
        Data.SoundEffects = PlayerPrefs.GetFloat("SoundEffectsVolume", 1);
        // Converts the saved volume to a step; 0.73 becomes 7.
        Parametr = (int)Mathf.Round(Data.SoundEffects * 10);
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
            Parametr = 10f;
        if (Parametr < 0)
            Parametr = 0;
        // Parametr is a float, so this division keeps fractions: step 7 gives 0.7.
        Data.SoundEffects = Parametr / 10;

        if (Parametr == 0)
        {
            text.text = TextLocalizerFunctions.GetText("OFF");
        }
        else
            text.text = (Parametr * 10).ToString() + "%";

        PlayerPrefs.SetFloat("SoundEffectsVolume", Data.SoundEffects);
    }
}
