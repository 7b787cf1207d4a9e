using UnityEngine;
using System.Collections.Generic;

namespace ZalveTec.uSCL
{
    [SCLCommandCategory("General")]
    [SCLCommandTooltip("Calls another SCL action from this action.", new string[] { "If wait is set to true, execution of this action will only resume after the called action has finished." })]
    public class CallAction : SCLCommand
    {

        public SCLBaseAction script;
        public bool wait = false;

        /* Begin SCLCommand */
			
	   public override bool IsDone ()
	    {
		    // Without wait, or without a script, the command finishes on the same step, and the
		    // called action runs alongside this one.
		    if(wait && script != null)
		    {
			    return !script.isActive();
		    }
		    return true;
	   }
		
	    public override void Enter()
	    {
		   if(script == null)
		   {
			   Debug.LogWarning("CallAction has been called, but no script has been assigned.");
			   return;
		   }
		
		   script.Execute();
	    }
		
	    public override string StringDescription ()
	    {
		   string str = "Call Action ";
		   if(script != null)
			   str += "'" + script.gameObject.name + "' ";
		   if(wait)
			   str += "and wait";
		   return str;	
	   }

        /* End SCLCommand */

    }

    [SCLCommandTooltip("Calls an SCLActionList from this action.", new string[] { "Each time the SCLActionList is called, it's internal counter will update.", "If wait is set to true, execution of this action will only resume after the called ActionList has finished." })]
    [SCLCommandCategory("General")]
    public class CallActionList : SCLCommand
    {

        public SCLActionList List;
        public bool Wait;

        /* Begin SCLCommand */
			
	    public override bool IsDone ()
	    {
		    // Same rule as CallAction: with Wait, this command stays active until List reports it
		    // is inactive.
		    if(Wait && List != null)
		    {
			    return !List.isActive();
		    }
		    return true;
	    }
		
	    public override void Enter()
	    {
		    if(List == null)
		    {
			    Debug.LogWarning("CallActionList has been called, but no list has been assigned.");
			    return;
		    }
		
		    // The tooltip says each call updates the list's internal counter, so repeated calls
		    // can behave differently.
		    List.Execute();
	    }
		
	    public override string StringDescription ()
	    {
		    string str = "Call Action List ";
		    if(List != null)
			    str += "'" + List.gameObject.name + "' ";
		    if(Wait)
			    str += "and wait";
		    return str;	
	    }

        /* End SCLCommand */

    }
}
