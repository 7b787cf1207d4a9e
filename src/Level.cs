/*
 * Sets up one level: PrepareLevel registers the level, its game mode, result type, background and
 * music with the scene's LevelShared, then starts the first phase.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.Utils;

public class Level : MonoBehaviour, CBComponent<AudioSystem> {

	public GamePhaseManager PhaseManager;
	public BackgroundMusic Music;

	public Sprite BackgroundImage;

	public GameMode GameMode;
	public Level NextLevel;

	[ReadOnly]
	public LevelShared LevelShared;

	private AudioSystem audioSystem;

	public void RegisterSystem(AudioSystem System) {
		this.audioSystem = System;
	}

	void Awake() {
		//Make sure everything is set
		this.LevelShared = GameObject.FindObjectOfType<LevelShared>();

		if (this.LevelShared == null) {
			Debug.LogError("Scene doesn't contain LevelShared-Object.");
		}
	}

	public void PrepareLevel() {
		if (this.LevelShared != null) {
			this.LevelShared.RunningLevel = this;
			this.LevelShared.ResultMVC.ActivateResultController(this.GameMode.GetGameModeType());
			// The result screen offers a next level only when NextLevel is set.
			this.LevelShared.ResultMVC.Model.HasNextLevel = this.NextLevel != null;

			this.LevelShared.SetBackground(this.BackgroundImage);

			this.LevelShared.Logic.RegisterMode(this.GameMode);

			this.audioSystem.SetMusic(this.Music);
		}

		// The phase sequence starts even when LevelShared is missing and the setup above was
		// skipped.
		this.PhaseManager.StartNextPhase();
	}
}
