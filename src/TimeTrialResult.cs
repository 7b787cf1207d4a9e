/*
 * Fills the time-trial result screen. Game over shows the localised text and the saved rank. A
 * solved level shows the saved rank, stores a better rank or result with one coin per rank gained,
 * saves, and runs the solved action. DoScoreCountAnimation counts the float result up to one
 * decimal over CountDuration and reveals earned coins at quarter steps.
 */
using UnityEngine;
using System.Collections;
using ZalveTec.Localisation;
using ZalveTec.uSCL;

public class TimeTrialResult : ResultController
{
    public float CountDuration;

    public SCLBaseAction LevelSolvedAction;
    public SCLBaseAction GameOverAction;

    public LocalisationDatabase.KeyData LevelSolvedText;
    public LocalisationDatabase.KeyData GameOverText;

    public override void ProcessGameOver()
    {
        base.ProcessGameOver();
        var showRank = gameDataSystem.GetCurrentLevelRank();
        View.SetResultText(localisationSystem.Manager.GetData(GameOverText).GetText());
        View.ShowCurrentRank(showRank);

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
        View.ShowCurrentRank(levelRank);

        // Pays one coin per rank gained over the saved rank, then saves the new rank.
        if (levelRank < Model.Rank)
        {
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

        // The rate makes the count reach the recorded time at CountDuration: 35 s over 2 s counts
        // 17.5 per second.
        var scoreCountPerSecond = Model.ResultValue.floatValue / CountDuration;
        // Quarter steps give three coin slots before the end. The fourth step has index 3 and
        // shows nothing.
        var timePerCoin = CountDuration / 4;

        float time = 0;
        int nextCoin = 1;

        yield return new WaitForEndOfFrame();
        audioSystem.PlaySFXGroup(View.ScoreCountSound);

        while (time <= CountDuration)
        {
            time += Time.deltaTime;

            // The clamp keeps the last frame's overshoot from displaying more than the recorded
            // time.
            score = Mathf.Min(time * scoreCountPerSecond, Model.ResultValue.floatValue);

            View.SetResultText(score.ToString("0.0"));

            if (time >= timePerCoin * nextCoin)
            {
                var index = nextCoin - 1;
                if (index >= 0 && index <= 2)
                {
                    // A coin shows only if the earned rank covers its index.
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
}
