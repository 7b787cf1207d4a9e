/*
 * Commands that read PlayerPrefs through the registered PlayerPrefsSystem, plus one that invokes a
 * MonoBehaviour method by name. IfPlayerPref compares an entry's stored value against a fixed
 * Value using the chosen operator, then runs Then or Else. LoadPlayerPrefs asks the system to
 * reload. InvokeMethod calls the named method on a behaviour.
 */
using UnityEngine;
using System;

using ZalveTec.Systems;
using ZalveTec.Utils;

namespace ZalveTec.uSCL
{
    [SCLCommandCategory("PlayerPrefs")]
    public class IfPlayerPref : SCLCommand, CBComponent<PlayerPrefsSystem>
    {
        /// <summary>
        /// Entry, op and compareTo remain public fields, but Unity's default inspector does not
        /// draw them.
        /// </summary>
        [HideInInspector]
        public PlayerPrefsEntryRef Entry;
        [HideInInspector]
        public ComparisonOperators op;
        [HideInInspector]
        public Value compareTo;

        public SCLBaseAction Then;
        public SCLBaseAction Else;
        PlayerPrefsSystem playerPrefsSystem;

        public void RegisterSystem(PlayerPrefsSystem System)
        {
            playerPrefsSystem = System;
        }

        public override void Enter()
        {
            Value v = playerPrefsSystem.GetValue(Entry.name);
            if (v.CompareTo(compareTo, op))
            {
                // A Then or Else that is already running is left alone instead of being restarted.
                if (Then != null && !Then.isActive())
                {
                    Then.Execute();
                }
            }
            else
            {
                if (Else != null && !Else.isActive())
                {
                    Else.Execute();
                }
            }
        }

        public override string StringDescription()
        {
            string thenTo = "--";
            if (Then != null)
            {
                thenTo = Then.gameObject.name;
            }

            string elseTo = "--";
            if (Else != null)
            {
                elseTo = Else.gameObject.name;
            }

            string entryName = "--";
            if (Entry != null)
            {
                entryName = Entry.name;
            }

            string compareToText = "--";
            if(compareTo != null) {
                compareToText = compareTo.ToString();
            }
            // The operator's text comes from EnumUtilities.GetDisplayAs, and unset parts show as
            // "--".
            return "If " + entryName + " " + EnumUtilities.GetDisplayAs<ComparisonOperators>(op) + " '" + compareToText + "' then " + thenTo + " else " + elseTo;
        }
    }

    [SCLCommandCategory("PlayerPrefs")]
    public class LoadPlayerPrefs : SCLCommand, CBComponent<PlayerPrefsSystem>
    {
        PlayerPrefsSystem playerPrefsSystem;

        public void RegisterSystem(PlayerPrefsSystem System)
        {
            this.playerPrefsSystem = System;
        }

        public override void Enter()
        {
            this.playerPrefsSystem.LoadPlayerPrefs();
        }

        public override string StringDescription()
        {
            return "Load PlayerPrefs";
        }
    }
	
	[SCLCommandTooltip("Invokes a method from a MonoBehaviour.", new string[]{})]
	[SCLCommandCategory("MonoBehaviour")]
	public class InvokeMethod : SCLCommand 
	{		
		public MonoBehaviour behaviour;
		
		[HideInInspector]
		public string methodName;
		
		public InvokeMethod()
		{
		}
		
		public override void Enter()
		{
			// Delegates to Unity's MonoBehaviour.Invoke, which looks up methodName on behaviour
			// with a delay of 0 seconds.
			behaviour.Invoke(methodName,0);
		}
		
		public override string StringDescription ()
	    {
		    string msg = "Invoke Method ";
		    if(behaviour != null)
			    msg += "'" + behaviour.gameObject.name + "." + methodName + "'";
		    return msg;
	    }
	}
}
