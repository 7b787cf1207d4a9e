/*
 * Shows either the music-on or the music-off icon from the audio system's music mute flag. It
 * refreshes on registration and whenever UpdateIcons is invoked.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;
using UnityEngine;
using UnityEngine.UI;

public class MusicIconSwitch : MonoBehaviour, CBComponent<AudioSystem>
{
	public Image MusicOnIcon;
	public Image MusicOffIcon;

	private AudioSystem audioSystem;

	public void RegisterSystem(AudioSystem System)
	{
		audioSystem = System;
		UpdateIcons();
	}

	[ExposeMethod]
	public void UpdateIcons()
	{
		// Exactly one of the two icons is enabled at any time after an update.
		if (audioSystem.MusicMuted)
		{
			MusicOffIcon.enabled = true;
			MusicOnIcon.enabled = false;
		}
		else
		{
			MusicOffIcon.enabled = false;
			MusicOnIcon.enabled = true;
		}
	}
}
