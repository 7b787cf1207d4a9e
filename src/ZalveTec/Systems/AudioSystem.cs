/*
 * Routes game audio: two background-music controllers play an optional intro and a loop, and three
 * SFX pools play effects, speech and menu sounds. Volumes are clamped to 0..1 and scaled by
 * per-category master values set in the inspector. InitSystem must run before anything else, since
 * it fetches the required PlayerPrefsSystem and registers ReloadVolumes to restore saved mute
 * flags. MuteMusic and MuteSounds write those flags back and save. SetMusic and Update work
 * together through settingMusic to hand over from intro to loop.
 */
using UnityEngine;

using ZalveTec.Utils;

namespace ZalveTec.Systems
{
    [RequireComponent(typeof(PlayerPrefsSystem))]
    public class AudioSystem : CBSystem
    {
        /// <summary>
        /// Passed unchanged to both music controllers by SetMusicEffect.
        /// </summary>
        public enum BackgroundMusicEffect
        {
            SlowDown,
            SpeedUp
        }

        /// <summary>
        /// Controller 1 plays a music's intro once; controller 2 plays its loop, held at volume 0
        /// while an intro is pending.
        /// </summary>
        public BackgroundMusicController BackgroundMusic1;
        public BackgroundMusicController BackgroundMusic2;

        public SFXPool EffectsPool;
        public SFXPool SpeechPool;
        public SFXPool MenuEffectsPool;

        public PlayerPrefsEntryRef MusicMutedPref;
        public PlayerPrefsEntryRef SoundMutedPref;
        public PlayerPrefsEntryRef GlobalVolumePref;
        public PlayerPrefsEntryRef MusicVolumePref;
        public PlayerPrefsEntryRef EffectsVolumePref;
        public PlayerPrefsEntryRef SpeechVolumePref;
        public PlayerPrefsEntryRef MenuEffectsVolumePref;

        [Range(0.0f, 1.0f)]
        public float MasterMusicVolume = 1.0f;
        [Range(0.0f, 1.0f)]
        public float MasterEffectsVolume = 1.0f;
        [Range(0.0f, 1.0f)]
        public float MasterSpeechVolume = 1.0f;
        [Range(0.0f, 1.0f)]
        public float MasterMenuEffectsVolume = 1.0f;

        public UISoundEffectList UISoundEffects;


        [ReadOnly]
        public float GlobalVolume = 1.0f;
        [ReadOnly]
        public float MusicVolume = 1.0f;
        [ReadOnly]
        public float EffectsVolume = 1.0f;
        [ReadOnly]
        public float SpeechVolume = 1.0f;
        [ReadOnly]
        public float MenuEffectsVolume = 1.0f;

        /// <summary>
        /// Mirrors the last state passed to MuteMusic.
        /// </summary>
        [ReadOnly]
        public bool MusicMuted = false;

        void Update()
        {
            // While an intro is pending, wait until controller 1 has stopped and controller 2 is
            // still silent, then make the loop audible at full music volume (1.0 ×
            // MasterMusicVolume) and end the handover.
            if (settingMusic)
            {
                if (!BackgroundMusic1.isPlaying && BackgroundMusic2.Volume == 0)
                {
                    // The loop has been running at volume 0 since SetMusic, so it is rewound
                    // before it becomes audible.
                    BackgroundMusic2.Rewind();
                    BackgroundMusic2.Volume = calculateVolume(1.0f);
                    settingMusic = false;
                }
            }
        }

        float currentMusicVolume = 1.0f;
        /// <summary>
        /// Last music passed to SetMusic; null after StopMusic.
        /// </summary>
        private BackgroundMusic currentMusic = null;
        /// <summary>
        /// True from SetMusic of a music with an intro until Update raises the loop; while true,
        /// volume changes leave controller 2 alone so it stays silent.
        /// </summary>
        private bool settingMusic;
        private PlayerPrefsSystem playerPrefsSystem;

        public override void InitSystem(SystemManager main) {
            base.InitSystem(main);
            settingMusic = false;
            playerPrefsSystem = gameObject.GetComponent<PlayerPrefsSystem>();
            // ReloadVolumes is registered as the prefs-load callback, so saved mute states are
            // reapplied when prefs load.
            playerPrefsSystem.RegisterOnPlayerPrefsLoadCallback(ReloadVolumes);
            ApplyMasterVolumes();
        }

        /// <summary>
        /// Music controllers are only touched while playing, and controller 2 is skipped during an
        /// intro handover; each pool gets its own master value.
        /// </summary>
        public void ApplyMasterVolumes() {
            
            if (BackgroundMusic1.Source.isPlaying)
            {
                BackgroundMusic1.Source.volume = MasterMusicVolume;
            }

            if (BackgroundMusic2.isPlaying && !settingMusic)
            {
                BackgroundMusic2.Volume = MasterMusicVolume;
            }

            EffectsPool.SetMasterVolume(MasterEffectsVolume);
            SpeechPool.SetMasterVolume(MasterSpeechVolume);
            MenuEffectsPool.SetMasterVolume(MasterMenuEffectsVolume);

        }

        /// <summary>
        /// Each Mute call below also writes its flag back to prefs and saves.
        /// </summary>
        private void ReloadVolumes() {
            bool musicMuted = playerPrefsSystem.GetBool(MusicMutedPref.name);
            bool soundMuted = playerPrefsSystem.GetBool(SoundMutedPref.name);

            MuteMusic(musicMuted);
            MuteSounds(soundMuted);
        }

