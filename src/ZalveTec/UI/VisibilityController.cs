using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.UI;
using System.Collections;

namespace ZalveTec.UI
{
	/// <summary>
	/// This class handles state transition related to whether a UI element is visible or hidden.
	/// To change visibility, add a component of type VisibilityController to your UI element and set the associated state.
	/// </summary>
	public class VisibilityController : MonoBehaviour 
	{
		/// <summary>
		/// Possible events that can occur while state i changing.
		/// </summary>
		enum Event {None, Show, Hide, FadeIn, FadeOut}

		#region public fields

		/// <summary>
		/// The initial state of the ui element.
		/// </summary>
		public VisibilityState State;

		/// <summary>
		/// The action that handles the fade in process.
		/// </summary>
		public SCLBaseAction FadeInAction;

		/// <summary>
		/// The action that handles the fade out process.
		/// </summary>
		public SCLBaseAction FadeOutAction;

		/// <summary>
		/// The action that handles the show process.
		/// </summary>
		public SCLBaseAction ShowAction;

		/// <summary>
		/// The action that handles the hide process
		/// </summary>
		public SCLBaseAction HideAction;

		/// <summary>
		/// This field indicates if an event that could not be executed by the controller (because it's executing an action already) should be queue or discarded.
		/// </summary>
		public bool QueueLastEvent;
		#endregion

		/// <summary>
		/// Holds at most one pending fade request. A newer request overwrites an older one. It
		/// starts as None.
		/// </summary>
		Event LastEvent;

		#region public methods

		/// <summary>
		/// Use this to force the ui element to be shown.
		/// </summary>
		public void Show ()
		{
			// Show and Hide set the state at once, even during a fade. The action starts only if
			// it is not already running.
			State = VisibilityState.Shown;

			if (! ShowAction.isActive())
			{			
				
				ShowAction.Execute();
			}
		}

		/// <summary>
		/// Use this to force the ui element to be hidden.
		/// </summary>
		public void Hide ()
		{
			State = VisibilityState.Hidden;

			if (! HideAction.isActive())
			{				
				HideAction.Execute();
			}
		}

		/// <summary>
		/// Use this to initiate the fade in transition.
		/// </summary>
		public void FadeIn()
		{
			//only perform fade in when hidden currently
			if (State == VisibilityState.Hidden)
			{
				// State stays FadingIn until WaitForFadeIn sets it to Shown.
				State = VisibilityState.FadingIn;
				
				if (! FadeInAction.isActive())
				{
					
					FadeInAction.Execute();
					
					StartCoroutine(WaitForFadeIn());
				}
			}
			else if (State != VisibilityState.FadingIn && QueueLastEvent)
			{
				// Requests in other states are kept only when QueueLastEvent is set. A repeat
				// FadeIn during FadingIn is always dropped. For example, FadeIn during a fade out
				// is stored and replayed when that fade ends.
				LastEvent = Event.FadeIn;
			}
			
		}

		/// <summary>
		/// Use this to initiate the fade out transition.
		/// </summary>
		public void FadeOut()
		{
			//only performe fade out when shown currently
			if (State == VisibilityState.Shown)
			{
				// State stays FadingOut until WaitForFadeOut sets it to Hidden.
				State = VisibilityState.FadingOut;
				
				if (! FadeOutAction.isActive())
				{
					
					FadeOutAction.Execute();
					
					
					StartCoroutine(WaitForFadeOut());
				}
			}
			else if (State != VisibilityState.FadingOut && QueueLastEvent)
			{
				// Same queueing rule as FadeIn: a repeat FadeOut during FadingOut is always
				// dropped.
				LastEvent = Event.FadeOut;
			}
		}

		/// <summary>
		/// Use this to initiate a transition. It will always perform the opposite of the current state: if visible it will fade out and the other way arount.
		/// </summary>
		[ZalveTec.uSCL.ExposeMethod]
		public void Toggle() 
		{
			// In FadingIn or FadingOut, Toggle does nothing and queues nothing. IsToggable reports
			// the same condition.
			switch (State) 
			{
				//if currently shown, fade out
				case VisibilityState.Shown :
					
					FadeOut();
					
					break;
				//if currently hidden, fade in
				case VisibilityState.Hidden :
					
					FadeIn();
					break;

			}
		}

		/// <summary>
		/// Checks if an event occured while a fade in/out event was executing. 
		/// </summary>
		public void CheckForLastEvent ()
		{
			if (LastEvent != Event.None)
			{
				switch (LastEvent)
				{
					case Event.FadeIn : 
						FadeIn(); break;
					case Event.FadeOut :
						FadeOut(); break;
				}
				// Cleared after replaying, so a queued request runs at most once.
				LastEvent = Event.None;
			}
		}

		/// <summary>
		/// Use this to check if a toggle call should be performed on the ui element at the current point in time.
		/// </summary>
		/// <returns><c>true</c>, if ui element is static, <c>false</c> otherwise.</returns>
		public bool IsToggable()
		{
			return State == VisibilityState.Shown || State == VisibilityState.Hidden;
		}
		#endregion

		#region internal methods

		/// <summary>
		/// Coroutine that waits for the fade in to complete.
		/// </summary>
		/// <returns>The for fade in.</returns>
		IEnumerator WaitForFadeIn()
		{					
			while (FadeInAction.isActive())
			{
				// Yielding false waits one frame between checks.
				yield return false;
			}
		
			// State is set before the queued event is replayed, so a queued FadeOut starts from
			// Shown right away; a Show or Hide during the fade has already set it.
			if (State == VisibilityState.FadingIn)
				State = VisibilityState.Shown;

			CheckForLastEvent();
			
			yield return true;
		}
		
		/// <summary>
		/// Coroutine that waits for the fade out to complete.
		/// </summary>
		/// <returns>The wait for fade out.</returns>
		IEnumerator WaitForFadeOut()
		{			

			while (FadeOutAction.isActive())
			{
				yield return false;
			}
			
			// Set before replay, so a queued FadeIn starts from Hidden right away; a Show or Hide
			// during the fade has already set it.
			if (State == VisibilityState.FadingOut)
				State = VisibilityState.Hidden;

			CheckForLastEvent();
			
			
			yield return true;
		}
		#endregion

		
	}
}
