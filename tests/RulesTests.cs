/*
 * Tests the game's input checks and on-screen formatting by loading real components into a scene.
 * Each test builds only the objects that one component needs inside Engine.Load. It then sets
 * input fields or static counters, triggers a submit or a frame, and reads back the visible
 * TextMesh text and PlayerPrefs. A refused input must leave the earlier stored value untouched.
 * The language check spans a scene reload, so the chosen language must outlive the loaded objects.
 */
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	[Theory]
	[InlineData ("Al", "Name is too short.")]
	[InlineData ("  Al  ", "Name is too short.")]
	[InlineData ("Abcdefghijklmnop", "Name is too long.")]
	[InlineData ("Ann:Lee", "Name has illegal characters.")]
	[InlineData ("Äijä Öh-Å_1.", null)]
	public void NamesForTheResultListsAreChecked (string name, string refusal)
	{
		// Seeded so a refused name can be seen to keep the previous value.
		PlayerPrefs.SetString ("Username", "Old");
		NameChanger changer = null;
		Engine.Load (() => {
			Scenes.MainCamera ();
			changer = Go ("nameChange").AddComponent<NameChanger> ();
			changer.skin = new GUISkin ();
			changer.nameInvalidNotifier = Text ();
		});
		changer.stringToEdit = name;
		changer.SubmitName ();
		Assert.Equal (refusal ?? string.Empty, changer.nameInvalidNotifier.text);
		Assert.Equal (refusal == null ? name : "Old", PlayerPrefs.GetString ("Username"));
	}

	[Theory]
	[InlineData ("+358401234567", null)]
	[InlineData ("040 123 4567", null)]
	[InlineData ("+358", "Phone number is too short.")]
	[InlineData ("1234567890123456", "Phone number is too long.")]
	[InlineData ("+358-40-1234567", "Phone number has illegal characters.")]
	[InlineData ("040+1234567", "Phone number has illegal characters.")]
	public void PhoneNumbersAreChecked (string phone, string refusal)
	{
		NamePrompt prompt = Scenes.UserName ();
		prompt.SubmitName ("Ann", phone);
		Assert.Equal (refusal ?? string.Empty, prompt.nameInvalidNotifierPhone.text);
		// The player name is stored only when the number passes, so the key's presence mirrors the
		// verdict.
		Assert.Equal (refusal == null, PlayerPrefs.HasKey ("Username"));
	}

	[Theory]
	[InlineData ("ann@example.com", true)]
	[InlineData ("ann@example", false)]
	[InlineData ("@example.com", false)]
	[InlineData ("ann@@example.com", false)]
	[InlineData ("ann lee@example.com", false)]
	[InlineData ("ann@example.", false)]
	public void EmailAddressesAreChecked (string address, bool valid)
	{
		emailQuestion question = null;
		Engine.Load (() => {
			Scenes.MainCamera ().AddComponent<SettingsMenu> ().PopUpInfo = Go ("PopUp").transform;
			question = Go ("emailQuestion").AddComponent<emailQuestion> ();
			question.skin = new GUISkin ();
			question.emailInvalidNotifier = Text ();
			question.sendIcon = Go ("SendIcon").transform;
			question.sendText = Go ("SendText").transform;
			question.ReceiverText = Text ().gameObject.AddComponent<showReceiverEmail> ().transform;
		});
		question.stringToEdit = address;
		question.SubmitEmail ();
		// A refused address stores nothing, so the email key reads back empty.
		Assert.Equal (valid ? address : string.Empty, PlayerPrefs.GetString ("email"));
		Assert.Equal (valid ? string.Empty : "Email is not valid.", question.emailInvalidNotifier.text);
	}

	[Theory]
	[InlineData (24.2108f, "0:24.21")]
	[InlineData (83.456f, "1:23.46")]
	[InlineData (3600.5f, "60:00.50")]
	public void TheClockShowsMinutesSecondsAndHundredths (float seconds, string shown)
	{
		TextMesh clock = null;
		Engine.Load (() => {
			clock = Text ("Clock");
			clock.gameObject.AddComponent<GameTimer> ();
		});
		// The timer is a static value that GameTimer reads in its update, so it is set after
		// loading and followed by one frame.
		Counter.timer = seconds;
		Engine.Frame ();
		Assert.Equal (shown, clock.text);
	}

	[Fact]
	public void TextsFollowTheChosenLanguageAndLRotatesIt ()
	{
		// A stored level of 3 is shown as Level 4, because the label adds one.
		Counter.level = 3;
		TextMesh level = null, menu = null;
		Engine.Load (() => {
			LocaleManager locale = Go ("Locale").AddComponent<LocaleManager> ();
			menu = Text ("Menu");
			// allUpperCase renders the first-language text for the menu key as MENU.
			locale.LocalizedTexts = new[] { new LocalizedGuiText { StringKey = "menu", GuiText = menu, allUpperCase = true } };
			level = Text ("Level");
			level.gameObject.AddComponent<LevelUI> ();
		});
		Engine.Frame ();
		Assert.Equal ("Level 4", level.text);
		Assert.Equal ("MENU", menu.text);
		// Pressing L moves to the next language and stores its index in PlayerPrefs.
		Engine.Key (KeyCode.L);
		Engine.Frame ();
		Assert.Equal ("VALIKKO", menu.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedLanguage"));
		// A fresh LevelUI after a reload shows its label in the stored language, so the choice
		// survives scene loads.
		Engine.Load (() => {
			level = Text ("Level");
			level.gameObject.AddComponent<LevelUI> ();
		});
		Engine.Frame ();
		Assert.Equal ("Taso 4", level.text);
		// Turns each literal backslash-n pair into a real newline.
		Assert.Equal ("Osuma\nOhi\n", Locale.FixLineBreaks ("Osuma\\nOhi\\n"));
	}
}
