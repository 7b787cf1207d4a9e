using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.uSCL;

// The engine stand-in keeps one world per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host's scenes as a player would: start, press the level button, touch columns.
/// </summary>
static class Play
{
	/// <summary>
	/// A fresh engine with the example's scenes, preferences in a new file, the start scene loaded.
	/// </summary>
	public static void Start(GameModeType mode = GameModeType.Default, string level = "level1", string prefsFile = null)
	{
		EngineHost.Reset();
		EngineHost.PrefsFile = prefsFile ?? Path.GetTempFileName();
		Scenes.Register(mode, level);
		EngineHost.LoadScene("01_start");
		EngineHost.Frame();
	}

	/// <summary>
	/// Presses the level button and waits for the countdown to end.
	/// </summary>
	public static void EnterLevel(int frames = 200)
	{
		Scenes.LevelButton.OnClick();
		EngineHost.Frames(frames);
	}

	public static void Touch(int column)
	{
		Input.SetTouches(new UnityEngine.Touch { position = Scenes.ColumnScreenPoint(column) });
		EngineHost.Frame();
	}

	public static void Release(int frames = 1)
	{
		Input.SetTouches();
		EngineHost.Frames(frames);
	}

	/// <summary>
	/// Adds the component, set by the function: for a test's own objects and SCL actions (an
	/// SCLAction runs the commands on its object in the order they were added).
	/// </summary>
	public static T With<T>(this GameObject go, System.Action<T> set = null) where T : Component
	{
		T component = go.AddComponent<T>();
		set?.Invoke(component);
		return component;
	}
}

/// <summary>
/// A test's own small scene with the real systems, and the SCL pieces the tests build it from.
/// </summary>
static class Scl
{
	/// <summary>
	/// What the Mark commands entered, in order.
	/// </summary>
	public static readonly List<string> Log = new List<string>();

	public static string Logged => string.Join(",", Log);

	/// <summary>
	/// A fresh engine, the systems and the test's objects in one scene, loaded, one frame run.
	/// </summary>
	public static void Scene(System.Action build, string prefsFile = null)
	{
		EngineHost.Reset();
		EngineHost.PrefsFile = prefsFile ?? Path.GetTempFileName();
		Log.Clear();
		EngineHost.RegisterScene("test", () => { Scenes.BuildSystems(); build(); });
		EngineHost.LoadScene("test");
		EngineHost.Frame();
	}

	public static T Get<T>() where T : CBSystem => Object.FindObjectOfType<T>();

	public static PlayerPrefsEntryRef Entry(string name) => Get<PlayerPrefsSystem>().Entries.Find(e => e.name == name);

	/// <summary>
	/// An SCLAction object whose commands are added in order.
	/// </summary>
	public static SCLAction Act(string name, params System.Action<GameObject>[] commands)
	{
		SCLAction action = new GameObject(name).With<SCLAction>();
		foreach (System.Action<GameObject> add in commands)
		{
			add(action.gameObject);
		}
		return action;
	}

	public static System.Action<GameObject> Do<T>(System.Action<T> set = null) where T : SCLCommand => go => go.With(set);

	public static System.Action<GameObject> Mark(string text) => Do<Mark>(m => m.Text = text);

	public static System.Action<GameObject> Wait(float seconds) => Do<WaitRandom>(w => w.Min = w.Max = seconds);

	public static System.Action<GameObject> Call(MonoBehaviour behaviour, string method)
	{
		return Do<InvokeMethod>(c => { c.behaviour = behaviour; c.methodName = method; });
	}
}

/// <summary>
/// A test command: logs its text when entered.
/// </summary>
public class Mark : SCLCommand
{
	public string Text;

	public override void Enter()
	{
		Scl.Log.Add(this.Text);
	}
}
