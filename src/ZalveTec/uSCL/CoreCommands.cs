/*
 * Holds general SCL commands. It covers clearing the UI selection, two entries (Comment and
 * EmptyLine) that override only StringDescription to put text into the action listing, and two
 * PlayerPrefs commands. The PlayerPrefs commands get the PlayerPrefsSystem through RegisterSystem
 * and read values by the referenced entries' names. One branches to another action depending on
 * the comparison; the other copies a value.
 */
using UnityEngine;
using System;
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.Utils;

namespace ZalveTec.uSCL
{
	//==========================================================================
	/*
     * Clears the current selection.
     */ 
	[SCLCommandCategory("UI")]
	public class ClearUISelection : SCLCommand
	{
		/* Begin SCLCommand */
		
		public override void Enter()
		{
			// A static call, so this command needs no registered system.
			UISystem.ClearActiveSelection();
		}
		
		/* End SCLCommand */
		
	}

    //==========================================================================
	/*
     * Adds a comment to an Action.
     */ 
	[SCLCommandTooltip("Insert a Comment into an Action.", new string[]{"This is useful for annotating Actions with extra information."})]
	[SCLCommandCategory("General")]
	public class Comment : SCLCommand
	{
		public string Text;
		
		/* Begin SCLCommand */
		
		public override string StringDescription ()
		{
			// The stored text becomes the listing line unchanged, including when it is null.
			return Text;
		}
		
		/* End SCLCommand */
		
	}

    [SCLCommandCategory("PlayerPrefs")]
    public class ComparePlayerPrefs : SCLCommand, CBComponent<PlayerPrefsSystem>
    {
        public PlayerPrefsEntryRef Entry1;
        public PlayerPrefsEntryRef Entry2;
        public SCLBaseAction Then;
        public SCLBaseAction Else;
        PlayerPrefsSystem playerPrefsSystem;

        public void RegisterSystem(PlayerPrefsSystem System)
        {
            playerPrefsSystem = System;
        }

        public override void Enter()
        {
            Value left = playerPrefsSystem.GetValue(Entry1.name);
            Value right = playerPrefsSystem.GetValue(Entry2.name);

            // The two values are compared with ComparisonOperators.Equal through Value.CompareTo,
            // and the result picks exactly one branch.
            if (left.CompareTo(right, ComparisonOperators.Equal))
            {
                // An action that is already running is not restarted, so a match while Then is
                // active does nothing.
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
            // Unset parts show as '' so the summary keeps its shape, e.g. "Compare 'A' to '' then
            // '' else 'B'".
            string thenTo = "''";
            if (Then != null)
            {
                thenTo = "'" + Then.gameObject.name + "'";
            }

            string elseTo = "''";
            if (Else != null)
            {
                elseTo = "'" + Else.gameObject.name + "'";
            }

            string e1 = "''";
            string e2 = "''";
            if (Entry1 != null)
            {
                e1 = "'" + Entry1.name + "'";
            }
            if (Entry2 != null)
            {
                e2 = "'" + Entry2.name + "'";
            }

            return "Compare " + e1 + " to " + e2 + " then " + thenTo + " else " + elseTo;
        }
    }

    [SCLCommandCategory("PlayerPrefs")]
    public class CopyPlayerPref : SCLCommand, CBComponent<PlayerPrefsSystem>
    {
        public PlayerPrefsEntryRef Original;
        public PlayerPrefsEntryRef Copy;
        PlayerPrefsSystem playerPrefsSystem;

        public void RegisterSystem(PlayerPrefsSystem System)
        {
            playerPrefsSystem = System;
        }

        public override void Enter()
        {
            // Copy receives whatever Value the system returns for Original's name. Both names are
            // read without a null check, so both references must be set.
            Value v = playerPrefsSystem.GetValue(Original.name);
            playerPrefsSystem.SetValue(Copy.name, v);
        }

        public override string StringDescription()
        {
            string originalName = "''";
            string copyName = "''";
            if (Original != null)
            {
                // Unlike the other summaries in this file, these names are not quoted.
                originalName = Original.name;
            }
            if (Copy != null)
            {
                copyName = Copy.name;
            }
            return "Copy " + originalName + " to " + copyName;
        }
    }

    //==========================================================================

	[SCLCommandCategory("General")]
	[SCLCommandTooltip("Displays an empty line.", new string[]{"Can be used for extra formatting within SCLActions."})]
	public class EmptyLine : SCLCommand
	{
		
		/* Begin SCLCommand */
		
		public override string StringDescription ()
		{
			return string.Empty;
		}
		
		/* End SCLCommand */
		
	}
	
}
