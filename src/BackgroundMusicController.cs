using UnityEngine;
using ZalveTec.Systems;

/// <summary>
/// One music channel of the AudioSystem, played through Source.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
    public AudioSource Source;

    /// <summary>
    /// The pitch while the SlowDown effect is on.
    /// </summary>
    public float SlowDownPitch = 0.5f;

    public bool isPlaying
    {
        get { return Source.isPlaying; }
    }

    public float Volume
    {
        get { return Source.volume; }
        set { Source.volume = value; }
    }

    /// <summary>
    /// Replaces what the channel played; with a null clip it falls silent.
    /// </summary>
    public void Play(AudioClip clip, bool loop, float volume)
    {
        Source.clip = clip;
        Source.loop = loop;
        Source.volume = volume;
        Source.Play();
    }

    public void Rewind()
    {
        Source.time = 0.0f;
    }

    /// <summary>
    /// SpeedUp brings the music back to its normal pitch.
    /// </summary>
    public void SetEffect(AudioSystem.BackgroundMusicEffect effect)
    {
        Source.pitch = (effect == AudioSystem.BackgroundMusicEffect.SlowDown) ? SlowDownPitch : 1.0f;
    }

    public void ClearEffect()
    {
        Source.pitch = 1.0f;
    }
}
