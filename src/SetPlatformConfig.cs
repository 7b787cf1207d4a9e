/*
 * A script command that, when entered, installs its configuration on the platform system and
 * applies its input settings; it describes itself by the configuration asset's name.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick")]
public class SetPlatformConfig : SCLCommand, CBComponent<PlatformSystem>
{
	public PlatformConfig Configuration;

	private PlatformSystem PlatformSystem;

	public void RegisterSystem (PlatformSystem System)
	{
		this.PlatformSystem = System;
	}

	public override void Enter ()
	{
		if (PlatformSystem != null) {
			PlatformSystem.Configuration = Configuration;
			PlatformSystem.ApplyPlatformSettings ();
		}
	}

	public override string StringDescription ()
	{
		if (Configuration == null) {
			return "Set Platform Config: --";
		} else {
			return "Set Platform Config: " + Configuration.name;
		}
	}

}
