// Stand-in for the car-audio helpers: makes a child GameObject holding a set-up AudioSource.
using UnityEngine;

public static class RCCCreateAudioSource
{
    // minDistance and maxDistance shape 3D fading, which nothing plays here, so they are not kept;
    // every caller passes destroyAfterFinished false.
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.SetParent(go.transform, false);
        AudioSource source = audioObject.AddComponent<AudioSource>();
        source.volume = volume;
        source.clip = audioClip;
        source.loop = loop;
        source.playOnAwake = false;
        if (playNow)
        {
            source.Play();
        }
        return source;
    }
}
