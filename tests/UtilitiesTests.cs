/*
 * Checks helper code: list extension methods, a Timer driven by a clock set by hand, reflection
 * look-ups over command types and their attributes, and OnMonoMessage. MessageLog, a subclass of
 * OnMonoMessage, records each forwarded message so that their order can be compared. Only the last
 * test builds a scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.Utils;
using ZalveTec.uSCL;

/// <summary>
/// Records the messages OnMonoMessage forwards.
/// </summary>
public class MessageLog : OnMonoMessage
{
	public readonly List<MonoMessages> Seen = new List<MonoMessages>();

	protected override void Execute(MonoMessages message)
	{
		this.Seen.Add(message);
	}
}

public class UtilitiesTests
{
	[Fact]
	public void Job21_ListExtensions()
	{
		var list = new List<string> { "a", "b", "c" };
		list.InsertAfter("x", "a");
		// An anchor that is not in the list appends the item at the end, so y follows c.
		list.InsertAfter("y", "missing");
		Assert.Equal("a x b c y", string.Join(" ", list));

		Assert.Equal(-1, list.SwapElements("b", "b"));
		Assert.Equal(1, list.SwapElements("b", "x"));
		Assert.Equal("a b b c y", string.Join(" ", list));

		Assert.Equal(3, list.MoveElementUp("c"));
		Assert.Equal(0, list.MoveElementDown("a"));
		Assert.Equal(4, list.MoveElementDown("y"));
		Assert.Equal(-1, list.MoveElementUp("z"));
		Assert.Equal("b a c b y", string.Join(" ", list));

		// The index a selection moves to: the same slot, the new last one, or -1 when empty.
		Assert.Equal(0, list.RemoveElement("b"));
		// After the first removal the list is "a c b y". Y was last at index 3, and with three
		// items left the new last index is 2.
		Assert.Equal(2, list.RemoveElement("y"));
		Assert.Equal(-1, new List<string> { "a" }.RemoveElement("a"));
	}

	[Fact]
	public void Job21_Timer()
	{
		float now = 0;
		int elapsed = 0;
		// The timer reads time only through this delegate, so the test moves the clock by hand.
		Timer timer = new Timer(1f, () => now);
		timer.OnElapsed += () => elapsed++;

		timer.Start();
		now = 1f;
		timer.Update();
		// Exactly one second after the start is not yet enough to fire.
		Assert.Equal(0, elapsed);
		now = 1.5f;
		Assert.True(timer.IsElapsed());
		// IsElapsed only reports the state; OnElapsed is raised from Update.
		Assert.Equal(0, elapsed);
		timer.Update();
		timer.Update();
		// The first Update fires and stops the timer, so the second Update adds nothing.
		Assert.Equal(1, elapsed);
		Assert.False(timer.IsRunning);

		// Start counts from the current clock of 1.5, so at 2.6 the 1.1 seconds passed are enough.
		timer.Start();
		now = 2.6f;
		timer.Update();
		Assert.Equal(2, elapsed);
	}

	[Fact]
	public void Job21_ReflectionLookUps()
	{
		List<System.Type> commands = Reflection.GetInheritors(typeof(SCLCommand));
		Assert.Contains(typeof(WaitForKey), commands);
		Assert.DoesNotContain(typeof(SCLCommand), commands);

		// The second argument is the generic type's name as ToString gives it.
		List<System.Type> audioUsers = Reflection.GetImplementers(typeof(SCLCommand), typeof(CBComponent<AudioSystem>).ToString());
		Assert.Contains(typeof(SetMusic), audioUsers);
		Assert.DoesNotContain(typeof(WaitForKey), audioUsers);

		Assert.Equal(new[] { "Animation", "Wait" }, Reflection.GetAttributes<SCLCommandCategoryAttribute>(typeof(WaitForAnimation)).Select(a => a.Category).OrderBy(c => c));
		Assert.Equal("Insert a Comment into an Action.", Reflection.GetFirstAttribute<SCLCommandTooltipAttribute>(typeof(Comment)).Text);
		Assert.Null(Reflection.GetFirstAttribute<SCLCommandTooltipAttribute>(typeof(SCLAction)));
	}

	[Fact]
	public void Job21_OnMonoMessageForwarding()
	{
		MessageLog log = null;
		Scl.Scene(() => log = new GameObject("Log").AddComponent<MessageLog>());
		EngineHost.SendApplicationPause(true);
		EngineHost.SendApplicationFocus(false);
		log.gameObject.SetActive(false);
		Object.Destroy(log.gameObject);
		// The object is inactive by this frame, so the frame adds no second Update, only the
		// pending OnDestroy.
		EngineHost.Frame();

		Assert.Equal(new[] { MonoMessages.Awake, MonoMessages.OnEnable, MonoMessages.OnLevelWasLoaded, MonoMessages.Start, MonoMessages.Update, MonoMessages.LateUpdate,
			MonoMessages.OnApplicationPause, MonoMessages.OnApplicationFocus, MonoMessages.OnDisable, MonoMessages.OnDestroy }, log.Seen);
	}
}
