using UnityEngine;

/// <summary>
/// A galaxy on the VR world map.
/// </summary>
public class GalaxyVR : MonoBehaviour
{
}
