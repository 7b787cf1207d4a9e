/*
 * Moves the tutorial pointer to Position and plays the animation named by AnimationId, or hides
 * the pointer when Hide is set. Either way, Enter starts the pointer's show or hide action and
 * keeps it in Action. When Wait is set, IsDone waits until that action is inactive.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick")]
public class ShowTutorialPointer : SCLCommand {

    public Transform Position;

    public bool Hide;
    public bool Wait;

    /// <summary>
    /// Not drawn by the default inspector, but still serialized and used by Enter and the
    /// description.
    /// </summary>
    [HideInInspector]
    public string AnimationId;

    SCLBaseAction Action;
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
    /// Finishes at once when no action was started, as without the level instance or its pointer.
    /// </summary>
    public override bool IsDone()
    {
        if (Wait && Action != null)
        {
            return !Action.isActive();
        }

        return true;
    }

    public override void Enter()
    {
        if (LevelShared != null)
        {
            var pointer = LevelShared.TutorialView.Pointer;
            if (pointer != null)
            {
                if (!Hide)
                {
                    // Placement and animation are applied before the show action is started.
                    pointer.SetTransform(Position);
                    pointer.SetAnimation(AnimationId);
                    this.Action = pointer.ShowAction;
                    this.Action.Execute();
                }
                else
                {
                    this.Action = pointer.HideAction;
                    Action.Execute();
                }
            }
        }
    }

    public override string StringDescription()
    {
        string positionName = "[empty]";

        if (Position != null)
        {
            positionName = Position.name;
        }

        // The hide wording is the default; the show wording includes the position name, or
        // '[empty]' when Position is unset.
        string description = "Hide Tutorial Pointer";

        if (!Hide)
        {
            description = "Show Tutorial Pointer at '" + positionName + "' and play '" + AnimationId + "'";
        }

        if (Wait)
        {
            description += " and wait";
        }

        return description;
    }
}
