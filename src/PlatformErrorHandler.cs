/*
 * Runs one script action when its platform error is detected and another when it is resolved,
 * skipping an action that is missing or still running.
 */
using UnityEngine;
using ZalveTec.uSCL;

public class PlatformErrorHandler : MonoBehaviour
{
	public PlatformErrorType Error;

	public SCLBaseAction OnErrorDetected;
	public SCLBaseAction OnErrorResolved;

	public void ErrorDetected ()
	{
		if (OnErrorDetected != null && !OnErrorDetected.isActive ()) {
			OnErrorDetected.Execute ();
		}
	}

	public void ErrorResolved ()
	{
		if (OnErrorResolved != null && !OnErrorResolved.isActive ()) {
			OnErrorResolved.Execute ();
		}
	}
}
