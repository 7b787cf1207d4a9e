/*
 * Checks that preference entries and pool entries start at their defaults, that set values are
 * lost on restart unless SavePlayerPrefs runs, and that saved values come back in a fresh engine
 * reading the same file.
 */
using System.IO;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.Utils;

public class PrefsTests
{
	/// <summary>
	/// Entries and pool entries start at their defaults; a set value is only staged until
	/// SavePlayerPrefs, and a saved one outlives the engine.
	/// </summary>
	[Fact]
	public void PoolsDefaults_StagedUntilSave()
	{
		string file = Path.GetTempFileName();
		// Each restart builds a fresh engine on the same file, so only what was written to it can
		// survive.
		PlayerPrefsSystem Restart()
		{
			Scl.Scene(() => { }, file);
			return Scl.Get<PlayerPrefsSystem>();
		}
		PlayerPrefsSystem prefs = Restart();
		PlayerPrefsPool ranks = prefs.GetPool("LevelRank");
		Assert.Equal(10, ranks.Length);
		Assert.Equal("LevelRank_9", ranks.GetEntryName(9));
		Assert.Equal(ValueType.Int, prefs.GetValue("LevelRank_9").VType);
		Assert.False(prefs.GetValue("LevelUnlocked_0").BoolValue);
		Assert.Equal("English", prefs.GetValue("Language").StringValue);

		prefs.SetValue("LevelRank_2", new Value(3));
		prefs.SetInt("Coins", 40);
		// Nothing was saved, so both values read their defaults again.
		prefs = Restart();
		Assert.Equal(0, prefs.GetValue("LevelRank_2").IntValue);
		Assert.Equal(0, prefs.GetInt("Coins"));

		prefs.SetValue("LevelRank_2", new Value(3));
		prefs.SetValue("LevelHighscore_1", new Value(12.5f));
		prefs.SavePlayerPrefs();
		prefs = Restart();
		Assert.Equal(3, prefs.GetValue("LevelRank_2").IntValue);
		Assert.Equal(12.5f, prefs.GetValue("LevelHighscore_1").FloatValue);
		// This entry was never set, so it still reads its default.
		Assert.Equal(0, prefs.GetValue("LevelRank_3").IntValue);
	}
}
