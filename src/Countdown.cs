/*
 * Script command that starts the countdown action on entry and is done once that action is no
 * longer active; without a LevelShared it logs an error and finishes at once.
 */
using ZalveTec.uSCL;
using UnityEngine;

[SCLCommandCategory("Break-A-Brick")]
public class Countdown : SCLCommand
{
    private LevelShared LevelShared;

    void Awake()
    {
        this.LevelShared = FindObjectOfType<LevelShared>();

        if (this.LevelShared == null)
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
    }

    public override bool IsDone()
    {

        if (this.LevelShared == null)
            return true;
        else
            return !this.LevelShared.CountdownAction.isActive();
    }

    public override void Enter()
    {
        if (this.LevelShared != null)
            this.LevelShared.CountdownAction.Execute();
    }
}