        /// <summary>
        /// Mutes through the AudioSource rather than the volume, so controller volumes, including
        /// the silent loop during a handover, are left intact.
        /// </summary>
        public void MuteMusic(bool state) {
            MusicMuted = state;

            BackgroundMusic1.Source.mute = state;
            BackgroundMusic2.Source.mute = state;


            playerPrefsSystem.SetBool(MusicMutedPref.name, MusicMuted);
            playerPrefsSystem.SavePlayerPrefs();
        }

        /// <summary>
        /// Mutes all three pools and persists the flag; unlike MuteMusic it keeps no field of its
        /// own.
        /// </summary>
        public void MuteSounds(bool state)
        {
            EffectsPool.Mute(state);
            SpeechPool.Mute(state);
            MenuEffectsPool.Mute(state);

            playerPrefsSystem.SetBool(SoundMutedPref.name, state);
            playerPrefsSystem.SavePlayerPrefs();
        }

        /// <summary>
        /// Actions other than Confirm, GoBack and Select play nothing. All three go through the
        /// effects pool, not the menu effects pool.
        /// </summary>
        public void PlayUISoundEffect(UIActions uiaction)
        {
            switch(uiaction)
            {
                case UIActions.Confirm:
                    Play2DSound(UISoundEffects.Confirm);
                    break;

                case UIActions.GoBack:
                    Play2DSound(UISoundEffects.Back);
                    break;

                case UIActions.Select:
                    Play2DSound(UISoundEffects.Select);
                    break;
            }
        }

        /// <summary>
        /// Copies the three clips into the existing list rather than replacing the reference, so
        /// UISoundEffects must already be assigned.
        /// </summary>
        public void SetUISoundEffects(UISoundEffectList effects)
        {
            UISoundEffects.Back = effects.Back;
            UISoundEffects.Confirm = effects.Confirm;
            UISoundEffects.Select = effects.Select;
        }

        /// <summary>
        /// Example: val 1.5 with MasterMusicVolume 0.8 clamps to 1.0 and returns 0.8.
        /// </summary>
        private float calculateVolume(float val)
        {
            val = Mathf.Clamp(val, 0.0f, 1.0f);
            val *= MasterMusicVolume;
            return val;
        }

        /* MUSIC */
        public void SetVolume(float volume)
        {
            // Controller 2 is skipped during an intro so the loop stays silent until Update takes
            // over.
            volume = calculateVolume(volume);

            if (BackgroundMusic1.isPlaying)
            {
                BackgroundMusic1.Volume = volume;
            }

            if (BackgroundMusic2.isPlaying && !settingMusic)
            {
                BackgroundMusic2.Volume = volume;
            }
        }

        public float GetVolume() { return currentMusicVolume; }

        /* SOUNDS */
        /// <summary>
        /// Clamps to 0..1 and scales by each pool's master volume, as SetVolume does for music.
        /// </summary>
        public void SetSoundVolume(float volume)
        {
            // Example: volume 0.5 with MasterSpeechVolume 0.6 gives the speech pool 0.3.
            volume = Mathf.Clamp(volume, 0.0f, 1.0f);
            EffectsPool.SetMasterVolume(volume * MasterEffectsVolume);
            SpeechPool.SetMasterVolume(volume * MasterSpeechVolume);
            MenuEffectsPool.SetMasterVolume(volume * MasterMenuEffectsVolume);
        }

        public void StopMusic()
        {

            BackgroundMusic1.Source.Stop();
            BackgroundMusic2.Source.Stop();
            // Clearing currentMusic lets a later SetMusic with the same music start it again
            // instead of returning early.
            currentMusic = null;
        }

        public void RestartMusic(bool replayIntro)
        {
        }


        public void Play2DSound(AudioClip Clip)
        {
            EffectsPool.Play2DSound(Clip);
        }

        /// <summary>
        /// Null groups and groups that yield no clip are ignored; a clip is played through the
        /// effects pool.
        /// </summary>
        public void PlaySFXGroup(SFXGroup group)
        {
            if (group != null)
            {
                AudioClip clip = group.GetClip();
                if (clip != null)
                {
                    Play2DSound(clip);
                }
            }
        }

        public void PlayAudioSource()
        {
            Debug.Log("PlayAudioSource");
        }

        public void StopAudioSource()
        {
            Debug.Log("StopAudioSource");
        }

        public void SetMusicEffect(BackgroundMusicEffect Effect)
        {
            BackgroundMusic1.SetEffect(Effect);
            BackgroundMusic2.SetEffect(Effect);
        }


        public void ClearMusicEffects()
        {
            BackgroundMusic1.ClearEffect();
            BackgroundMusic2.ClearEffect();
        }

        public void SetMusic(BackgroundMusic music)
        {
            // Setting the music that is already current does nothing, so it is not restarted.
            if (music == currentMusic)
            {
                return;
            }

            // Controller 1 plays the intro once at full music volume while the loop starts on
            // controller 2 at volume 0; Update raises it once the intro ends.
            if (music.Intro != null)
            {
                BackgroundMusic1.Play(music.Intro, false, calculateVolume(1.0f));
                BackgroundMusic2.Play(music.Loop, true, calculateVolume(0f));
                settingMusic = true;
            }
            else
            {
                // Without an intro, controller 1 gets a null clip and the loop is audible at once.
                BackgroundMusic1.Play(null, false, calculateVolume(1.0f));
                BackgroundMusic2.Play(music.Loop, true, calculateVolume(1.0f));
                settingMusic = false;
            }

            currentMusic = music;

        }



    }
}
