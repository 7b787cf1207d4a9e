/*
 * On entry, makes Target the zoom target of the scene's VR world map controller, looking the
 * controller up again if it is missing. Nothing changes when either is null.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("VR Worldmap")]
public class VRWorldmapSetZoomTarget : SCLCommand {

	public GameObject Target;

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

		if(worldmapController != null && Target != null)
		{
			worldmapController.ZoomTarget = Target;
		}
	}
}
