using UnityEngine;

/// <summary>
/// The AudioSources one group of 2D sounds plays on, sharing one volume and mute setting.
/// </summary>
public class SFXPool : MonoBehaviour
{
    public AudioSource[] Sources;

    [ReadOnly]
    public bool PoolMuted = false;

    /// <summary>
    /// Plays on the first source that is free; when all are busy, the sound is dropped.
    /// </summary>
    public void Play2DSound(AudioClip clip)
    {
        foreach (AudioSource source in Sources)
        {
            if (!source.isPlaying)
            {
                source.clip = clip;
                source.Play();
                return;
            }
        }
    }

    public void SetMasterVolume(float volume)
    {
        foreach (AudioSource source in Sources)
        {
            source.volume = volume;
        }
    }

    public void Mute(bool state)
    {
        PoolMuted = state;

        foreach (AudioSource source in Sources)
        {
            source.mute = state;
        }
    }
}
