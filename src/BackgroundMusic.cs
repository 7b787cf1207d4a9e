using UnityEngine;

/// <summary>
/// A music track: Intro (may be null) plays once, then Loop repeats.
/// </summary>
public class BackgroundMusic : ScriptableObject
{
    public AudioClip Intro;
    public AudioClip Loop;
}
