/*
 * On entry, points the scene's Cockpit at Target, looking the Cockpit up again if Start did not
 * find it.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("VR Cockpit")]
public class SetCockpitLookAtTarget : SCLCommand {

	public GameObject Target;

	Vector3 projectedDir;

	Cockpit cockpit;

	void Start()
	{
		cockpit = FindObjectOfType<Cockpit>();
	}

	public override void Enter()
	{
		if(cockpit == null)
		{
			cockpit = FindObjectOfType<Cockpit>();
		}

		cockpit.SetLookAtTarget(Target);
	}
}
