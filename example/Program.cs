/*
 * Picks a game mode from the first argument, builds and loads the start scene, then reads commands
 * from standard input until it ends or "quit" arrives. Each non-blank line is echoed and its first
 * word turned into simulated touch, gamepad, key, focus or button-click input. Most commands then
 * run exactly one engine frame; "back", "wait", "show" and unknown words handle frames themselves
 * and skip that shared frame. Show prints the current level's board from the scene's live objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: loads the start scene and turns typed commands into the player's input, one frame for
/// each input command.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		// No argument, or any word other than "timetrial" or "survival", selects Default.
		GameModeType mode = args.Length == 0 ? GameModeType.Default
			: args[0] == "timetrial" ? GameModeType.TimeTrial
			: args[0] == "survival" ? GameModeType.Survival : GameModeType.Default;
		Scenes.Register(mode);
		GamePadDevice.Connect(0);
		EngineHost.LoadScene("01_start");
		EngineHost.Frame();

		string line;
		// ReadLine returns null at end of input, which ends the program just as "quit" does.
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries ignores repeated spaces; a blank line gives no words and is
			// skipped with no echo and no frame.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			switch (word[0])
			{
				case "level":
					Scenes.LevelButton.GetComponent<Button>().OnPointerClick(null);
					break;
				case "device":
					// Matches the lowercased device name against the second word, e.g. "device
					// gamepad" clicks the Gamepad choice; First throws when no choice matches.
					UnityEngine.Object.FindObjectsOfType<InputDeviceManager>().First(m => m.Input.ToString().ToLower() == word[1]).GetComponent<Button>().OnPointerClick(null);
					break;
				case "touch":
					// Columns are 1-based here, e.g. "touch 1" points at the leftmost primary
					// column.
					Input.SetTouches(new Touch { position = Scenes.ColumnScreenPoint(int.Parse(word[1])) });
					break;
				case "release":
					// An empty touch list ends any touch in progress.
					Input.SetTouches();
					break;
				case "stick":
					// Invariant culture, so "-0.5" parses the same in every locale.
					GamePadDevice.SetAxis(0, (int)GamePadAxisId.HorizontalLeft, float.Parse(word[1], CultureInfo.InvariantCulture));
					break;
				case "button":
					// The button name is parsed ignoring case; the button is held down unless the
					// third word is "up".
					GamePadDevice.SetButton(0, (int)Enum.Parse<GamePadButtonId>(word[1], true), word.Length < 3 || word[2] != "up");
					break;
				case "back":
					// Escape is held for exactly one frame and then released; continue skips the
					// shared frame after the release.
					Input.SetKey(KeyCode.Escape, true);
					EngineHost.Frame();
					Input.SetKey(KeyCode.Escape, false);
					continue;
				case "unfocus":
				case "focus":
					EngineHost.SendApplicationFocus(word[0] == "focus");
					break;
				case "wait":
					// Runs the given number of frames and skips the shared one.
					EngineHost.Frames(int.Parse(word[1]));
					continue;
				case "show":
					Show();
					continue;
				case "quit":
					return;
				default:
					Console.WriteLine("Commands: device <touch|gamepad>, level, touch <column 1-9>, release, stick <-1..1>, button <name> [up], back, unfocus, focus, wait <frames>, show, quit");
					continue;
			}
			// Each command that breaks out of the switch gets one frame to act on its input.
			EngineHost.Frame();
		}
	}

	/// <summary>
	/// The board: each column's bricks from the bottom, the ship, the views and the texts on screen.
	/// </summary>
	static void Show()
	{
		LevelShared shared = Scenes.LevelShared;
		// The start scene has no LevelShared, so this prints until the in-game scene is loaded.
		if (shared == null)
		{
			Console.WriteLine("No level loaded.");
			return;
		}
		GameLogic logic = shared.Logic;
		// The brick held by the ship is left out of the columns and reported with the ship
		// instead.
		Brick[] bricks = UnityEngine.Object.FindObjectsOfType<Brick>().Where(b => b != logic.LoadedBrick).ToArray();
		// The ship's column is the primary column whose centre is nearest to the ship in x.
		Column shipColumn = shared.Layout.PrimaryColumns.OrderBy(c => Mathf.Abs(c.transform.position.x - shared.Ship.transform.position.x)).First();
		foreach (Column column in shared.Layout.PrimaryColumns)
		{
			// A brick belongs to a column when its x is within half a unit of the column's centre;
			// sorted from the bottom up.
			var inColumn = bricks.Where(b => Mathf.Abs(b.transform.position.x - column.transform.position.x) < 0.5f).OrderBy(b => b.transform.position.y);
			// MapIndex is 0-based, so adding 1 prints columns 1 to 9, matching the touch command.
			Console.WriteLine("column " + (column.MapIndex + 1) + (column == shipColumn ? " (ship)" : "") + ": "
				+ string.Join(", ", inColumn.Select(b => Describe(b) + " at " + b.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture))));
		}
		// The ship counts as destroyed when its Model child is inactive, which its explode and
		// hide actions cause.
		Console.WriteLine("ship: " + (shared.Ship.transform.Find("Model").gameObject.activeSelf ? "" : "destroyed, ")
			+ "loaded " + (logic.LoadedBrick != null ? Describe(logic.LoadedBrick) : "nothing"));
		Console.WriteLine("pause view: " + shared.PauseView.VisibilityController.State + ", result view: " + shared.ResultView.VisibilityController.State
			+ ", rank coins: " + shared.ResultView.Coins.Count(c => c.Coin.activeSelf));
		Console.WriteLine("texts: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + " \"" + t.text + "\"")));
	}

	/// <summary>
	/// A strategy that is a ColorBrick prints its colour, with " changer" when its type is
	/// ColorChanger; any other strategy prints its brick type.
	/// </summary>
	static string Describe(Brick brick)
	{
		ColorBrick color = brick.Strategy as ColorBrick;
		return color == null ? brick.Strategy.Type.ToString() : color.Color + (brick.Strategy.Type == BrickType.ColorChanger ? " changer" : "");
	}
}
