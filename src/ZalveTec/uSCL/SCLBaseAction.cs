using UnityEngine;

namespace ZalveTec.uSCL
{
	/// <summary>
	/// Anything that can be run as an action: an SCLAction or an SCLActionList.
	/// </summary>
	public abstract class SCLBaseAction : MonoBehaviour
	{
		public abstract void Execute();

		public abstract bool isActive();
	}
}
