/*
 * Checks the audio system through scenes built by Scl.Scene: music made of an intro and a loop,
 * sound-effect pools, volume, pitch effects and mute toggles kept in a preferences file. Music
 * builds a track whose loop is a clip of length 30 and whose intro is the clip passed in, which
 * may be null. Playing reports which clips a pool is sounding, in source order. Time moves only
 * through EngineHost.Frames, and actions run either on start or through Execute.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.Utils;
using ZalveTec.uSCL;

public class AudioTests
{
	/// <summary>
	/// Passing null as the intro gives a track with no intro, which SetMusic starts on the loop at
	/// once, as the third test shows.
	/// </summary>
	static BackgroundMusic Music(AudioClip intro)
	{
		BackgroundMusic music = ScriptableObject.CreateInstance<BackgroundMusic>();
		music.Intro = intro;
		music.Loop = AudioClip.Create("Loop", 30f);
		return music;
	}

	/// <summary>
	/// Where and Select keep the pool's source order, so comparing the result with an array also
	/// checks the order of the playing clips.
	/// </summary>
	static AudioClip[] Playing(SFXPool pool) => pool.Sources.Where(s => s.isPlaying).Select(s => s.clip).ToArray();

	[Fact]
	public void Job17_Audio()
	{
		// The same temporary file is passed to both Scl.Scene calls, so the second scene reads the
		// mute flags the first one saved.
		string prefsFile = Path.GetTempFileName();
		AudioSource speaker = null;
		// These are assigned inside the scene builder and used after it returns, so they are
		// declared outside the lambda.
		SCLAction volume = null, mute = null;
		AudioClip hit = AudioClip.Create("Hit", 1f), beep = AudioClip.Create("Beep", 1f), voice = AudioClip.Create("Voice", 1f);
		Scl.Scene(() =>
		{
			speaker = new GameObject("Speaker").AddComponent<AudioSource>();
			SFXGroup group = ScriptableObject.CreateInstance<SFXGroup>();
			group.Clips = new[] { hit };
			// At start this sets a track with an intro of length 1, plays the group whose only
			// clip is hit, plays beep in 2D and plays voice on the speaker; hit and beep are then
			// the effects pool's playing clips, in that order.
			Scl.Act("Sounds", Scl.Do<SetMusic>(c => c.Music = Music(AudioClip.Create("Intro", 1f))), Scl.Do<PlaySFXGroup>(c => c.SFXGroup = group),
				Scl.Do<Play2DSound>(c => c.Clip = beep), Scl.Do<PlaySound>(c => { c.Source = speaker; c.Clip = voice; })).ExecuteOnStart = true;
			// The first SetVolume keeps its default Type and is expected to set the music to 0.5;
			// the second sets sounds to 0.25, which every effects and speech source then shows.
			volume = Scl.Act("Volume", Scl.Do<SetVolume>(c => c.Volume = 0.5f), Scl.Do<SetVolume>(c => { c.Type = VolumeType.Sound; c.Volume = 0.25f; }));
			mute = Scl.Act("Mute", Scl.Do<ToggleMusicMute>(), Scl.Do<ToggleSoundMute>());
		}, prefsFile);
		AudioSystem audio = Scl.Get<AudioSystem>();

		// The intro plays while the loop waits silently; then the loop takes over from its start.
		Assert.Equal("Intro", audio.BackgroundMusic1.Source.clip.name);
		Assert.Equal(0f, audio.BackgroundMusic2.Volume);
		Assert.Equal(new[] { hit, beep }, Playing(audio.EffectsPool));
		Assert.True(speaker.isPlaying);
		Assert.Same(voice, speaker.clip);
		// After 65 frames the intro has ended, the loop source is at full volume and its time is
		// still near 0, so it started from the beginning.
		EngineHost.Frames(65);
		Assert.False(audio.BackgroundMusic1.isPlaying);
		Assert.Equal(1f, audio.BackgroundMusic2.Volume);
		Assert.True(audio.BackgroundMusic2.Source.time < 0.1f);

		volume.Execute();
		Assert.Equal(0.5f, audio.BackgroundMusic2.Volume);
		Assert.All(audio.EffectsPool.Sources.Concat(audio.SpeechPool.Sources), s => Assert.Equal(0.25f, s.volume));
		// SlowDown halves the loop's pitch, and ClearMusicEffects puts it back to 1.
		audio.SetMusicEffect(AudioSystem.BackgroundMusicEffect.SlowDown);
		Assert.Equal(0.5f, audio.BackgroundMusic2.Source.pitch);
		audio.ClearMusicEffects();
		Assert.Equal(1f, audio.BackgroundMusic2.Source.pitch);

		// The mute toggles mute the sources and are saved for the next start.
		mute.Execute();
		Assert.True(audio.BackgroundMusic2.Source.mute);
		Assert.True(audio.EffectsPool.Sources.All(s => s.mute));
		// A new scene on the same file restores the muted state without any action being run.
		Scl.Scene(() => { }, prefsFile);
		audio = Scl.Get<AudioSystem>();
		Assert.True(audio.MusicMuted);
		Assert.True(audio.MenuEffectsPool.PoolMuted);
	}

	[Fact]
	public void SfxPool_PlaysOnAFreeSource_DropsSoundsWhileAllAreBusy_UISounds()
	{
		// Even an empty scene provides the audio system.
		Scl.Scene(() => { });
		AudioSystem audio = Scl.Get<AudioSystem>();
		AudioClip confirm = AudioClip.Create("Confirm", 0.5f), back = AudioClip.Create("Back", 0.5f), extra = AudioClip.Create("Extra", 0.5f);
		audio.SetUISoundEffects(new UISoundEffectList { Confirm = confirm, Back = back });

		// While confirm and back are still playing, the extra 2D sound is not played at all.
		audio.PlayUISoundEffect(UIActions.Confirm);
		audio.PlayUISoundEffect(UIActions.GoBack);
		audio.Play2DSound(extra);
		Assert.Equal(new[] { confirm, back }, Playing(audio.EffectsPool));
		// After 31 frames the clips of length 0.5 have ended, so a source is free and extra plays
		// alone.
		EngineHost.Frames(31);
		audio.Play2DSound(extra);
		Assert.Equal(new[] { extra }, Playing(audio.EffectsPool));
	}

	[Fact]
	public void SetMusic_SameTrackKeepsPlaying_NoIntroLoopsAtOnce_StopAllowsRestart()
	{
		Scl.Scene(() => { });
		AudioSystem audio = Scl.Get<AudioSystem>();
		// With no intro, SetMusic leaves the first music source silent and plays the loop at full
		// volume.
		BackgroundMusic music = Music(null);

		audio.SetMusic(music);
		Assert.False(audio.BackgroundMusic1.isPlaying);
		Assert.Equal(1f, audio.BackgroundMusic2.Volume);
		EngineHost.Frames(30);
		// Setting the same track again keeps the loop going instead of restarting it, so its time
		// is past 0.4.
		audio.SetMusic(music);
		Assert.True(audio.BackgroundMusic2.Source.time > 0.4f);

		// After StopMusic the same track counts as new, so setting it again plays it.
		audio.StopMusic();
		Assert.False(audio.BackgroundMusic2.isPlaying);
		audio.SetMusic(music);
		Assert.True(audio.BackgroundMusic2.isPlaying);

		// Switched to a track without an intro while an intro plays, the loop takes volume changes.
		audio.SetMusic(Music(AudioClip.Create("Intro", 5f)));
		audio.SetMusic(Music(null));
		audio.SetVolume(0.5f);
		Assert.Equal(0.5f, audio.BackgroundMusic2.Volume);
	}
}
