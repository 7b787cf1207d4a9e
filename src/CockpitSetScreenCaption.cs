/*
 * On entry, copies Text into the found Cockpit's main screen caption; without a Cockpit, nothing
 * changes.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("VR Cockpit")]
public class CockpitSetScreenCaption : SCLCommand
{
	public string Text;

	public override void Enter()
	{
		Cockpit cockpit = FindObjectOfType<Cockpit>();
		
		if(cockpit != null)
		{
			cockpit.MainScreenCaption.text = Text;
		}
	}
}
