/*
 * Replaces the HotspotSystem's picking list with this command's HotspotPickerList when Enter runs.
 * It uses the system stored earlier by RegisterSystem, so registration must come first.
 */
using UnityEngine;
using System.Collections.Generic;

using ZalveTec.Systems;
using ZalveTec.Utils;

namespace ZalveTec.uSCL
{
	//==========================================================================
	/*
     * Configures the HotspotSystem by setting its picking list.
     */
	[SCLCommandCategory("Hotspots")]
	public class ConfigureHotspotsystem : SCLCommand, CBComponent<HotspotSystem>
	{
		public List<PickingConfig> HotspotPickerList;
		private HotspotSystem hotspotSystem;

		public void RegisterSystem(HotspotSystem System){
			this.hotspotSystem = System;
		}
		
		public override void Enter()
		{
			hotspotSystem.HotspotPickerList = HotspotPickerList;
		}
	}
	
}
