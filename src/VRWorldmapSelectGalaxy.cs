/*
 * On entry, sets TargetGalaxy as the selected galaxy of the scene's VR world map controller,
 * retrying the lookup if Start found none. A null target or a missing controller changes nothing.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("VR Worldmap")]
public class VRWorldmapSelectGalaxy : SCLCommand {

	public GalaxyVR TargetGalaxy;

	WorldMapControllerVR worldmapController;

	void Start()
	{
		worldmapController = FindObjectOfType<WorldMapControllerVR>();
	}
	
	public override void Enter()
	{
		if(worldmapController == null)
		{
			worldmapController = FindObjectOfType<WorldMapControllerVR>();
		}

		if(worldmapController != null && TargetGalaxy != null)
		{
			worldmapController.SelectedGalaxy = TargetGalaxy;
		}
	}
}
