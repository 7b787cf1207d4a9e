/*
 * Holds the resume, restart and worldmap actions; LinkActions publishes this object as
 * LevelShared.Actions.
 */
using UnityEngine;
using ZalveTec.uSCL;

public class LevelActions : MonoBehaviour {

	public LevelShared LevelShared;

	public SCLBaseAction OnResume;
	public SCLBaseAction OnRestart;
	public SCLBaseAction OnBackToWorldmap;

	[ExposeMethod]
	public void LinkActions() {
		this.LevelShared.Actions = this;
	}
}
