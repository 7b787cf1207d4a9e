/*
 * Script command that on entry runs level-solved processing in the game logic and then in the
 * result controller; it skips both when LevelShared or ResultMVC is missing.
 */
using ZalveTec.uSCL;
using UnityEngine;

[SCLCommandCategory("Break-A-Brick")]
public class LevelSolved : SCLCommand
{
    private LevelShared LevelShared;

    void Awake()
    {
        this.LevelShared = FindObjectOfType<LevelShared>();

        if (this.LevelShared == null)
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
    }

    public override void Enter()
    {
        if (this.LevelShared != null && this.LevelShared.ResultMVC != null)
        {
            this.LevelShared.Logic.ProcessLevelSolved();
            this.LevelShared.ResultMVC.Controller.ProcessLevelSolved();
        }
    }
}
