/*
 * Drives the end-of-level result screen and the personal results screen through the test engine,
 * then checks what they show and what they store in PlayerPrefs. Result first runs the main menu
 * for one frame, then sets the static Counter values a finished round leaves. It builds every
 * object resultMenu looks up inside Engine.Load, and the first frame after that runs the menu's
 * startup. The tests then read rows through Row, press buttons found by name and read PlayerPrefs,
 * so each of them relies on the layout Result builds.
 */
using System;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	/// <summary>
	/// Set inside Result's load callback; the tests read it only after Result returns.
	/// </summary>
	resultMenu menu;

	/// <summary>
	/// Builds a row template with the four TextMesh children nimi, aika, virheet and sija, which
	/// Row and the tests read by name. It is registered as a prefab, which is why spawned rows
	/// carry the (Clone) name that one assertion checks.
	/// </summary>
	static Transform Entry (string name)
	{
		listEntry entry = Go (name).AddComponent<listEntry> ();
		entry.gameObject.AddComponent<MeshRenderer> ();
		entry.nimi = Text ("nimi", entry.transform); entry.aika = Text ("aika", entry.transform);
		entry.virheet = Text ("virheet", entry.transform); entry.sija = Text ("sija", entry.transform);
		Engine.Prefab (entry.gameObject);
		return entry.transform;
	}

	/// <summary>
	/// Shifts a button one unit along negative z, so it does not share a depth with the list and
	/// other objects left at z 0.
	/// </summary>
	static GameObject Front (GameObject button)
	{
		button.transform.position += new Vector3 (0, 0, -1);
		return button;
	}

	// The result scene after a level, with the result lists the main menu seeds.
	void Result (int level, float time, int faults = 1)
	{
		// The player's row and the saved personal result both carry this name, "Ann" in the
		// assertions.
		PlayerPrefs.SetString ("Username", "Ann");
		// Must run before the result scene loads, so the stored lists exist when the result menu
		// starts.
		Scenes.MainMenu ();
		Engine.Frame ();
		// These statics stand for the round just played and must be set before the load. The 250
		// coins appear only in the coin text: after a level 1 that unlocks no grade, goldCoins
		// stays 0.
		Counter.level = level;
		Counter.timer = time;
		Counter.faults = faults;
		Counter.levelCoins = 250;
		Load ("result");
		Engine.Load (() => {
			Go ("SimpleInput").AddComponent<SimpleInput> ();
			GameObject camera = Scenes.MainCamera ();
			camera.AddComponent<LocaleManager> ();
			menu = camera.AddComponent<resultMenu> ();
			GameObject list = Go ("ResultList", null, 0, 4);
			list.tag = "tag";
			list.AddComponent<BoxCollider> ();
			list.AddComponent<ScrollableView> ();
			menu.ResultList = list.transform;
			menu.Buttons = Go ("Buttons").transform;
			foreach (string name in new[] { "RetryLevel", "NextLevel", "Main menu" })
				Front (Button (name, -6 + 6 * Array.IndexOf (new[] { "RetryLevel", "NextLevel", "Main menu" }, name), -4)).transform.parent = menu.Buttons;
			Front (Button ("Ok", 6, 3));
			menu.listEntryPrefab = Entry ("Entry");
			menu.listEntryUserPrefab = Entry ("UserEntry");
			menu.currentLevel = Text (); menu.ExtraAmmoText1 = Text (); menu.ExtraAmmoText2 = Text ();
			menu.ExtraCoinText = Text (); menu.ExtraCoinTextGrade = Text ();
			menu.NextLevelInfo = Text (); menu.NextLevelInfoGrade = Text (); menu.GradeBonus = Text ();
			menu.heartIcon = Go ("Heart").transform; menu.heartIconGrade = Go ("HeartGrade").transform;
			menu.BG = Go ("BG").AddComponent<SpriteRenderer> ().transform;
			menu.Info = Go ("Info").transform;
			menu.GradeChange = Go ("GradeChange").transform;
			// Starts hidden; it shows only when the level unlocks a grade, as
			// ALevelPastAGradesThresholdUnlocksItWithItsBonus checks.
			menu.GradeChange.gameObject.SetActive (false);
			GradeTargetBox grades = Go ("GradeTarget").AddComponent<GradeTargetBox> ();
			grades.RookieTaulu = Animated ("Rookie").gameObject; grades.ChallengerTaulu = Animated ("Challenger").gameObject;
			grades.ProTaulu = Animated ("Pro").gameObject; grades.ProPlusTaulu = Animated ("ProPlus").gameObject;
			grades.MasterTaulu = Animated ("Master").gameObject;
			menu.GradeTarget = grades.transform;
			Go ("pronePoseTargetPad");
		});
		// This frame runs the menu's startup, which fills the list, the texts and the prefs that
		// the tests read.
		Engine.Frame ();
	}

	/// <summary>
	/// Reads the text of the named TextMesh child of the row at the given index.
	/// </summary>
	string Row (int index, string part) { return menu.ResultList.GetChild (index).Find (part).GetComponent<TextMesh> ().text; }

	[Fact]
	public void ResultScreenRanksTheTimeUnlocksTheNextGradeAndItsButtonsGoOn ()
	{
		Result (2, 28.1f);
		Assert.Equal (50, menu.ResultList.childCount);
		// A time of 28.1 against a leader at 27.89 puts Ann second, in the user prefab row, with a
		// gap of 28.1 − 27.89 = 0.21. Times show as minutes:seconds with two decimals.
		Assert.Equal ("0:27.89", Row (0, "aika"));
		Assert.Equal ("Ann", Row (1, "nimi"));
		Assert.Equal ("+0:00.21", Row (1, "aika"));
		Assert.Equal ("UserEntry(Clone)", menu.ResultList.GetChild (1).name);
		Assert.Equal ("Thomas Lee", Row (0, "nimi"));
		// Counter.level 2 is shown as Level 3, one above the stored index.
		Assert.Equal ("Level 3 results", menu.currentLevel.text);
		Assert.Equal ("Great shooting!", menu.ExtraAmmoText1.text);
		Assert.Equal ("Coins collected: 250", menu.ExtraCoinText.text);
		Assert.Equal ("Next level heart rate  +5", menu.NextLevelInfo.text);
		// The fourth colon-separated field holds the fault count;
		// OwnResultsShowEachLevelAndTheShotStatistics shows that field under virheet.
		Assert.StartsWith ("Ann:28.1:2:1:" + DateTime.Now.Day + "/", PlayerPrefs.GetString ("personalResults"));

		// Finishing level 2 unlocks mediumLevel and credits only its 600 bonus to goldCoins.
		Assert.Equal (1, PlayerPrefs.GetInt ("mediumLevel"));
		Assert.Equal (600, PlayerPrefs.GetInt ("goldCoins"));
		Assert.Equal ("Bonus 600", menu.GradeBonus.text);
		Assert.True (menu.GradeChange.gameObject.activeSelf && !menu.Buttons.gameObject.activeSelf);
		// The first Ok, pressed right after loading, leaves the grade panel up. After a second the
		// Challenger tablet plays "pysty" and one clip has played, and only the second Ok closes
		// the panel and shows the buttons.
		Press (GameObject.Find ("Ok"));
		Assert.True (menu.GradeChange.gameObject.activeSelf);
		Engine.Run (1);
		Assert.True (Playing (menu.GradeTarget.GetComponent<GradeTargetBox> ().ChallengerTaulu.transform, "pysty"));
		Assert.Single (Engine.PlayedClips);

		Press (GameObject.Find ("Ok"));
		Assert.True (menu.Buttons.gameObject.activeSelf && !menu.GradeChange.gameObject.activeSelf);

		// A drag that starts on the list at world (0, 2, 0) moves 100 pixels upward over three
		// frames. The list follows by 2 world units, checked to three decimals.
		Vector3 press = Camera.main.WorldToScreenPoint (new Vector3 (0, 2, 0));
		float top = menu.ResultList.position.y;
		Engine.Touch (press);
		Engine.Frame ();
		Engine.Touch (press + new Vector3 (0, 50, 0));
		Engine.Frame ();
		Engine.Touch (press + new Vector3 (0, 100, 0));
		Engine.Frame ();
		Engine.Frame ();
		Assert.Equal (top + 2, menu.ResultList.position.y, 3);
		// NextLevel moves on to level 3, zeroes the timer, faults and level coins, and loads
		// startAnimation.
		Press (GameObject.Find ("NextLevel"));
		Assert.Equal (3, Counter.level);
		Assert.Equal (0, Counter.timer + Counter.faults + Counter.levelCoins);
		Assert.Equal ("startAnimation", Application.loadedLevelName);
	}

	[Fact]
	public void ATimeOffTheListIsShownBelowItAsXX ()
	{
		Result (0, 499.5f, 4);
		// A time too slow for the 50 stored rows adds a 51st row at index 50, tagged Player, with
		// XX as its place. Its gap, 7:55.29 = 475.29 s below 499.5 s, implies a level-0 leader at
		// 24.21 s.
		Assert.Equal (51, menu.ResultList.childCount);
		Assert.Equal ("XX", Row (50, "sija"));
		Assert.Equal ("+7:55.29", Row (50, "aika"));
		Assert.Equal ("Player", menu.ResultList.GetChild (50).tag);
		Assert.Equal ("Many misses. Keep practising!", menu.ExtraAmmoText1.text);
		Assert.Contains (":52:4:", PlayerPrefs.GetString ("personalResults"));
		// Level 0 unlocks no grade, and the Info object is shown.
		Assert.Equal (0, PlayerPrefs.GetInt ("mediumLevel"));
		Assert.True (menu.Info.gameObject.activeSelf);
	}

	[Theory]
	[InlineData (1, 40f, "Ann:40:")]
	[InlineData (1, 60f, "Old:50:")]
	[InlineData (2, 60f, "Ann:60:")]
	public void PersonalBestIsKeptUnlessBeatenAndANewLevelIsAdded (int level, float time, string entry)
	{
		// Seeds results for two levels, at index 0 and 1, separated by a semicolon.
		PlayerPrefs.SetString ("personalResults", "Old:30:5:2:1/1/2026;Old:50:9:3:1/1/2026");
		Result (level, time);
		string[] levels = PlayerPrefs.GetString ("personalResults").Split (';');
		// Level 1 at 40 s beats the stored 50 and replaces it, while at 60 s the old 50 stays.
		// Level 2 appends a third entry, so the count is max(level + 1, 2).
		Assert.Equal (Math.Max (level + 1, 2), levels.Length);
		Assert.StartsWith ("Old:30:", levels [0]);
		Assert.StartsWith (entry, levels [level]);
	}

	[Theory]
	[InlineData (1, "", 0)]
	[InlineData (5, "proLevel", 1200)]
	[InlineData (8, "proplusLevel", 2000)]
	[InlineData (12, "masterLevel", 6000)]
	public void ALevelPastAGradesThresholdUnlocksItWithItsBonus (int level, string grade, int bonus)
	{
		// Presetting mediumLevel, and proLevel where the level is past 5, leaves only the grade at
		// this level's threshold new. Level 1 unlocks nothing, 5 gives pro with 1200, 8 proplus
		// with 2000 and 12 master with 6000.
		PlayerPrefs.SetInt ("mediumLevel", 1);
		PlayerPrefs.SetInt ("proLevel", level > 5 ? 1 : 0);
		PlayerPrefs.SetInt ("proplusLevel", level > 8 ? 1 : 0);
		Result (level, 200);
		Assert.Equal (bonus, PlayerPrefs.GetInt ("goldCoins"));
		Assert.Equal (grade != "", menu.GradeChange.gameObject.activeSelf);
		if (grade != "")
			Assert.Equal (1, PlayerPrefs.GetInt (grade));
	}

	[Theory]
	[InlineData ("RetryLevel", 4, "startAnimation")]
	[InlineData ("Main menu", 0, "mainMenu")]
	public void RetryAndMainMenuClearTheRound (string button, int level, string scene)
	{
		Result (4, 200);
		// Waiting a second before Ok matches the first test, where Ok closed the grade panel only
		// after time had run.
		Engine.Run (1);
		Press (GameObject.Find ("Ok"));
		Press (GameObject.Find (button));
		// Retry keeps level 4 while Main menu resets it to 0, and both clear the faults and the
		// timer.
		Assert.Equal (level, Counter.level);
		Assert.Equal (0, Counter.faults + Counter.timer);
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void OwnResultsShowEachLevelAndTheShotStatistics ()
	{
		// Two stored levels give two rows. Row 1's 81.5 s shows as 1:21.50, its fourth field 4
		// shows as virheet, and its place is its index + 1.
		PlayerPrefs.SetString ("personalResults", "Ann:24.2108:3:1:1/2/2026;Ann:81.5:12:4:2/2/2026");
		// 30 hits out of 40 stored shots give 75 %, and today's two shots with one hit give 50 %.
		PlayerPrefs.SetInt ("shots", 40);
		PlayerPrefs.SetInt ("shotsHit", 30);
		ShotCounterToday.AddShot ();
		ShotCounterToday.AddShot ();
		ShotCounterToday.AddHit ();
		UserResultMenu results = null;
		Engine.Load (() => {
			results = Scenes.MainCamera ().AddComponent<UserResultMenu> ();
			results.ResultPanel = Go ("ResultPanel").transform;
			results.ResultList = Go ("List", results.ResultPanel, 0, 4).transform;
			results.StatisticsPanel = Go ("StatisticsPanel").transform;
			results.listEntryPrefab = Entry ("Entry");
			results.AllShots = Text (); results.AllHits = Text (); results.AllPercentage = Text ();
			results.TodayShots = Text (); results.TodayHits = Text (); results.TodayPercentage = Text ();
			Front (Button ("Result list", -4, -4));
			Front (Button ("Shot statistics", 4, -4));
		});
		Engine.Frame ();
		Assert.Equal (2, results.ResultList.childCount);
		Assert.Equal ("2", results.ResultList.GetChild (1).Find ("sija").GetComponent<TextMesh> ().text);
		Assert.Equal ("1:21.50", results.ResultList.GetChild (1).Find ("aika").GetComponent<TextMesh> ().text);
		Assert.Equal ("4", results.ResultList.GetChild (1).Find ("virheet").GetComponent<TextMesh> ().text);
		Assert.False (results.StatisticsPanel.gameObject.activeSelf);

		// Each panel switch gets 0.2 s before its state is read, and switching back still shows
		// the two rows.
		Press (GameObject.Find ("Shot statistics"));
		Engine.Run (0.2f);
		Assert.False (results.ResultPanel.gameObject.activeSelf);
		Assert.Equal ("75 %", results.AllPercentage.text);
		Assert.Equal ("2", results.TodayShots.text);
		Assert.Equal ("50 %", results.TodayPercentage.text);
		Press (GameObject.Find ("Result list"));
		Engine.Run (0.2f);
		Assert.True (results.ResultPanel.gameObject.activeSelf);
		Assert.Equal (2, results.ResultList.childCount);
	}
}
