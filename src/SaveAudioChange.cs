using UnityEngine;

public class SaveAudioChange : MonoBehaviour
{
    void Awake()
    {
        Data.SoundEffects = PlayerPrefs.GetFloat("SoundEffectsVolume", 1);
        // Stored music volume is scaled by 0.65 on load: a saved 1 plays at 0.65.
        Data.MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1) * 0.65f;
    }
    public void SaveAudio()
    {
        PlayerPrefs.SetFloat("SoundEffectsVolume", Data.SoundEffects);
        // Saves the scaled value; a later load scales it by 0.65 again.
        PlayerPrefs.SetFloat("MusicVolume", Data.MusicVolume);
    }
}
