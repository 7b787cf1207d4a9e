/*
 * The base for per-game-mode result screens. It receives the audio, game data and localisation
 * systems and is given its model and view by ResultMVC. It offers overridable game-over and
 * level-solved hooks, plus coroutines that fade in the screen and show the buttons.
 */
using ZalveTec.Systems;
using System.Collections;
using UnityEngine;
using ZalveTec.uSCL;

public abstract class ResultController : MonoBehaviour, CBComponent<AudioSystem>, CBComponent<GameDataSystem>, CBComponent<LocalisationSystem>
{
	[ReadOnly]
	public ResultModel
		Model;
	[ReadOnly]
	public ResultView
		View;

	protected GameDataSystem gameDataSystem;
	protected LocalisationSystem localisationSystem;
	protected AudioSystem audioSystem;

	public void RegisterSystem (GameDataSystem System)
	{
		this.gameDataSystem = System;
	}

	public void RegisterSystem (LocalisationSystem System)
	{
		this.localisationSystem = System;
	}

	public void RegisterSystem (AudioSystem System)
	{
		this.audioSystem = System;
	}

	public virtual void ProcessGameOver ()
	{
	}

	public virtual void ProcessLevelSolved ()
	{
	}

	[ExposeMethod]
	public virtual IEnumerator ShowScreen ()
	{
		View.VisibilityController.FadeIn ();
		// Yields false each frame until the fade-in reaches Shown, then true once; if the fade
		// never finishes, this never ends.
		while (View.VisibilityController.State != ZalveTec.UI.VisibilityState.Shown) {
			yield return false;
		}
		yield return true;
	}

	[ExposeMethod]
	public virtual IEnumerator ShowButtons ()
	{
		// Passes false, so the base version shows the locked next-level buttons.
		View.ShowButtons (false);
		yield return true;
	}
}
