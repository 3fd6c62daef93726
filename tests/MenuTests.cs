using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	limitedDemo Trial (int yearOffset, int monthOffset, int dayOffset, int hourOffset)
	{
		DateTime now = DateTime.Now;
		limitedDemo trial = null;
		Engine.Load (() => {
			trial = Go ("Trial").AddComponent<limitedDemo> ();
			trial.expirationYear = now.Year + yearOffset;
			trial.expirationMonth = now.Month + monthOffset;
			trial.expirationDay = now.Day + dayOffset;
			trial.expirationHour = now.Hour + hourOffset;
		});
		Engine.Frame ();
		return trial;
	}

	[Theory]
	[InlineData (1, -5, -5, -5, true)]
	[InlineData (-1, 5, 5, 5, false)]
	[InlineData (0, 1, -5, -5, true)]
	[InlineData (0, -1, 5, 5, false)]
	[InlineData (0, 0, 1, -5, true)]
	[InlineData (0, 0, -1, 5, false)]
	[InlineData (0, 0, 0, 1, true)]
	[InlineData (0, 0, 0, 0, false)]
	public void TrialExpiresByYearMonthDayAndHour (int year, int month, int day, int hour, bool granted)
	{
		Trial (year, month, day, hour);
		Assert.Equal (granted ? "Access Granted" : "Expired", PlayerPrefs.GetString ("Expiration Date"));
		Assert.Equal (granted ? "mainMenu" : "trialOver", Application.loadedLevelName);
	}

	[Fact]
	public void TrialOnceExpiredStaysExpired ()
	{
		Trial (-1, 0, 0, 0);
		Load ("trialStart");
		Trial (1, 0, 0, 0);
		Assert.Equal ("Expired", PlayerPrefs.GetString ("Expiration Date"));
		Assert.Equal ("trialOver", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunStoresAGoodNameAndRefusesABadOneInTheChosenLanguage ()
	{
		NamePrompt prompt = Scenes.UserName ();
		Engine.Frame ();
		Scenes.Type (prompt.targetWorldCoordinates, "Jo");
		Scenes.Type (prompt.targetWorldCoordinatesPhone, "+358 40");
		prompt.SubmitName (prompt.stringToEdit, prompt.stringToEditPhone);
		Assert.Equal ("Name is too short.", prompt.nameInvalidNotifier.text);
		Assert.True (prompt.nameInvalidNotifierPhone.gameObject.activeSelf);
		Assert.False (PlayerPrefs.HasKey ("Username"));

		PlayerPrefs.SetInt ("SelectedLanguage", 1);
		prompt.SubmitName ("Väinö Ääliö", "+358 40 1234567890123");
		Assert.Equal ("Puhelinnumero on liian pitkä.", prompt.nameInvalidNotifierPhone.text);

		prompt.SubmitName ("Väinö Ääliö", "+358 40 1234567");
		Assert.Equal ("Väinö Ääliö", PlayerPrefs.GetString ("Username"));
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSendsANewPlayerToTheNamePrompt ()
	{
		Scenes.MainMenu ();
		Assert.Equal ("UserName", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSeedsANewPlayerAndShowsNameRankAndCoins ()
	{
		PlayerPrefs.SetString ("Username", "Ann Smith");
		mainMenuScript menu = Scenes.MainMenu ();
		Engine.Frame ();
		Assert.Equal ("Ann Smith  (Rookie)", menu.Username.text);
		Assert.Equal ("0", menu.Coins.text);
		Assert.Equal (3, PlayerPrefs.GetInt ("extraBullets"));
		Assert.Equal (50, PlayerPrefs.GetInt ("listSize"));
		Assert.Equal (50, PlayerPrefs.GetString ("fakeResults13").Split (';').Length);
		Assert.True (Enumerable.Range (0, 36).All (i => PlayerPrefs.HasKey ("fakeResults" + i)));

		Engine.Key (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Engine.QuitRequested);
	}

	[Theory]
	[InlineData ("", 0, "Rookie")]
	[InlineData ("mediumLevel", 0, "Challenger")]
	[InlineData ("proLevel", 1, "Pro")]
	[InlineData ("proplusLevel", 0, "Pro+")]
	[InlineData ("masterLevel", 1, "Mestari")]
	public void RankIsTheHighestUnlockedGradeInTheChosenLanguage (string grade, int language, string rank)
	{
		PlayerPrefs.SetString ("Username", "Ann");
		PlayerPrefs.SetInt ("SelectedLanguage", language);
		PlayerPrefs.SetInt ("mediumLevel", 1);
		PlayerPrefs.SetInt (grade, 1);
		if (grade == "")
			PlayerPrefs.SetInt ("mediumLevel", 0);
		mainMenuScript menu = Scenes.MainMenu ();
		Engine.Frame ();
		Assert.Equal ("Ann  (" + rank + ")", menu.Username.text);
	}

	[Theory]
	[InlineData (typeof(menuTargetPlay), "Difficulty")]
	[InlineData (typeof(menuTargetInfo), "infoScene")]
	[InlineData (typeof(menuTargetSettings), "Shop")]
	[InlineData (typeof(menuTargetResults), "UserResults")]
	[InlineData (typeof(menuTargetQuit), null)]
	public void MenuTargetRisesSoundsOnceAndOpensItsScene (Type script, string level)
	{
		GameObject target = null;
		Engine.Load (() => {
			Scenes.MainCamera ();
			Go ("pronePoseTargetPad");
			target = Go ("Target", null, 2, 1);
			target.AddComponent<BoxCollider> ();
			script.GetField ("item").SetValue (target.AddComponent (script), Animated ("Board").gameObject);
		});
		Press (target);
		Press (target);
		Assert.True (Playing (GameObject.Find ("Board").transform, "pysty"));
		Assert.Single (Engine.PlayedClips);
		Engine.Run (1);
		Assert.Equal (level ?? string.Empty, Application.loadedLevelName);
		Assert.Equal (level == null, Engine.QuitRequested);
	}

	[Fact]
	public void NameChangePanelOpensStoresAValidNameShowsWhyNotAndCancels ()
	{
		PlayerPrefs.SetString ("Username", "Ann Smith");
		NameChanger changer = null;
		GameObject settingsButton = null;
		Engine.Load (() => {
			GameObject camera = Scenes.MainCamera ();
			camera.AddComponent<SettingsMenu> ().PopUpInfo = Go ("PopUp").transform;
			changer = Go ("nameChange").AddComponent<NameChanger> ();
			changer.skin = new GUISkin ();
			changer.targetWorldCoordinates = new Vector2 (-3, 3);
			changer.nameInvalidNotifier = Text ("Notifier");
			changer.gameObject.SetActive (false);
			camera.GetComponent<SettingsMenu> ().nameChange = changer.transform;
			settingsButton = Button ("change name", -6, -3);
			Button ("acceptName", 0, -3);
			Button ("cancel", 6, -3);
		});
		Press (settingsButton);
		Engine.Run (0.2f);
		Assert.True (changer.gameObject.activeSelf);

		Scenes.Type (changer.targetWorldCoordinates, "\b\b\b\b\b\b\b\b\bBob;");
		Press (GameObject.Find ("acceptName"));
		Engine.Run (0.2f);
		Assert.Equal ("Name has illegal characters.", changer.nameInvalidNotifier.text);
		Assert.Equal ("Ann Smith", PlayerPrefs.GetString ("Username"));

		Scenes.Type (changer.targetWorldCoordinates, "\b Lee");
		Press (GameObject.Find ("acceptName"));
		Engine.Run (0.2f);
		Assert.Equal ("Bob Lee", PlayerPrefs.GetString ("Username"));
		Assert.False (changer.gameObject.activeSelf);

		Press (settingsButton);
		Engine.Run (0.2f);
		Press (GameObject.Find ("cancel"));
		Assert.False (changer.gameObject.activeSelf);
	}

	[Fact]
	public void MenuNameAreaOpensTheNamePanel ()
	{
		PlayerPrefs.SetString ("Username", "Ann");
		Transform panel = null;
		Engine.Load (() => {
			mainMenuScript menu = Scenes.MainMenu ();
			panel = menu.nameChange = Go ("nameChange").transform;
			panel.gameObject.SetActive (false);
			Button ("NameActivationArea", 0, 3);
		});
		Press (GameObject.Find ("NameActivationArea"));
		Assert.True (panel.gameObject.activeSelf);
	}
}
