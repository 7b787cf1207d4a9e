using UnityEngine;

namespace ZalveTec.uSCL
{
	/// <summary>
	/// Hotspot is a class that helps to arrange actions in the scene.
	/// There are three actions that can be executed: OnSelect, OnDeselect and OnExecute.
	/// 
	/// Each frame HotspotSystem determines which hotspot is selected.
	/// </summary>
	public class Hotspot : MonoBehaviour 
	{
		#region public variables

		/// <summary>
		/// SCL Action to be executed when the hotspot is selected. E.g. highlight hotspot.
		/// </summary>
		public SCLBaseAction OnSelect;
		
		/// <summary>
		/// SCLAction to be executed when the hotspot has been deselected E.g: un-highlight hotspot.
		/// </summary>
		public SCLBaseAction OnDeselect;

		/// <summary>
		/// SCLAction to be executed when the hotspot gets "clicked". The clicking is initiated by a component calling Execute.
		/// </summary>
		public SCLBaseAction OnExecute;


		#endregion

		#region private variables
		/// <summary>
		/// Set to false in Start. Select and DeSelect set it whether or not their actions run.
		/// </summary>
		bool selected;
		#endregion



		#region public methods

		public bool IsSelected()
		{
			return selected;
		}
		#endregion

		// Use this for initialization
		void Start () 
		{
			selected = false;
		}

		#region internal use
		/// <summary>
		/// Call this to make the current hotspot selected. OnSelect action will be triggered.
		/// </summary>
		public void Select ()
		{
			selected = true;
			// Null actions are allowed. A select while OnSelect is still running changes the flag
			// but does not restart the action.
			if (OnSelect != null && !OnSelect.isActive())
				OnSelect.Execute();
		}

		/// <summary>
		/// Call this to make the current hotspot deselected. OnDeselect action will be triggered.
		/// </summary>
		public void DeSelect()
		{
			selected = false;
			// Same rule for OnDeselect.
			if (OnDeselect != null && !OnDeselect.isActive())
				OnDeselect.Execute();
		}

		/// <summary>
		/// Implementation of the click event..
		/// Executes the OnExecute action.
		/// </summary>
		public void Execute()
		{
			// Repeated calls while OnExecute is running are ignored, so per-frame callers cannot
			// restart it.
			if (OnExecute != null && !OnExecute.isActive())
				OnExecute.Execute();
		}
		#endregion
	}
}
