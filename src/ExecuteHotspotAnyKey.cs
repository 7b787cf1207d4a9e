using UnityEngine;
using ZalveTec.uSCL;

/// <summary>
/// Execute hotspot any key. handles an example case where pressing any key is necessary to execute a specific action. Instead it simulates a click on an action.
/// </summary>
public class ExecuteHotspotAnyKey : MonoBehaviour 
{
	/// <summary>
	/// The hotspot which issued execute command on itself.
	/// </summary>
	public Hotspot hs;

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// Once for each key press, however long the key is held.
		if (Input.anyKeyDown && hs != null && hs.IsSelected())
		{
			hs.Execute();
		}
	}
}
