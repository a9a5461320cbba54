using UnityEngine;

public class SaveAudioChange : MonoBehaviour
{
    void Awake()
    {
        Data.SoundEffects = PlayerPrefs.GetFloat("SoundEffectsVolume", 1);
        // The stored music volume is the setting itself; the music player scales its output.
        Data.MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
    }
    public void SaveAudio()
    {
        PlayerPrefs.SetFloat("SoundEffectsVolume", Data.SoundEffects);
        // Saves the setting as loaded or changed, unscaled.
        PlayerPrefs.SetFloat("MusicVolume", Data.MusicVolume);
    }
}
