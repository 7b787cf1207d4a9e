/*
 * A script command that turns the platform system's per-frame error checks on or off when entered,
 * and labels itself by the chosen state.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;

[SCLCommandCategory("Platform")]
public class EnablePlatformChecks : SCLCommand, CBComponent<PlatformSystem>
{
		public EnableState State;

		private PlatformSystem platformSystem;

		public void RegisterSystem (PlatformSystem System)
		{
				platformSystem = System;
		}

		public override void Enter ()
		{
				platformSystem.PerformPlatformChecks (State == EnableState.Enable);
		}

		public override  string StringDescription ()
		{
				// With State set to Enable, this reads "Enable Platform Checks".
				return State + " Platform Checks";
		}
}
