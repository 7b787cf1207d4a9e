/*
 * Shows or hides the tutorial brick depending on Hide, by running the tutorial view's show or hide
 * brick action on entry. With Wait set, it finishes when that action stops being active.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick Tutorial")]
public class ShowBrick : SCLCommand {

    public bool Hide;
    public bool Wait;

    SCLBaseAction ActionToWaitFor;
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
        if (Wait)
        {
            return !ActionToWaitFor.isActive();
        }

        return true;
    }

    public override void Enter()
    {
        if (LevelShared != null)
        {
            if (!Hide)
            {
                ActionToWaitFor = LevelShared.TutorialView.ShowBrickAction;
            }
            else
            {
                ActionToWaitFor = LevelShared.TutorialView.HideBrickAction;
            }

            // Runs whichever action was picked; ActionToWaitFor keeps it for IsDone.
            ActionToWaitFor.Execute();
        }
    }

    public override string StringDescription()
    {
        // Starts from the hide wording and swaps in the show wording, so Hide false with Wait set
        // gives "Show Brick and wait".
        string description = "Hide Brick";

        if (!Hide)
        {
            description = "Show Brick";
        }

        if (Wait)
        {
            description += " and wait";
        }

        return description;
    }
}
