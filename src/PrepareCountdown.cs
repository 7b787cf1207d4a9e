/*
 * Script command that executes the prepare-countdown action on entry; it logs an error on wake
 * without a LevelShared and skips execution if either is missing.
 */
using ZalveTec.uSCL;
using UnityEngine;

[ZalveTec.uSCL.SCLCommandCategory("Break-A-Brick")]
public class PrepareCountdown : SCLCommand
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
        if (this.LevelShared != null && this.LevelShared.PrepareCountdownAction != null)
        {
            this.LevelShared.PrepareCountdownAction.Execute();
        }
    }
}
