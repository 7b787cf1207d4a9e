/*
 * Script command that registers its game mode with the level's game logic on entry; without a
 * LevelShared it logs an error and skips this.
 */
using ZalveTec.uSCL;
using UnityEngine;

[SCLCommandCategory("Break-A-Brick")]
public class SetMode : SCLCommand
{
    public GameMode GameMode;
    private LevelShared LevelShared;

    void Awake()
    {
        this.LevelShared = FindObjectOfType<LevelShared>();

        if (this.LevelShared == null)
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
    }

    public override void Enter()
    {
        if (this.LevelShared != null)
            this.LevelShared.Logic.RegisterMode(this.GameMode);
    }
}
