/*
 * Runs tutorial actions in the example level and checks them through the tutorial view: which box
 * frame is open, its localised text, the pointer's place and animation state, and the order of
 * logged marks. EnterLevel must run first. It swaps the view's box, pointer and brick actions for
 * ones that only log, so Scl.Logged reads as the sequence of what was shown. Spawn builds a
 * tutorial from command steps. Each test then starts it and steps frames or throws game events to
 * move it on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveTec.Localisation;
using ZalveTec.Systems;
using ZalveTec.uSCL;

/// <summary>
/// A tutorial run in the example's level, on its tutorial view; the actions the view's parts run
/// (tick, proceed, pointer, brick) log what they show.
/// </summary>
public class TutorialTests
{
	TutorialView view;

	void EnterLevel()
	{
		Play.Start();
		Play.EnterLevel();
		Scl.Log.Clear();
		view = Scenes.LevelShared.TutorialView;
		foreach (TutorialBox box in view.Boxes)
		{
			box.TickAction = Scl.Act("Tick", Scl.Mark("tick"));
			box.ProceedAction = Scl.Act("Proceed", Scl.Mark("proceed"));
		}
		view.Pointer.ShowAction = Scl.Act("Show pointer", Scl.Mark("pointer"), Scl.Call(view.Pointer, "PlayAnimation"));
		view.Pointer.HideAction = Scl.Act("Hide pointer", Scl.Mark("pointer hidden"));
		// These states let the Tap id asked for by ShowTutorialPointer become the animator's
		// current state.
		view.Pointer.PointerAnimator.AddState("Idle", 1f);
		view.Pointer.PointerAnimator.AddState("Tap", 1f);
		view.ShowBrickAction = Scl.Act("Show brick", Scl.Mark("brick"));
		view.HideBrickAction = Scl.Act("Hide brick", Scl.Mark("brick hidden"));
	}

	/// <summary>
	/// A tutorial prefab whose start action runs the given steps, placed as the game places prefabs.
	/// </summary>
	static Tutorial Spawn(params System.Action<GameObject>[] steps)
	{
		GameObject prefab = EngineHost.CreatePrefab("Tutorial");
		// Every step adds its command to this child. The SCLAction that becomes the start action
		// is added to the same object after them.
		GameObject action = EngineHost.CreatePrefab("Steps", prefab.transform);
		foreach (System.Action<GameObject> add in steps)
		{
			add(action);
		}
		prefab.With<Tutorial>(t => t.StartAction = action.With<SCLAction>());
		return SystemManager.InstantiateGameObject(prefab.GetComponent<Tutorial>());
	}

	/// <summary>
	/// The frame is the parent of the box's text field, and the box list is indexed by the size's
	/// enum value.
	/// </summary>
	GameObject Frame(TutorialBoxSize size) => view.Boxes[(int)size].TextField.transform.parent.gameObject;

	[Fact]
	public void Job11_Tutorial()
	{
		EnterLevel();
		Transform column = Scenes.LevelShared.Layout.PrimaryColumns[1].transform;
		Tutorial tutorial = Spawn(
			Scl.Do<ShowTutorialBox>(c => { c.TextKey = new LocalisationDatabase.KeyData { key = "level_solved" }; c.BoxSize = TutorialBoxSize.Medium; c.Wait = true; }),
			Scl.Do<TickTutorialBox>(c => c.Wait = true), Scl.Do<ProceedTutorialBox>(), Scl.Do<ShowTutorialPointer>(c => { c.Position = column; c.AnimationId = "Tap"; }),
			Scl.Do<ShowBrick>(c => c.Wait = true), Scl.Do<WaitForGameEvent>(c => c.WaitForEvent = GameEvent.PullBrick),
			Scl.Do<HideTutorialBox>(c => c.Wait = true), Scl.Do<ShowBrick>(c => c.Hide = true), Scl.Do<ShowTutorialPointer>(c => c.Hide = true));
		tutorial.StartTutorial();
		EngineHost.Frames(2);

		Assert.True(Frame(TutorialBoxSize.Medium).activeSelf);
		Assert.False(Frame(TutorialBoxSize.Small).activeSelf);
		Assert.Equal("Level solved!", view.Boxes[(int)TutorialBoxSize.Medium].TextField.text);
		// The waiting box commands finish within two frames, and the run then stops at
		// WaitForGameEvent, as the frame still being open after 30 more frames shows.
		Assert.Equal("tick,proceed,pointer,brick", Scl.Logged);
		Assert.Equal(column.position, view.Pointer.transform.position);
		Assert.Equal(Animator.StringToHash("Tap"), view.Pointer.PointerAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash);

		// Waits for the player to pull a brick.
		EngineHost.Frames(30);
		Assert.True(Frame(TutorialBoxSize.Medium).activeSelf);
		// The touch and release on column 2 throw the PullBrick event being waited for. The
		// remaining steps then close the box and hide the brick and the pointer, in that order.
		Play.Touch(2);
		Play.Release(40);
		Assert.False(Frame(TutorialBoxSize.Medium).activeSelf);
		Assert.Equal("tick,proceed,pointer,brick,brick hidden,pointer hidden", Scl.Logged);
		Assert.Null(view.ActiveBox);
	}

	[Fact]
	public void WaitForGameEventCountsOnlyItsEventWhileRunning()
	{
		EnterLevel();
		GameLogic logic = Scenes.LevelShared.Logic;
		Tutorial tutorial = Spawn(Scl.Do<WaitForGameEvent>(c => { c.WaitForEvent = GameEvent.ShootBrick; c.NumberOfEvents = 2; }), Scl.Do<ShowBrick>());
		SCLAction action = (SCLAction)tutorial.StartAction;
		// Thrown before StartTutorial, this shot is not counted.
		logic.ThrowGameEvent(GameEvent.ShootBrick);
		tutorial.StartTutorial();
		logic.ThrowGameEvent(GameEvent.ShootBrick);
		// One shot is counted so far, and the pull is another event that adds nothing, so the
		// action stays active.
		logic.ThrowGameEvent(GameEvent.PullBrick);
		EngineHost.Frame();
		Assert.True(action.isActive());
		// The second shot while running reaches NumberOfEvents = 2, so the wait ends and ShowBrick
		// logs "brick".
		logic.ThrowGameEvent(GameEvent.ShootBrick);
		EngineHost.Frame();
		Assert.False(action.isActive());
		Assert.Equal("brick", Scl.Logged);

		// Started again, it counts afresh.
		tutorial.StartTutorial();
		// One shot after the restart leaves the action active, so the earlier count was reset.
		logic.ThrowGameEvent(GameEvent.ShootBrick);
		EngineHost.Frame();
		Assert.True(action.isActive());
	}

	[Fact]
	public void BoxCommandsWithoutOpenBoxPassAtOnce()
	{
		EnterLevel();
		Tutorial tutorial = Spawn(Scl.Do<TickTutorialBox>(c => c.Wait = true), Scl.Do<ProceedTutorialBox>(c => c.Wait = true),
			Scl.Do<HideTutorialBox>(c => c.Wait = true), Scl.Do<ShowBrick>());
		tutorial.StartTutorial();
		// No frame is stepped here. With no box open, all three waiting box commands finish at
		// once, and ShowBrick logs within StartTutorial itself.
		Assert.Equal("brick", Scl.Logged);
	}
}
