/*
 * Fills the survival result screen. Game over shows the localised text and the saved rank. A
 * solved level shows the saved rank, stores a better rank or result with one coin per rank gained,
 * saves, and runs the solved action. DoScoreCountAnimation reveals only the earned coins, spaced
 * evenly over CountDuration.
 */
using UnityEngine;
using System.Collections;
using ZalveTec.Localisation;
using ZalveTec.uSCL;

public class SurvivalResult : ResultController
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
        // Unlike the other result screens, no highscore is displayed here, although a better
        // result is still stored below.
        View.ShowCurrentRank(levelRank);

        if (levelRank < Model.Rank)
        {
            // Pays one coin per rank gained over the saved rank. An equal or lower rank pays
            // nothing.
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
        // Spacing by rank plus one lets the last earned coin appear before the end: rank 2 over 3
        // s gives coins at 1 s and 2 s. Rank 0 reveals nothing.
        var timePerCoin = CountDuration / (Model.Rank + 1);

        float time = 0;
        int nextCoin = 1;

        yield return new WaitForEndOfFrame();

        while (time <= CountDuration)
        {
            time += Time.deltaTime;

            if (time >= timePerCoin * nextCoin)
            {
                var index = nextCoin - 1;
                // There are only three coins, so later steps show nothing.
                if (index >= 0 && index <= 2)
                {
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
