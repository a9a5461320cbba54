/*
 * Keeps one music player alive across scene loads: the first instance plays a random menu track,
 * then Update starts a random track from MusicTracks whenever playback stops and rescales the
 * volume when Data.MusicVolume changes.
 */
using UnityEngine;

public class RandomMusicPlayer : MonoBehaviour
{
    public static bool FirstStart = true;
    public AudioClip[] MenuTracks;
    public AudioClip[] MusicTracks;
    AudioSource _AudioSource;
    float volume = 0.1f;

    void Awake()
    {
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        _AudioSource = gameObject.GetComponent<AudioSource>();
        _AudioSource.playOnAwake = false;
        _AudioSource.loop = false;

        _AudioSource.volume = Data.MusicVolume;

        if (FirstStart)
        {
            _AudioSource.clip = MenuTracks[Random.Range(0, MenuTracks.Length)];
            _AudioSource.Play();
            FirstStart = false;
        }
    }

    private void Update()
    {
        if (Data.MusicVolume != volume)
        {
            // volume starts at 0.1, so unless MusicVolume equals that, the first Update applies
            // the 0.65 scale, turning 0.8 into 0.52.
            _AudioSource.volume = Data.MusicVolume * 0.65f;
            volume = Data.MusicVolume;
        }

        if (!_AudioSource.isPlaying)
        {
            _AudioSource.clip = MusicTracks[Random.Range(0, MusicTracks.Length)];
            _AudioSource.Play();
        }
    }
}
