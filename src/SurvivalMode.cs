/*
 * Survival mode counts cleared waves instead of points. RegisterLogic hooks the level-empty event,
 * fixes the three bar markers at thirds and hides the multiplier. Each emptied level increments
 * CurrentWave, starts the next phase, plays that wave's star animation and moves the bar up by a
 * third. Brick hits, misses and bricks leaving the level have no effect. Only ship collisions lose
 * the phase. A solved level records CurrentWave as both rank and result, while game over records
 * zeros.
 */
using ZalveTec.Utils;

using UnityEngine;

public class SurvivalMode : GameMode 
{
	[ReadOnly]
	public int CurrentWave;

	[ReadOnly]
	public BricksManager BricksManager;

	public override void RegisterLogic(GameLogic logic)
    {
        base.RegisterLogic(logic);
		BricksManager = logic.BricksManager;
		BricksManager.LevelEmptyEvent += FinishedLevel;
		unlockedRanks = new[]{false, false, false};
		ScoreUI.ScoreBarView.SetBar(0f);
	    // The markers sit at thirds to line up with the 0.334 steps FinishedLevel sets for the
	    // bar.
	    ScoreUI.ScoreBarView.ArrangeRank1Marker(0.3333f);
        ScoreUI.ScoreBarView.ArrangeRank2Marker(0.6666f);
        ScoreUI.ScoreBarView.ArrangeRank3Marker(1f);
		ScoreUI.MultiplierView.gameObject.SetActive(false);
    }
	
	private void OnDestroy()
    {
		if (BricksManager != null)
		{
			BricksManager.LevelEmptyEvent -= FinishedLevel;
			BricksManager = null;
		}
    }

	public override GameModeType GetGameModeType()
	{
		return GameModeType.Survival;
	}
	
	private void FinishedLevel() 
    {
		// Incrementing first makes the wave just finished pick its animation: the first clear
		// gives CurrentWave 1 and RankReached[0].
		CurrentWave++;
		PhaseManager.StartNextPhase();
        var animationReference = ScoreUI.ScoreBarView.StarMarkerAnimations.RankReached[CurrentWave-1];
        if (animationReference != null)
        {
            animationReference.Play();
        }

        audioSystem.PlaySFXGroup(ScoreUI.ScoreBarView.NewRankSound);

        // The bar target after waves one, two and three is 0.334, 0.668 and 1.002.
        ScoreUI.ScoreBarView.BarFillTarget = CurrentWave * 0.334f;
	}

    private void LateUpdate()
    {
        if (ScoreUI == null)
		{
			return;
		}

        // No score state is advanced here; the view is only refreshed.
        ScoreUI.UpdateView();
    }

	public override void SuccessfulBrickHit(Brick brick)
	{
	}
	
	public override void FailedBrickHit(Brick brick)
	{
	}

	public override void BrickOutOfLevel(Brick brick)
	{
	}

	public override void ShipHit(Ship ship, GameObject other) 
	{
		// A harmful brick explodes the ship, and a non-projectile bomb explosion hides it. Both
		// lose the phase. Other contacts are ignored.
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

		// Rank and result both equal the waves cleared, so two waves give rank 2 and result 2.
		levelShared.ResultMVC.Model.Rank = CurrentWave;
		levelShared.ResultMVC.Model.ResultValue.intValue = CurrentWave;
	}
}
