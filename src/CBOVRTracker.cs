/*
 * Body tracker whose reset recenters the headset pose through the Oculus display.
 */
using UnityEngine;
using ZalveTec.Utils;


public class CBOVRTracker : BodyTracker
{
    public OVRManager               OVRManagerRef;
    public OVRCameraRig             OVRCameraRigRef;

    public override void ResetTracker()
    {
        OVRManager.display.RecenterPose();
    }

}
