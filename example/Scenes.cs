/*
 * Builds in code the objects of the example's two scenes and of the Level prefab, and registers
 * the builders with EngineHost so they run whenever their scene is loaded. The start scene creates
 * the systems on its first load, a platform config action, a level button holding a Level prefab
 * built from a JSON level file for the chosen mode, and one input choice per device. The in-game
 * scene creates the camera, columns, borders, ship, game logic with touch and gamepad controllers,
 * the score, pause, result and tutorial views, the brick prefab map and the actions that start,
 * restart, leave and advance a level. Small helpers compose it all: Act makes an SCLAction object
 * and hands it to each command adder (Do, Call, SetActive, Load) in argument order, so a command's
 * place in the list is its place on the action.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZalveTec.Localisation;
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.Utils;
using ZalveTec.uSCL;

/// <summary>
/// The example's scenes and prefabs, holding what the game's scenes hold, with the fields set as the
/// inspector would set them: "01_start" (the systems and a level button) and "03_ingame".
/// </summary>
public static class Scenes
{
	/// <summary>
	/// GameConfig and the picking configs use these as masks, e.g. column layer 8 gives 1 &lt;&lt;
	/// 8 = 256.
	/// </summary>
	public const int UILayer = 5, ColumnLayer = 8, BrickLayer = 9;

	/// <summary>
	/// Registers "01_start" and "03_ingame"; the level button plays the level file
	/// levels/&lt;level&gt;.json in the given mode.
	/// </summary>
	public static void Register(GameModeType mode, string level = "level1")
	{
		// The start builder captures mode and level, so every load of "01_start" rebuilds the
		// Level prefab from the same file and mode.
		EngineHost.RegisterScene("01_start", () => BuildStart(mode, level));
		EngineHost.RegisterScene("03_ingame", BuildInGame);
	}

	/// <summary>
	/// Each access searches the loaded objects again and gives null when the current scene has
	/// none.
	/// </summary>
	public static Debug_LevelButton LevelButton => Object.FindObjectOfType<Debug_LevelButton>();
	public static LevelShared LevelShared => Object.FindObjectOfType<LevelShared>();

	/// <summary>
	/// The screen point over primary column 1 to 9, through the main camera.
	/// </summary>
	public static Vector2 ColumnScreenPoint(int column)
	{
		// Column 1 is PrimaryColumns[0] at x -4; the point is 4 units above the column's origin,
		// so column 5 (x 0, y 4) lands on the camera's position, the centre of the screen.
		Vector3 point = LevelShared.Layout.PrimaryColumns[column - 1].transform.position + new Vector3(0, 4, 0);
		return Camera.main.WorldToScreenPoint(point);
	}

	/// <summary>
	/// A LevelData read from levels/&lt;name&gt;.json beside the program (by the engine's asset loader).
	/// </summary>
	public static LevelData LoadLevelData(string name)
	{
		return Resources.Load<LevelData>("../levels/" + name);
	}

	#region Start scene

	static void BuildStart(GameModeType mode, string level)
	{
		// The systems are kept across loads, so a later load of this scene keeps the first ones.
		if (Object.FindObjectOfType<SystemManager>() == null)
		{
			BuildSystems();
		}

		// The config enables gamepad, mouse and touch together; the SetPlatformConfig command
		// applies it when its action runs on start.
		PlatformConfig config = ScriptableObject.CreateInstance<PlatformConfig>();
		config.name = "Standalone";
		config.InputType = PlatformInputType.Standalone;
		config.HasGamepad = config.HasMouse = config.HasTouch = true;
		// A null parent makes the action a root object.
		Act(null, "Start", Do<SetPlatformConfig>(c => c.Configuration = config)).ExecuteOnStart = true;

		GameObject button = Obj("Debug_LevelButton");
		button.AddComponent<Button>();
		// The prefab is rebuilt on each build of this scene, from the level file read right here.
		button.AddComponent<Debug_LevelButton>().LevelPrefab = BuildLevel(mode, LoadLevelData(level));
		Obj("Level button", button.transform).AddComponent<LocalisedUIText>().Key = Key("level_button");

		// The settings menu's input choice: one button for each device.
		foreach (InputDevice device in new[] { InputDevice.Touch, InputDevice.Gamepad })
		{
			GameObject choice = Obj(device + " input");
			InputDeviceManager manager = choice.AddComponent<InputDeviceManager>();
			manager.Input = device;
			// Clicking a choice calls ActivateInput for its device; the host's device command
			// finds these choices by their Input value.
			choice.AddComponent<Button>().onClick.AddListener(manager.ActivateInput);
		}
	}

	/// <summary>
	/// Every system sits on one "SystemManager" object. PlayerPrefsSystem comes first because Entry
	/// and Pool register into its lists and the localisation and game data systems reference it.
	/// </summary>
	public static void BuildSystems()
	{
		GameObject go = Obj("SystemManager");
		go.AddComponent<SystemManager>();
		PlayerPrefsSystem prefs = go.AddComponent<PlayerPrefsSystem>();

		AudioSystem audio = go.AddComponent<AudioSystem>();
		audio.BackgroundMusic1 = Obj("Music 1", go.transform).AddComponent<BackgroundMusicController>();
		audio.BackgroundMusic2 = Obj("Music 2", go.transform).AddComponent<BackgroundMusicController>();
		foreach (BackgroundMusicController music in new[] { audio.BackgroundMusic1, audio.BackgroundMusic2 })
		{
			// Each music controller gets its own AudioSource on its own child object.
			music.Source = music.gameObject.AddComponent<AudioSource>();
		}
		audio.EffectsPool = SoundPool(go, "Effects");
		audio.SpeechPool = SoundPool(go, "Speech");
		audio.MenuEffectsPool = SoundPool(go, "Menu effects");
		// Music and sound both default to not muted.
		audio.MusicMutedPref = Entry(prefs, "MusicMuted", new Value(false));
		audio.SoundMutedPref = Entry(prefs, "SoundMuted", new Value(false));
		audio.UISoundEffects = new UISoundEffectList();

		LocalisationSystem localisation = go.AddComponent<LocalisationSystem>();
		localisation.PlayerPrefsSystem = prefs;
		localisation.CurrentLanguagePref = Entry(prefs, "Language", new Value("English"));

		GameDataSystem data = go.AddComponent<GameDataSystem>();
		data.PlayerPrefsSystem = prefs;
		// The input device is stored as the int of InputDevice.Touch, so touch is the default
		// choice.
		data.InputDeviceRef = Entry(prefs, "InputDevice", new Value((int)InputDevice.Touch));
		data.CoinRef = Entry(prefs, "Coins", new Value(0));
		data.GlobalCoinRef = Entry(prefs, "GlobalCoins", new Value(0));
		// Pool lengths set how many slots each pool has, e.g. 10 level slots that each start at
		// the default false.
		data.LockUnlockedPoolRef = Pool(prefs, "LockUnlocked", 3, new Value(false));
		data.LevelUnlockedPoolRef = Pool(prefs, "LevelUnlocked", 10, new Value(false));
		data.LevelRankPoolRef = Pool(prefs, "LevelRank", 10, new Value(0));
		data.LevelHighscorePoolRef = Pool(prefs, "LevelHighscore", 10, new Value(0f));
		data.BonusLevelRankPoolRef = Pool(prefs, "BonusLevelRank", 3, new Value(0));
		data.BonusLevelHighscorePoolRef = Pool(prefs, "BonusLevelHighscore", 3, new Value(0f));
		data.MultiplierUpgradePoolRef = Pool(prefs, "MultiplierUpgrade", 4, new Value(false));
		data.RocketUpgradePoolRef = Pool(prefs, "RocketUpgrade", 3, new Value(false));

		GamePadSystem gamePads = go.AddComponent<GamePadSystem>();
		go.AddComponent<PlatformSystem>().GamepadSystem = gamePads;
		go.AddComponent<PauseSystem>().CooldownTime = 0.5f;
		go.AddComponent<HotspotSystem>().HotspotPickerList = new List<PickingConfig>();
		go.AddComponent<LevelLoaderSystem>();
		go.AddComponent<CameraSystem>();
		go.AddComponent<BodyTrackingSystem>();
		go.AddComponent<HapticsSystem>();
		go.AddComponent<ProductSystem>();
	}

	/// <summary>
	/// A child of the given parent, named after the pool, with two AudioSources as its sources.
	/// </summary>
	static SFXPool SoundPool(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent.transform);
		SFXPool pool = go.AddComponent<SFXPool>();
		pool.Sources = new[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() };
		return pool;
	}

	/// <summary>
	/// Creates the entry asset, names it, gives it the default and adds it to the system's entries
	/// before returning it.
	/// </summary>
	static PlayerPrefsEntryRef Entry(PlayerPrefsSystem prefs, string name, Value value)
	{
		PlayerPrefsEntryRef entry = ScriptableObject.CreateInstance<PlayerPrefsEntryRef>();
		entry.name = name;
		entry.Default = value;
		prefs.Entries.Add(entry);
		return entry;
	}

	/// <summary>
	/// As Entry, but for a pool of the given length, added to the system's pools.
	/// </summary>
	static PlayerPrefsPoolRef Pool(PlayerPrefsSystem prefs, string name, int length, Value value)
	{
		PlayerPrefsPoolRef pool = ScriptableObject.CreateInstance<PlayerPrefsPoolRef>();
		pool.name = name;
		pool.Length = length;
		pool.Default = value;
		prefs.Pools.Add(pool);
		return pool;
	}

	#endregion

	#region Level prefab

	/// <summary>
	/// The Level prefab: phases that generate the level, count down and resume play (three waves in
	/// survival), then end in LevelSolved, or in GameOver when a phase is lost.
	/// </summary>
	public static Level BuildLevel(GameModeType mode, LevelData data)
	{
		// The prefab is named after the level data, e.g. "Level level1".
		GameObject go = EngineHost.CreatePrefab("Level " + data.name);
		Level level = go.AddComponent<Level>();
		GamePhaseManager phases = level.PhaseManager = go.AddComponent<GamePhaseManager>();
		// A 2-second intro clip and a 30-second loop clip.
		level.Music = ScriptableObject.CreateInstance<BackgroundMusic>();
		level.Music.Intro = AudioClip.Create("Intro", 2f);
		level.Music.Loop = AudioClip.Create("Loop", 30f);
		GenerateLevelFromData generator = go.AddComponent<GenerateLevelFromData>();
		generator.Data = data;

		switch (mode)
		{
			case GameModeType.TimeTrial:
				// 60 seconds in all, a 5-second penalty and rank thresholds of 10, 20 and 30; when
				// time runs out, TimeUpAction calls the phase manager's LosePhase.
				TimeTrial timeTrial = go.AddComponent<TimeTrial>();
				timeTrial.OverallTime = 60f;
				timeTrial.TimePenalty = 5f;
				timeTrial.Rank1 = 10f;
				timeTrial.Rank2 = 20f;
				timeTrial.Rank3 = 30f;
				timeTrial.TimeUpAction = Act(go.transform, "Time up", Call(phases, "LosePhase"));
				level.GameMode = timeTrial;
				break;
			case GameModeType.Survival:
				level.GameMode = go.AddComponent<SurvivalMode>();
				break;
			default:
				DefaultMode score = go.AddComponent<DefaultMode>();
				// The score thresholds are cast to int, dropping any fraction, e.g. 1500.7 becomes
				// 1500.
				score.Rank1 = (int)data.ScoreRank1;
				score.Rank2 = (int)data.ScoreRank2;
				score.Rank3 = (int)data.ScoreRank3;
				level.GameMode = score;
				break;
		}
		// Set after the switch so the same phase manager serves whichever mode was added.
		level.GameMode.PhaseManager = phases;

		// Pause is blocked from the start of generation until after the countdown and resume; the
		// same action starts every wave.
		SCLAction play = Act(go.transform, "Play", Do<PauseGame>(), Do<BlockPauseGame>(), Do<GenerateBABLevel>(c => c.Generator = generator),
			Do<PrepareCountdown>(), Do<Countdown>(), Do<ResumeGame>(), Do<BlockPauseGame>(c => c.Unblock = true));
		if (level.GameMode is TimeTrial)
		{
			// The clock starts once the countdown is over.
			Call(level.GameMode, "StartTimer")(play.gameObject);
		}
		// Game over, then the game stays paused with pausing blocked.
		SCLAction lose = Act(go.transform, "Lose", Do<GameOver>(), Do<PauseGame>(), Do<BlockPauseGame>());
		phases.Phases = new List<GamePhase>();
		// Survival gets three wave phases, every other mode one; all of them share the play and
		// lose actions.
		for (int wave = 1; wave <= (mode == GameModeType.Survival ? 3 : 1); wave++)
		{
			phases.Phases.Add(Phase(go, "Wave " + wave, play, lose));
		}
		// The Solved phase comes last and has no lose action.
		phases.Phases.Add(Phase(go, "Solved", Act(go.transform, "Solved", Do<LevelSolved>(), Do<PauseGame>(), Do<BlockPauseGame>()), null));
		return level;
	}

	static GamePhase Phase(GameObject level, string name, SCLBaseAction start, SCLBaseAction lose)
	{
		// Each phase is a child of the level object, named after the phase.
		GamePhase phase = Obj(name, level.transform).AddComponent<GamePhase>();
		phase.OnStartPhase = start;
		phase.OnLosePhase = lose;
		return phase;
	}

	#endregion

	#region In-game scene

	static void BuildInGame()
	{
		Camera camera = Obj("Main Camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 4, -10);
		camera.orthographic = true;
		// Orthographic size is half the visible height, so with the camera at y 4 the view spans y
		// -2 to 10.
		camera.orthographicSize = 6;
		camera.gameObject.tag = "MainCamera";

		GameObject sharedGo = Obj("LevelShared");
		LevelShared shared = sharedGo.AddComponent<LevelShared>();

		// The field: columns, borders and the ship.
		MapLayout layout = shared.Layout = Obj("MapLayout").AddComponent<MapLayout>();
		layout.PrimaryColumnsActive = layout.SecondaryColumnsActive = true;
		// Primary columns sit one unit apart at x -4 to 4; the secondary ones at x -3.5 to 3.5,
		// between them.
		layout.PrimaryColumns = Enumerable.Range(0, 9).Select(i => Column(layout, i, ColumnType.Primary, i - 4f)).ToArray();
		layout.SecondaryColumns = Enumerable.Range(0, 8).Select(i => Column(layout, i, ColumnType.Secondary, i - 3.5f)).ToArray();
		// Only primary columns are linked; the outer ones have null, e.g. index 0 has no left
		// neighbour and index 8 no right one.
		for (int i = 0; i < 9; i++)
		{
			layout.PrimaryColumns[i].LeftNeighbour = i > 0 ? layout.PrimaryColumns[i - 1] : null;
			layout.PrimaryColumns[i].RightNeighbour = i < 8 ? layout.PrimaryColumns[i + 1] : null;
		}
		// Top box spans y 10 to 14, bottom y -3.5 to -2.5, and the side boxes at x -5 and 5 span y
		// -3 to 13.
		layout.TopCollider = Box(Obj("Top collider", layout.transform, 0, 12), 12, 4).gameObject.AddComponent<TopCollider>();
		Box(Obj("Bottom collider", layout.transform, 0, -3), 12, 1).gameObject.AddComponent<BottomCollider>();
		Box(Obj("Left side collider", layout.transform, -5, 5), 1, 16).gameObject.AddComponent<SideCollider>();
		Box(Obj("Right side collider", layout.transform, 5, 5), 1, 16).gameObject.AddComponent<SideCollider>();

		Ship ship = shared.Ship = Obj("Ship").AddComponent<Ship>();
		ship.Ridigbody = ship.GetComponent<Rigidbody2D>();
		// The side anchors at x -0.4 and 0.4 match the edges of the 0.8-wide body box.
		ship.LeftSideAnchor = Obj("Left side", ship.transform, -0.4f, 0).transform;
		ship.RightSideAnchor = Obj("Right side", ship.transform, 0.4f, 0).transform;
		GameObject model = Obj("Model", ship.transform);
		// Both animators get six states in the same order, and the assignments below pick them by
		// that index.
		AnimationReference[] storage = Anims(Obj("Storage", model.transform), "None", "Blue", "Green", "Red", "Yellow", "Rainbow");
		AnimationReference[] beam = Anims(Obj("Beam", model.transform), "None", "Blue", "Green", "Red", "Yellow", "Rainbow");
		ship.StorageNoBrickLoaded = storage[0]; ship.StorageBlueBrickLoaded = storage[1]; ship.StorageGreenBrickLoaded = storage[2];
		ship.StorageRedBrickLoaded = storage[3]; ship.StorageYellowBrickLoaded = storage[4]; ship.StorageRainbowBrickLoaded = storage[5];
		ship.BeamNoBrickLoaded = beam[0]; ship.BeamBlueBrickLoaded = beam[1]; ship.BeamGreenBrickLoaded = beam[2];
		ship.BeamRedBrickLoaded = beam[3]; ship.BeamYellowBrickLoaded = beam[4]; ship.BeamRainbowBrickLoaded = beam[5];
		// Both actions deactivate the Model, which Show reports as destroyed.
		ship.ExplodeAction = Act(ship.transform, "Explode", SetActive(model, false));
		ship.HideAction = Act(ship.transform, "Hide", SetActive(model, false));

		// The game logic and its parts.
		GameObject logicGo = Obj("GameLogic", sharedGo.transform);
		GameLogic logic = shared.Logic = logicGo.AddComponent<GameLogic>();
		logic.BricksManager = logicGo.AddComponent<BricksManager>();
		logic.BricksManager.BricksWrapper = Obj("Bricks");
		// The graveyard is a root object at (100, 100), far from the columns.
		logic.BricksManager.BrickGraveyard = Obj("Brick graveyard", null, 100, 100).transform;
		logic.ScoreManager = logicGo.AddComponent<ScoreManager>();
		logic.ScoreManager.MultiplierDefault = 1;
		logic.ScoreManager.MultiplierMaxDefault = 10;
		logic.ScoreManager.MultiplierDefaultTimer = 3f;
		logic.ShipStorage = Obj("Storage point", ship.transform, 0, -0.2f).transform;
		// GameConfig is fetched, not added, so it must already be on the object once GameLogic is
		// there.
		GameConfig config = logic.GetComponent<GameConfig>();
		config.DistanceThreshold = 0.05f;
		config.UILayer = 1 << UILayer;
		config.BricksLayer = 1 << BrickLayer;
		// The ship moves over the same layer the columns are on.
		config.ColumnLayer = config.ShipMovementLayer = 1 << ColumnLayer;
		config.SlowMoFallspeed = 0.2f;
		config.SlowMoDuration = 3f;
		config.PulledBrickMovementSpeed = config.ShipMovementSpeed = 10f;
		config.ShootSpeed = config.RocketSpeed = 15f;
		// The rocket is built like a brick: Explosion type, not pullable, with one Explode state.
		config.RocketPrefab = Brick<Rocket>("Rocket", BrickType.Explosion, false, r => r.ExplosionAnimation = Anim(r.gameObject, "Explode")).GetComponent<Rocket>();

		TouchController touch = logic.TouchController = logicGo.AddComponent<TouchController>();
		touch.Logic = logic;
		// Touch picks UI objects and columns by layer, through this camera.
		touch.UIPickingConfig = new PickingConfig { Layers = 1 << UILayer, Camera = camera };
		touch.ColumnPickingConfig = new PickingConfig { Layers = 1 << ColumnLayer, Camera = camera };
		GamePadController pad = logic.GamePadController = logicGo.AddComponent<GamePadController>();
		pad.Logic = logic;
		pad.GamePad = GamePadId.One;
		pad.StickTreshold = 0.5f;
		pad.MarkerAcceleration = 0.5f;
		pad.MarkerMinSpeed = 4f;
		pad.MarkerMaxSpeed = 10f;
		pad.Marker = Obj("GamePad marker").AddComponent<GamePadMarker>();
		pad.Marker.Rigidbody = pad.Marker.gameObject.AddComponent<Rigidbody2D>();

		GameObject body = Obj("Body", ship.transform);
		// The body box is 0.8 by 0.5 and the column box 0.2 by 0.2; the movement collider gets no
		// box here.
		Box(body, 0.8f, 0.5f);
		body.AddComponent<ShipBodyCollider>().Logic = logic;
		GameObject columnCollider = Obj("Column collider", ship.transform);
		Box(columnCollider, 0.2f, 0.2f);
		columnCollider.AddComponent<ShipColumnCollider>().Logic = logic;
		Obj("Movement collider", ship.transform).AddComponent<ShipMovementCollider>();

		// What shows the score, the pause, the result and the tutorial.
		ScoreUICollection ui = shared.ScoreUI = Obj("Score UI").AddComponent<ScoreUICollection>();
		GameObject multiplier = Obj("Multiplier", ui.transform);
		ui.MultiplierView = multiplier.AddComponent<MultiplierView>();
		ui.MultiplierView.TextField = multiplier.AddComponent<Text>();
		ui.MultiplierView.ClockImage = multiplier.AddComponent<Image>();
		ui.MultiplierView.ResetAnimation = Anim(multiplier, "Reset");
		GameObject pool = Obj("Score pool", ui.transform);
		ui.ScorePoolView = pool.AddComponent<ScorePoolView>();
		ui.ScorePoolView.TextField = pool.AddComponent<Text>();
		ui.ScoreGainView = Obj("Score gains", ui.transform).AddComponent<ScoreGainView>();
		ui.ScoreGainView.ScoreGainWrapper = ui.ScoreGainView.gameObject.AddComponent<RectTransform>();
		// The gain text prefab has its text on a child and one Gain animation state.
		ui.ScoreGainView.ScoreGainPrefab = EngineHost.CreatePrefab("Score gain text").AddComponent<ScoreGainText>();
		ui.ScoreGainView.ScoreGainPrefab.TextField = Obj("Score gain", ui.ScoreGainView.ScoreGainPrefab.transform).AddComponent<Text>();
		ui.ScoreGainView.ScoreGainPrefab.Animation = Anim(ui.ScoreGainView.ScoreGainPrefab.gameObject, "Gain");
		ScoreBarView bar = ui.ScoreBarView = Obj("Score bar", ui.transform).AddComponent<ScoreBarView>();
		bar.Bar = Obj("Bar", bar.transform).AddComponent<Image>();
		bar.PreviewBar = Obj("Preview bar", bar.transform).AddComponent<Image>();
		bar.StarDecoGroup = Obj("Star deco group", bar.transform).AddComponent<CanvasGroup>();
		// The bar runs from y 0 at the bottom anchor to y 100 at the top; the star deco and rank
		// markers start at the bottom.
		bar.StarDeco = Rect(bar, "Star deco", 0);
		bar.AnchorBottom = Rect(bar, "Bottom", 0);
		bar.AnchorTop = Rect(bar, "Top", 100);
		bar.Rank1Marker = Rect(bar, "Rank 1", 0);
		bar.Rank2Marker = Rect(bar, "Rank 2", 0);
		bar.Rank3Marker = Rect(bar, "Rank 3", 0);
		// Three star states on the bar's own animator, in rank order.
		bar.StarMarkerAnimations = new ScoreBarView.StarMarkerAnimationCollection { RankReached = Anims(bar.gameObject, "Star 1", "Star 2", "Star 3") };

		shared.PauseView = Obj("Pause view").AddComponent<PauseView>();
		shared.PauseView.VisibilityController = Visibility(shared.PauseView.gameObject, Obj("Pause panel", shared.PauseView.transform));

		ResultView view = shared.ResultView = Obj("Result view").AddComponent<ResultView>();
		GameObject panel = Obj("Result panel", view.transform);
		view.VisibilityController = Visibility(view.gameObject, panel);
		view.ResultTextField = Obj("Result", panel.transform).AddComponent<Text>();
		view.LastRecordTextField = Obj("Record", panel.transform).AddComponent<Text>();
		GameObject buttons = Obj("Buttons", panel.transform), next = Obj("Next level button", buttons.transform);
		// The record text and the button group start hidden; ShowHighscoreAction and the two
		// button actions turn them on, and the two differ only in whether the next-level button is
		// shown.
		view.LastRecordTextField.gameObject.SetActive(false);
		buttons.SetActive(false);
		view.ShowHighscoreAction = Act(view.transform, "Show highscore", SetActive(view.LastRecordTextField.gameObject, true));
		view.ShowNextLevelUnlockedButtonsAction = Act(view.transform, "Show buttons", SetActive(buttons, true), SetActive(next, true));
		view.ShowNextLevelLockedButtonsAction = Act(view.transform, "Show buttons locked", SetActive(buttons, true), SetActive(next, false));
		// Three coins, each with its Coin child hidden until the coin is awarded; Show counts the
		// active ones.
		view.Coins = Enumerable.Range(1, 3).Select(i =>
		{
			RankCoin coin = Obj("Coin " + i, panel.transform).AddComponent<RankCoin>();
			coin.Coin = Obj("Coin", coin.transform);
			coin.Coin.SetActive(false);
			coin.UnlockAnimation = Anim(coin.gameObject, "Unlock");
			return coin;
		}).ToArray();

		ResultMVC mvc = Obj("ResultMVC").AddComponent<ResultMVC>();
		mvc.LevelShared = shared;
		mvc.Model = mvc.gameObject.AddComponent<ResultModel>();
		mvc.Model.ResultValue = new Value(0);
		LocalisationDatabase.KeyData solved = Key("level_solved"), gameOver = Key("game_over");
		// One controller for each mode, all with the same texts and a 0.25-second count.
		mvc.AvailableController = new[]
		{
			Result<DefaultModeResult>(mvc, GameModeType.Default, (c, s, o) => { c.CountDuration = 0.25f; c.LevelSolvedText = solved; c.GameOverText = gameOver; c.LevelSolvedAction = s; c.GameOverAction = o; }),
			Result<TimeTrialResult>(mvc, GameModeType.TimeTrial, (c, s, o) => { c.CountDuration = 0.25f; c.LevelSolvedText = solved; c.GameOverText = gameOver; c.LevelSolvedAction = s; c.GameOverAction = o; }),
			Result<SurvivalResult>(mvc, GameModeType.Survival, (c, s, o) => { c.CountDuration = 0.25f; c.LevelSolvedText = solved; c.GameOverText = gameOver; c.LevelSolvedAction = s; c.GameOverAction = o; }),
		};

		TutorialView tutorial = shared.TutorialView = Obj("Tutorial view").AddComponent<TutorialView>();
		// One box for each TutorialBoxSize name, its frame hidden until ShowAction runs.
		tutorial.Boxes = System.Enum.GetNames(typeof(TutorialBoxSize)).Select(size =>
		{
			TutorialBox box = Obj(size + " tutorial box", tutorial.transform).AddComponent<TutorialBox>();
			GameObject frame = Obj("Frame", box.transform);
			frame.SetActive(false);
			box.TextField = Obj("Tutorial text", frame.transform).AddComponent<Text>();
			box.ShowAction = Act(box.transform, "Show", SetActive(frame, true));
			box.HideAction = Act(box.transform, "Hide", SetActive(frame, false));
			return box;
		}).ToArray();
		tutorial.Pointer = Obj("Tutorial pointer", tutorial.transform).AddComponent<TutorialPointer>();
		tutorial.Pointer.PointerAnimator = tutorial.Pointer.gameObject.AddComponent<Animator>();

		BrickTypePrefabMap map = shared.TypePrefabMap = Obj("BrickTypePrefabMap").AddComponent<BrickTypePrefabMap>();
		// Every BrickEditorType value gets an entry, with a null prefab for the types BrickPrefab
		// does not build.
		map.Prefabs = System.Enum.GetValues(typeof(BrickEditorType)).Cast<BrickEditorType>()
			.Select(type => new BrickTypePrefabMap.BrickPrefab { Type = type, Prefab = BrickPrefab(type) }).ToList();

		// The actions that run the level.
		Transform actions = Obj("Actions", sharedGo.transform).transform;
		// Runs InitializeLevel as soon as the scene starts.
		SCLAction startGame = Act(actions, "Start game", Do<InitializeLevel>());
		startGame.ExecuteOnStart = true;
		shared.StartGameAction = startGame;
		// Min equal to Max makes the wait exactly 3 seconds.
		shared.CountdownAction = Act(actions, "Countdown", Do<WaitRandom>(c => c.Min = c.Max = 3f));
		// Leaving loads the start scene after updating the world map; restart and next level both
		// reload the in-game scene, next level after SetNextLevel.
		shared.BackToWorldMapAction = Act(actions, "Back to world map", Do<UpdateWorldMap>(), Load("01_start"));
		shared.RestartLevelAction = Act(actions, "Restart", Load("03_ingame"));
		shared.StartNextLevelAction = Act(actions, "Next level", Do<SetNextLevel>(), Load("03_ingame"));
		// A key (the player's only one is the back key) runs the back button event; the second action
		// waits a frame and starts the first again.
		SCLAction back = Act(actions, "Back key", Do<WaitForKey>(), Call(shared, "ProcessBackButtonEvent"));
		SCLAction again = Act(actions, "Back key again", Do<WaitRandom>(c => c.Min = c.Max = 0.01f), Do<CallAction>(c => c.script = back));
		// The loop is closed in two steps because each action names the other: "again" is built
		// pointing at back, and then a CallAction to "again" is appended to back, after
		// ProcessBackButtonEvent.
		Do<CallAction>(c => c.script = again)(back.gameObject);
		back.ExecuteOnStart = true;
	}

	static Column Column(MapLayout layout, int index, ColumnType type, float x)
	{
		// Names read e.g. "Primary column 1"; the x is local to the layout.
		GameObject go = Obj(type + " column " + (index + 1), layout.transform, x, 0);
		go.layer = ColumnLayer;
		Column column = go.AddComponent<Column>();
		column.MapIndex = index;
		column.Type = type;
		// A 1-by-14 box offset up by 5 covers y -2 to 12 around the column, the whole visible
		// field.
		column.Collider = Box(go, 1, 14);
		column.Collider.offset = new Vector2(0, 5);
		// The raycast anchor sits one unit below the column with a length of 30.
		column.RaycastAnchor = Obj("Raycast anchor", go.transform, 0, -1).AddComponent<RaycastAnchor2D>();
		column.RaycastAnchor.Length = 30;
		return column;
	}

	static RectTransform Rect(ScoreBarView bar, string name, float y)
	{
		// A new child of the bar at the given y, with a RectTransform added.
		return Obj(name, bar.transform, 0, y).AddComponent<RectTransform>();
	}

	static VisibilityController Visibility(GameObject view, GameObject panel)
	{
		// The panel starts hidden to match the Hidden state; showing and fading in share one
		// action, as do hiding and fading out.
		panel.SetActive(false);
		VisibilityController visibility = view.AddComponent<VisibilityController>();
		visibility.State = VisibilityState.Hidden;
		visibility.ShowAction = visibility.FadeInAction = Act(view.transform, "Fade in", SetActive(panel, true));
		visibility.HideAction = visibility.FadeOutAction = Act(view.transform, "Fade out", SetActive(panel, false));
		return visibility;
	}

	static ResultMVC.GameModeResultPair Result<T>(ResultMVC mvc, GameModeType type, System.Action<T, SCLBaseAction, SCLBaseAction> set) where T : ResultController
	{
		// A solved level shows the screen, counts the score and shows the buttons; game over skips
		// the count. The set callback stores both actions and the other settings on the
		// controller.
		T controller = Obj(type + " result", mvc.transform).AddComponent<T>();
		set(controller,
			Act(controller.transform, "Level solved", Call(controller, "ShowScreen"), Call(controller, "DoScoreCountAnimation"), Call(controller, "ShowButtons")),
			Act(controller.transform, "Game over", Call(controller, "ShowScreen"), Call(controller, "ShowButtons")));
		return new ResultMVC.GameModeResultPair { Type = type, Controller = controller };
	}

	#endregion

	#region Bricks

	/// <summary>
	/// The prefab of a brick type; None (an empty cell), Random (replaced by an allowed type),
	/// Invisible and Multiball (no brick in the code) have none.
	/// </summary>
	static Brick BrickPrefab(BrickEditorType type)
	{
		string name = type.ToString();
		switch (type)
		{
			case BrickEditorType.Rainbow:
				return Brick<RainbowBrick>(name, BrickType.Rainbow, true);
			case BrickEditorType.Yellow:
			case BrickEditorType.Red:
			case BrickEditorType.Green:
			case BrickEditorType.Blue:
				// The colour is parsed from the type name, e.g. "Red" gives BrickColor.Red.
				return Brick<ColorBrick>(name, BrickType.Color, true, s => s.Color = (BrickColor)System.Enum.Parse(typeof(BrickColor), name));
			case BrickEditorType.YellowColorChanger:
			case BrickEditorType.RedColorChanger:
			case BrickEditorType.GreenColorChanger:
			case BrickEditorType.BlueColorChanger:
				return Brick<ColorChangerBrick>(name, BrickType.ColorChanger, true, s =>
				{
					// Removing "ColorChanger" leaves the colour, e.g. "RedColorChanger" gives
					// "Red".
					s.Color = (BrickColor)System.Enum.Parse(typeof(BrickColor), name.Replace("ColorChanger", ""));
					s.ColorChangeTime = 2f;
					AnimationReference[] anims = Anims(s.gameObject, "Blue", "Green", "Red", "Yellow");
					s.BlueAnimation = anims[0]; s.GreenAnimation = anims[1]; s.RedAnimation = anims[2]; s.YellowAnimation = anims[3];
				});
			case BrickEditorType.Explosion:
				return Brick<ExplosionBrick>(name, BrickType.Explosion, true, s =>
				{
					s.Collider = s.GetComponent<BoxCollider2D>();
					GameObject blast = Obj("Blast", s.transform);
					blast.SetActive(false);
					// The blast child starts inactive and is handed to the Explode state; its
					// 2.5-by-2.5 box is the explosion's reach.
					s.ExplosionAnimation = Anim(s.gameObject, "Explode", blast);
					s.ExplosionCollider = Box(blast, 2.5f, 2.5f);
					blast.AddComponent<Explosion>().AssociatedBrick = s.GetComponent<Brick>();
				});
			case BrickEditorType.Force1:
			case BrickEditorType.Force2:
			case BrickEditorType.Force3:
			case BrickEditorType.Force4:
				return Brick<ForceBrick>(name, BrickType.Force, false, s =>
				{
					// name[5] is the digit after "Force", e.g. "Force3" gives '3' - '0' = 3.
					s.Force = name[5] - '0';
					AnimationReference[] anims = Anims(s.gameObject, "Force 1", "Force 2", "Force 3", "Force 4");
					s.Force1Animation = anims[0]; s.Force2Animation = anims[1]; s.Force3Animation = anims[2]; s.Force4Animation = anims[3];
				});
			case BrickEditorType.Block:
				return Brick<BlockBrick>(name, BrickType.Block, false);
			case BrickEditorType.MoveLeft:
			case BrickEditorType.MoveRight:
				return Brick<MoveBrick>(name, BrickType.Move, false, s =>
				{
					// MoveLeft moves at -1, MoveRight at 1.
					s.Direction = type == BrickEditorType.MoveLeft ? -1f : 1f;
					s.Speed = 1f;
				});
			case BrickEditorType.SlowMo:
				return Brick<SlowMoBrick>(name, BrickType.SlowMo, true);
			// Every other type, including None, Random, Invisible and Multiball, gets a null
			// prefab.
			default:
				return null;
		}
	}

	static Brick Brick<T>(string name, BrickType type, bool pullable, System.Action<T> set = null) where T : ABrickStrategy
	{
		GameObject go = EngineHost.CreatePrefab(name);
		go.layer = BrickLayer;
		T strategy = go.AddComponent<T>();
		strategy.Type = type;
		strategy.IsPullable = pullable;
		// Brick is fetched rather than added, so it must be on the prefab once the strategy is
		// added.
		Brick brick = go.GetComponent<Brick>();
		brick.Strategy = strategy;
		brick.ScoreValue = 10;
		// Every brick gets a 0.9 box and a score value of 10; the callback runs afterwards so it
		// can read that box, as the explosion brick does.
		Box(go, 0.9f, 0.9f);
		set?.Invoke(strategy);
		return brick;
	}

	#endregion

	#region Building blocks

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false the given x and y are local to the parent; a null parent
		// makes a root object.
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The object's box collider (added when missing), a trigger of that size.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float width, float height)
	{
		// Reuses an existing box so a second call only resizes it; every box is made a trigger.
		BoxCollider2D box = go.GetComponent<BoxCollider2D>() ?? go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = true;
		return box;
	}

	static LocalisationDatabase.KeyData Key(string key)
	{
		return new LocalisationDatabase.KeyData { key = key };
	}

	/// <summary>
	/// The states of the object's animator (added when missing, with an idle entry state).
	/// </summary>
	static AnimationReference[] Anims(GameObject go, params string[] states)
	{
		// The states are added in the given order, and the array keeps that order.
		return states.Select(state => Anim(go, state)).ToArray();
	}

	static AnimationReference Anim(GameObject go, string state, GameObject show = null)
	{
		Animator animator = go.GetComponent<Animator>();
		if (animator == null)
		{
			animator = go.AddComponent<Animator>();
			// Only a newly added animator gets the 1-second Idle state first; each requested state
			// lasts 0.5 and carries the optional object.
			animator.AddState("Idle", 1f);
		}
		animator.AddState(state, 0.5f, show);
		return new AnimationReference { Animator = animator, AnimationId = state };
	}

	/// <summary>
	/// An SCLAction object whose commands are added in order.
	/// </summary>
	static SCLAction Act(Transform parent, string name, params System.Action<GameObject>[] commands)
	{
		GameObject go = Obj(name, parent);
		SCLAction action = go.AddComponent<SCLAction>();
		foreach (System.Action<GameObject> add in commands)
		{
			// Each adder puts its commands on this object right away, so the commands keep the
			// argument order.
			add(go);
		}
		return action;
	}

	static System.Action<GameObject> Do<T>(System.Action<T> set = null) where T : SCLCommand
	{
		// Adds nothing yet: the command is created, and then set, only when the returned adder
		// runs on an action object.
		return go =>
		{
			T command = go.AddComponent<T>();
			set?.Invoke(command);
		};
	}

	static System.Action<GameObject> Call(MonoBehaviour behaviour, string method)
	{
		// An InvokeMethod command that calls the named method on the given behaviour.
		return Do<InvokeMethod>(c => { c.behaviour = behaviour; c.methodName = method; });
	}

	static System.Action<GameObject> SetActive(GameObject target, bool state)
	{
		return Do<SetObjectActive>(c => { c.GO = target; c.ActiveState = state; });
	}

	/// <summary>
	/// Loads the scene through the SystemManager, as the game's menus do.
	/// </summary>
	static System.Action<GameObject> Load(string scene)
	{
		return go =>
		{
			// The loader lives on the action's own object, and the call to its Load is added at
			// this command's place in the list.
			SceneLoader loader = go.AddComponent<SceneLoader>();
			loader.Scene = scene;
			Call(loader, "Load")(go);
		};
	}

	#endregion
}

/// <summary>
/// The host's scene switch for the navigation actions: SystemManager.LoadLevel of its scene.
/// </summary>
public class SceneLoader : MonoBehaviour
{
	public string Scene;

	[ExposeMethod]
	public void Load()
	{
		// Loads the stored scene name through SystemManager.LoadLevel.
		SystemManager.LoadLevel(this.Scene);
	}
}
