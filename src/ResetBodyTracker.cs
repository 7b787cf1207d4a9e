using System;
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;
using UnityEngine;

/// <summary>
/// Resets a body tracker - sets the head to look at forward at the default head orientation etc.
/// </summary>
[SCLCommandCategory("BodyTracking")]
public class ResetBodyTracker : SCLCommand, ZalveTec.Systems.CBComponent<BodyTrackingSystem>
{
    public ZalveTec.Utils.HumanBodyParts Type;
    private BodyTrackingSystem bodyTrackingSystem;

    public void RegisterSystem(BodyTrackingSystem System)
    {
        this.bodyTrackingSystem = System;
    }

    /// <summary>
    /// Needs RegisterSystem to have been called before the command runs.
    /// </summary>
    public override void  Enter()
    {
        bodyTrackingSystem.ResetTracker(Type);
    }

    public override string StringDescription()
    {
        return "Reset body tracker for '"+Type+"'";
    }
}
