using UnityEngine;

/// <summary>
/// The VR world map: the galaxy the player chose and the object the view zooms to.
/// </summary>
public class WorldMapControllerVR : MonoBehaviour
{
	public GalaxyVR SelectedGalaxy;
	public GameObject ZoomTarget;
}
