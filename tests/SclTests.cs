/*
 * Checks the SCL scripting commands and the systems they drive, each on its own small scene built
 * by Scl.Scene. An action runs its commands in one call until a command waits; EngineHost frames
 * let waits end, and the order of Mark entries in Scl.Log shows what ran and when. The cases cover
 * conditions on preferences, called actions and action lists, time, animation and input waits,
 * moving objects, hotspot picking, the variable table and the visibility controller's fades.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.Utils;
using ZalveTec.uSCL;

public class SclTests
{
	[Fact]
	public void Job16_SclScripting()
	{
		GameObject door = null;
		VisibilityController view = null;
		Scl.Scene(() =>
		{
			door = new GameObject("Door");
			view = new GameObject("View").AddComponent<VisibilityController>();
			view.State = VisibilityState.Hidden;
			view.FadeInAction = Scl.Act("Fade in", Scl.Mark("fade in"));
			SCLAction sub = Scl.Act("Sub", Scl.Wait(0.5f), Scl.Mark("sub"));
			// SetObjectActive with only GO set deactivates the door, and IfPlayerPref takes Then
			// because SoundMuted is false; CallAction with wait holds the main action until the
			// sub action ends.
			Scl.Act("Main", Scl.Mark("start"), Scl.Do<SetObjectActive>(c => c.GO = door),
				Scl.Do<IfPlayerPref>(c => { c.Entry = Scl.Entry("SoundMuted"); c.compareTo = new Value(false); c.Then = Scl.Act("On", Scl.Mark("sound on")); }),
				Scl.Do<CallAction>(c => { c.script = sub; c.wait = true; }), Scl.Call(view, "Toggle"), Scl.Mark("end")).ExecuteOnStart = true;
		});

		// Run once the scene began: the commands are done in that frame up to the wait.
		Assert.Equal("start,sound on", Scl.Logged);
		Assert.False(door.activeSelf);
		// Forty frames cover the sub action's 0.5 s wait; "fade in" comes after "end", so the
		// fade-in action started by Toggle logs only after the main action finishes.
		EngineHost.Frames(40);
		Assert.Equal("start,sound on,sub,end,fade in", Scl.Logged);
		// Two more frames let the fade-in action end and the state become Shown.
		EngineHost.Frames(2);
		Assert.Equal(VisibilityState.Shown, view.State);
	}

	[Fact]
	public void SclAction_DoneCommandsGoOnInTheSameFrame_WaitsSpanFrames()
	{
		SCLAction action = null;
		Scl.Scene(() => action = Scl.Act("A", Scl.Mark("a"), Scl.Do<WaitForClick>(), Scl.Mark("b"),
			Scl.Do<WaitForButtonUp>(), Scl.Mark("c"), Scl.Do<WaitForKey>(), Scl.Mark("d")));

		action.Execute();
		// With no input the action stays held at WaitForClick after logging "a".
		EngineHost.Frames(3);
		Assert.Equal("a", Scl.Logged);
		Assert.True(action.isActive());

		// Pressing the button ends WaitForClick, releasing it ends WaitForButtonUp, and a key
		// press ends WaitForKey, each freeing the next mark.
		Input.SetMouseButton(0, true);
		EngineHost.Frames(2);
		Assert.Equal("a,b", Scl.Logged);
		Input.SetMouseButton(0, false);
		EngineHost.Frames(2);
		Assert.Equal("a,b,c", Scl.Logged);
		Input.SetKey(KeyCode.Space, true);
		EngineHost.Frame();
		Assert.Equal("a,b,c,d", Scl.Logged);
		Assert.False(action.isActive());

		// Executing again starts over.
		action.Execute();
		// A new Execute logs "a" at once, before any frame runs.
		Assert.Equal("a,b,c,d,a", Scl.Logged);
	}

	[Fact]
	public void CallActionList_RunsTheNextActionEachCall_CounterWraps_WaitHolds()
	{
		SCLAction caller = null;
		Scl.Scene(() =>
		{
			SCLActionList list = new GameObject("List").AddComponent<SCLActionList>();
			list.Actions = new SCLBaseAction[] { Scl.Act("One", Scl.Mark("1"), Scl.Wait(0.5f)), Scl.Act("Two", Scl.Mark("2")) };
			// With Wait set, "after" is held until the list's current action ends.
			caller = Scl.Act("Caller", Scl.Do<CallActionList>(c => { c.List = list; c.Wait = true; }), Scl.Mark("after"));
		});

		caller.Execute();
		// Twenty frames fall short of One's 0.5 s wait; forty frames in total reach it.
		EngineHost.Frames(20);
		Assert.Equal("1", Scl.Logged);
		EngineHost.Frames(20);
		Assert.Equal("1,after", Scl.Logged);
		// The second call runs Two, which has no wait, so "after" follows at once; the third wraps
		// back to One and is held at its wait again.
		caller.Execute();
		caller.Execute();
		Assert.Equal("1,after,2,after,1", Scl.Logged);
	}

	[Fact]
	public void Waits_RandomTimeAndAnimation()
	{
		SCLAction random = null, animation = null, noAnimator = null;
		Animator animator = null;
		Scl.Scene(() =>
		{
			animator = new GameObject("Door").AddComponent<Animator>();
			animator.AddState("Idle", 1f);
			animator.AddState("Open", 0.5f);
			random = Scl.Act("Random", Scl.Do<WaitRandom>(w => { w.Min = 0.5f; w.Max = 1f; }), Scl.Mark("random"));
			AnimationReference open = new AnimationReference { Animator = animator, AnimationId = "Open" };
			animation = Scl.Act("Animation", Scl.Do<WaitForAnimation>(w => w.Animation = open), Scl.Mark("opened"));
			// A reference with no animator ends its wait at once, so "none" is logged before any
			// frame.
			noAnimator = Scl.Act("No animator", Scl.Do<WaitForAnimation>(w => w.Animation = new AnimationReference()), Scl.Mark("none"));
		});

		random.Execute();
		animator.Play("Open");
		animation.Execute();
		noAnimator.Execute();
		Assert.Equal("none", Scl.Logged);
		// The 0.5 s Open animation is not over after 29 frames but is within 33, and the random
		// wait of 0.5 to 1 s is over by 63.
		EngineHost.Frames(29);
		Assert.Equal("none", Scl.Logged);
		EngineHost.Frames(4);
		Assert.Contains("opened", Scl.Log);
		EngineHost.Frames(30);
		Assert.Contains("random", Scl.Log);
	}

	[Fact]
	public void GameObjectCommands_ActivateParentLerpTransform()
	{
		GameObject box = null, shelf = null, spot = null;
		SCLAction action = null;
		Scl.Scene(() =>
		{
			box = new GameObject("Box");
			box.SetActive(false);
			box.transform.position = new Vector3(10, 0, 0);
			shelf = new GameObject("Shelf");
			shelf.transform.position = new Vector3(4, 0, 0);
			spot = new GameObject("Spot");
			spot.transform.position = new Vector3(0, 5, 0);
			spot.transform.localScale = new Vector3(2, 2, 2);
			action = Scl.Act("Move", Scl.Do<SetObjectActive>(c => { c.GO = box; c.ActiveState = true; }), Scl.Do<SetObjectParent>(c => { c.Target = box; c.Parent = shelf; }),
				Scl.Do<LerpObjectTransform>(c => { c.GO = box; c.Target = shelf.transform; c.Distance = 2; c.Duration = 0.5f; }),
				Scl.Do<SetObjectTransform>(c => { c.GO = box; c.Target = spot.transform; }));
		});

		action.Execute();
		Assert.True(box.activeSelf);
		Assert.Same(shelf.transform, box.transform.parent);
		// Activation and parenting happen within Execute, but the lerp has not yet moved the box.
		Assert.Equal(10f, box.transform.position.x);

		// Half way to 2 units before the shelf, then placed on the spot.
		EngineHost.Frames(15);
		// The lerp goes from x 10 to 2 units before the shelf at x 4, so x 6; after half the 0.5 s
		// it is at x 8.
		Assert.Equal(8f, box.transform.position.x, 2);
		EngineHost.Frames(16);
		// SetObjectTransform copies both position and scale from the spot.
		Assert.Equal(new Vector3(0, 5, 0), box.transform.position);
		Assert.Equal(new Vector3(2, 2, 2), box.transform.localScale);
	}

	[Fact]
	public void PlayerPrefCommands_IfCompareCopyLoad()
	{
		SCLAction ifMore = null, compare = null, copy = null, load = null;
		Scl.Scene(() =>
		{
			SCLAction then = Scl.Act("Then", Scl.Mark("then")), otherwise = Scl.Act("Else", Scl.Mark("else"));
			ifMore = Scl.Act("If", Scl.Do<IfPlayerPref>(c => { c.Entry = Scl.Entry("Coins"); c.op = ComparisonOperators.Greater; c.compareTo = new Value(3); c.Then = then; c.Else = otherwise; }));
			compare = Scl.Act("Compare", Scl.Do<ComparePlayerPrefs>(c => { c.Entry1 = Scl.Entry("Coins"); c.Entry2 = Scl.Entry("GlobalCoins"); c.Then = then; c.Else = otherwise; }));
			copy = Scl.Act("Copy", Scl.Do<CopyPlayerPref>(c => { c.Original = Scl.Entry("Coins"); c.Copy = Scl.Entry("GlobalCoins"); }));
			load = Scl.Act("Load", Scl.Do<LoadPlayerPrefs>());
		});
		PlayerPrefsSystem prefs = Scl.Get<PlayerPrefsSystem>();

		// Coins 5 is greater than 3, so Then runs; the first compare takes Else, the copy makes
		// GlobalCoins 5, the second compare takes Then, and Coins 2 then fails the test and takes
		// Else.
		prefs.SetInt("Coins", 5);
		ifMore.Execute();
		compare.Execute();
		copy.Execute();
		compare.Execute();
		prefs.SetInt("Coins", 2);
		ifMore.Execute();
		Assert.Equal("then,else,then,else", Scl.Logged);
		Assert.Equal(5, prefs.GetInt("GlobalCoins"));

		// Loading runs the load callbacks: the audio system applies the mute setting.
		prefs.SetBool("MusicMuted", true);
		// Loading runs the audio system's callback, which mutes the first background music source.
		load.Execute();
		Assert.True(Scl.Get<AudioSystem>().BackgroundMusic1.Source.mute);
	}

	[Fact]
	public void Hotspots_PickedSelectedExecutedDeselected()
	{
		Hotspot hotspot = null;
		Scl.Scene(() =>
		{
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			camera.gameObject.tag = "MainCamera";
			camera.orthographic = true;
			camera.orthographicSize = 5;
			camera.transform.position = new Vector3(0, 0, -10);
			GameObject go = new GameObject("Hotspot");
			go.layer = 10;
			go.transform.position = new Vector3(3, 0, 0);
			go.AddComponent<BoxCollider2D>().size = Vector2.one;
			hotspot = go.AddComponent<Hotspot>();
			hotspot.OnSelect = Scl.Act("Select", Scl.Mark("select"));
			hotspot.OnDeselect = Scl.Act("Deselect", Scl.Mark("deselect"));
			hotspot.OnExecute = Scl.Act("Execute", Scl.Mark("execute"), Scl.Wait(1f));
			go.AddComponent<ExecuteHotspotAnyKey>().hs = hotspot;
			// The picker only sees layer 10, the layer the hotspot's object is on.
			List<PickingConfig> pickers = new List<PickingConfig> { new PickingConfig { Layers = 1 << 10 } };
			Scl.Act("Configure", Scl.Do<ConfigureHotspotsystem>(c => c.HotspotPickerList = pickers)).ExecuteOnStart = true;
		});
		HotspotSystem system = Scl.Get<HotspotSystem>();

		// With the camera at x 0 the point x 3.2, y 0.3 lies inside the 1 by 1 box centred on x 3.
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(3.2f, 0.3f, 0)));
		EngineHost.Frames(2);
		Assert.Same(hotspot, system.GetSelectedHotspot());
		// Return is held for five frames, yet "execute" is logged only once.
		Input.SetKey(KeyCode.Return, true);
		EngineHost.Frames(5);
		Input.SetKey(KeyCode.Return, false);
		// Moving the pointer to x -3 leaves the box, which deselects the hotspot.
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(-3, 0, 0)));
		EngineHost.Frame();
		Assert.Null(system.GetSelectedHotspot());
		Assert.False(hotspot.IsSelected());

		// Turned off, the selection is dropped and nothing is picked.
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(3, 0, 0)));
		EngineHost.Frame();
		// Turning interaction off deselects the hotspot under the pointer and picks nothing after.
		system.SetHotspotInteractionState(false);
		EngineHost.Frames(2);
		Assert.Equal("select,execute,deselect,select,deselect", Scl.Logged);
		Assert.Null(system.GetSelectedHotspot());
		// Turned on again, the hotspot still under the pointer is selected again.
		system.SetHotspotInteractionState(true);
		EngineHost.Frame();
		Assert.Same(hotspot, system.GetSelectedHotspot());
		Assert.EndsWith("deselect,select", Scl.Logged);
	}

	[Fact]
	public void VariableTable_OneDictionaryPerType()
	{
		VariableTable table = null;
		Scl.Scene(() => table = new GameObject("Variables").AddComponent<VariableTable>());

		table.AddVariable("lives", ValueType.Int, new Value(3));
		// The same name can exist once for each type, as each type keeps its own entries.
		table.AddVariable("lives", ValueType.String, new Value("three"));
		table.AddVariable("name", ValueType.String, new Value("Ann"));
		// The Int value 2 changes only the Int entry; the String entry keeps "three".
		table.SetValue("lives", new Value(2));
		Assert.Equal(2, table.GetValue(ValueType.Int, "lives").IntValue);
		Assert.Equal("three", table.GetValue(ValueType.String, "lives").StringValue);
		Assert.Equal(new[] { "lives" }, table.GetNames(ValueType.Int));
		// A name already used within the same type is refused with ArgumentException.
		Assert.Throws<System.ArgumentException>(() => table.AddVariable("lives", ValueType.String, new Value("two")));
		// The refused name leaves the table as it was, and later adds work.
		table.AddVariable("level", ValueType.String, new Value("one"));
		// Names come back in the order they were added.
		Assert.Equal(new[] { "lives", "name", "level" }, table.GetNames(ValueType.String));
		Assert.Equal("three", table.GetValue(ValueType.String, "lives").StringValue);

		table.RemoveVariable(ValueType.Int, "lives");
		Assert.Empty(table.GetNames(ValueType.Int));
		// Once removed, the name is gone from the Int entries and reading it throws
		// KeyNotFoundException.
		Assert.Throws<KeyNotFoundException>(() => table.GetValue(ValueType.Int, "lives"));
	}

	/// <summary>
	/// A fade-out asked for during a fade-in runs after it when queued, else it is dropped; a
	/// toggle during a fade does nothing; show and hide act at once.
	/// </summary>
	[Theory]
	[InlineData(true, VisibilityState.Hidden)]
	[InlineData(false, VisibilityState.Shown)]
	public void VisibilityController_FadesToggleAndQueuedEvent(bool queue, VisibilityState after)
	{
		VisibilityController view = null;
		Scl.Scene(() =>
		{
			view = new GameObject("View").AddComponent<VisibilityController>();
			view.State = VisibilityState.Hidden;
			view.QueueLastEvent = queue;
			view.FadeInAction = Scl.Act("Fade in", Scl.Mark("fade in"), Scl.Wait(0.2f));
			view.FadeOutAction = Scl.Act("Fade out", Scl.Mark("fade out"), Scl.Wait(0.2f));
			view.ShowAction = Scl.Act("Show", Scl.Mark("show"));
			view.HideAction = Scl.Act("Hide", Scl.Mark("hide"));
		});

		// Toggle from Hidden starts a fade-in; FadeOut during it is queued or dropped by
		// QueueLastEvent; the second Toggle during the fade leaves the state FadingIn.
		view.Toggle();
		view.FadeOut();
		view.Toggle();
		Assert.Equal(VisibilityState.FadingIn, view.State);
		// Forty frames cover the 0.2 s fade-in and, when it was queued, the 0.2 s fade-out after
		// it.
		EngineHost.Frames(40);
		Assert.Equal(after, view.State);
		Assert.Equal(queue ? "fade in,fade out" : "fade in", Scl.Logged);

		// Show and Hide set the state within the call and run their own actions.
		view.Show();
		Assert.Equal(VisibilityState.Shown, view.State);
		view.Hide();
		Assert.Equal(VisibilityState.Hidden, view.State);
		Assert.EndsWith("show,hide", Scl.Logged);

		// Forced during a fade, hide and show still stand when the fade ends.
		view.FadeIn();
		view.Hide();
		EngineHost.Frames(20);
		Assert.Equal(VisibilityState.Hidden, view.State);
		view.Show();
		// The fade-out starts from Shown and the Show right after forces the state back; the
		// fade-out finishing later does not change it.
		view.FadeOut();
		view.Show();
		EngineHost.Frames(20);
		Assert.Equal(VisibilityState.Shown, view.State);
	}
}
