/*
 * Shows either the sound-on or the sound-off icon from the mute flag of the audio system's effects
 * pool. It refreshes on registration and whenever UpdateIcons is invoked.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;
using UnityEngine;
using UnityEngine.UI;

public class SoundIconSwitch : MonoBehaviour, CBComponent<AudioSystem>
{
	public Image SoundOnIcon;
	public Image SoundOffIcon;

	private AudioSystem audioSystem;

	public void RegisterSystem(AudioSystem System)
	{
		audioSystem = System;
		UpdateIcons();
	}

	[ExposeMethod]
	public void UpdateIcons()
	{
		// The effects pool's mute flag, not the music flag, decides which icon shows.
		if (audioSystem.EffectsPool.PoolMuted)
		{
			SoundOffIcon.enabled = true;
			SoundOnIcon.enabled = false;
		}
		else
		{
			SoundOffIcon.enabled = false;
			SoundOnIcon.enabled = true;
		}
	}
}
