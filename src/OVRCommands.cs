/*
 * Script commands that change settings on the shared OVRManager instance or its display, plus one
 * that waits until the HSW screen is gone.
 */
using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.Systems;
using ZalveTec.Utils;

[SCLCommandCategory( "OVR" )]
public class EnablePositionTracking : SCLCommand
{
    public EnableState State;

    public override void Enter()
    {
        // Any state other than Enable turns position tracking off.
        OVRManager.instance.usePositionTracking = ( State == EnableState.Enable );
    }
}

[SCLCommandCategory( "OVR" )]
public class EnableTimeWarp : SCLCommand
{
    public EnableState State;

    public override void Enter()
    {
        OVRManager.instance.timeWarp = ( State == EnableState.Enable );
    }
}

[SCLCommandCategory( "OVR" )]
public class SetLensDistortionCorrection : SCLCommand
{
    public EnableState State;
    public override void Enter()
    {
        if ( State == EnableState.Disable ) {
        }
    }
}

[SCLCommandCategory( "OVR" )]
public class SetChromaticAberration : SCLCommand
{
    public EnableState State;
    public override void Enter()
    {
        if ( State == EnableState.Disable ) {
            //	unnoticeable, but it gives back some performance
            Debug.Log( "Disabling Chromatic Aberration" );
            // Clears only the lowest bit of distortionCaps and keeps the others.
            OVRManager.display.distortionCaps &= ~1u;
        }
    }
}

[SCLCommandCategory( "OVR" )]
public class WaitForHSWDismiss : SCLCommand
{
    private bool dismissed;
    public override void Enter()
    {
        // If no HSW is showing on entry, the wait counts as already dismissed; otherwise it waits
        // for the HSWDismissed event.
        dismissed = !OVRManager.isHSWDisplayed;
        // Added on every Enter and removed on Exit.
        OVRManager.HSWDismissed += OnHSWDismissed;
    }

    public override void Exit()
    {
        OVRManager.HSWDismissed -= OnHSWDismissed;
    }

    public override bool IsDone()
    {
        // Both checks are needed: the flag records the event, and isHSWDisplayed guards against
        // the screen still being shown.
        return dismissed && ( !OVRManager.isHSWDisplayed );
    }

    private void OnHSWDismissed()
    {
        dismissed = true;
    }
}
