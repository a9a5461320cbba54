/*
 * Copies this object's Slider value into Data.MusicVolume whenever the two differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicVolumeSlider : MonoBehaviour {
	
	private Slider volume;

	void Start ()
	{
		volume = gameObject.GetComponent<Slider>();
		volume.value = Data.MusicVolume;
	}
	
	void Update ()
	{
		if (volume.value != Data.MusicVolume)
		{
            Data.MusicVolume = volume.value;
		}
	}
}
