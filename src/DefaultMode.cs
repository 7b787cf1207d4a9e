/*
 * Scores the default game mode. Each successful brick hit adds the brick's value through the score
 * manager and raises the multiplier, a failed hit clears the multiplier, and an emptied level
 * starts the next phase. RegisterLogic must run before play: it hooks the multiplier and
 * level-empty events, which OnDestroy unhooks, and places three rank markers on the score bar as
 * fractions of Rank3. LateUpdate pushes score, pool, multiplier and bar state to the UI each
 * frame, and plays a star animation and sound the first time the preview bar reaches each rank. A
 * solved level turns the overall score into a rank from 0 to 3 for the result model, while game
 * over records zero.
 */
using ZalveTec.Utils;
using UnityEngine;

public class DefaultMode : GameMode 
{
	/// <summary>
	/// Score thresholds for the three ranks, expected in rising order. Rank3 also serves as the
	/// full length of the score bar, so with Rank3 at 1000 and Rank1 at 300 the first marker sits
	/// at 0.3.
	/// </summary>
	public int Rank1;
	public int Rank2;
	public int Rank3;
		
	[ReadOnly]
	public BricksManager BricksManager;

	/// <summary>
	/// Copies of the thresholds taken in Start, so later edits to Rank1..Rank3 are not seen by
	/// LateUpdate or ProcessLevelSolved.
	/// </summary>
	private int[] ranks;

	private void Start()
	{
		ranks = new[]{Rank1, Rank2, Rank3};
	}

	public override void RegisterLogic(GameLogic logic)
	{
		base.RegisterLogic(logic);
		// All three flags start false so that LateUpdate plays each rank animation once per run.
		unlockedRanks = new[]{false, false, false};
		ScoreManager.OnClearMultiplier += OnClearMultiplier;
		ScoreManager.OnRaiseMultiplier += OnRaiseMultiplier;
		BricksManager = logic.BricksManager;
		BricksManager.LevelEmptyEvent += FinishedPhase;
		// Guards the divisions below. With Rank3 at zero the markers are not moved.
		if (Rank3 > 0)
		{
			ScoreUI.ScoreBarView.ArrangeRank1Marker((float)Rank1 / Rank3);
			ScoreUI.ScoreBarView.ArrangeRank2Marker((float)Rank2 / Rank3);
			// Rank3 / Rank3 is always 1, which puts the last marker at the end of the bar.
			ScoreUI.ScoreBarView.ArrangeRank3Marker((float)Rank3 / Rank3);
		}
		ScoreUI.ScoreBarView.SetBar(0);
		ScoreUI.ScoreBarView.SetPreviewBar(0);
	}

	private void OnRaiseMultiplier()
	{

	}

	private void OnClearMultiplier()
	{
		ScoreUI.MultiplierView.ResetAnimation.Play();
	}

	private void OnDestroy()
	{
		// Unsubscribes so the bricks manager no longer calls FinishedPhase on a destroyed mode.
		if (BricksManager != null)
		{
			BricksManager.LevelEmptyEvent -= FinishedPhase;
			BricksManager = null;
		}

		if (ScoreManager != null)
		{
			ScoreManager.OnClearMultiplier -= OnClearMultiplier;
			ScoreManager.OnRaiseMultiplier -= OnRaiseMultiplier;
		}
	}

	public override GameModeType GetGameModeType()
	{
		return GameModeType.Default;
	}
	
	public void FinishedPhase()
	{
		PhaseManager.StartNextPhase();    
	}

	public override void ShipHit(Ship ship, GameObject other)
	{
		// A brick that can harm the player explodes the ship and loses the phase. Otherwise, a
		// bomb explosion whose brick is not a projectile hides the ship and loses the phase. Any
		// other contact is ignored.
		var brickReference = other.GetComponent<Brick>();
		if (brickReference != null && brickReference.CanHarmPlayer())
		{
			Logic.Ship.Explode();
			PhaseManager.LosePhase();
		}
		else
		{
			var bombExplosion = other.GetComponent<Explosion>();
			if (bombExplosion != null)
			{
				if (!bombExplosion.AssociatedBrick.IsProjectile)
				{
					Logic.Ship.Hide();
					PhaseManager.LosePhase();
				}
			}
		}
	}

