/*
 * Checks localisation through a scene with one localised label: listing and switching languages,
 * keeping the saved language across a restart, the fallbacks for a missing key, an unknown
 * language or a missing bundle, and lookups of speech and lip-sync assets. Label builds a fresh
 * scene, optionally on a given preferences file, so a second scene reads what the first one saved.
 * WithOwnBundles points the resources root at a temporary folder while a test body runs. Manager
 * is the one LocalisationManager instance seen by every scene, so language changes outlive a
 * scene; tests set it back to English when they finish.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveTec.Localisation;
using ZalveTec.Systems;

public class LocalisationTests
{
	/// <summary>
	/// Only the key is set, which is all the lookups below need.
	/// </summary>
	static LocalisationDatabase.KeyData Key(string key) => new LocalisationDatabase.KeyData { key = key };

	static LocalisationManager Manager => LocalisationManager.Instance;

	/// <summary>
	/// A scene with a localised label; the language is the saved one, English by default.
	/// </summary>
	static Text Label(string prefsFile = null)
	{
		Text label = null;
		Scl.Scene(() =>
		{
			label = new GameObject("Label").AddComponent<Text>();
			// The label's text comes from the key "level_button" in the current language.
			label.gameObject.AddComponent<LocalisedUIText>().Key = Key("level_button");
		}, prefsFile);
		return label;
	}

	/// <summary>
	/// Runs the test on a Resources folder of its own: the database and an English bundle with
	/// speech and one lip-sync file, but no German bundle. The real one is back afterwards.
	/// </summary>
	static void WithOwnBundles(System.Action test)
	{
		// The real root is kept so the finally block can restore it whatever the body does.
		string real = EngineHost.ResourcesRoot, root = Directory.CreateTempSubdirectory().FullName;
		string english = Path.Combine(root, "LocalisationBundles", "English");
		Directory.CreateDirectory(Path.Combine(english, "LipSync"));
		// Only the database is copied, so languages it lists, German among them, stay listed while
		// only an English bundle exists.
		File.Copy(Path.Combine(real, "LocalisationBundles", "LocalisationDatabase.json"), Path.Combine(root, "LocalisationBundles", "LocalisationDatabase.json"));
		// Only level_button has text and speech here, so any other key shows "?" repeated and has
		// no speech entry; the speech path has no extension and is matched to a file written
		// later.
		File.WriteAllText(Path.Combine(english, "English.json"), "{ \"DefaultText\": \"?\", \"HasSpeech\": true, \"HasLipSync\": true, \"Text\": [ { \"key\": \"level_button\", \"text\": \"Own\" } ],"
			+ " \"Speech\": [ { \"key\": \"level_button\", \"path\": \"LocalisationBundles/English/Speech/level_button\" } ] }");
		// The lip-sync file is named after the key, in the LipSync folder beside the bundle.
		File.WriteAllText(Path.Combine(english, "LipSync", "level_button.txt"), "Type,Phoneme,Time\nP,AI,0.5\n");
		try
		{
			// A scene is built on the real resources, then the engine is reset before the root is
			// switched, so the body runs after a reset and every load it causes reads the
			// temporary root.
			Label();
			EngineHost.Reset();
			EngineHost.ResourcesRoot = root;
			test();
		}
		finally
		{
			// This runs even when an assertion fails, and SetLanguage("English") leaves the shared
			// manager in English for later tests.
			EngineHost.ResourcesRoot = real;
			EngineHost.Reset();
			Manager.SetLanguage("English");
		}
	}

	[Fact]
	public void Job18_Localisation()
	{
		// The same preferences file is given to both scenes below, so the language written by
		// ChangeLanguage is read back by the second.
		string prefsFile = Path.GetTempFileName();
		Text label = Label(prefsFile);
		LocalisationSystem localisation = Scl.Get<LocalisationSystem>();
		Assert.Equal(new[] { "English", "German" }, localisation.GetAllLanguages());
		Assert.Equal("Play level 1", label.text);

		// Changing the language also rewrites the label that is already on screen.
		localisation.ChangeLanguage("German");
		Assert.Equal("Level 1 spielen", label.text);
		Assert.Equal("German", localisation.GetCurrentLanguage());
		Assert.Equal("Level geschafft!", Manager.GetData(Key("level_solved")).GetText());

		// The saved language comes back at the next start.
		Manager.SetLanguage("English");
		// The new scene shows German even though the manager was set to English just before, so
		// its language comes from the preferences file written by ChangeLanguage.
		Assert.Equal("Level 1 spielen", Label(prefsFile).text);
		Manager.SetLanguage("English");
	}

	[Fact]
	public void Fallbacks_MissingKeyGivesDefaultText_UnknownLanguageKeepsCurrent_MissingBundleGivesDefaultLanguage()
	{
		Text label = Label();
		LocalisationSystem localisation = Scl.Get<LocalisationSystem>();
		// An unknown key and a null key both give the default text, which is "?" repeated.
		Assert.Equal("???", Manager.GetData(Key("no_such_key")).GetText());
		Assert.Equal("???", Manager.GetData(null).GetText());

		// An unlisted language is ignored: the current language and the label stay as they were.
		localisation.ChangeLanguage("Klingon");
		Assert.Equal("English", localisation.GetCurrentLanguage());
		Assert.Equal("Play level 1", label.text);

		// A listed language whose bundle is missing: the default language is loaded instead.
		WithOwnBundles(() =>
		{
			// German is listed but has no bundle here, so nothing is loaded and the current
			// language stays null until the next lookup, which loads the English bundle instead
			// and returns its "Own" text.
			Manager.SetLanguage("German");
			Assert.Null(Manager.CurrentLanguage);
			Assert.Equal("Own", Manager.GetData(Key("level_button")).GetText());
			Assert.Equal("English", Manager.CurrentLanguage.name);
		});
	}

	[Fact]
	public void SpeechAndLipSyncLookups()
	{
		WithOwnBundles(() =>
		{
			Manager.SetLanguage("English");
			AudioClip fallback = AudioClip.Create("Default speech", 1f);
			// DefaultSpeech is set on the loaded language; it becomes the speech of keys whose
			// bundle has no speech entry.
			Manager.CurrentLanguage.DefaultSpeech = fallback;

			// The file is written after the bundle has loaded, at the bundle's speech path with
			// ".wav" added.
			string wav = Path.Combine(EngineHost.ResourcesRoot, "LocalisationBundles", "English", "Speech", "level_button.wav");
			Directory.CreateDirectory(Path.GetDirectoryName(wav));
			using (var writer = new BinaryWriter(File.Create(wav)))
			{
				// Half a second of silence: 8000 Hz, mono, 16 bits, so 16000 bytes a second.
				writer.Write("RIFF".ToCharArray());
				// RIFF chunk size: the 36 bytes of header after this field plus the 8000 data
				// bytes.
				writer.Write(36 + 8000);
				writer.Write("WAVEfmt ".ToCharArray());
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(8000);
				writer.Write(16000);
				// Block align: one channel times 2 bytes a sample.
				writer.Write((short)2);
				writer.Write((short)16);
				writer.Write("data".ToCharArray());
				// 8000 data bytes at 16000 bytes a second give the 0.5 s length checked below.
				writer.Write(8000);
				writer.Write(new byte[8000]);
			}

			LocalisationData data = Manager.GetData(Key("level_button"));
			Assert.Equal("Type,Phoneme,Time\nP,AI,0.5\n", data.GetLipSync().text);
			Assert.Equal(("level_button", 0.5f), (data.GetSpeech().name, data.GetSpeech().length));
			// A second lookup returns the same clip object, not a fresh load.
			Assert.Same(data.GetSpeech(), Manager.GetData(Key("level_button")).GetSpeech());

			// The console is captured only around GetData, so the "not found" message is written
			// by the lookup itself, and it is restored before the assertions.
			TextWriter console = System.Console.Out;
			var log = new StringWriter();
			System.Console.SetOut(log);
			LocalisationData solved = Manager.GetData(Key("level_solved"));
			System.Console.SetOut(console);
			Assert.Null(solved.GetLipSync());
			// With no speech entry for level_solved, the clip is the DefaultSpeech set above and
			// the lip-sync is null.
			Assert.Same(fallback, solved.GetSpeech());
			Assert.Contains("Speech ( level_solved ) in language ( English ) not found.", log.ToString());
		});
	}
}
