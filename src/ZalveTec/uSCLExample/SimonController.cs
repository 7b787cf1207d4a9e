using UnityEngine;
using System.Collections;
using ZalveTec.Utils;
using ZalveTec.uSCL;

namespace ZalveTec.uSCLExample
{
	/// <summary>
	/// Plays a random colour sequence through the success actions, then checks the player's clicks
	/// against it one colour at a time.
	/// </summary>
	public class SimonController : MonoBehaviour 
	{
		#region SimonControllerActionLinks

		/// <summary>
		/// Each colour has its own success and fail action. The success actions are also reused to
		/// play the sequence back to the player.
		/// </summary>
		[System.Serializable]
		public class SimonControllerActionLinks
		{
			/// <summary>
			/// Actions to be executed on success.
			/// </summary>
			public SCLBaseAction succ_red, succ_green, succ_blue;
			/// <summary>
			/// Actions to be executed on fail.
			/// </summary>
			public SCLBaseAction fail_red, fail_green, fail_blue;
		}
		
		#endregion

		#region challenge
		
		/// <summary>
		/// colors that can appear in the two sequences. 
		/// </summary>
		public enum NextColor {Red, Green, Blue}

		/// <summary>
		/// One round: a fixed-length sequence plus the position of the next expected click.
		/// </summary>
		public class Challenge
		{
			/// <summary>
			/// sequence[index] is what the player must click next.
			/// </summary>
			public NextColor[] sequence;
			/// <summary>
			/// index pointing to the next arraycell to be looked at: sequence[index]
			/// </summary>
			public int index;
			
			CBRandom random;
			/// <summary>
			/// length is the current difficulty. With 3, index runs 0, 1, 2, and reaching 3
			/// completes the round.
			/// </summary>
			public Challenge (int length)
			{
				random = new CBRandom();
				sequence = new NextColor[length];
				
				for (int i = 0; i<length; ++i)
				{
					sequence[i] = random.Choice<NextColor>();
					Debug.Log(sequence[i]);
				}
				index = 0;
			}
		}
		#endregion






		#region public variables

		/// <summary>
		/// The set of actions to be executed after certain events.
		/// </summary>
		public SimonControllerActionLinks ActionLinks;

		/// <summary>
		/// Action to be executed by SimonController once the player successfully finishes a challenge.
		/// </summary>
		public SCLBaseAction OnSuccess;
		/// <summary>
		/// Action to be executed by the SimonController when the player fails a challenge.
		/// </summary>
		public SCLBaseAction OnFail;

		#endregion

		#region private variables

		/// <summary>
		/// Current sequence that the SimonController created and which has to be replayed by the player.
		/// </summary>
		private Challenge currentChallenge;

		/// <summary>
		/// The difficulty: the higher the number the longer the next sequence will be
		/// </summary>
		private int difficulty;

		/// <summary>
		/// True while StartNextChallenge plays the sequence back; clicks are ignored meanwhile.
		/// </summary>
		private bool showingSequence;

		#endregion




		// Use this for initialization
		void Start () 
		{
			// Every challenge has three colours, since nothing in this class changes difficulty
			// afterwards.
			difficulty = 3; 
		}



		#region button actions
		/// <summary>
		/// Call this when the red button is clicked.
		/// </summary>
		[ExposeMethod]
		public void RedClicked()
		{
			// Clicks are ignored while the sequence is shown, once the whole sequence is matched, and
			// while this colour's success or fail action is still playing, so a press during
			// feedback is not counted.
			if (! showingSequence && currentChallenge.index < currentChallenge.sequence.Length && ! ActionLinks.succ_red.isActive() && ! ActionLinks.fail_red.isActive())
			{
				if (currentChallenge.sequence[currentChallenge.index] == NextColor.Red)
				{
					ActionLinks.succ_red.Execute();
					// When index reaches Length, the whole sequence has been matched.
					currentChallenge.index++;
					if (currentChallenge.index == currentChallenge.sequence.Length)
						HandleSuccess();
				}
				else
				{
					// A wrong colour fails the round at once, and index stays where it was.
					ActionLinks.fail_red.Execute();
					HandleFail();
				}					
			}
		}

		/// <summary>
		/// Call this when the blue button is clicked.
		/// </summary>
		[ExposeMethod]
		public void BlueClicked()
		{
			// Same rule as RedClicked, for blue.
			if (! showingSequence && currentChallenge.index < currentChallenge.sequence.Length && ! ActionLinks.succ_blue.isActive() && ! ActionLinks.fail_blue.isActive())
			{	
				if (currentChallenge.sequence[currentChallenge.index] == NextColor.Blue)
				{
					ActionLinks.succ_blue.Execute();					
					currentChallenge.index++;
					if (currentChallenge.index == currentChallenge.sequence.Length)
						HandleSuccess();
				}
				else
				{
					ActionLinks.fail_blue.Execute();
					HandleFail();
				}			
			}
		}

		/// <summary>
		/// Call this when the green button is clicked.
		/// </summary>		
		[ExposeMethod]
		public void GreenClicked()
		{
			// Same rule as RedClicked, for green.
			if (! showingSequence && currentChallenge.index < currentChallenge.sequence.Length && ! ActionLinks.succ_green.isActive() && ! ActionLinks.fail_green.isActive())
			{
				if (currentChallenge.sequence[currentChallenge.index] == NextColor.Green)
				{
					ActionLinks.succ_green.Execute();
					currentChallenge.index++;
					if (currentChallenge.index == currentChallenge.sequence.Length)
						HandleSuccess();
				}
				else
				{
					ActionLinks.fail_green.Execute();
					HandleFail();
				}
			}
		}
		#endregion

		#region coroutines

		/// <summary>
		/// Call this when you want to start a new challenge for the player.
		/// </summary>
		[ExposeMethod]
		public IEnumerator StartNextChallenge()
		{
			// A new challenge replaces the old one and its progress.
			currentChallenge = new Challenge(difficulty);
			showingSequence = true;

			// Each colour is shown by running its success action, waiting until it ends, then
			// pausing 0.5 s. Three colours add at least 1.5 s of pauses.
			for (int i = 0; i < currentChallenge.sequence.Length; ++i)
			{
				switch (currentChallenge.sequence[i]) 
				{
					case NextColor.Red:
						ActionLinks.succ_red.Execute();
						while(ActionLinks.succ_red.isActive())
						{
							// A non-special yield value makes Unity resume on the next frame.
							yield return false;
						}
						yield return new WaitForSeconds(0.50f);
						break;
					case NextColor.Green:
						ActionLinks.succ_green.Execute();
						while(ActionLinks.succ_green.isActive())
						{
							yield return false;
						}
						yield return new WaitForSeconds(0.50f);
						break;
					case NextColor.Blue:
						ActionLinks.succ_blue.Execute();
						while(ActionLinks.succ_blue.isActive())
						{
							yield return false;
						}
						yield return new WaitForSeconds(0.50f);
						break;
				}
			}
			showingSequence = false;
		}

		#endregion

		#region private methods
		/// <summary>
		/// Handles execution of code when player has failed a challenge.
		/// </summary>
		private void HandleFail()
		{
			// A repeat outcome while this action is still running is dropped rather than
			// restarted.
			if (! OnFail.isActive())
				OnFail.Execute();
		}

		/// <summary>
		/// Handles execution of code when player has succesfully completed a challenge.
		/// </summary>
		private void HandleSuccess()
		{
			if (! OnSuccess.isActive())
				OnSuccess.Execute();
		}
		#endregion
	}
}
