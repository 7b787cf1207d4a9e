using UnityEngine;
using ZalveTec.Utils;
using System.Collections.Generic;
using ZalveTec.uSCL;

namespace ZalveTec.Systems
{
	/// <summary>
	/// Hotspot system. A system that handles hotspots in scene.
	/// 
	/// One can define different hotspot pickers in case they would like to have a list of handlers based on priority.
	/// </summary>
	public class HotspotSystem : CBSystem 
	{
		#region public variables
		/// <summary>
		/// List of pick methods that will be applied to determine which hotspot is selected. In case the first method in the list does not return a hotspot, the second one is queried and so on.
		/// </summary>
		public List<PickingConfig> HotspotPickerList;

		[System.Obsolete("this is no longer being used. Remove all commands that reference it.")]
		public PickingConfig Config;
		#endregion


		#region private variables
		Hotspot selectedHotspot;

		bool hotspotInteractionEnabled;
		#endregion

		#region public methods
		


		public override void InitSystem (SystemManager main)
		{
			base.InitSystem (main);
			selectedHotspot = null;
			hotspotInteractionEnabled = true;

		}

		/// <summary>
		/// Call this to completelely disable the hotspot system.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> hotspot is enabled.</param>
		public void SetHotspotInteractionState (bool enabled) 
		{
			// Disabling deselects the current hotspot so its OnDeselect runs, and clears the
			// selection, so the hotspot is selected again once enabled.
			if (! enabled && selectedHotspot != null)
			{
				selectedHotspot.DeSelect();
				selectedHotspot = null;
			}

			hotspotInteractionEnabled = enabled;
		}

		public Hotspot GetSelectedHotspot () {
			return selectedHotspot;
		}

		#endregion
		
		
		#region internal methods
		public override void UpdateSystem (float dt)
		{
			// While disabled, selection is frozen and no select or deselect actions run.
			if (hotspotInteractionEnabled)
			{
				Hotspot result = selectHotspot();
				if (result != null)
				{
					// Select and DeSelect fire only on a change, not every frame. The old hotspot
					// is deselected before the new one is selected.
					if (result != selectedHotspot)
					{
						if (selectedHotspot != null)
							selectedHotspot.DeSelect();
						result.Select();
						selectedHotspot = result;
					}
					
				}
				else
				{
					// If nothing is picked this frame, the previous hotspot is deselected and the
					// selection cleared.
					if(selectedHotspot != null)
						selectedHotspot.DeSelect();
					selectedHotspot = result;
				}
			}
		}


		Hotspot selectHotspot ()
		{

			Hotspot result = null;
			// Pickers are tried in list order and the first non-null hit wins. An empty list
			// yields no hotspot.
			foreach (PickingConfig config in HotspotPickerList)
			{
				result = Pick.ByMode<Hotspot>(config);
				if (result != null)
					break;
			}

			return result;
		}
		#endregion
		
	}
}
