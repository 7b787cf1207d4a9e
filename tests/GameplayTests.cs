/*
 * Plays the example game through its scenes with simulated touches, keys and a gamepad, and checks
 * modes, results, saving and level flow. The static helpers are also used by BrickRuleTests: Find,
 * Shared and Logic reach the running level; SavedPrefs and Reloaded round-trip preferences through
 * EngineHost.PrefsFile; PullAndShoot, Until, Back and Press turn input into frames. A typical test
 * starts the game, enters a level, drives input, waits, then starts a new run on the saved file to
 * check what was stored. Tests that need scenes of their own reset EngineHost and register them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.uSCL;

/// <summary>
/// Jobs 1-3 and 5-9 played through the example's scenes, and the rules of modes, results and level flow.
/// </summary>
public class GameplayTests
{
	internal static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	internal static LevelShared Shared => Scenes.LevelShared;
	internal static GameLogic Logic => Shared.Logic;
	/// <summary>
	/// MapIndex counts from 0; adding 1 gives the 1-9 column numbers that Play.Touch and
	/// PullAndShoot use here.
	/// </summary>
	static int ShipColumn => Logic.ShipColumn.MapIndex + 1;
	internal static bool ResultShown => Shared.ResultView.VisibilityController.State == VisibilityState.Shown;
	/// <summary>
	/// This uses activeInHierarchy, so the button also counts as hidden when any parent panel is
	/// inactive.
	/// </summary>
	static bool NextButtonShown => Shared.ResultView.transform.Find("Result panel/Buttons/Next level button").gameObject.activeInHierarchy;
	/// <summary>
	/// Counts the result coins whose Coin object is active, which the tests compare with the rank
	/// reached.
	/// </summary>
	static int CoinsShown => Shared.ResultView.Coins.Count(c => c.Coin.activeSelf);

	/// <summary>
	/// A preferences file saved by an earlier run that set these preferences.
	/// </summary>
	internal static string SavedPrefs(Action<PlayerPrefsSystem> set)
	{
		// This run is only used to write the file; the caller passes the returned path to its own
		// Play.Start.
		Play.Start();
		PlayerPrefsSystem prefs = Find<PlayerPrefsSystem>();
		set(prefs);
		prefs.SavePlayerPrefs();
		// SavePlayerPrefs above has written this run's file, so its path carries the preferences
		// just set.
		return EngineHost.PrefsFile;
	}

	/// <summary>
	/// The game data of a new run on this run's saved preferences.
	/// </summary>
	static GameDataSystem Reloaded()
	{
		// A new run started on the same file, so any value read back must have been saved to it.
		Play.Start(prefsFile: EngineHost.PrefsFile);
		return Find<GameDataSystem>();
	}

	/// <summary>
	/// The example's solved script: in each column pull the lowest brick, then shoot it.
	/// </summary>
	internal static void PullAndShoot(params int[] columns)
	{
		// For each column, the first touch and release pulls the lowest brick, held for 40 frames,
		// and the second shoots it, leaving 30 frames for the shot.
		foreach (int column in columns)
		{
			Play.Touch(column);
			Play.Release(40);
			Play.Touch(column);
			Play.Release(30);
		}
	}

	/// <summary>
	/// Steps one frame at a time until the condition holds or the limit of 1200 frames by default
	/// runs out.
	/// </summary>
	internal static void Until(Func<bool> condition, int frames = 1200)
	{
		for (int i = 0; i < frames && !condition(); i++)
		{
			EngineHost.Frame();
		}
		// Checked once more after the loop, so running out of frames fails the test instead of
		// passing silently.
		Assert.True(condition());
	}

	/// <summary>
	/// One Escape press, held for one frame and released for one; the tests use it to toggle the
	/// pause.
	/// </summary>
	static void Back()
	{
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frame();
		Input.SetKey(KeyCode.Escape, false);
		EngineHost.Frame();
	}

	[Fact]
	public void Job1_Start()
	{
		// Saved language, music mute and gamepad choice must all take effect at start, before any
		// level.
		Play.Start(prefsFile: SavedPrefs(p => { p.SetString("Language", "German"); p.SetBool("MusicMuted", true); p.SetInt("InputDevice", (int)InputDevice.Gamepad); }));
		SystemManager manager = Find<SystemManager>();
		Assert.Equal("Level 1 spielen", Find<LocalisedUIText>().GetComponent<Text>().text);
		Assert.True(Find<AudioSystem>().BackgroundMusic1.Source.mute);
		Assert.Equal(InputDevice.Gamepad, Find<GameDataSystem>().GetInputDevice());

		// Entering the level keeps the same SystemManager across the scene change.
		Play.EnterLevel();
		Assert.Same(manager, Find<SystemManager>());
		Assert.Equal("03_ingame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Brick[] bricks = UnityEngine.Object.FindObjectsOfType<Brick>();
		// The default level has six bricks, and each one holds a reference to the audio system.
		Assert.Equal(6, bricks.Length);
		Assert.All(bricks, b => Assert.NotNull(b.AudioSystem));
	}

	[Fact]
	public void Job2_PlayLevelByTouch()
	{
		Play.Start();
		Play.EnterLevel();
		Play.Touch(2);
		// The ship sets off toward column 2 at its constant speed, however far away it is.
		EngineHost.Frame();
		Assert.Equal(-Logic.Config.ShipMovementSpeed, Shared.Ship.Ridigbody.velocity.x);
		// Held for five seconds, the loaded brick stays on the ship and is still shot.
		Play.Release(360);
		Assert.Equal(2, ShipColumn);
		Assert.Equal(BrickColor.Red, ((ColorBrick)Logic.LoadedBrick.Strategy).Color);
		Play.Touch(2);
		Play.Release(30);
		// Clearing columns 2, 5 and 8 ends the level with 120 points, three coins and rank 3.
		PullAndShoot(5, 8);
		EngineHost.Frames(60);

		Assert.True(ResultShown);
		Assert.Equal("120", Shared.ResultView.ResultTextField.text);
		Assert.Equal(3, CoinsShown);
		// Rank, highscore and coins are read back from a new run on the saved file.
		GameDataSystem data = Reloaded();
		Assert.Equal(3, data.GetLevelRank(0));
		Assert.Equal(120f, data.GetLevelHighscore(0));
		Assert.Equal(3, data.GetCoinCount());
	}

	[Fact]
	public void Job3_LoseLevel()
	{
		// Rank 2 was reached before; after the loss the result still shows two coins, and neither
		// rank nor coins change.
		Play.Start(prefsFile: SavedPrefs(p => p.SetInt("LevelRank_0", 2)));
		Play.EnterLevel();
		// The ship waits in column 5 until the blue bricks fall on it.
		Until(() => ResultShown);
		Assert.False(Shared.Ship.transform.Find("Model").gameObject.activeSelf);
		Assert.True(Logic.GameOver);
		Assert.Equal(2, CoinsShown);
		GameDataSystem data = Reloaded();
		Assert.Equal(2, data.GetLevelRank(0));
		Assert.Equal(0, data.GetCoinCount());
	}

	/// <summary>
	/// A pull over no column does nothing; a level cleared in the frame a brick was queued for
	/// removal goes on.
	/// </summary>
	[Fact]
	public void Play_PullOverNoColumn_ClearWithAQueuedRemoval()
	{
		Play.Start();
		Play.EnterLevel();
		// Moved far off the board, the ship is over no column, so Pull finds no brick.
		Shared.Ship.transform.position = new Vector3(100, Shared.Ship.transform.position.y, 0);
		EngineHost.Frame();
		Assert.Null(Logic.ShipColumn);
		Logic.Pull();
		Assert.Null(Logic.PulledBrick);

		// One brick is queued for removal and the level is cleared in the same frame; by the next
		// frame every brick must be gone.
		Find<Brick>().RemoveBrick();
		Logic.BricksManager.ClearLevel();
		EngineHost.Frame();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Brick>());
	}

	[Fact]
	public void Job5_TimeTrial()
	{
		Play.Start(GameModeType.TimeTrial);
		Play.EnterLevel();
		PullAndShoot(2, 5, 8);
		EngineHost.Frames(60);
		// The timer holds the elapsed time, and the result text shows it with one decimal.
		TimeTrial mode = (TimeTrial)Shared.RunningLevel.GameMode;
		Assert.True(ResultShown);
		Assert.InRange(mode.Timer, 3f, 4f);
		Assert.Equal(mode.Timer.ToString("0.0"), Shared.ResultView.ResultTextField.text);
		Assert.Equal(3, CoinsShown);
		GameDataSystem data = Reloaded();
		Assert.Equal(3, data.GetLevelRank(0));
		Assert.Equal(3, data.GetCoinCount());
	}

	[Fact]
	public void TimeTrial_LostBricksCostTime()
	{
		Play.Start(GameModeType.TimeTrial);
		Play.EnterLevel();
		PullAndShoot(2, 5);
		TimeTrial mode = (TimeTrial)Shared.RunningLevel.GameMode;
		// Column 8 falls out at the bottom after about 18 s; each of its two bricks costs 5 s once.
		Until(() => ResultShown);
		EngineHost.Frames(30);
		// About 18 s plus two penalties of 5 s gives about 28, inside 27 to 30.
		Assert.InRange(mode.Timer, 27f, 30f);
		Assert.Equal(3, CoinsShown);
		Assert.Equal(3, Reloaded().GetLevelRank(0));
	}

	[Fact]
	public void TimeTrial_StarsLostAsTimeRunsOutClockStopsWhilePaused()
	{
		Play.Start(GameModeType.TimeTrial);
		// Changing the prefab before entering gives the level 10 s overall, with rank times of 2,
		// 5 and 8.
		TimeTrial prefab = Scenes.LevelButton.LevelPrefab.GetComponent<TimeTrial>();
		prefab.OverallTime = 10f;
		prefab.Rank1 = 2f;
		prefab.Rank2 = 5f;
		prefab.Rank3 = 8f;
		Play.EnterLevel();
		Play.Touch(1);
		Play.Release(180);
		TimeTrial mode = (TimeTrial)Shared.RunningLevel.GameMode;
		// Partway through, the first two ranks are still unlocked and the third is not.
		Assert.Equal(new[] { true, true, false }, mode.unlockedRanks);
		// The first Back pauses, so the timer does not move for 60 frames; the second resumes.
		Back();
		float timer = mode.Timer;
		EngineHost.Frames(60);
		Assert.Equal(timer, mode.Timer);
		Back();
		// A clock stopped by a script stays stopped through a pause and resume.
		EngineHost.Frames(60);
		mode.StopTimer();
		timer = mode.Timer;
		Back();
		EngineHost.Frames(60);
		Back();
		EngineHost.Frames(60);
		Assert.Equal(timer, mode.Timer);
		mode.StartTimer();
		Until(() => ResultShown);
		// Running out, the timer stops at the overall 10 s, every rank is lost, the game is over
		// and rank 0 is saved.
		Assert.InRange(mode.Timer, 10f, 10.1f);
		Assert.Equal(new[] { false, false, false }, mode.unlockedRanks);
		Assert.True(Logic.GameOver);
		Assert.Equal(0, Reloaded().GetLevelRank(0));
	}

	[Fact]
	public void Job6_Survival()
	{
		Play.Start(GameModeType.Survival);
		Play.EnterLevel();
		SurvivalMode mode = (SurvivalMode)Shared.RunningLevel.GameMode;
		// Every wave brings six bricks again; clearing columns 2, 5 and 8 advances the wave and
		// raises the bar target by 0.334 each time, and 200 frames let the next wave arrive.
		for (int wave = 1; wave <= 3; wave++)
		{
			Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<Brick>().Length);
			PullAndShoot(2, 5, 8);
			Assert.Equal(wave, mode.CurrentWave);
			Assert.Equal(wave * 0.334f, Shared.ScoreUI.ScoreBarView.BarFillTarget, 3);
			EngineHost.Frames(200);
		}
		Assert.True(ResultShown);
		Assert.Equal(3, CoinsShown);
		GameDataSystem data = Reloaded();
		Assert.Equal(3, data.GetLevelRank(0));
		// In survival the saved highscore is the number of waves, 3.
		Assert.Equal(3f, data.GetLevelHighscore(0));
	}

	/// <summary>
	/// The button is released without a further frame, so the caller's next frames see the release.
	/// </summary>
	static void Press(GamePadButtonId button)
	{
		GamePadDevice.SetButton(0, (int)button, true);
		EngineHost.Frame();
		GamePadDevice.SetButton(0, (int)button, false);
	}

	[Fact]
	public void Job7_GamepadPlay()
	{
		// Disconnected in the finally block, so the pad is removed even when an assertion fails.
		GamePadDevice.Connect(0);
		try
		{
			Play.Start(prefsFile: SavedPrefs(p => p.SetInt("InputDevice", (int)InputDevice.Gamepad)));
			Play.EnterLevel();
			// The ship starts in column 5; each DPadLeft moves the target one column left, to 4, 3
			// and then 2, with 40 frames to arrive.
			for (int column = 4; column >= 2; column--)
			{
				Press(GamePadButtonId.DPadLeft);
				EngineHost.Frames(40);
				Assert.Equal(column, ShipColumn);
			}
			// A pulls a brick and RightShoulder shoots it, putting 20 in the score pool.
			Press(GamePadButtonId.A);
			EngineHost.Frames(60);
			Assert.NotNull(Logic.LoadedBrick);
			Press(GamePadButtonId.RightShoulder);
			EngineHost.Frames(30);
			Assert.Equal(20, Logic.ScoreManager.ScorePool);

			// The ship follows the marker at its constant speed, however far behind it is.
			GamePadDevice.SetAxis(0, (int)GamePadAxisId.HorizontalLeft, 1f);
			float fastest = Enumerable.Range(0, 30).Max(i => { EngineHost.Frame(); return Shared.Ship.Ridigbody.velocity.x; });
			Assert.Equal(Logic.Config.ShipMovementSpeed, fastest);
			GamePadDevice.SetAxis(0, (int)GamePadAxisId.HorizontalLeft, 0f);
			EngineHost.Frames(40);
			// With the stick back at 0, the ship settles in column 6.
			Assert.Equal(6, ShipColumn);

			// The actuator drives both motors, so a feedback of 0.75 shows on the left and on the
			// right, and the left is back at 0 after 30 more frames.
			GameObject prefab = EngineHost.CreatePrefab("Rumble");
			prefab.AddComponent<GamepadActuator>().Motor = ZalveTec.Utils.LeftRight.Both;
			HapticsSystem haptics = Find<HapticsSystem>();
			haptics.SetActuator(ZalveTec.Utils.HumanBodyParts.LeftHand, SystemManager.InstantiateGameObject(prefab.GetComponent<GamepadActuator>()));
			haptics.ApplyForceFeedBack(ZalveTec.Utils.HumanBodyParts.LeftHand, 0.75f, 0.5f);
			EngineHost.Frames(10);
			Assert.Equal(0.75f, GamePadDevice.GetLeftMotor(0));
			Assert.Equal(0.75f, GamePadDevice.GetRightMotor(0));
			EngineHost.Frames(30);
			Assert.Equal(0f, GamePadDevice.GetLeftMotor(0));
		}
		finally
		{
			GamePadDevice.Disconnect(0);
		}
	}

	[Fact]
	public void Job8_Pause()
	{
		Play.Start();
		// Past the countdown's resume and its cooldown.
		Play.EnterLevel(230);
		// The pause button view is built here so the test can check that its button stops being
		// interactable while paused.
		GameObject prefab = EngineHost.CreatePrefab("Pause button");
		prefab.AddComponent<PauseButtonView>().PauseButton = prefab.AddComponent<Button>();
		Button button = SystemManager.InstantiateGameObject(prefab.GetComponent<PauseButtonView>()).PauseButton;
		PauseSystem pause = Find<PauseSystem>();
		VisibilityController view = Shared.PauseView.VisibilityController;
		Transform brick = Find<Brick>().transform;
		Vector3 ship = Shared.Ship.transform.position;

		Back();
		Assert.True(pause.IsPaused());
		Assert.Equal(VisibilityState.Shown, view.State);
		Assert.False(button.interactable);
		float y = brick.position.y;
		// While paused, a touch moves neither the bricks nor the ship.
		Play.Touch(2);
		Play.Release(40);
		Assert.Equal(y, brick.position.y);
		Assert.Equal(ship, Shared.Ship.transform.position);

		// Resume hides the view and lets the bricks fall again within two frames.
		Shared.PauseView.Resume();
		EngineHost.Frames(2);
		Assert.False(pause.IsPaused());
		Assert.Equal(VisibilityState.Hidden, view.State);
		Assert.True(button.interactable);
		EngineHost.Frames(30);
		Assert.True(brick.position.y < y);

		// Losing application focus pauses the game and shows the pause view without any key.
		EngineHost.SendApplicationFocus(false);
		EngineHost.Frames(2);
		Assert.True(pause.IsPaused());
		Assert.Equal(VisibilityState.Shown, view.State);
	}

	[Fact]
	public void Ranks_NoCoinsOrHighscoreWithoutImprovement()
	{
		// Before this run: rank 1, 5 coins and a highscore of 500.
		Play.Start(prefsFile: SavedPrefs(p => { p.SetInt("LevelRank_0", 1); p.SetInt("Coins", 5); p.SetFloat("LevelHighscore_0", 500f); }));
		Play.EnterLevel();
		// 60 points reach rank 1 (40) only; column 8 falls out at the bottom.
		PullAndShoot(2, 5);
		Until(() => ResultShown);
		EngineHost.Frames(30);
		Assert.Equal("60", Shared.ResultView.ResultTextField.text);
		Assert.Equal("500", Shared.ResultView.LastRecordTextField.text);
		Assert.Equal(1, CoinsShown);
		GameDataSystem data = Reloaded();
		Assert.Equal(1, data.GetLevelRank(0));
		// No better rank or score, so coins stay at 5 and the highscore at 500.
		Assert.Equal(5, data.GetCoinCount());
		Assert.Equal(500f, data.GetLevelHighscore(0));
	}

	[Fact]
	public void Job9_LevelFlowAndProgress()
	{
		// The test builds its own world map scene, so it resets the engine and uses a fresh prefs
		// file instead of Play.Start.
		EngineHost.Reset();
		EngineHost.PrefsFile = Path.GetTempFileName();
		Scenes.Register(GameModeType.Default);
		// Two levels built from level1 and chained by NextLevel; the second has no next level, so
		// its result hides the next-level button.
		Level first = Scenes.BuildLevel(GameModeType.Default, Scenes.LoadLevelData("level1"));
		first.NextLevel = Scenes.BuildLevel(GameModeType.Default, Scenes.LoadLevelData("level1"));
		// GetCurrentGalaxy stores the chosen galaxy under this entry's name, "Galaxy".
		PlayerPrefsEntryRef galaxy = ScriptableObject.CreateInstance<PlayerPrefsEntryRef>();
		galaxy.name = "Galaxy";
		// A world map where galaxy 2 and its first level are chosen.
		EngineHost.RegisterScene("02_worldmap", () =>
		{
			Scenes.BuildSystems();
			GameObject choice = new GameObject("Galaxy 2, level 1");
			choice.AddComponent<SetCurrentGalaxy>().GalaxyId = 2;
			choice.AddComponent<GetCurrentGalaxy>().PlayerPref = galaxy;
			choice.AddComponent<SetLevel>().LevelPrefab = first;
			// On start the action runs the galaxy and level commands of this object.
			choice.AddComponent<SCLAction>().ExecuteOnStart = true;
		});
		EngineHost.LoadScene("02_worldmap");
		EngineHost.Frames(2);
		Assert.Equal(2, Find<PlayerPrefsSystem>().GetInt("Galaxy"));

		// The 200 frames cover the start of the level before play begins.
		SystemManager.LoadLevel("03_ingame");
		EngineHost.Frames(200);
		PullAndShoot(2, 5, 8);
		EngineHost.Frames(60);
		Assert.True(NextButtonShown);
		Shared.ResultView.NextLevel();
		EngineHost.Frames(200);
		// Level ids count from 0, so the second level is 1.
		Assert.Equal(1, Find<GameDataSystem>().CurrentLevelId);
		Assert.Same(first.NextLevel, Find<LevelLoaderSystem>().LevelPrefab);
		PullAndShoot(2, 5, 8);
		EngineHost.Frames(60);
		Assert.False(NextButtonShown);

		Shared.ResultView.BackToWorldMap();
		EngineHost.Frames(2);
		Assert.NotNull(Scenes.LevelButton);
		GameDataSystem data = Reloaded();
		// Levels 1 and 2 are unlocked and 3 is not; rank 3 is saved under the second level's id 1.
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(data.IsLevelUnlocked));
		Assert.Equal(3, data.GetLevelRank(1));
	}

	[Fact]
	public void LevelFlow_RestartPlaysTheLevelAgain()
	{
		Play.Start();
		Play.EnterLevel();
		PullAndShoot(2, 5, 8);
		EngineHost.Frames(60);
		// Restart plays the same level again with the score back at 0, six bricks and the combo
		// rules working as before.
		Shared.ResultView.Restart();
		EngineHost.Frames(200);
		Assert.False(ResultShown);
		Assert.Equal(0, Logic.ScoreManager.OverallScore);
		Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<Brick>().Length);
		PullAndShoot(2);
		Assert.Equal(20, Logic.ScoreManager.ScorePool);
	}

	[Fact]
	public void Pause_CommandsWaitForUnblockAndCooldown()
	{
		EngineHost.Reset();
		EngineHost.PrefsFile = Path.GetTempFileName();
		// One action holds a pause block, a pause and a resume, and runs them in order at load.
		EngineHost.RegisterScene("pause", () =>
		{
			Scenes.BuildSystems();
			GameObject flow = new GameObject("Pause flow");
			flow.AddComponent<BlockPauseGame>();
			flow.AddComponent<PauseGame>();
			flow.AddComponent<ResumeGame>();
			flow.AddComponent<SCLAction>().ExecuteOnStart = true;
		});
		EngineHost.LoadScene("pause");
		PauseSystem pause = Find<PauseSystem>();
		// While pausing is blocked, the pause command waits; one frame after the block is lifted
		// the game is paused.
		EngineHost.Frames(10);
		Assert.False(pause.IsPaused());
		pause.PauseBlocked = false;
		EngineHost.Frame();
		Assert.True(pause.IsPaused());
		// Resuming ignores the block but waits out the cooldown (0.5 s).
		pause.PauseBlocked = true;
		EngineHost.Frames(25);
		Assert.True(pause.IsPaused());
		EngineHost.Frames(10);
		Assert.False(pause.IsPaused());
		// The action has run its last command and is no longer active.
		Assert.False(Find<SCLAction>().isActive());
	}

	/// <summary>
	/// Builds a separate action that sets the target's active state; the phases use these as their
	/// handlers.
	/// </summary>
	static SCLAction SetActive(GameObject target, bool state)
	{
		GameObject go = new GameObject("Set " + target.name);
		SetObjectActive command = go.AddComponent<SetObjectActive>();
		command.GO = target;
		command.ActiveState = state;
		return go.AddComponent<SCLAction>();
	}

	[Fact]
	public void Phases_EndBeforeTheNextStartsAndOnlyTheCurrentOneHears()
	{
		EngineHost.Reset();
		EngineHost.PrefsFile = Path.GetTempFileName();
		GamePhaseManager phases = null;
		GameObject shown = null, lost = null, paused = null;
		EngineHost.RegisterScene("phases", () =>
		{
			Scenes.BuildSystems();
			shown = new GameObject("Shown");
			lost = new GameObject("Lost");
			paused = new GameObject("Paused");
			phases = new GameObject("Phases").AddComponent<GamePhaseManager>();
			GamePhase first = new GameObject("First").AddComponent<GamePhase>(), second = new GameObject("Second").AddComponent<GamePhase>();
			first.OnEndPhase = SetActive(shown, false);
			first.OnLosePhase = SetActive(lost, false);
			second.OnStartPhase = SetActive(shown, true);
			second.OnPausePhase = SetActive(paused, false);
			phases.Phases = new List<GamePhase> { first, second };
		});
		EngineHost.LoadScene("phases");
		EngineHost.Frame();
		PauseSystem pause = Find<PauseSystem>();
		// The first phase's end hides shown and the second's start shows it, so shown ends up
		// active only when the end runs before the start.
		phases.StartNextPhase();
		phases.StartNextPhase();
		Assert.True(shown.activeSelf);
		// The loss reaches only the current second phase, which has no loss handler; the first
		// phase's handler would have hidden lost.
		phases.LosePhase();
		Assert.True(lost.activeSelf);
		// Pausing reaches the second phase's handler, which hides paused.
		pause.PauseGame();
		Assert.False(paused.activeSelf);

		// Past the last phase nothing hears any more.
		paused.SetActive(true);
		EngineHost.Frames(30);
		pause.ResumeGame();
		// A third call moves past the last phase, leaving no current phase.
		phases.StartNextPhase();
		Assert.Null(phases.CurrentPhase);
		EngineHost.Frames(30);
		pause.PauseGame();
		phases.LosePhase();
		// Neither the pause nor the loss reaches a phase any more, so paused stays active.
		Assert.True(paused.activeSelf);
	}
}
