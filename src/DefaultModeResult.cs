/*
 * Fills the result screen for the default mode. On game over it shows the localised game-over text
 * and the rank already saved for the level. On a solved level it shows the saved highscore and
 * rank, stores any better rank or score from Model, pays one coin per rank gained, saves, and runs
 * the solved action. DoScoreCountAnimation then counts the score up over CountDuration and reveals
 * earned coins at quarter steps.
 */
using UnityEngine;
using System.Collections;
using ZalveTec.Localisation;
using ZalveTec.uSCL;

public class DefaultModeResult : ResultController
{
    public float CountDuration;

    public SCLBaseAction LevelSolvedAction;
    public SCLBaseAction GameOverAction;

    public LocalisationDatabase.KeyData LevelSolvedText;
    public LocalisationDatabase.KeyData GameOverText;

    public override void ProcessGameOver()
    {
        base.ProcessGameOver();
        // The rank comes from saved data, so a lost run leaves the stored rank and coins
        // untouched.
        var showRank = gameDataSystem.GetCurrentLevelRank();
        View.SetResultText(localisationSystem.Manager.GetData(GameOverText).GetText());

        View.ShowCurrentRank(showRank);

        // The action starts only when not already running, so repeated calls don't restart it.
        if (!GameOverAction.isActive())
        {
            GameOverAction.Execute();
        }
    }

    public override void ProcessLevelSolved()
    {
        base.ProcessLevelSolved();

        var levelRank = gameDataSystem.GetCurrentLevelRank();
        var levelHighscore = (int)gameDataSystem.GetCurrentLevelHighscore();


        View.SetResultText(localisationSystem.Manager.GetData(LevelSolvedText).GetText());
        // Both the highscore and the rank shown are the values read before this run's result is
        // stored.
        View.ShowCurrentHighscore(levelHighscore.ToString());
        View.ShowCurrentRank(levelRank);

        if (levelRank < Model.Rank)
        {
            // Coins equal the ranks gained: a saved rank of 1 and a model rank of 3 pays 2 coins.
            // An equal or lower rank pays nothing.
            int deltaRank = Model.Rank - levelRank;
            int coins = gameDataSystem.GetCoinCount();
            gameDataSystem.SetCurrentLevelRank(Model.Rank);
            gameDataSystem.SetCoinCount(coins + deltaRank);
        }

        if (levelHighscore < Model.ResultValue.intValue)
        {
            gameDataSystem.SetCurrentLevelHighscore(Model.ResultValue.intValue);
        }

        gameDataSystem.Save();

        if (!LevelSolvedAction.isActive())
        {
            LevelSolvedAction.Execute();
        }
    }

    [ExposeMethod]
    public IEnumerator DoScoreCountAnimation()
    {
        float score = 0;
        
        // The rate is chosen so the count reaches the result at CountDuration: 900 points over 3 s
        // counts 300 per second.
        var scoreCountPerSecond = Model.ResultValue.intValue / CountDuration;
        // Quarter steps: with 3 s, coins appear at 0.75, 1.5 and 2.25 s. The fourth step has index
        // 3 and shows nothing.
        var timePerCoin = CountDuration / 4;

        float time = 0;
        int nextCoin = 1;

        yield return new WaitForEndOfFrame();
        audioSystem.PlaySFXGroup(View.ScoreCountSound);

        while (time <= CountDuration)
        {
            time += Time.deltaTime;

            // The clamp keeps the overshoot of the last frame from displaying more than the
            // result.
            score = Mathf.Min(time * scoreCountPerSecond, Model.ResultValue.intValue);

            View.SetResultText(((int)(score)).ToString());

            if (time >= timePerCoin * nextCoin)
            {
                var index = nextCoin - 1;
                if (index >= 0 && index <= 2)
                {
                    // A coin shows only if the earned rank covers it, so rank 2 reveals coins 0
                    // and 1.
                    if (Model.Rank > index)
                    {
                        audioSystem.PlaySFXGroup(View.ReceiveCatCoinSound);
                        View.Coins[index].ShowNewlyUnlockedCoin();
                    }
                }
                
                nextCoin++;
            }
            
            yield return new WaitForEndOfFrame();
        }

        yield return true;
    }

	[ExposeMethod]
	public override IEnumerator ShowButtons()
	{
		// The next-level option depends on the saved rank, which ProcessLevelSolved has already
		// updated and saved.
		View.ShowButtons(gameDataSystem.GetCurrentLevelRank() > 0 && Model.HasNextLevel);
		
		yield return true;
	}
}
