/*
 * Checks the platform system: which input module a config selects, the missing-gamepad error being
 * found and resolved as a pad is plugged and unplugged, the callback for no errors, and what a VR
 * config does to the level. Start builds a scene with an event system holding both input modules,
 * a handler for the missing-gamepad error and a start action whose four commands run in order on
 * scene start, then runs five frames. Runs counts a mark in Scl.Log, so the number of times each
 * action ran can be checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;

/// <summary>
/// A start scene that sets the platform config, registers the missing-gamepad handler and the
/// no-errors callback and turns the checks on; the handler's actions and the callback log their runs.
/// </summary>
public class PlatformTests
{
	EventSystem events;

	static int Runs(string mark) => Scl.Log.Count(m => m == mark);

	/// <summary>
	/// mouseOrTouch sets HasTouch; the missing-gamepad error shows only when it is false, even
	/// though a gamepad is listed as present.
	/// </summary>
	static PlatformConfig Config(bool mouseOrTouch, bool vr = false)
	{
		PlatformConfig config = ScriptableObject.CreateInstance<PlatformConfig>();
		config.InputType = PlatformInputType.Touch;
		config.HasGamepad = true;
		config.HasTouch = mouseOrTouch;
		config.IsVRPlatform = vr;
		return config;
	}

	void Start(PlatformConfig config, bool resolvedAction = true)
	{
		Scl.Scene(() =>
		{
			events = new GameObject("EventSystem").With<EventSystem>();
			events.gameObject.With<StandaloneInputModule>();
			events.gameObject.With<TouchInputModule>();
			Scl.Get<PlatformSystem>().EventSystem = events;
			PlatformErrorHandler handler = new GameObject("Missing gamepad").With<PlatformErrorHandler>(h =>
			{
				h.Error = PlatformErrorType.MissingGamepad;
				h.OnErrorDetected = Scl.Act("Show gamepad error", Scl.Mark("error"));
				// A null resolved action is allowed; HandlerWithoutAResolvedAction checks the
				// handler still works without one.
				h.OnErrorResolved = resolvedAction ? Scl.Act("Hide gamepad error", Scl.Mark("resolved")) : null;
			});
			// The order matters: the config is set before the handler is registered, the callback
			// is set next, and checks are enabled last.
			Scl.Act("Start", Scl.Do<SetPlatformConfig>(c => c.Configuration = config), Scl.Do<RegisterPlatformErrorHandler>(c => c.ErrorHandler = handler),
				Scl.Do<SetNoPlatformErrorCallback>(c => c.NoPlatformErrorCallback = Scl.Act("Go on", Scl.Mark("no errors"))),
				Scl.Do<EnablePlatformChecks>(c => c.State = EnableState.Enable)).ExecuteOnStart = true;
		});
		EngineHost.Frames(5);
	}

	[Fact]
	public void Job13_Platform()
	{
		Start(Config(false));
		// A touch config makes the touch module current and disables the standalone one.
		Assert.IsType<TouchInputModule>(events.currentInputModule);
		Assert.False(events.GetComponent<StandaloneInputModule>().enabled);
		// Only "error" has been logged, so the no-errors callback did not run while the pad was
		// missing.
		Assert.Equal("error", Scl.Logged);

		GamePadDevice.Connect(0);
		try
		{
			// Resolved once while the pad stays connected.
			EngineHost.Frames(5);
			// Five frames with the pad connected run each action once, not once a frame.
			Assert.Equal(1, Runs("error"));
			Assert.Equal(1, Runs("resolved"));
			Assert.True(Runs("no errors") > 0);
		}
		finally
		{
			// Disconnecting in finally keeps a connected pad from reaching later tests.
			GamePadDevice.Disconnect(0);
		}
		// Unplugged again, the error is found again.
		EngineHost.Frames(5);
		Assert.Equal(2, Runs("error"));
	}

	[Fact]
	public void HandlerWithoutAResolvedAction()
	{
		// With no resolved action, connecting the pad still leaves the error reported once and
		// nothing fails.
		Start(Config(false), resolvedAction: false);
		GamePadDevice.Connect(0);
		try
		{
			EngineHost.Frames(5);
			Assert.Equal(1, Runs("error"));
		}
		finally
		{
			GamePadDevice.Disconnect(0);
		}
	}

	[Fact]
	public void NoErrorsWhenNoGamepadIsRequired()
	{
		Start(Config(true));
		Assert.True(Runs("no errors") > 0);
		Assert.Equal(0, Runs("error") + Runs("resolved"));
	}

	[Fact]
	public void VRPlatformHidesObjectsAndWidensTheField()
	{
		Play.Start();
		GameObject prefab = EngineHost.CreatePrefab("Set VR config");
		prefab.With<SetPlatformConfig>(c => c.Configuration = Config(false, true));
		// The action is added after SetPlatformConfig on the same object, so executing it sets the
		// VR config before the level is entered.
		SystemManager.InstantiateGameObject(prefab.With<SCLAction>()).Execute();
		Play.EnterLevel();

		// Created after the VR config was set, the object is already inactive.
		GameObject flat = SystemManager.InstantiateGameObject(EngineHost.CreatePrefab("Flat screen only").With<DisableOnVRPlatforms>()).gameObject;
		Assert.False(flat.activeSelf);
		Assert.All(Scenes.LevelShared.Layout.PrimaryColumns, c => Assert.True(c.RaycastAnchor.Infinite));
		// Two rows from row 6, one unit high, and two units above.
		Assert.Equal(10f, Scenes.LevelShared.Layout.TopCollider.transform.position.y, 3);
	}
}
