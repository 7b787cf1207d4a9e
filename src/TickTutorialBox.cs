/*
 * Runs the active tutorial box's tick action and, when Wait is set, finishes only once that action
 * stops being active.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick Tutorial")]
public class TickTutorialBox : SCLCommand {

    public bool Wait;

    SCLBaseAction TickAction;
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
        if (Wait && TickAction != null)
        {
            return !TickAction.isActive();
        }

        return true;
    }

    public override void Enter()
    {
        // Reset on each entry so that, with no active box, IsDone returns true instead of waiting
        // on an earlier box's action.
        TickAction = null;
        if (LevelShared != null)
        {
            var box = LevelShared.TutorialView.ActiveBox;

            if (box != null)
            {
                // Taken from the box active at entry, so later box changes do not affect what
                // IsDone checks.
                TickAction = box.TickAction;
                TickAction.Execute();
            }
        }
    }

    public override string StringDescription()
    {
        string description = "Tick Tutorialbox";

        if (Wait)
        {
            description += " and wait";
        }

        return description;
    }
}
