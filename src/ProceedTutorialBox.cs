/*
 * Runs the active tutorial box's proceed action and, with Wait set, finishes only after that
 * action is no longer active.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick Tutorial")]
public class ProceedTutorialBox : SCLCommand {

    public bool Wait;

    SCLBaseAction ProceedAction;
    LevelShared LevelShared;

    void Awake()
    {
        LevelShared = FindObjectOfType<LevelShared>();
        if (LevelShared == null)
        {
            Debug.LogError("Scene doesn't contain a LevelShared Instance.");
        }
    }

    /// <summary>
    /// Finishes at once when Wait is off or no box was active on entry.
    /// </summary>
    public override bool IsDone()
    {
        if (Wait && ProceedAction != null)
        {
            return !ProceedAction.isActive();
        }

        return true;
    }

    public override void Enter()
    {
        // Cleared on each entry so that a stale action from an earlier run does not hold IsDone
        // open when no box is active now.
        ProceedAction = null;
        if (LevelShared != null)
        {
            var box = LevelShared.TutorialView.ActiveBox;

            if (box != null)
            {
                // The action comes from the box active at entry, not from a box opened later.
                ProceedAction = box.ProceedAction;
                ProceedAction.Execute();
            }
        }
    }

    public override string StringDescription()
    {
        string description = "Proceed Tutorialbox";

        if (Wait)
        {
            description += " and wait";
        }

        return description;
    }
}
