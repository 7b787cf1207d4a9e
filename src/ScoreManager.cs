/*
 * Keeps the score and a combo multiplier. Added points are multiplied and held in a pool. Raise
 * and clear requests are flags that UpdateScore applies on its next call. A raise adds the gain up
 * to the maximum and restarts the timer. When the timer runs out above the default, or on a clear
 * request, the pool is banked into Score and the multiplier returns to the default. An event fires
 * after each applied raise or clear.
 */
using UnityEngine;
using ZalveTec.Extensions;
using ZalveTec.uSCL;
using ZalveTec.Utils;
using ZalveTec.Systems;

public class ScoreManager: MonoBehaviour, CBComponent<AudioSystem>, CBComponent<GameDataSystem>
{
	public int MultiplierDefault;
	public int MultiplierMaxDefault;
	public float MultiplierDefaultTimer;

	public SFXGroup ComboBreaker;
	public SFXGroup ComboUp;

	[ReadOnly]
	public int
		Score;
	[ReadOnly]
	public int
		ScorePool;
	[ReadOnly]
	public int
		Multiplier;
	[ReadOnly]
	public int
		MultiplierGain;
	[ReadOnly]
	public float
		MultiplierTimer;

	private bool _RaiseMultiplier = false;
	private bool _ClearMultiplier = false;

	private AudioSystem AudioSystem;
	private GameDataSystem gameDataSystem;

	public delegate void MultiplierEvent ();

	public event MultiplierEvent OnClearMultiplier;
	public event MultiplierEvent OnRaiseMultiplier;

	public int OverallScore {
		get {
			return Score + ScorePool;
		}
	}

	public void RegisterSystem (AudioSystem system)
	{
		AudioSystem = system;
	}

	public void RegisterSystem (GameDataSystem system)
	{
		gameDataSystem = system;

		// Upgrade 2 takes precedence over upgrade 0: a 4-second timer becomes 6 with upgrade 2, or
		// 8 with upgrade 0 alone.
		if (gameDataSystem.GetMultiplierUpgrade (2)) {
			MultiplierDefaultTimer = MultiplierDefaultTimer * 1.5f;
		} else if (gameDataSystem.GetMultiplierUpgrade (0)) {
			MultiplierDefaultTimer = MultiplierDefaultTimer * 2;
		}

		if (gameDataSystem.GetMultiplierUpgrade (1)) {
			MultiplierMaxDefault = 15;
		}

		if (gameDataSystem.GetMultiplierUpgrade (3)) {
			MultiplierDefault = 3;
		}
	}

	void Start ()
	{
		//may be changed externally via scl action
		Multiplier = 1;
		MultiplierGain = 1;
	}

	public void UpdateScore ()
	{
		// The timer counts down only while the multiplier is above the default and no raise is
		// pending, so a pending raise refreshes the combo instead of letting it expire.
		if (Multiplier > MultiplierDefault && !_RaiseMultiplier) {
			MultiplierTimer -= Time.deltaTime;

			if (Float.SmallerEqual (MultiplierTimer, 0)) {
				_ClearMultiplier = true;
			}
		}

		// A clear wins over a raise requested in the same frame, and both flags are dropped.
		if (_ClearMultiplier) {
			_ClearMultiplier = false;
			_RaiseMultiplier = false;

			if (Multiplier != MultiplierDefault) {
				//combo broken
				AudioSystem.PlaySFXGroup (ComboBreaker);
			}

			Multiplier = MultiplierDefault;
			MultiplierTimer = 0;

			this.Score += ScorePool;
			ScorePool = 0;

			if (OnClearMultiplier != null) {
				OnClearMultiplier.Invoke ();
			}

		} else if (_RaiseMultiplier) {
			_RaiseMultiplier = false;
			Multiplier += MultiplierGain;
			// For example, with a maximum of 15 and a gain of 1, a multiplier already at 15 stays
			// 15, yet the timer still restarts and ComboUp still plays.
			if (Multiplier > MultiplierMaxDefault) {
				Multiplier = MultiplierMaxDefault;
			}
			MultiplierTimer = MultiplierDefaultTimer;

			AudioSystem.PlaySFXGroup (ComboUp);

			if (OnRaiseMultiplier != null) {
				OnRaiseMultiplier.Invoke ();
			}
		}
	}

	public float AddScore (int score)
	{
		//get score points
		score *= Multiplier;

		//add to score pool
		ScorePool += score;

		return score;
	}

	public void RaiseMultiplier ()
	{
		_RaiseMultiplier = true;
	}

	[ExposeMethod]
	public void ClearMultiplier ()
	{
		_ClearMultiplier = true;
	}

	/// <summary>
	/// Adds overall score to current Score
	/// </summary>
	public void ClearPool ()
	{
		Score = OverallScore;
		ScorePool = 0;
	}

}
