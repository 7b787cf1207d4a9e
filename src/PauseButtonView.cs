/*
 * Makes the pause button non-interactable while the game is paused and interactable again on
 * resume, through the pause system's events.
 */
using UnityEngine;
using ZalveTec.Systems;
using UnityEngine.UI;

public class PauseButtonView : MonoBehaviour, CBComponent<PauseSystem>
{
	public Button PauseButton;

	private PauseSystem pauseSystem;

	public void RegisterSystem (PauseSystem System)
	{
		pauseSystem = System;
		pauseSystem.OnPause += OnPause;
		pauseSystem.OnResume += OnResume;
	}

	void OnDestroy ()
	{
		// Unsubscribes so a destroyed view gets no more callbacks; the system is null if
		// registration never happened.
		if (pauseSystem != null) {
			pauseSystem.OnPause -= OnPause;
			pauseSystem.OnResume -= OnResume;
		}
	}

	void OnResume ()
	{
		PauseButton.interactable = true;
	}

	void OnPause ()
	{
		PauseButton.interactable = false;
	}
}
