using System.IO;
using UnityEngine;
using Xunit;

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
