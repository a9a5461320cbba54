/*
 * Writes default control type and volumes only where they are missing, so saved choices survive,
 * then reads both volumes into the static Data fields.
 */
using UnityEngine;

public class PlayerPrefsCheck : MonoBehaviour
{
    void Start ()
    {
        if (!PlayerPrefs.HasKey("ControlType"))
        {
            PlayerPrefs.SetInt("ControlType", 1);
        }

        if (!PlayerPrefs.HasKey("SoundEffectsVolume"))
        {
            PlayerPrefs.SetFloat("SoundEffectsVolume",1f);
        }
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.8f);
        }

        Cars_Parameters_MeshAndIcon.UnLockedAll_CarIsUnlocked_inPlayerPrefs();

        Data.MusicVolume    =   PlayerPrefs.GetFloat("MusicVolume");
        Data.SoundEffects   =   PlayerPrefs.GetFloat("SoundEffectsVolume");
    }
}
