using UnityEngine;

/// <summary>
/// Variations of one sound effect; each play picks one of them at random.
/// </summary>
public class SFXGroup : ScriptableObject
{
    public AudioClip[] Clips = new AudioClip[0];

    /// <summary>
    /// Null when the group holds no clips.
    /// </summary>
    public AudioClip GetClip()
    {
        if (Clips.Length == 0)
        {
            return null;
        }

        return Clips[Random.Range(0, Clips.Length)];
    }
}
