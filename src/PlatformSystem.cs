/*
 * Holds the active platform configuration, switches the event system to the matching input module,
 * and tracks platform errors. A check pass runs on PerformPlatformChecks and then every frame
 * while checks are enabled. Each pass moves error states through Fixed, New and Ongoing, and tells
 * the registered handler when a state changes. When every error is Fixed, it runs the no-errors
 * action unless that action is already running. Configuration, handler and callback are set by
 * separate script commands, and Configuration must be set before any check pass runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;

public class PlatformSystem : CBSystem
{
	#region References

	public GamePadSystem GamepadSystem;
	public EventSystem EventSystem;
	[ReadOnly]
	public PlatformConfig
		Configuration;
	[ReadOnly]
	public SCLBaseAction
		OnNoPlatformErrors;

	private PlatformErrorHandler missingGamepadHandler = null;

	#endregion

	private bool performPlatformChecks = false;

	/// <summary>
	/// Created on the first check pass, with one entry per error type.
	/// </summary>
	private Dictionary<PlatformErrorType, PlatformErrorState> Errors;

	/// <summary>
	/// Deactivates unneccessary Inputmodules,
	/// </summary>
	public void ApplyPlatformSettings ()
	{
		if (Configuration != null && EventSystem != null) {
			BaseInputModule currentInputModule = EventSystem.currentInputModule;

			BaseInputModule requiredInputModule = null;

			// Other input types leave requiredInputModule null, so the current modules are left as
			// they are.
			switch (Configuration.InputType) {
			case PlatformInputType.Standalone:
				requiredInputModule = EventSystem.gameObject.GetComponent<StandaloneInputModule> ();
				break;
			case PlatformInputType.Touch:
				requiredInputModule = EventSystem.gameObject.GetComponent<TouchInputModule> ();
				break;
			}

			if (requiredInputModule != null && currentInputModule != requiredInputModule) {
				// Disables every input module on the event system and then enables only the
				// required one, so that one module stays active; UpdateModules makes the event
				// system pick up the change.
				BaseInputModule[] InputModules = EventSystem.gameObject.GetComponents<BaseInputModule> ();

				foreach (BaseInputModule module in InputModules) {
					module.enabled = false;
				}

				requiredInputModule.enabled = true;
				EventSystem.UpdateModules ();
			}
		}
	}

	public void PerformPlatformChecks (bool state)
	{
		performPlatformChecks = state;
		UpdateErrors ();
	}

	private void UpdateErrors ()
	{
		// The first pass starts every error as Fixed; later passes turn an error found new in the
		// pass before into Ongoing.
		if (Errors == null) {
			Errors = new Dictionary<PlatformErrorType, PlatformErrorState> ();
			foreach (PlatformErrorType errorType in EnumUtilities.GetValues<PlatformErrorType>()) {
				Errors.Add (errorType, PlatformErrorState.Fixed);
			}
		} else {
			foreach (PlatformErrorType errorType in EnumUtilities.GetValues<PlatformErrorType>()) {
				if (Errors[errorType] == PlatformErrorState.New)
					Errors[errorType] = PlatformErrorState.Ongoing;
			}
		}

		if (RequiresGamePad ()) {
			// Only controller index 0 is checked.
			if (!GamepadSystem.IsConnected (0)) {
				// Notifies only on the change from Fixed to New, so the handler fires once per
				// disconnection rather than every frame.
				if (Errors [PlatformErrorType.MissingGamepad] == PlatformErrorState.Fixed) {

					Errors [PlatformErrorType.MissingGamepad] = PlatformErrorState.New;
					if (missingGamepadHandler != null)
					{
						missingGamepadHandler.ErrorDetected ();
					}
				}
			} else {
				// Reaches Fixed only from Ongoing; a New entry is never seen here because the next
				// pass turns it into Ongoing first.
				if (Errors [PlatformErrorType.MissingGamepad] == PlatformErrorState.Ongoing) {
					Errors [PlatformErrorType.MissingGamepad] = PlatformErrorState.Fixed;
					if (missingGamepadHandler != null)
					{
						missingGamepadHandler.ErrorResolved ();
					}
				}
			}
		}

		// Every error type must be Fixed.
		bool noErrors = true;
		foreach (PlatformErrorType errorType in EnumUtilities.GetValues<PlatformErrorType>()) {
			// For example, MissingGamepad in the Ongoing state makes noErrors false even when
			// every other type is Fixed.
			noErrors = noErrors && Errors[errorType] == PlatformErrorState.Fixed;
		}

		// While checks run every frame, the isActive test keeps the action from restarting while
		// it is still running.
		if (noErrors && OnNoPlatformErrors != null && !OnNoPlatformErrors.isActive()) {
			OnNoPlatformErrors.Execute ();
		}
	}

	private void Update ()
	{
		if (performPlatformChecks) {
			UpdateErrors ();
		}
	}

	public bool RequiresGamePad ()
	{
		// A gamepad is required only when the platform has one and has neither mouse nor touch;
		// with a gamepad plus touch, no gamepad is required.
		return Configuration.HasGamepad && !(Configuration.HasMouse || Configuration.HasTouch);
	}

	public void RegisterPlatformErrorHandler (PlatformErrorHandler Handler)
	{
		// Only a MissingGamepad handler is kept; handlers for other error types are ignored, and a
		// second MissingGamepad handler replaces the first.
		switch (Handler.Error) {
		case PlatformErrorType.MissingGamepad:
			missingGamepadHandler = Handler;
			break;
		default:
			break;
		}
	}
}
