/*
 * Forwards the pause menu's back-to-map, restart and resume buttons to the level's shared event
 * handlers; resume goes through the back-button event.
 */
using UnityEngine;
using ZalveTec.UI;
using ZalveTec.uSCL;

public class PauseView : MonoBehaviour
{
	public VisibilityController VisibilityController;

	#region UI Callbacks

	[ReadOnly]
	public LevelShared
		LevelShared;

	[ExposeMethod]
	public void BackToWorldMap ()
	{
		LevelShared.ProcessBackToWorldMapEvent ();
	}

	[ExposeMethod]
	public void Restart ()
	{
		LevelShared.ProcessRestartLevelEvent ();
	}

	[ExposeMethod]
	public void Resume ()
	{
		LevelShared.ProcessBackButtonEvent ();
	}

	#endregion


}
