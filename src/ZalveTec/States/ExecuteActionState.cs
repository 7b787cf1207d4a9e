/*
 * Wraps one action as a state: entering starts the action, and the state reports done once that
 * action is no longer active.
 */
using UnityEngine;
using ZalveTec.uSCL;

namespace ZalveTec.States 
{
	/// <summary>
	/// Very basic state allowing the execution of SCLActions
	/// </summary>
	public class ExecuteActionState : BasicState 
	{
		SCLBaseAction action;
		
		public ExecuteActionState (SCLBaseAction action)
		{
			
			this.action = action;
		}
		#region BasicState implementation
		public override void Enter ()
		{
			action.Execute();
			
			
		}
		
		public override void Update ()
		{
			
			
		}
		
		public override bool isDone ()
		{
			return !action.isActive();
			
		}
		#endregion
		
		
	}
}
