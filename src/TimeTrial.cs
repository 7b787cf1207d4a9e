/*
 * Time-trial mode. Timer counts up while IsTimerActive is set and the game is neither paused nor
 * deactivated, and each failed hit or brick leaving the level adds TimePenalty. When Timer passes
 * OverallTime, TimeUpAction runs and the timer stops. The bar starts full and drains as 1 - Timer
 * / OverallTime. All three ranks start held, and each is lost once, with animation and sound, when
 * the bar falls below its marker. A solved level compares the remaining time against the
 * thresholds and records Timer as a float result. The pause hooks stop the timer and restore it.
 */
using ZalveTec.uSCL;
using UnityEngine;

public class TimeTrial : GameMode 
{
	/// <summary>
	/// Added straight to Timer, so it is in the same unit as Time.deltaTime.
	/// </summary>
	public float TimePenalty;
	public float OverallTime;
	
	/// <summary>
	/// Thresholds of time left: a rank is kept when at least that much of OverallTime remains. The
	/// markers land at Rank / OverallTime, so with OverallTime 60 and Rank1 10 the first marker
	/// sits at about 0.167.
	/// </summary>
	public float Rank3;
	public float Rank2;
	public float Rank1;
	
	public SCLBaseAction TimeUpAction;

	[ReadOnly]
	public float Timer = 0;

	[ReadOnly]
	public bool IsTimerActive = false;
			
	[ReadOnly]
	public BricksManager BricksManager;

    /// <summary>
    /// Copies taken in Start, so later edits to Rank1..Rank3 are not seen by LateUpdate or
    /// ProcessLevelSolved.
    /// </summary>
    private float[] ranks;
    private bool timerActiveBeforePause;

    private void Start()
    {
        ranks = new []{Rank1, Rank2, Rank3};
    }

	public override void RegisterLogic(GameLogic logic)
    {
        base.RegisterLogic(logic);

        // Every rank starts held and can only be lost in LateUpdate.
        unlockedRanks = new[] { true, true, true };
		this.BricksManager = logic.BricksManager;
		this.BricksManager.LevelEmptyEvent += FinishedLevel;
		if (OverallTime > 0)
		{
			ScoreUI.ScoreBarView.ArrangeRank1Marker(1f - ((OverallTime - Rank1) / OverallTime));
			ScoreUI.ScoreBarView.ArrangeRank2Marker(1f - ((OverallTime - Rank2) / OverallTime));
			ScoreUI.ScoreBarView.ArrangeRank3Marker(1f - ((OverallTime - Rank3) / OverallTime));
		}
		// The bar starts full because no time has been used yet.
		ScoreUI.ScoreBarView.SetBar(1f);
		ScoreUI.MultiplierView.gameObject.SetActive(false);
    }
	
	void OnDestroy()
    {
        if (BricksManager != null)
        {
            BricksManager.LevelEmptyEvent -= FinishedLevel;
            BricksManager = null;
        }
    }

	public override GameModeType GetGameModeType()
	{
		return GameModeType.TimeTrial;
	}

	public void FinishedLevel()
	{
        // The timer is not stopped here.
        PhaseManager.StartNextPhase();    	}

	public override void SuccessfulBrickHit(Brick brick)
	{

	}
	
	public override void FailedBrickHit(Brick brick)
	{
		DoTimePenalty();
	}

	public override void BrickOutOfLevel(Brick brick)
	{
		DoTimePenalty();
	}

	void DoTimePenalty()
	{
		Timer += TimePenalty;
		// The penalty is shown at the gain view's own position rather than at a brick.
		ScoreUI.ScoreGainView.ShowScoreGain("+" + TimePenalty, ScoreUI.ScoreGainView.transform.position);
	}

	public override void ShipHit(Ship ship, GameObject other)
	{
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

	private void LateUpdate()
    {
		if (ScoreUI == null)
		{
			return;
		}

		if (!pauseSystem.IsPaused() && !Deactivated && IsTimerActive)
		{
			Timer += Time.deltaTime;
			
			// StopTimer in the same frame keeps TimeUpAction from running again on later frames.
			if (Timer > OverallTime)
			{
				TimeUpAction.Execute();
				StopTimer();
                ScoreUI.ScorePoolView.Hide();
            }

            if (OverallTime > 0)
			{
				// For example, OverallTime 60 and Timer 15 give a target of 0.75.
				ScoreUI.ScoreBarView.BarFillTarget = 1f - Timer / OverallTime;
			}
			else
			{
				ScoreUI.ScoreBarView.BarFillTarget = 1f;
			}
			// The elapsed time is shown with two decimals, such as "15.25".
			ScoreUI.ScorePoolView.SetText(Timer.ToString("0.00"));
		}

		ScoreUI.UpdateView();

        for (var rankIndex = 0; rankIndex < 3; ++rankIndex)
        {
            // This equals ranks[rankIndex] / OverallTime, the marker position set in
            // RegisterLogic.
            var rankThreshold = 1f - ((OverallTime - ranks[rankIndex]) / OverallTime);
            // The test uses BarFill, not BarFillTarget. A flag only goes from true to false here,
            // so a lost rank stays lost for the run.
            if (ScoreUI.ScoreBarView.BarFill < rankThreshold && unlockedRanks[rankIndex] == true)
            {
                unlockedRanks[rankIndex] = false;
                var animationReference = ScoreUI.ScoreBarView.StarMarkerAnimations.RankReached[rankIndex];
                if (animationReference != null)
                {
                    animationReference.Play();
                }

                audioSystem.PlaySFXGroup(ScoreUI.ScoreBarView.LostRankSound);
            }
        }
    }

	/// <summary>
	/// The mode's pause hooks control the timer, so paused time isn't counted; resume starts it
	/// again only if it ran before the pause.
	/// </summary>
	protected override void ResumeGame()
	{
		if (timerActiveBeforePause)
			StartTimer();
	}

	protected override void PauseGame()
	{
		// The timer state is remembered before stopping, so ResumeGame restarts only a timer that
		// was running.
		timerActiveBeforePause = IsTimerActive;
		StopTimer();
	}

	[ExposeMethod]
	public void StartTimer() 
	{
		IsTimerActive = true;
	}

	[ExposeMethod]
	public void StopTimer()
	{
		IsTimerActive = false;
	}

	public override void ProcessGameOver(LevelShared levelShared)
	{
		// determine result value
        ScoreUI.ScorePoolView.Hide();

		levelShared.ResultMVC.Model.Rank = 0;
		levelShared.ResultMVC.Model.ResultValue.intValue = 0;
	}

	public override void ProcessLevelSolved(LevelShared levelShared)
	{
        ScoreUI.ScorePoolView.Hide();
		// determine result value
		var rank = 0;
		for (var r = 0; r < 3; r++)
		{
			// With OverallTime 60, thresholds of 10, 20 and 30 and Timer 35, 25 s remain, which
			// meets 10 and 20 and gives rank 2.
			if (OverallTime - Timer >= ranks[r])
			{
				rank = r + 1;
			}
		}
		levelShared.ResultMVC.Model.Rank = rank;
		// The elapsed time is stored in floatValue, not intValue.
		levelShared.ResultMVC.Model.ResultValue.floatValue = Timer;
	}
}
