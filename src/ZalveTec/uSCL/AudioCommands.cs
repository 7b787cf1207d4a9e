/*
 * Wraps audio operations as SCL commands. Each command is a CBComponent<AudioSystem>:
 * RegisterSystem stores the shared AudioSystem, and Enter later forwards the command's fields to
 * it. Registration therefore has to happen before Enter for every command here except the two mute
 * toggles, which check for null. PlaySound is the exception that never touches the system and
 * drives its own AudioSource directly. Where StringDescription is overridden, it builds the
 * one-line label for the command and copes with unset references.
 */
using UnityEngine;
using System;

using ZalveTec.Systems;
using ZalveTec.Utils;
using ZalveTec.UI;

namespace ZalveTec.uSCL
{
	//==========================================================================
	/*
     * Sets the background music.
     */ 
	[SCLCommandCategory("Audio")]
	[SCLCommandCategory("Music")]
	public class SetMusic : SCLCommand, CBComponent<AudioSystem>
	{
		/// <summary>
		/// Track handed to AudioSystem.SetMusic as is; Enter passes it on even when null, while
		/// StringDescription shows an unset track as ' -- '.
		/// </summary>
		public BackgroundMusic Music;
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}

		public override void Enter()
		{
			audioSystem.SetMusic(Music);
		}
		
		public override string StringDescription ()
		{
			string msg = "Set Music: ";
			// An unset track gives "Set Music:  -- " with two spaces, because the prefix already
			// ends in one. A set track is quoted, e.g. "Set Music: 'Theme'".
			if(Music == null) {
				msg += " -- ";
			}
			else {
				msg += "'" + Music.name + "'";
			}
			
			return msg;
		}
		
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
     * Stops the background music
     */ 
	[SCLCommandCategory("Audio")]
	[SCLCommandCategory("Music")]
	public class StopMusic : SCLCommand, CBComponent<AudioSystem>
	{
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			audioSystem.StopMusic();
		}
		
		/* End SCLCommand */
		
	}
	
	
	//==========================================================================
	/*
     * Plays a 2dSound.
     */ 
	[SCLCommandCategory("Audio")]
	public class Play2DSound : SCLCommand, CBComponent<AudioSystem>
	{
		public AudioClip Clip;
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			// With no clip the command does nothing, so null is never passed to the system.
			if(Clip != null)
				audioSystem.Play2DSound(Clip);
		}
		
		/* End SCLCommand */
		
	}

	//==========================================================================
	/*
     * Plays an AudioSource
     */ 
	[SCLCommandCategory("Audio")]
	public class PlayAudioSource : SCLCommand, CBComponent<AudioSystem>
	{
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			// This command names no source; the call takes no arguments, so which AudioSource
			// plays is decided inside AudioSystem.
			audioSystem.PlayAudioSource();
		}
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
     * Plays a sound group
     */ 
	[SCLCommandCategory("Audio")]
	public class PlaySFXGroup : SCLCommand, CBComponent<AudioSystem>
	{
		public SFXGroup SFXGroup;
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			// An unset group makes the command a no-op instead of forwarding null.
			if(SFXGroup != null)
				audioSystem.PlaySFXGroup(SFXGroup);
		}
		
		public override string StringDescription ()
		{
			// Starts as two single quotes, so an unset group reads "Play SFXGroup ''".
			string msg = "''";
			if(SFXGroup != null) {
				msg = "'" + SFXGroup.name + "'";
			}
			return "Play SFXGroup " + msg;
		}
		
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
	 * Plays an Audio Clip
	 */ 
	[SCLCommandTooltip("Plays an Audio Clip", new string[]{"Currently, an AudioSource has to be specified in addition to the clip.","Most playback options, like loop, can be supplied by using the settings in the corresponding AudioSource."})]
	[SCLCommandCategory("Audio")]
	public class PlaySound : SCLCommand, CBComponent<AudioSystem>
	{
		public AudioSource Source;
		public AudioClip Clip;
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			// Assigning the clip before Play replaces whatever clip the source held. Loop, volume
			// and other playback settings stay as configured on the source.
			Source.clip = Clip;
			Source.Play();
		}
		
		public override string StringDescription ()
		{
			// The clip and source parts are appended independently, so either can be missing; a
			// source alone gives "Play Sound  at source 'X'".
			string msg = "Play Sound ";
			if(Clip != null) {
				msg += "'" + Clip.name + "'";
			}
			if(Source != null) {
				msg += " at source '" + Source.name + "'";
			}
			return msg;
		}
		
		/* End SCLCommand */
		
	}

	//==========================================================================
	/*
     * Sets the UI sound effects
     */ 
	[SCLCommandCategory("Audio")]
	public class SetUISoundEffects : SCLCommand, CBComponent<AudioSystem>
	{
		public UISoundEffectList Effects;
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			audioSystem.SetUISoundEffects(Effects);
		}
		
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
     * Sets the volume
     */ 
	[SCLCommandCategory("Music")]
	[SCLCommandCategory("Audio")]
	public class SetVolume : SCLCommand, CBComponent<AudioSystem>
	{
		public VolumeType Type;
		public float Volume;
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			// Only VolumeType.Sound goes to the sound-effect volume. Every other VolumeType value
			// falls through to SetVolume.
			if (Type == VolumeType.Sound)
				audioSystem.SetSoundVolume(Volume);
			else
				audioSystem.SetVolume(Volume);
		}
		
		public override string StringDescription ()
		{
			// The label shows only the number, not which volume type is targeted.
			return "Set Volume to " + Volume;
		}
		
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
     * Stops audio on an AudioSource
     */ 
	[SCLCommandCategory("Audio")]
	public class StopAudioSource : SCLCommand, CBComponent<AudioSystem>
	{
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			audioSystem.StopAudioSource();
		}
		
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
     * Mute/Unmute a music
     */ 
	[SCLCommandCategory("Audio")]
	[SCLCommandCategory("Music")]
	public class ToggleMusicMute : SCLCommand, CBComponent<AudioSystem>
	{
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			if(audioSystem != null) {
							
				// Reads the current MusicMuted state and requests its opposite, so each run flips
				// it. With no registered system the command does nothing.
				audioSystem.MuteMusic(!audioSystem.MusicMuted);
			}
		}
		
		public override string StringDescription ()
		{
			return "Toggle Music Mute";
		}
		
		/* End SCLCommand */
		
	}
	
	//==========================================================================
	/*
     * Mute/Unmute sounds
     */ 
	[SCLCommandCategory("Music")]
	[SCLCommandCategory("Audio")]
	public class ToggleSoundMute : SCLCommand, CBComponent<AudioSystem>
	{
		private AudioSystem audioSystem;
		
		/* Begin SCLCommand */
		
		public void RegisterSystem(AudioSystem System){
			this.audioSystem = System;
		}
		
		public override void Enter()
		{
			if(audioSystem != null) {
							
				// The sound mute state is read from the effects pool's PoolMuted flag, and its
				// negation goes to MuteSounds, so each run flips it.
				audioSystem.MuteSounds(!audioSystem.EffectsPool.PoolMuted);
			}
		}
		
		public override string StringDescription ()
		{
			return "Toggle Sound Mute";
		}
		
		/* End SCLCommand */
		
	}
}
