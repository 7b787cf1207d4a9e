/*
 * Builds a settings menu scene twice over one player-preferences file. It checks that the music
 * and sound mutes, the language and the input device are shown, saved and restored on the next
 * build. Build fills the fields the tests read. Its Apply action runs the toggles, the icon
 * refreshes, the language switch and the device activation in one go. Shown flattens the visible
 * icons into one string that can be compared. The other tests cover the language switch's
 * wrap-around, text casing, missing keys, and the tutorial loader's fallback for a stored device.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveTec.Localisation;
using ZalveTec.Systems;
using ZalveTec.uSCL;

/// <summary>
/// A settings menu: input device, music and sound toggles with their icons, the language switch
/// and a localised text, with the tutorial loader beside it.
/// </summary>
public class SettingsTests
{
	InputSwitch touchOnly, padOnly;
	MusicIconSwitch music;
	SoundIconSwitch sound;
	LanguageSwitch language;
	LocalisedUIText text;
	TutorialLoader loader;
	SCLAction apply;

	void Build()
	{
		GameObject menu = new GameObject("Settings");
		touchOnly = new GameObject("Touch hint").With<InputSwitch>(s => s.ActiveWhileInputIs = InputDevice.Touch);
		padOnly = new GameObject("Gamepad hint").With<InputSwitch>(s => s.ActiveWhileInputIs = InputDevice.Gamepad);
		music = menu.With<MusicIconSwitch>(m => { m.MusicOnIcon = Icon("Music on"); m.MusicOffIcon = Icon("Music off"); });
		sound = menu.With<SoundIconSwitch>(s => { s.SoundOnIcon = Icon("Sound on"); s.SoundOffIcon = Icon("Sound off"); });
		language = menu.With<LanguageSwitch>(l => l.Icons = new[] { "English", "German" }
			.Select(name => new GameObject(name).With<LanguageIcon>(i => i.Language = name)).ToArray());
		text = new GameObject("Title").With<LocalisedUIText>(t => t.Key = new LocalisationDatabase.KeyData { key = "level_button" });
		// Setting Input alone does not switch the hints, since the first scene still shows the
		// touch hint. The gamepad becomes the saved device only through ActivateInput in Apply.
		InputDeviceManager pad = menu.With<InputDeviceManager>(m => m.Input = InputDevice.Gamepad);
		loader = menu.With<TutorialLoader>(l => { l.touchTutorial = Tutorial("Touch tutorial"); l.gamepadTutorial = Tutorial("Gamepad tutorial"); });
		apply = Scl.Act("Apply", Scl.Do<ToggleMusicMute>(), Scl.Do<ToggleSoundMute>(), Scl.Call(music, "UpdateIcons"), Scl.Call(sound, "UpdateIcons"),
			Scl.Call(language, "SwitchLanguage"), Scl.Call(pad, "ActivateInput"));
	}

	static Image Icon(string name) => new GameObject(name).With<Image>();

	static Tutorial Tutorial(string name) => new GameObject(name).With<Tutorial>(t => t.StartAction = Scl.Act("Start", Scl.Mark(name)));

	/// <summary>
	/// Enabled music and sound icons come first, then active language icons. So "Music on,Sound
	/// on,English" means both are unmuted and English is selected.
	/// </summary>
	string Shown => string.Join(",", new[] { music.MusicOnIcon, music.MusicOffIcon, sound.SoundOnIcon, sound.SoundOffIcon }.Where(i => i.enabled).Select(i => i.name)
		.Concat(language.Icons.Where(i => i.gameObject.activeSelf).Select(i => i.Language)));

	[Fact]
	public void Job10_Settings()
	{
		string prefs = Path.GetTempFileName();
		Scl.Scene(Build, prefs);
		Assert.True(touchOnly.gameObject.activeSelf);
		Assert.False(padOnly.gameObject.activeSelf);
		Assert.Equal("Music on,Sound on,English", Shown);
		Assert.Equal("Play level 1", text.GetComponent<Text>().text);

		apply.Execute();
		EngineHost.Frames(2);
		Assert.Equal("Music off,Sound off,German", Shown);
		Assert.Equal("Level 1 spielen", text.GetComponent<Text>().text);

		// The next start of the game reads it all back.
		Scl.Scene(Build, prefs);
		// Apply activated the gamepad, so the rebuilt scene shows the gamepad hint, and the loader
		// later picks the gamepad tutorial.
		Assert.False(touchOnly.gameObject.activeSelf);
		Assert.True(padOnly.gameObject.activeSelf);
		Assert.Equal("Music off,Sound off,German", Shown);
		Assert.True(Object.FindObjectsOfType<AudioSource>().All(s => s.mute));
		Assert.Equal("Level 1 spielen", text.GetComponent<Text>().text);
		loader.LoadTutorial();
		Assert.Equal("Gamepad tutorial", Scl.Logged);
	}

	[Fact]
	public void LanguageSwitchWrapsAndTextTransforms()
	{
		Scl.Scene(Build);
		language.SwitchLanguage();
		// With two icons, the second switch wraps from German back to English, which is also
		// written to the Language preference.
		language.SwitchLanguage();
		Assert.Equal("Music on,Sound on,English", Shown);
		Assert.Equal("English", PlayerPrefs.GetString("Language"));

		text.Transform = TextTransform.Uppercase;
		text.UpdateText();
		Assert.Equal("PLAY LEVEL 1", text.GetComponent<Text>().text);
		text.Transform = TextTransform.Lowercase;
		Scl.Get<LocalisationSystem>().ChangeLanguage("German");
		// The language change re-renders the text without an UpdateText call and keeps the
		// lowercase transform.
		Assert.Equal("level 1 spielen", text.GetComponent<Text>().text);
		text.Key = new LocalisationDatabase.KeyData { key = "no_such_key" };
		text.UpdateText();
		Assert.Equal("???", text.GetComponent<Text>().text);
	}

	[Theory]
	[InlineData(InputDevice.Touch)]
	[InlineData((InputDevice)7)]
	public void TutorialLoaderFallsBackToTouch(InputDevice device)
	{
		Scl.Scene(Build);
		// The stored value is read when the tutorial loads, so a value set after the build still
		// counts. Both cases end on the touch tutorial.
		PlayerPrefs.SetInt("InputDevice", (int)device);
		loader.LoadTutorial();
		Assert.Equal("Touch tutorial", Scl.Logged);
	}
}
