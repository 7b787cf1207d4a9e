/*
 * Wait commands that hold their containing action until something happens: an animation ends or
 * loops, a mouse button goes down or up, any key is held, or a random time runs out. Most of them
 * reset a flag or timer in Enter, poll input or time in UpdateCommand and report through IsDone.
 * The animation wait has no per-frame step and checks its animator inside IsDone.
 */
using UnityEngine;
using ZalveTec.Utils;
using ZalveTec.Extensions;

namespace ZalveTec.uSCL {
	#region WaitForAnimation

	[SCLCommandTooltip("Halts execution of the cointaining SCLAction until the specified animation has finished playing."
	                , new string[1]{"The target animation has to be contained in an Animator Controller."})]
	[SCLCommandCategory("Wait")]
	[SCLCommandCategory("Animation")]
	public class WaitForAnimation : SCLCommand {
		public AnimationReference Animation;

		public override bool IsDone ()
		{
			// A missing animator or an empty id counts as done at once, so the action does not
			// stall.
			if (Animation.Animator == null || Animation.AnimationId == string.Empty)
				return true;

			// Done when layer 0 is no longer in the named state, or when GetNumberOfLoops(0)
			// returns more than zero.
			return ! Animation.Animator.IsCurrentState(Animation.AnimationId, 0) || Animation.Animator.GetNumberOfLoops(0) > 0;
		}

		public override string StringDescription ()
		{
			if (Animation == null)
				return string.Empty;

			string animatorname = "[empty]";
			if (Animation.Animator != null)
				animatorname = Animation.Animator.name;

			return "Wait until animation \"" + Animation.AnimationId+ "\" of " + animatorname + " has finished";
		}
		
	}
	#endregion

	#region WaitForButtonUp
	[SCLCommandCategory("Wait")]
	[SCLCommandTooltip("Halts execution of the cointaining SCLAction until the specified key is pressed.", new string[]{})]
	public class WaitForButtonUp : SCLCommand {
		public InputButtons Button;
		
		bool done;
		
		public override bool IsDone ()
		{
			return done;
		}
		
		public override void Enter ()
		{
			done = false;
		}
		
		public override void UpdateCommand ()
		{
			// GetMouseButtonUp is true only on the frame the button is released, so pressing alone
			// never ends the wait.
			if (Input.GetMouseButtonUp((int)Button))
			{
				done = true;
			}
		}
		
	}
	#endregion
	
	
	#region WaitForClick

	[SCLCommandCategory("Wait")]
	[SCLCommandTooltip("Halts execution of the cointaining SCLAction until the specified key is pressed.", new string[]{})]
	public class WaitForClick : SCLCommand {
		public InputButtons Button;
		
		bool done;
		
		public override bool IsDone ()
		{
			return done;
		}
		
		public override void Enter ()
		{
			done = false;
		}
		
		public override void UpdateCommand ()
		{
			if (Input.GetMouseButtonDown((int)Button))
			{
				done = true;
			}
		}

	}
	#endregion

	#region WaitForKey

	[SCLCommandTooltip("Halts execution of the cointaining SCLAction until the specified key is pressed.", new string[]{})]
	[SCLCommandCategory("Wait")]
	public class WaitForKey : SCLCommand {
		
		bool done;
		public override void Enter ()
		{
			done = false;
		}
		
		public override bool IsDone ()
		{
			return done;
		}
		
		public override void UpdateCommand ()
		{
			// anyKey stays true while a key is held, so a key already down when the command starts
			// ends it on the first update.
			if (Input.anyKey)
			{
				done = true;
			}
		}
		
	}
	#endregion

	#region WaitRandom

	[SCLCommandTooltip("Halts execution of the cointaining SCLAction for a random anmount of time within the range specified.", new string[]{})]
	[SCLCommandCategory("Wait")]
	public class WaitRandom : SCLCommand
	{
		public float Min,Max;
		
		float timeToWait;
		
		public override void Enter ()
		{
			// For floats Random.Range includes both ends, so Min 1 and Max 3 give a wait of 1 to 3
			// seconds.
			timeToWait = Random.Range(Min,Max);
		}
		
		public override bool IsDone ()
		{
			return timeToWait <= 0.00f;
		}
		
		public override void UpdateCommand ()
		{
			timeToWait -= Time.deltaTime;
		}
		
	}
	#endregion


}
