/*
 * Script command that on entry runs game-over processing in the game logic and then in the result
 * controller; it skips both when LevelShared or the controller is missing.
 */
using ZalveTec.uSCL;
using UnityEngine;

[SCLCommandCategory("Break-A-Brick")]
public class GameOver : SCLCommand
{
    private LevelShared LevelShared;

    void Awake()
    {
        this.LevelShared = FindObjectOfType<LevelShared>();

        if (this.LevelShared == null)
            Debug.LogError("Scene doesn't contain a Level Instance.");
    }

    public override void Enter()
    {
        if (this.LevelShared != null && this.LevelShared.ResultMVC.Controller)
        {
            this.LevelShared.Logic.ProcessGameOver();
            this.LevelShared.ResultMVC.Controller.ProcessGameOver();
        }
    }
}
