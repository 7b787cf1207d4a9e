using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZalveTec.uSCL;
using ZalveTec.uSCLExample;

public class SimonTests
{
	[Fact]
	public void Job20_Simon()
	{
		SimonController simon = null;
		Scl.Scene(() =>
		{
			simon = new GameObject("Simon").AddComponent<SimonController>();
			SCLBaseAction Colour(string name) => Scl.Act(name, Scl.Mark(name), Scl.Wait(0.2f));
			simon.ActionLinks = new SimonController.SimonControllerActionLinks
			{
				succ_red = Colour("red"), succ_green = Colour("green"), succ_blue = Colour("blue"),
				fail_red = Colour("fail red"), fail_green = Colour("fail green"), fail_blue = Colour("fail blue"),
			};
			simon.OnSuccess = Scl.Act("Won", Scl.Mark("won"));
			simon.OnFail = Scl.Act("Lost", Scl.Mark("lost"));
			Scl.Act("Start", Scl.Call(simon, "StartNextChallenge")).ExecuteOnStart = true;
		});
		var click = new Dictionary<string, System.Action> { ["red"] = simon.RedClicked, ["green"] = simon.GreenClicked, ["blue"] = simon.BlueClicked };

		// The sequence is shown through the success actions, one after another.
		EngineHost.Frames(30);
		Assert.Single(Scl.Log);
		// Presses while the sequence is shown are not judged.
		foreach (System.Action press in click.Values)
		{
			press();
		}
		EngineHost.Frames(150);
		string[] sequence = Scl.Log.ToArray();
		Assert.Equal(3, sequence.Length);

		Scl.Log.Clear();
		foreach (string colour in sequence)
		{
			click[colour]();
			EngineHost.Frames(20);
		}
		Assert.Equal(string.Join(",", sequence) + ",won", Scl.Logged);
		// Once the whole sequence is matched, presses wait for the next challenge.
		click["red"]();
		Assert.Equal(string.Join(",", sequence) + ",won", Scl.Logged);

		// A new challenge: a wrong first click fails it.
		Scl.Log.Clear();
		simon.StartCoroutine(simon.StartNextChallenge());
		EngineHost.Frames(180);
		string wrong = click.Keys.First(c => c != Scl.Log[0]);
		Scl.Log.Clear();
		click[wrong]();
		Assert.Equal("fail " + wrong + ",lost", Scl.Logged);
	}
}
