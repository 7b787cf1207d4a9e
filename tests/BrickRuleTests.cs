using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameplayTests;

/// <summary>
/// Job 4 and the brick, score and combo rules, on levels built in code and played through the example's scenes.
/// </summary>
public class BrickRuleTests
{
	/// <summary>
	/// Plays a level of these rows (top row first; starting at height 6), one letter a column:
	/// '-' none, R B Y colour, W rainbow, C blue colour changer, X explosion, K block, 1 2 force,
	/// L M moving left or right, S slow motion.
	/// </summary>
	static void EnterLevel(float fallSpeed, params string[] rows)
	{
		LevelData data = ScriptableObject.CreateInstance<LevelData>();
		data.FallSpeed = fallSpeed;
		data.StartRow = 6;
		data.RowHeight = 1;
		data.AllowedColors = BrickColor.Red | BrickColor.Blue | BrickColor.Yellow;
		data.Rows = rows.Select(row => new LevelData.LevelRow { Types = row.Select(Type).ToArray() }).ToList();
		Scenes.LevelButton.LevelPrefab = Scenes.BuildLevel(GameModeType.Default, data);
		Play.EnterLevel();
	}

	static BrickEditorType Type(char letter) => letter switch
	{
		'R' => BrickEditorType.Red,
		'B' => BrickEditorType.Blue,
		'Y' => BrickEditorType.Yellow,
		'W' => BrickEditorType.Rainbow,
		'C' => BrickEditorType.BlueColorChanger,
		'X' => BrickEditorType.Explosion,
		'K' => BrickEditorType.Block,
		'1' => BrickEditorType.Force1,
		'2' => BrickEditorType.Force2,
		'L' => BrickEditorType.MoveLeft,
		'M' => BrickEditorType.MoveRight,
		'S' => BrickEditorType.SlowMo,
		_ => BrickEditorType.None,
	};

	static Brick[] Bricks => UnityEngine.Object.FindObjectsOfType<Brick>().Where(b => b != Logic.LoadedBrick).ToArray();

	/// <summary>
	/// The bricks left in primary column 1-9, bottom up, by type.
	/// </summary>
	static string Left(int column)
	{
		return string.Join(",", Bricks.Where(b => b.Column.MapIndex == column - 1).OrderBy(b => b.transform.position.y).Select(b => b.name.Replace("(Clone)", "")));
	}

	/// <summary>
	/// Waits for the bomb to explode and turns its blast on, as the explosion clip does in the game.
	/// </summary>
	[Fact]
	public void Job4_SpecialBricks()
	{
		Play.Start();
		EnterLevel(0.5f, "----K----", "-K-KX----", "----R----");
		// The red brick is shot at the bomb.
		Play.Touch(5);
		Play.Release(40);
		Play.Touch(5);
		Play.Release();
		EngineHost.Frames(60);
		// The blast broke the blocks beside and above the bomb, not the one two columns away.
		Assert.Single(Bricks);
		Assert.Equal("Block", Left(2));
	}

	[Fact]
	public void ProjectileHits_AreDecidedByTheTarget()
	{
		Play.Start();
		EnterLevel(0.05f, "BRR21WKSX", "RRWRRRRRR");
		PullAndShoot(1, 2, 3, 4, 5, 6, 7, 8, 9);
		EngineHost.Frames(60);
		Assert.Equal(new[] { "Blue", "", "", "Force2", "", "", "Block", "", "" }, Enumerable.Range(1, 9).Select(Left));
		Assert.Equal(1, Bricks.Select(b => b.Strategy).OfType<ForceBrick>().Single().Force);
		Assert.False(Logic.SlowMoActive);
	}

	[Fact]
	public void ColorChanger_CyclesThroughTheAllowedColours()
	{
		Play.Start();
		EnterLevel(0.05f, "----C----");
		ColorChangerBrick changer = (ColorChangerBrick)Bricks[0].Strategy;
		BrickColor[] Seen()
		{
			var seen = new System.Collections.Generic.List<BrickColor>();
			for (int i = 0; i < 500; i++)
			{
				if (seen.Count == 0 || seen[seen.Count - 1] != changer.Color)
				{
					seen.Add(changer.Color);
				}
				EngineHost.Frame();
			}
			return seen.ToArray();
		}
		// Every 2 s the next allowed colour: green is not allowed in these levels.
		Assert.Equal(new[] { BrickColor.Red, BrickColor.Yellow, BrickColor.Blue, BrickColor.Red, BrickColor.Yellow }, Seen());
		// Without blue, yellow goes on round to red.
		Logic.Config.AllowedColors = BrickColor.Red | BrickColor.Yellow;
		Assert.Equal(new[] { BrickColor.Yellow, BrickColor.Red, BrickColor.Yellow, BrickColor.Red, BrickColor.Yellow }, Seen());
	}

