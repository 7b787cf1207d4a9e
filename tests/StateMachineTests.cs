using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZalveTec.States;
using ZalveTec.Utils;
using ZalveTec.uSCL;

public class StateMachineTests
{
	/// <summary>
	/// An action state is done when its action ends; only then does a transition whose condition
	/// holds fire, leaving the state and entering the next.
	/// </summary>
	[Fact]
	public void ExecuteActionStates_TransitionWhenDoneAndConditionHolds()
	{
		SCLAction first = null, second = null;
		Scl.Scene(() =>
		{
			first = Scl.Act("First", Scl.Mark("first"), Scl.Wait(0.2f));
			second = Scl.Act("Second", Scl.Mark("second"));
		});
		bool go = true;
		StateMachine machine = new StateMachine();
		int a = machine.AddState(new ExecuteActionState(first)), b = machine.AddState(new ExecuteActionState(second));
		machine.AddConditionTransition(a, b, machine.AddCondition(new DelegateCondition(() => go, true)));
		machine.SetInitialState(a);

		machine.Start();
		machine.Update();
		Assert.Equal(a, machine.GetCurrentState());
		EngineHost.Frames(20);
		go = false;
		machine.Update();
		Assert.Equal(a, machine.GetCurrentState());
		go = true;
		machine.Update();
		Assert.Equal(b, machine.GetCurrentState());
		Assert.Equal("first,second", Scl.Logged);
	}

	/// <summary>
	/// The touch controller: standing, moving while off target, the action on arrival (the pull
	/// queued by the release while moving), then standing again.
	/// </summary>
	[Fact]
	public void TouchController_StandingMovingActionStanding()
	{
		Play.Start();
		Play.EnterLevel();
		GameLogic logic = Scenes.LevelShared.Logic;
		TouchController touch = logic.TouchController;
		var states = new List<int> { touch.state };

		Play.Touch(8);
		Play.Release();
		for (int i = 0; i < 60; i++)
		{
			if (touch.state != states[states.Count - 1])
			{
				states.Add(touch.state);
			}
			EngineHost.Frame();
		}

		Assert.Equal(new[] { 0, 1, 2, 0 }, states);
		Assert.Equal(touch.TargetColumn.transform.position.x, logic.Ship.transform.position.x);
		Assert.NotNull(logic.LoadedBrick);
	}
}
