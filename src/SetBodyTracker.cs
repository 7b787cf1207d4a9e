/*
 * A script command that hands Target to the body tracking system on Enter, as the tracker for the
 * body part in Type. A null Target is passed on as it is.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;
using UnityEngine;

/// <summary>
/// Assigns the tracker that drives the given body part
/// </summary>
[SCLCommandCategory("BodyTracking")]
public class SetBodyTracker : SCLCommand, ZalveTec.Systems.CBComponent<BodyTrackingSystem>
{
    public BodyTracker Target;
    public ZalveTec.Utils.HumanBodyParts Type;
    private BodyTrackingSystem bodyTrackingSystem;

    public void RegisterSystem(BodyTrackingSystem System)
    {
        this.bodyTrackingSystem = System;
    }

    public override void Enter()
    {
        bodyTrackingSystem.SetTracker(Type, Target);
    }

    public override string StringDescription()
    {
        // A missing Target is shown as two dashes in the description.
        string name = "--";
        if (Target != null)
        {
            name = Target.name;
        }
        return "Set body tracker for '" + Type + "' to " + name;
    }
}
