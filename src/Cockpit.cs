using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The VR cockpit around the player, with a caption on its main screen.
/// </summary>
public class Cockpit : MonoBehaviour
{
	public Text MainScreenCaption;

	/// <summary>
	/// Turns the cockpit so it faces the target.
	/// </summary>
	public void SetLookAtTarget (GameObject target)
	{
		transform.LookAt (target.transform);
	}
}