	[Fact]
	public void MoveBrick_TurnsAtBricksAndSides()
	{
		Play.Start();
		EnterLevel(0.05f, "R-L------");
		Transform mover = Bricks.First(b => b.Strategy is MoveBrick).transform;
		float[] x = Enumerable.Range(0, 600).Select(i => { EngineHost.Frame(); return mover.position.x; }).ToArray();
		// Left until it meets the red brick in column 1, right to the side border, then left again.
		Assert.InRange(x.Min(), -3.15f, -3.05f);
		Assert.InRange(x.Max(), 4f, 4.1f);
		Assert.True(x[599] < x[598]);
	}

	[Fact]
	public void SlowMotion_SlowsFallingBricksForItsDuration()
	{
		Play.Start();
		EnterLevel(0.5f, "-R--S----");
		Transform red = Bricks.First(b => b.Strategy is ColorBrick).transform;
		AudioSource music = Find<ZalveTec.Systems.AudioSystem>().BackgroundMusic1.Source;
		Play.Touch(5);
		Play.Release();
		Until(() => Logic.SlowMoActive);
		Assert.Equal("", Left(5));
		Assert.Equal(0.5f, music.pitch);
		float y = red.position.y;
		EngineHost.Frames(60);
		Assert.Equal(0.2f, y - red.position.y, 3);
		EngineHost.Frames(120);
		Assert.False(Logic.SlowMoActive);
		Assert.Equal(1f, music.pitch);
		y = red.position.y;
		EngineHost.Frames(60);
		Assert.Equal(0.5f, y - red.position.y, 3);
	}

	[Fact]
	public void Rocket_FromAnUpgradeBlowsUpTheFirstBrick()
	{
		Play.Start(prefsFile: SavedPrefs(p => p.SetBool("RocketUpgrade_0", true)));
		EnterLevel(0.05f, "----B----", "----R----");
		Logic.TouchController.FireRocket();
		Assert.IsType<Rocket>(Logic.LoadedBrick.Strategy);
		Play.Touch(5);
		Play.Release(60);
		Assert.Equal("Blue", Left(5));
		Assert.Null(UnityEngine.Object.FindObjectOfType<Rocket>());
		// The one rocket is used up.
		Logic.TouchController.FireRocket();
		Assert.Null(Logic.LoadedBrick);
	}

	[Fact]
	public void PulledBomb_BlastHidesTheShipAndLoses()
	{
		Play.Start();
		// The red brick keeps the level from being cleared when the bomb is gone.
		EnterLevel(0.05f, "R---X----");
		Play.Touch(5);
		Play.Release();
		EngineHost.Frames(45);
		Assert.False(Shared.Ship.transform.Find("Model").gameObject.activeSelf);
		Assert.True(Logic.GameOver);
		Assert.True(ResultShown);
	}

	[Theory]
	[InlineData(false, 3f)]
	[InlineData(true, 6f)]
	public void Combo_TimerBanksThePoolAndAMissClearsTheMultiplier(bool upgrade, float seconds)
	{
		Play.Start(prefsFile: SavedPrefs(p => p.SetBool("MultiplierUpgrade_0", upgrade)));
		EnterLevel(0.05f, "-R--B----", "-R--R----");
		ScoreManager score = Logic.ScoreManager;
		PullAndShoot(2);
		Assert.Equal("20", Shared.ScoreUI.ScorePoolView.TextField.text);
		Assert.Equal("2", Shared.ScoreUI.MultiplierView.TextField.text);
		EngineHost.Frames((int)(seconds * 60) - 60);
		Assert.Equal(2, score.Multiplier);
		EngineHost.Frames(60);
		Assert.Equal(1, score.Multiplier);
		Assert.Equal(20, score.Score);
		Assert.Equal(0, score.ScorePool);

		// The red shot counts 10 and raises; the blue target's miss clears, banking the 10.
		PullAndShoot(5);
		Assert.Equal(30, score.Score);
		Assert.Equal(1, score.Multiplier);
		Assert.Equal("Blue", Left(5));
	}
}
