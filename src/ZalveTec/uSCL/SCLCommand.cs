using UnityEngine;

namespace ZalveTec.uSCL
{
	/// <summary>
	/// One step of an SCLAction, a component on the action's object. The action calls Enter,
	/// then UpdateCommand once a frame until IsDone, then Exit.
	/// </summary>
	public abstract class SCLCommand : MonoBehaviour
	{
		public virtual void Enter()
		{
		}

		public virtual void UpdateCommand()
		{
		}

		/// <summary>
		/// Also asked right after Enter, so a command done at once takes no frame.
		/// </summary>
		public virtual bool IsDone()
		{
			return true;
		}

		public virtual void Exit()
		{
		}

		/// <summary>
		/// The line that shows the command in its action's list.
		/// </summary>
		public virtual string StringDescription()
		{
			return this.GetType().Name;
		}
	}
}
