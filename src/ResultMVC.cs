/*
 * On Awake, registers itself with the level's shared object and takes the result view from it. On
 * request, it selects the controller paired with a game mode and hands that controller the model
 * and view.
 */
using System;
using ZalveTec.Systems;
using UnityEngine;
using ZalveTec.uSCL;

public class ResultMVC : MonoBehaviour
{
	public LevelShared
		LevelShared;

	public ResultModel Model;

	public GameModeResultPair[] AvailableController;

	[ReadOnly]
	public ResultView
		View;
	[ReadOnly]
	public ResultController
		Controller;

	private void Awake ()
	{
		LevelShared.ResultMVC = this;
		this.View = this.LevelShared.ResultView;
	}

	public void ActivateResultController (GameModeType type)
	{
		// The first matching pair wins; with no match, the previous controller stays.
		foreach (GameModeResultPair Pair in AvailableController) {
			if (Pair.Type == type) {
				this.Controller = Pair.Controller;
				this.Controller.Model = Model;
				this.Controller.View = View;
				break;
			}
		}
	}

	[Serializable]
	public class GameModeResultPair
	{
		public GameModeType Type;
		public ResultController Controller;
	}
}
