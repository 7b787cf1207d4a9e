/*
 * Asks the scene's PCVR object to hide its warning sign and finishes once the sign reports hidden,
 * or at once if no PCVR exists.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("PCVR")]
public class PCVRHideWarningSign : SCLCommand
{
	PCVR pcvr;
	bool wait;

	public override void Enter ()
	{
		wait = false;
		pcvr = FindObjectOfType<PCVR>();
		if(pcvr != null)
		{
			wait = true;
			pcvr.HideWarningSign();
		}
	}	

	public override bool IsDone ()
	{
		if(!wait)
			return true;
		
		return pcvr.IsWarningSignHidden();
	}

	public override string StringDescription ()
	{
		return "Hide PCVR warning sign and wait";
	}
}
