/*
 * Hides the tutorial box that is active on entry and, when Wait is set, stays unfinished until
 * that box's hide action stops running. Enter remembers the box so that IsDone checks the one
 * being hidden.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick Tutorial")]
public class HideTutorialBox : SCLCommand {

    public bool Wait;

    TutorialBox Box;
    LevelShared LevelShared;

    void Awake()
    {
        LevelShared = FindObjectOfType<LevelShared>();
        if (LevelShared == null)
        {
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
        }
    }

    public override bool IsDone()
    {
        // With no box captured, as when no LevelShared exists, it finishes at once.
        if (Wait && Box != null)
        {
            return !Box.HideAction.isActive();
        }

        return true;
    }

    public override void Enter()
    {
        if (LevelShared != null)
        {
            Box = LevelShared.TutorialView.ActiveBox;
            LevelShared.TutorialView.HideBox();
        }
    }

    public override string StringDescription()
    {
        string description = "Hide Tutorialbox";

        if (Wait)
        {
            description += " and wait";
        }

        return description;
    }
}
