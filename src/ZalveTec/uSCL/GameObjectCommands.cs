/*
 * Commands that move, reparent, enable or disable scene GameObjects. Most act once in Enter.
 * LerpObjectTransform is timed: Enter records the start point, end point and start time,
 * UpdateCommand places the object by eased progress, and IsDone ends the command once elapsed time
 * reaches Duration.
 */
using UnityEngine;

using ZalveTec.Utils;
using ZalveTec.Systems;

namespace ZalveTec.uSCL
{
	//==========================================================================
	/*
     * Lerps a GOs transform
     */ 
	[SCLCommandCategory("GameObject")]
	public class LerpObjectTransform : SCLCommand
	{
		public GameObject GO;
		public Transform Target;
		public float Duration;
		public float Distance;
		public Easing.Type EasingType;
		
		/* Lerp */
		Vector3 initialPosition;
		Vector3 targetPosition;
		float startTime;
		
		public override void Enter()
		{
			this.initialPosition = this.GO.transform.position;
			// The end point lies on the line from Target toward GO's starting position, Distance
			// units from Target. GO at (10,0,0), Target at the origin and Distance 2 give (2,0,0);
			// Distance 0 lands exactly on Target.
			this.targetPosition = this.Target.position + (this.Distance * ((this.GO.transform.position - this.Target.position).normalized));
			// Real time ignores Time.timeScale, so the move keeps its pace when the game is paused
			// or slowed.
			this.startTime = Time.realtimeSinceStartup;
			
			// A zero Duration is replaced by 1 second and the field keeps that value, so IsDone
			// and UpdateCommand never divide by zero.
			if(Duration == 0)
			{
				Duration = 1;
			}
		}

		public override bool IsDone()
		{
			// Finishes once elapsed real time reaches Duration, e.g. 1.5 s into a 1.5 s move.
			return ((Time.realtimeSinceStartup - this.startTime) / this.Duration) >= 1.0f;
		}

		public override void UpdateCommand()
		{
			if(this.GO != null)
			{
				// Progress is elapsed / Duration, and it is mapped through the chosen easing curve
				// before blending.
				float lambda = Easing.EvalEasing(this.EasingType, (Time.realtimeSinceStartup - this.startTime) / this.Duration);
				Debug.Log(lambda);
				// Linear blend between the recorded points: lambda 0 keeps the start, 1 reaches
				// the end, and 0.5 sits halfway.
				this.GO.transform.position = this.initialPosition * (1.0f - lambda) + this.targetPosition * lambda;
			}
		}
	}

    
	//==========================================================================
	/*
     * Activates or Deactivates the specified GO
     */ 
	[SCLCommandTooltip("Activates or Deactivates the specified GameObject.", new string[]{})]
	[SCLCommandCategory("GameObject")]
	public class SetObjectActive : SCLCommand
	{
		public GameObject GO;
		public bool ActiveState;
		
		/* Begin SCLCommand */
		
		public override void Enter()
		{
			if(GO != null)
			{
				// Both go through SystemManager, not SetActive directly.
				if(!ActiveState)
				{
					SystemManager.DeactivateGameObject(GO);
				}
				else
				{
					SystemManager.ActivateGameObject(GO);
				}
			}
		}
		
		public override string StringDescription ()
		{
			string goName = string.Empty;
			if(this.GO != null)
			{
							goName = this.GO.name;
			}
			string statusNote = string.Empty;
			if(ActiveState)
			{
							statusNote = "Activate GameObject \"";
							
			}
			else
			{
							statusNote = "Deactivate GameObject \"";
			}
			statusNote += goName + "\"";
			return statusNote;
		}
		
		/* End SCLCommand */
		
	}

    //==========================================================================
	/*
     * Parents a GO onto another GO
     */ 
	[SCLCommandCategory("GameObject")]
	public class SetObjectParent : SCLCommand
	{
		public GameObject Target; //the parented GO
		public GameObject Parent; //the GO the Target will be parented to
		
		/* Begin SCLCommand */
		
		public override void Enter()
		{
			if(Target != null && Parent != null)
			{
				// Assigning transform.parent keeps the object's world position, rotation and
				// scale.
				Target.transform.parent = Parent.transform;
			}
		}
		
		public override string StringDescription ()
		{
			string targetName = "-";
			string parentName = "-";
			if(Target != null)
			{
				targetName = Target.name;
			}
			if(Parent != null)
			{
				parentName = Parent.name;
			}
			// Unset objects appear as "-" in the summary.
			return "Parent " + targetName + " to " + parentName;
		}
		
		/* End SCLCommand */
		
	}

	//==========================================================================
	/*
     * Sets the transform of a GO.
     */
	[SCLCommandTooltip("Sets the Transform of the specified GameObject.", new string[]{})]
	[SCLCommandCategory("GameObject")]
	public class SetObjectTransform : SCLCommand
	{
		public GameObject GO;
		public Transform Target;
		
		/* Begin SCLCommand */
		
		public override void Enter()
		{
			if(GO != null)
			{
				// Position and rotation are world-space, but localScale is copied as is, so the
				// final size depends on each object's parent scale.
				GO.transform.position = Target.position;
				GO.transform.rotation = Target.rotation;
				GO.transform.localScale = Target.localScale;
			}
		}
		
		public override string StringDescription ()
		{
			string goName = "--";
			if(GO != null)
			{
				goName = GO.name;
			}
			string targetName = "--";
			if(Target != null)
			{
				targetName = Target.name;
			}
			return "Set Transform of GameObject \"" + goName + "\" to \"" + targetName + "\"";
		}
		
		/* End SCLCommand */
		
	}
}
