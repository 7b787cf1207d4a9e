using UnityEngine;

/// <summary>
/// The PC VR set-up, with the warning sign shown at its start.
/// </summary>
public class PCVR : MonoBehaviour
{
	public GameObject WarningSign;

	public void HideWarningSign ()
	{
		WarningSign.SetActive (false);
	}

	public bool IsWarningSignHidden ()
	{
		return !WarningSign.activeSelf;
	}
}
