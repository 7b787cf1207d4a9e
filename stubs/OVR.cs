// Stand-in for the VR SDK (not the real SDK): plain settings that record what they were told; the health-and-safety warning shows until dismissed.
using System;
using UnityEngine;

public class OVRDisplay
{
	/// <summary>Bit 0 is chromatic aberration correction, on at start.</summary>
	public uint distortionCaps = 1u;

	/// <summary>Stand-in only: how often the pose was recentred.</summary>
	public int recenterCount;

	public void RecenterPose()
	{
		recenterCount++;
	}
}

/// <summary>
/// Awake makes this the instance, gives it a fresh display and shows the health-and-safety warning
/// until DismissHSWDisplay is called.
/// </summary>
public class OVRManager : MonoBehaviour
{
	public static OVRManager instance { get; private set; }
	public static OVRDisplay display { get; private set; }
	public static bool isHSWDisplayed { get; private set; }
	public static event Action HSWDismissed;

	public bool usePositionTracking = true;
	public bool timeWarp = true;

	void Awake()
	{
		instance = this;
		display = new OVRDisplay();
		isHSWDisplayed = true;
	}

	public static void DismissHSWDisplay()
	{
		if (isHSWDisplayed)
		{
			isHSWDisplayed = false;
			HSWDismissed?.Invoke();
		}
	}
}

public class OVRCameraRig : MonoBehaviour
{
}