	public override void SuccessfulBrickHit(Brick brick)
	{
		var score = ScoreManager.AddScore(brick.ScoreValue);
		ScoreManager.RaiseMultiplier();
	    // The gained amount is formatted with no decimals and shown at the brick's position.
	    ScoreUI.ScoreGainView.ShowScoreGain("+" + score.ToString("0"), brick.transform.position);
		if (Rank3 > 0)
		{
			// The preview bar uses OverallScore, while LateUpdate drives the main bar from Score.
			// Both are divided by Rank3.
			ScoreUI.ScoreBarView.SetPreviewBar((float)(ScoreManager.OverallScore) / Rank3);
		}
	}

	public override void FailedBrickHit(Brick brick)
	{
		ScoreManager.ClearMultiplier();
	}

	public override void BrickOutOfLevel(Brick brick)
	{
		
	}

	private void LateUpdate()
	{
		// These references are unset until RegisterLogic has run, so the whole frame is skipped
		// until then.
		if (ScoreManager == null || ScoreUI == null)
		{
			return;
		}

		// While paused or deactivated, the score state is not advanced, but UpdateView and the
		// rank checks below still run.
		if (!pauseSystem.IsPaused() && !Deactivated)
		{
			ScoreManager.UpdateScore();
			// The pool text is set in both branches, but the view is shown only while the pool is
			// positive.
			if (ScoreManager.ScorePool > 0)
			{
			    ScoreUI.ScorePoolView.SetText(ScoreManager.ScorePool.ToString());
                ScoreUI.ScorePoolView.Show();
			}
			else
			{
                ScoreUI.ScorePoolView.SetText(ScoreManager.ScorePool.ToString());
                ScoreUI.ScorePoolView.Hide();
			}
			ScoreUI.MultiplierView.SetMultiplier(ScoreManager.Multiplier);
			// Passes the fraction of the multiplier timer left: 1.5 of a 3 second timer shows 0.5
			// on the combo clock.
			ScoreUI.MultiplierView.SetComboClock(ScoreManager.MultiplierTimer / ScoreManager.MultiplierDefaultTimer);

			if (ranks[2] > 0)
			{
				ScoreUI.ScoreBarView.BarFillTarget = (float)(ScoreManager.Score) / ranks[2];
			}
			else
			{
				ScoreUI.ScoreBarView.SetBar(0);
			}
		}

		ScoreUI.UpdateView();

	    // Ranks are tested against PreviewBarFill. When ranks[2] is zero, every threshold stays 0.
	    for (var rankIndex = 0; rankIndex < 3; ++rankIndex)
	    {
	        var rankThreshold = 0f;
            if (ranks[2] > 0)
            {
                // For example, ranks of 300, 600 and 1000 give thresholds of 0.3, 0.6 and 1.0.
                rankThreshold = (float)(ranks[rankIndex]) / ranks[2];
            }
            if (ScoreUI.ScoreBarView.PreviewBarFill >= rankThreshold && unlockedRanks[rankIndex] == false)
            {
                unlockedRanks[rankIndex] = true;
                var animationReference = ScoreUI.ScoreBarView.StarMarkerAnimations.RankReached[rankIndex];
                if (animationReference != null)
                {
                    animationReference.Play();
                }
                audioSystem.PlaySFXGroup(ScoreUI.ScoreBarView.NewRankSound);
            }
	    }
	}

	public override void ProcessGameOver(LevelShared levelShared)
	{
		// determine result value
	    ScoreUI.ScorePoolView.Hide();

        // Game over empties both bars and records rank 0 and score 0, whatever was scored.
        ScoreUI.ScoreBarView.BarFillTarget = 0;
        ScoreUI.ScoreBarView.SetPreviewBar(0);
        
		levelShared.ResultMVC.Model.Rank = 0;
		levelShared.ResultMVC.Model.ResultValue.intValue = 0;
	}

	public override void ProcessLevelSolved(LevelShared levelShared)
	{
		// add pool to overall score and clear pool
		ScoreManager.ClearPool();
	    ScoreUI.ScorePoolView.Hide();
		// determine result value
		var result = ScoreManager.OverallScore;
		if (ranks[2] > 0)
		{
			ScoreUI.ScoreBarView.BarFillTarget = (float)(result) / ranks[2];
		}

		// The loop counts upward, so the highest threshold met wins. With ranks of 300, 600 and
		// 1000, a result of 750 gives rank 2, and a result under 300 gives 0.
		var rank = 0;
		for (var r = 0; r < 3; r++)
		{
			if (result >= ranks[r])
			{
				rank = r + 1;
			}
		}
		levelShared.ResultMVC.Model.Rank = rank;
		levelShared.ResultMVC.Model.ResultValue.intValue = result;
	}
}
