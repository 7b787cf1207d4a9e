/*
 * Steps through Phases in list order, ending the current phase before starting the next one. It
 * forwards pause, resume and lose to whichever phase is running.
 */
using UnityEngine;

using System.Collections.Generic;
using ZalveTec.uSCL;
using ZalveTec.Systems;

public class GamePhaseManager : MonoBehaviour, CBComponent<PauseSystem> {

	[ReadOnly]
	public GamePhase CurrentPhase;
	[ReadOnly]
	public int CurrentPhaseIndex;
	[HideInInspector]
	public List<GamePhase> Phases;

	private PauseSystem PauseSystem;

	public void RegisterSystem(PauseSystem System) {
		this.PauseSystem = System;
		// Pause events reach the current phase; OnDestroy removes these handlers.
		this.PauseSystem.OnPause += this.PausePhase;
		this.PauseSystem.OnResume += this.ResumePhase;
	}

	private void Awake() {
		this.CurrentPhase = null;
		// Index -1 means no phase has started yet, so the first StartNextPhase starts Phases[0].
		this.CurrentPhaseIndex = -1;
	}

	private void OnDestroy() {
		if (this.PauseSystem != null) {
			this.PauseSystem.OnPause -= this.PausePhase;
			this.PauseSystem.OnResume -= this.ResumePhase;
		}
	}

	[ExposeMethod]
	public void StartNextPhase() {
		if (this.CurrentPhase != null) {
			this.CurrentPhase.EndPhase();
		}

		this.CurrentPhase = null;
		this.CurrentPhaseIndex++;
		// Past the end, no phase runs. With three phases, the fourth call ends phase 2, sets the
		// index to 3 and leaves CurrentPhase null, so later pause or lose calls do nothing.
		if (this.CurrentPhaseIndex < this.Phases.Count) {
			this.CurrentPhase = this.Phases[this.CurrentPhaseIndex];
			this.CurrentPhase.StartPhase();
		}
	}

	public void PausePhase() {
		if (this.CurrentPhase != null) {
			this.CurrentPhase.PausePhase();
		}
	}

	public void ResumePhase() {
		if (this.CurrentPhase != null) {
			this.CurrentPhase.ResumePhase();
		}
	}

	[ExposeMethod]
	public void LosePhase() {
		if (this.CurrentPhase != null) {
			this.CurrentPhase.LosePhase();
		}
	}
}
