/*
 * A script command that, when entered, registers its error handler with the platform system, which
 * keeps it only if it handles a missing gamepad.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;

[SCLCommandCategory("Platform")]
public class RegisterPlatformErrorHandler : SCLCommand, CBComponent<PlatformSystem>
{
	public PlatformErrorHandler ErrorHandler;

	private PlatformSystem platformSystem;

	public void RegisterSystem (PlatformSystem System)
	{
		platformSystem = System;
	}

	public override void Enter ()
	{
		platformSystem.RegisterPlatformErrorHandler (ErrorHandler);
	}
}
