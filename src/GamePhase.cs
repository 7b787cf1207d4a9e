/*
 * One step in a level's phase sequence: each lifecycle call runs its assigned action, and an
 * unassigned action is skipped.
 */
using ZalveTec.uSCL;
using UnityEngine;

public class GamePhase : MonoBehaviour {

	/// <summary>
	/// Each action is set per phase object, and any of them may be left empty.
	/// </summary>
	public SCLBaseAction OnStartPhase;
	public SCLBaseAction OnEndPhase;
	public SCLBaseAction OnPausePhase;
	public SCLBaseAction OnResumePhase;
	public SCLBaseAction OnLosePhase;

	public void StartPhase() {
		if (this.OnStartPhase != null) {
			this.OnStartPhase.Execute();
		}
	}

	public void EndPhase() {
		if (this.OnEndPhase != null) {
			this.OnEndPhase.Execute();
		}
	}

	public void PausePhase() {
		if (this.OnPausePhase != null) {
			this.OnPausePhase.Execute();
		}
	}

	public void ResumePhase() {
		if (this.OnResumePhase != null) {
			this.OnResumePhase.Execute();
		}
	}

	public void LosePhase() {
		if (this.OnLosePhase != null) {
			this.OnLosePhase.Execute();
		}
	}
}
