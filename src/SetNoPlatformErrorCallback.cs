/*
 * A script command that, when entered, sets the action the platform system runs once a check pass
 * finds no platform errors.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;

[SCLCommandCategory("Platform")]
public class SetNoPlatformErrorCallback : SCLCommand, CBComponent<PlatformSystem>
{
	public SCLBaseAction NoPlatformErrorCallback;

	private PlatformSystem platformSystem;

	public void RegisterSystem (PlatformSystem System)
	{
		platformSystem = System;
	}

	public override void Enter ()
	{
		platformSystem.OnNoPlatformErrors = NoPlatformErrorCallback;
	}
}
