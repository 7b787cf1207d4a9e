using System;
using UnityEngine;

/// <summary>
/// The clips AudioSystem plays for the UI actions GoBack, Confirm and Select.
/// </summary>
[Serializable]
public class UISoundEffectList
{
    public AudioClip Back;
    public AudioClip Confirm;
    public AudioClip Select;
}
