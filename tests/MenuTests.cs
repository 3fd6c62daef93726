using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Builds a scene with one limitedDemo whose expiry fields are the current year, month, day and
	/// hour plus the given offsets. It then runs one frame so that the component's Start runs.
	/// </summary>
	limitedDemo Trial (int yearOffset, int monthOffset, int dayOffset, int hourOffset)
	{
		// Read once, so all four fields come from the same instant and an hour boundary cannot
		// fall between them.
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

	/// <summary>
	/// In each row, the first nonzero offset from year down to hour decides the case, and the later
	/// offsets point the other way. For example, (0, 0, 1, -5) is tomorrow but five hours earlier,
	/// and the trial is granted. The last row makes the expiry equal to the current hour, and that
	/// already counts as expired.
	/// </summary>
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
		// An expired run stores "Expired" in PlayerPrefs, and those survive Load. A later trial
		// set a year ahead must therefore still read as expired.
		Trial (-1, 0, 0, 0);
		Load ("trialStart");
		Trial (1, 0, 0, 0);
		Assert.Equal ("Expired", PlayerPrefs.GetString ("Expiration Date"));
		Assert.Equal ("trialOver", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunStoresAGoodNameAndRefusesABadOneInTheChosenLanguage ()
	{
		// Scenes.UserName only runs Awake and OnEnable, so one frame is needed to run Start before
		// typing. Scenes.Type clicks 10 pixels inside each field's top-left corner.
		NamePrompt prompt = Scenes.UserName ();
		Engine.Frame ();
		Scenes.Type (prompt.targetWorldCoordinates, "Jo");
		Scenes.Type (prompt.targetWorldCoordinatesPhone, "+358 40");
		GameObject submit = GameObject.Find ("submitName");
		Press (submit);
		// "Jo" is refused for length. The phone notifier is also active because "+358 40" is too
		// short.
		Assert.Equal ("Name is too short.", prompt.nameInvalidNotifier.text);
		Assert.True (prompt.nameInvalidNotifierPhone.gameObject.activeSelf);
		Assert.False (PlayerPrefs.HasKey ("Username"));

		// The language is changed without reloading the scene, and the next refusal is already in
		// Finnish. The messages therefore follow SelectedLanguage at submit time.
		PlayerPrefs.SetInt ("SelectedLanguage", 1);
		// The two backspaces remove "Jo" before the new name is typed.
		Scenes.Type (prompt.targetWorldCoordinates, "\b\bVäinö Ääliö");
		Press (submit);
		Assert.Equal ("Puhelinnumero on liian lyhyt.", prompt.nameInvalidNotifierPhone.text);
		Assert.False (prompt.nameInvalidNotifier.gameObject.activeSelf);

		// The text is appended to the earlier "+358 40", giving "+358 40 1234567".
		Scenes.Type (prompt.targetWorldCoordinatesPhone, " 1234567");
		Press (submit);
		Assert.Equal ("Väinö Ääliö", PlayerPrefs.GetString ("Username"));
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSendsANewPlayerToTheNamePrompt ()
	{
		// No frame runs after the load, so the redirect to UserName happens in the menu's Awake or
		// OnEnable. It is triggered by the missing "Username" key.
		Scenes.MainMenu ();
		Assert.Equal ("UserName", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSeedsANewPlayerAndShowsNameRankAndCoins ()
	{
		PlayerPrefs.SetString ("Username", "Ann Smith");
		mainMenuScript menu = Scenes.MainMenu ();
		Engine.Frame ();
		// The name and rank are separated by two spaces. A player with no grade keys is a Rookie.
		Assert.Equal ("Ann Smith  (Rookie)", menu.Username.text);
		Assert.Equal ("0", menu.Coins.text);
		Assert.Equal (3, PlayerPrefs.GetInt ("extraBullets"));
		Assert.Equal (50, PlayerPrefs.GetInt ("listSize"));
		// Seeding creates fakeResults0 through fakeResults35. The assertion checks entry 13, which
		// must hold 50 semicolon-separated entries, matching listSize.
		Assert.Equal (50, PlayerPrefs.GetString ("fakeResults13").Split (';').Length);
		Assert.True (Enumerable.Range (0, 36).All (i => PlayerPrefs.HasKey ("fakeResults" + i)));

		// A key press only lasts for the next frame, so that frame must see Escape and request
		// quitting.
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
		// mediumLevel is set in every row, so the rows with higher grades also check that the
		// highest unlocked grade wins over lower ones.
		PlayerPrefs.SetString ("Username", "Ann");
		PlayerPrefs.SetInt ("SelectedLanguage", language);
		PlayerPrefs.SetInt ("mediumLevel", 1);
		PlayerPrefs.SetInt (grade, 1);
		// The Rookie row sets a key named by the empty string, which nothing reads. It then clears
		// mediumLevel, leaving no grade unlocked.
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
		// Each script gets the same scene: a camera, a "pronePoseTargetPad" object and a target at
		// (2, 1) with a box collider. The script's public "item" field is set through reflection
		// to a "Board" with an Animator.
		GameObject target = null;
		Engine.Load (() => {
			Scenes.MainCamera ();
			Go ("pronePoseTargetPad");
			target = Go ("Target", null, 2, 1);
			target.AddComponent<BoxCollider> ();
			script.GetField ("item").SetValue (target.AddComponent (script), Animated ("Board").gameObject);
		});
		// The second press must not replay the sound. Exactly one clip may be recorded after both
		// presses.
		Press (target);
		Press (target);
		Assert.True (Playing (GameObject.Find ("Board").transform, "pysty"));
		Assert.Single (Engine.PlayedClips);
		// One second is 60 frames. The quit target requests no level, so the name stays empty from
		// Engine.Reset, and only QuitRequested is set.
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
		// Run(0.2f) is ceil(0.2 × 60 − 0.0001) = 12 frames. That gives the panel's opening time to
		// finish.
		Press (settingsButton);
		Engine.Run (0.2f);
		Assert.True (changer.gameObject.activeSelf);

		// Nine backspaces clear "Ann Smith", and "Bob;" is refused for the semicolon. The stored
		// name stays unchanged.
		Scenes.Type (changer.targetWorldCoordinates, "\b\b\b\b\b\b\b\b\bBob;");
		Press (GameObject.Find ("acceptName"));
		Engine.Run (0.2f);
		Assert.Equal ("Name has illegal characters.", changer.nameInvalidNotifier.text);
		Assert.Equal ("Ann Smith", PlayerPrefs.GetString ("Username"));

		// The backspace removes the semicolon, leaving "Bob Lee", which is accepted. Acceptance
		// also hides the panel.
		Scenes.Type (changer.targetWorldCoordinates, "\b Lee");
		Press (GameObject.Find ("acceptName"));
		Engine.Run (0.2f);
		Assert.Equal ("Bob Lee", PlayerPrefs.GetString ("Username"));
		Assert.False (changer.gameObject.activeSelf);

		Press (settingsButton);
		Engine.Run (0.2f);
		// Cancel hides the panel within the two frames of Press, with no extra run time.
		Press (GameObject.Find ("cancel"));
		Assert.False (changer.gameObject.activeSelf);
	}

	[Fact]
	public void MenuNameAreaOpensTheNamePanel ()
	{
		PlayerPrefs.SetString ("Username", "Ann");
		Transform panel = null;
		// Scenes.MainMenu starts its own Engine.Load inside this one. That inner Load clears the
		// loading flag and awakens the menu's objects when it returns. The menu's Awake and
		// OnEnable therefore run before nameChange is assigned and before the button exists.
		Engine.Load (() => {
			mainMenuScript menu = Scenes.MainMenu ();
			panel = menu.nameChange = Go ("nameChange").transform;
			panel.gameObject.SetActive (false);
			Button ("NameActivationArea", 0, 3);
		});
		Press (GameObject.Find ("NameActivationArea"));
		Assert.True (panel.gameObject.activeSelf);
	}

	/// <summary>
	/// Builds the Difficulty scene with every lock, bonus and colour field set. It runs one frame
	/// so that each component's Start applies the current unlock keys.
	/// </summary>
	DifficultyLock Difficulty ()
	{
		DifficultyLock locks = null;
		Engine.Load (() => {
			Scenes.MainCamera ();
			LocaleManager.instance = Scenes.MainCamera ().AddComponent<LocaleManager> ();
			locks = Go ("Difficulty buttons").AddComponent<DifficultyLock> ();
			locks.MediumPlay = Go ("MediumPlay").transform; locks.MediumLock = Go ("MediumLock").transform;
			locks.ProPlay = Go ("ProPlay").transform; locks.ProLock = Go ("ProLock").transform;
			locks.ProPlusPlay = Go ("ProPlusPlay").transform; locks.ProPlusLock = Go ("ProPlusLock").transform;
			locks.MasterPlay = Go ("MasterPlay").transform; locks.MasterLock = Go ("MasterLock").transform;
			locks.PopUpInfo = Go ("PopUp", null, 0, -5).transform;
			locks.PopUpText = Text ("PopUpText");
			DifficultyBonus bonus = Go ("Bonus").AddComponent<DifficultyBonus> ();
			bonus.Header = Go ("Header").transform; bonus.ChallengerBonus = Go ("ChallengerBonus").transform;
			bonus.ProBonus = Go ("ProBonus").transform; bonus.ProPlusBonus = Go ("ProPlusBonus").transform; bonus.MasterBonus = Go ("MasterBonus").transform;
			DifficultyColors colors = Go ("Colors").AddComponent<DifficultyColors> ();
			colors.RookieBg = Go ("RookieBg").AddComponent<SpriteRenderer> (); colors.MediumBg = Go ("MediumBg").AddComponent<SpriteRenderer> ();
			colors.ProBg = Go ("ProBg").AddComponent<SpriteRenderer> (); colors.ProplusBg = Go ("ProplusBg").AddComponent<SpriteRenderer> ();
			colors.MasterBg = Go ("MasterBg").AddComponent<SpriteRenderer> ();
			// Buttons are spaced 2.5 units apart from x = -7. "play rookie" sits at -7, "play
			// proplus" at 0.5 and "lock pro" at 5.5, all at y = -3.
			foreach (string button in new[] { "play rookie", "play medium", "play pro", "play proplus", "play master", "lock pro" })
				Button (button, -7 + 2.5f * Engine_Index (button), -3);
		});
		Engine.Frame ();
		return locks;
	}

	/// <summary>
	/// Gives a button's slot in the row. A name that is not listed would give -1 and be placed at x
	/// = -9.5.
	/// </summary>
	static int Engine_Index (string button) { return Array.IndexOf (new[] { "play rookie", "play medium", "play pro", "play proplus", "play master", "lock pro" }, button); }

	[Fact]
	public void DifficultyShowsPlayOrLockPerGradeAndALockRaisesItsPopup ()
	{
		// Only the medium grade is unlocked, so medium shows Play while pro shows its lock. The
		// Challenger bonus is no longer found by name, but the header is.
		PlayerPrefs.SetInt ("mediumLevel", 1);
		DifficultyLock locks = Difficulty ();
		Assert.True (locks.MediumPlay.gameObject.activeSelf);
		Assert.False (locks.MediumLock.gameObject.activeSelf);
		Assert.False (locks.ProPlay.gameObject.activeSelf);
		Assert.True (locks.ProLock.gameObject.activeSelf);
		Assert.False (GameObject.Find ("ChallengerBonus"));
		Assert.True (GameObject.Find ("Header"));
		Assert.Equal (Color.green, GameObject.Find ("MediumBg").GetComponent<SpriteRenderer> ().color);

		Press (GameObject.Find ("lock pro"));
		Assert.Equal ("Finish level 6 to unlock Pro.", locks.PopUpText.text);
		// After 0.5 s (30 frames), the popup has moved from its start at y = -5 up to -2.5. After
		// three more seconds it is back at -5.
		Engine.Run (0.5f);
		Assert.Equal (-2.5f, locks.PopUpInfo.position.y);
		Engine.Run (3);
		Assert.Equal (-5f, locks.PopUpInfo.position.y);
	}

	[Theory]
	[InlineData ("play rookie", 0)]
	[InlineData ("play medium", 3)]
	[InlineData ("play pro", 6)]
	[InlineData ("play proplus", 9)]
	[InlineData ("play master", 13)]
	public void PlaySetsTheGradesFirstLevelClearsTheCountersAndStarts (string button, int level)
	{
		Difficulty ();
		// The counters are given nonzero values so that the sum being 0 after the press shows that
		// Play cleared them.
		Counter.roundCounter = Counter.faults = Counter.levelCoins = 4;
		Counter.timer = 12;
		MeshRenderer bg = GameObject.Find (button).transform.Find ("bg").GetComponent<MeshRenderer> ();
		Material unpressed = bg.material;
		Press (GameObject.Find (button));
		Assert.Equal (level, Counter.level);
		Assert.Equal (0, Counter.roundCounter + Counter.faults + Counter.levelCoins);
		Assert.Equal (0, Counter.timer);
		// The press must swap the background's material, so the same Material object may not
		// remain.
		Assert.NotSame (unpressed, bg.material);
		Assert.Equal ("startAnimation", Application.loadedLevelName);
	}

	[Fact]
	public void ThreeTopTouchesOpenEveryGrade ()
	{
		PlayerPrefs.SetString ("Username", "Ann");
		mainMenuScript menu = null;
		Engine.Load (() => {
			menu = Scenes.MainMenu ();
			menu.gameObject.AddComponent<LockScript> ();
		});
		Engine.Frame ();
		Engine.Touch (new Vector2 (10, 1070), new Vector2 (960, 1070));
		Engine.Run (0.5f);
		// Two touches unlock nothing, and the rank stays Rookie.
		Assert.Equal ("Ann  (Rookie)", menu.Username.text);
		Engine.Touch (new Vector2 (10, 1070), new Vector2 (960, 1070), new Vector2 (1910, 1070));
		Engine.Run (0.5f);
		Assert.Equal ("Ann  (Master)", menu.Username.text);
		// With mediumLevel, proLevel and proplusLevel all at 1, this sum is 1 + 1 - 1 = 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("mediumLevel") + PlayerPrefs.GetInt ("proLevel") - PlayerPrefs.GetInt ("proplusLevel"));
	}

	[Fact]
	public void AdminPasswordShowsTheAdminButtonsAndANewOneIsStored ()
	{
		pwQuestion question = null;
		pwChange change = null;
		Engine.Load (() => {
			Scenes.MainCamera ().AddComponent<SettingsMenu> ().PopUpInfo = Go ("PopUp").transform;
			question = Go ("pwQuestion").AddComponent<pwQuestion> ();
			question.skin = new GUISkin ();
			question.targetWorldCoordinates = new Vector2 (-3, -1);
			question.pwInvalidNotifier = Text ("Notifier");
			Button ("submitPW", 0, -3);
			question.ResetButton = Go ("Reset").transform; question.PWChangeButton = Go ("PWChange").transform;
			question.MailButton = Go ("Mail").transform; question.MailChangeButton = Go ("MailChange").transform;
			question.LangChangeButton = Go ("LangChange").transform;
			foreach (Transform button in new[] { question.ResetButton, question.PWChangeButton, question.MailButton, question.MailChangeButton, question.LangChangeButton })
				button.gameObject.SetActive (false);
			change = Go ("pwChange").AddComponent<pwChange> ();
			change.skin = new GUISkin ();
			change.targetWorldCoordinates = new Vector2 (-3, 3);
			change.targetWorldCoordinatesAgain = new Vector2 (-3, 1);
			change.ErrorText = Go ("Error").transform;
			change.ErrorText.gameObject.SetActive (false);
			Camera.main.GetComponent<SettingsMenu> ().PopUps = new[] { change.transform };
		});
		Engine.Frame ();
		// Clears the field with one backspace per character it currently holds, types the password
		// and presses the submit button.
		Action<string> submit = pw => {
			Scenes.Type (question.targetWorldCoordinates, new string ('\b', question.stringToEdit.Length) + pw);
			Press (GameObject.Find ("submitPW"));
		};
		PlayerPrefs.SetInt ("SelectedLanguage", 1);
		submit ("password");
		// The refusal appears in Finnish because SelectedLanguage was set to 1 just before.
		Assert.Equal ("Väärä salasana.", question.pwInvalidNotifier.text);
		submit ("Password");
		Assert.False (question.pwInvalidNotifier.gameObject.activeSelf);
		Assert.True (question.MailChangeButton.gameObject.activeSelf && question.LangChangeButton.gameObject.activeSelf);

		// The two fields differ, so SubmitPW must show the error text and store nothing. It is
		// called directly instead of through a button.
		Scenes.Type (change.targetWorldCoordinates, "Salasana1");
		Scenes.Type (change.targetWorldCoordinatesAgain, "Salasana2");
		change.SubmitPW ();
		Assert.True (change.ErrorText.gameObject.activeSelf);
		// The backspace turns "Salasana2" into "Salasana1", so both fields now match.
		Scenes.Type (change.targetWorldCoordinatesAgain, "\b1");
		change.SubmitPW ();
		Engine.Run (0.2f);
		// The new password is stored as Base64 of its UTF-8 bytes. From then on "Password" is
		// refused and "Salasana1" accepted.
		Assert.Equal (Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes ("Salasana1")), PlayerPrefs.GetString ("Password"));
		Assert.False (change.gameObject.activeSelf);
		submit ("Password");
		Assert.True (question.pwInvalidNotifier.gameObject.activeSelf);
		submit ("Salasana1");
		Assert.False (question.pwInvalidNotifier.gameObject.activeSelf);
	}

	[Fact]
	public void SmallDisplayPartsFillTheirTexts ()
	{
		PlayerPrefs.SetInt ("SelectedLanguage", 1);
		PlatformDifferences splash = null;
		MoveTextBody body = null;
		ScrollUV scroll = null;
		Engine.Load (() => {
			Go ("Locale").AddComponent<LocaleManager> ();
			splash = Go ("Splash").AddComponent<PlatformDifferences> ();
			splash.MasterText = Text ("MasterText");
			splash.MasterBG = Go ("MasterBG").AddComponent<MeshRenderer> ();
			splash.GoldBG = new Material ();
			GameObject text = Go ("Text", null, 0, 2);
			text.AddComponent<MeshRenderer> ();
			text.transform.localScale = new Vector3 (4, 1, 1);
			body = text.AddComponent<MoveTextBody> ();
			body.padding = 0.5f;
			body.movable = Go ("Body").transform;
			scroll = Go ("Water").AddComponent<ScrollUV> ();
			scroll.gameObject.AddComponent<MeshRenderer> ();
		});
		// One second (60 frames) lets the movers advance. The text body's y is checked to three
		// decimals and the scroll offset to one.
		Engine.Run (1);
		Assert.Equal ("Aloita", splash.MasterText.text);
		Assert.Same (splash.GoldBG, splash.MasterBG.material);
		Assert.Equal (0.5f, body.movable.position.y, 3);
		Assert.Equal (0.5f, scroll.GetComponent<Renderer> ().material.mainTextureOffset.x, 1);

		// These components are added after the load and their setters are called directly, without
		// running a frame.
		listEntrySettings entry = Go ("Entry").AddComponent<listEntrySettings> ();
		entry.nimi = Text (); entry.aika = Text (); entry.puh = Text ();
		entry.SetName ("Ann"); entry.SetTime ("0:24.21"); entry.SetPhone ("+358401234567");
		Assert.Equal ("+358401234567", entry.puh.text);
		listError error = Go ("Error").AddComponent<listError> ();
		error.aika = Text (); error.maara = Text ();
		error.pos = Go ("Pos").transform;
		error.pos.gameObject.AddComponent<ErrorListPosition> ();
		// The six slash-separated parts become the first three parts as a date, four spaces, then
		// the last three joined by colons.
		error.SetTime ("10/12/2026/14/05/09");
		error.SetAmount ("5");
		error.SetPos (3, new[] { "a", "b" });
		Assert.Equal ("10/12/2026    14:05:09", error.aika.text);
		Assert.Equal ("Tuloksia: 5", error.maara.text);
		Assert.Equal (3, error.pos.GetComponent<ErrorListPosition> ().position);
	}
}
