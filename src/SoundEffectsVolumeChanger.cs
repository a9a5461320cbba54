/*
 * Each time the object is enabled, pauses its AudioSource and sets the source's volume to
 * Data.SoundEffects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffectsVolumeChanger : MonoBehaviour {
	private AudioSource _AudioSource;


	void Start ()
	{
		_AudioSource = gameObject.GetComponent<AudioSource>();
		_AudioSource.Pause();
	}

    void OnEnable()
    {
        Start();
        _AudioSource.volume = Data.SoundEffects;
    }

}
