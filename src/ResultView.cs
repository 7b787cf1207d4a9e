/*
 * Shows the result screen: it writes the result and record text, reveals rank coins, and starts
 * script actions for the highscore and for one of two button sets, chosen by whether the next
 * level is unlocked. Its button callbacks forward to the level's shared event handlers. Each
 * action is started only when it is not already running.
 */
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.uSCL;
using ZalveTec.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ResultView : MonoBehaviour, CBComponent<GameDataSystem>
{
	public VisibilityController VisibilityController;

	public Text ResultTextField;
	public Text LastRecordTextField;

	public SCLBaseAction ShowHighscoreAction;

	public SCLBaseAction ShowRanksAction;

	public SCLBaseAction ShowNextLevelUnlockedButtonsAction;
	public SCLBaseAction ShowNextLevelLockedButtonsAction;

	public RankCoin[] Coins;

	public SFXGroup ReceiveCatCoinSound;
	public SFXGroup ScoreCountSound;

	[ReadOnly]
	public LevelShared
		LevelShared;

	private GameDataSystem gameDataSystem;

	public void RegisterSystem (GameDataSystem System)
	{
		this.gameDataSystem = System;
	}

	public void SetResultText (string text)
	{
		ResultTextField.text = text;
	}

	public void ShowCurrentRank (int currentRank)
	{
		// Reveals the first currentRank coins; for example, 2 shows Coins[0] and Coins[1]. The
		// rank must not exceed the number of coins.
		for (int i = 0; i < currentRank; i++) {
			Coins [i].ShowPreviouslyUnlockedCoin ();
		}
	}

	public void ShowCurrentHighscore (string highscore)
	{
		LastRecordTextField.text = highscore;

		if (!ShowHighscoreAction.isActive ()) {
			ShowHighscoreAction.Execute ();
		}
	}

	public void ShowButtons (bool nextLevelUnlocked)
	{
		if (nextLevelUnlocked) {
			ShowNextLevelUnlockedButtons ();
		} else {
			ShowNextLevelLockedButtons ();
		}
	}

	private void ShowNextLevelUnlockedButtons ()
	{
		if (!ShowNextLevelUnlockedButtonsAction.isActive ()) {
			ShowNextLevelUnlockedButtonsAction.Execute ();

		}

	}

	private void ShowNextLevelLockedButtons ()
	{
		if (!ShowNextLevelLockedButtonsAction.isActive ()) {
			ShowNextLevelLockedButtonsAction.Execute ();
		}
	}

	#region UI Callbacks

	[ExposeMethod]
	public void BackToWorldMap ()
	{
		LevelShared.ProcessBackToWorldMapEvent ();
	}

	[ExposeMethod]
	public void Restart ()
	{
		LevelShared.ProcessRestartLevelEvent ();
	}

	[ExposeMethod]
	public void NextLevel ()
	{
		LevelShared.ProcessStartNextLevelEvent ();
	}

	#endregion
}
