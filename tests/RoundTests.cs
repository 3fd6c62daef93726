/*
 * Plays the prone, standing and demo shooting rounds, the start animation and the seasonal scenery
 * through the test engine, then checks counters, stored prefs and scene changes. Round builds
 * every object the level, shooter, progress, gun icon and debug scripts read, writing some fields
 * by name through Set. It then runs 2.4 s so each test starts in play. Shots are GUI presses
 * through Shoot, and the static Counter values carry the state between shots, rounds and scenes.
 * Tests set the values a round reads at start before calling Round, and the others before the shot
 * that uses them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Counts the bullet holes a round leaves, as a marker on the bullet hole prefab.
public class BulletHoleMark : MonoBehaviour
{
	/// <summary>
	/// Never reset by the class itself. Round zeros it after the scene is built, because adding the
	/// mark to the hole template already runs Awake once; from then on it counts only the clones
	/// made during play.
	/// </summary>
	public static int count;
	void Awake () { count++; }
}

public class RoundTests : GameTest
{
	/// <summary>
	/// A single shared instance, so a target's UI texture can be checked by identity with
	/// Assert.Same.
	/// </summary>
	static readonly Texture2D HitTexture = new Texture2D ();
	GameObject aim, camera;
	GunIcons icons;
	/// <summary>
	/// Filled in target order by Round and by the demo test. Target i sits at x = −4 + 2i, so
	/// target 1 is at −4, in line with the aim's start.
	/// </summary>
	GameObject[] targets = new GameObject[5];
	/// <summary>
	/// Checked by identity against Stage1's sprite after the first round.
	/// </summary>
	Sprite halfDone = new Sprite ();

	/// <summary>
	/// GetField without binding flags finds only public fields, so each name must be a public field
	/// of the component's runtime type. A wrong name returns null and the call then throws.
	/// </summary>
	static void Set (object target, string field, object value) { target.GetType ().GetField (field).SetValue (target, value); }
	static object Get (object target, string field) { return target.GetType ().GetField (field).GetValue (target); }

	// Loads pronePositionLevel or standPositionLevel with the objects their scripts look up.
	void Round (bool prone)
	{
		Load (prone ? "pronePositionLevel" : "standPositionLevel");
		Engine.Load (() => {
			camera = Scenes.MainCamera ();
			Component level = prone ? camera.AddComponent<pronePositionLevel> () : (Component)camera.AddComponent<standPositionLevel> ();
			Set (level, "bulletSprite", Go ("Bullets").AddComponent<SpriteRenderer> ());
			Set (level, "bulletSprites", new Sprite[6]);
			Set (level, "shootingStage", new Texture2D[8]);
			Set (level, "shootText", Go ("ShootText").transform);
			Set (level, "nextText", Go ("NextText").transform);
			Set (level, "UserCoins", Text ("UserCoins"));

			// Targets stand at z 10 with the back collider at z 20 behind them, so a shot that
			// misses a target still strikes something.
			for (int i = 0; i < 5; i++) {
				targets [i] = Go ("Target" + (i + 1), null, -4 + 2 * i, 0);
				targets [i].transform.position = new Vector3 (-4 + 2 * i, 0, 10);
				targets [i].tag = "target1";
				targets [i].AddComponent<BoxCollider> ();
				targets [i].AddComponent<Animator> ();
			}
			GameObject back = Go ("BackCollider");
			back.transform.position = new Vector3 (0, 0, 20);
			back.AddComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);

			aim = Go ("Aim");
			// The aim starts at x −4, in line with target 1. Amplitude 0 keeps it from swaying,
			// which SightSwaysByAmplitudeAndTheDebugPanelActs checks.
			aim.transform.position = new Vector3 (-4, 0, -5);
			Component shooter = prone ? aim.AddComponent<raycastShootLvl1> () : (Component)aim.AddComponent<raycastShoot> ();
			aim.AddComponent<targetScript> ();
			aim.AddComponent<Sight> ().Amplitude = 0;
			aim.AddComponent<AudioSource> ();
			Set (shooter, prone ? "levelNumber1" : "levelNumber2", Go ("LevelNumber").AddComponent<SpriteRenderer> ());
			Set (shooter, "levelNumber", new Sprite[8]);
			Set (shooter, "Targets", Enumerable.Range (1, 5).Select (i => { GameObject ui = Go ("TargetUi" + i); ui.AddComponent<GUITexture> (); return ui; }).ToArray ());
			Set (shooter, "GuiHitTexture", HitTexture);
			GameObject hole = Go ("BulletHole");
			hole.AddComponent<BulletHoleMark> ();
			Set (shooter, "bulletHole", hole);
			Set (shooter, "bullethitz", Go ("BulletHitZ", null, 0, 0));
			GameObject floating = Go ("FloatingText");
			floating.AddComponent<TextMesh> ();
			floating.AddComponent<MeshRenderer> ();
			floating.AddComponent<FloatingText> ();
			Set (shooter, "FloatingTextPrefab", floating.transform);
			// Registered as prefabs so the shooter's copies appear as clones, such as the
			// FloatingText(Clone) read under the aim.
			Engine.Prefab (hole);
			Engine.Prefab (floating);

			LevelProgress progress = Go ("LevelProgress").AddComponent<LevelProgress> ();
			progress.stage1 = Go ("Stage1").AddComponent<SpriteRenderer> (); progress.stage2 = Go ("Stage2").AddComponent<SpriteRenderer> ();
			progress.stage3 = Go ("Stage3").AddComponent<SpriteRenderer> (); progress.stage4 = Go ("Stage4").AddComponent<SpriteRenderer> ();
			progress.halfDone = halfDone;
			progress.done = new Sprite ();
			Go ("spawnPoint");
			GunSelecter selecter = Go ("etuTahtain").AddComponent<GunSelecter> ();
			selecter.gameObject.AddComponent<MeshFilter> ();
			selecter.machineGun = Go ("MachinegunModel").transform; selecter.shotgun = Go ("ShotgunModel").transform; selecter.rinki = Go ("Rinki").transform;

			icons = Go ("GunIcons").AddComponent<GunIcons> ();
			icons.SelectedGunIcon = Go ("SelectedGun", null, -7, -4).AddComponent<SpriteRenderer> ();
			icons.SelectedGunIcon.gameObject.AddComponent<BoxCollider> ();
			icons.RifleIcon = Go ("Rifle", null, -5, -4).transform; icons.MachinegunIcon = Go ("Machinegun", null, -3, -4).transform;
			icons.ShotgunIcon = Go ("Shotgun", null, -1, -4).transform; icons.bgCollider = Go ("bgCollider").transform;
			icons.bgCollider.position = new Vector3 (0, 0, 5);
			icons.bgCollider.localScale = new Vector3 (20, 20, 1);
			// The gun icons and the background collider start inactive; pressing the selected-gun
			// icon shows them.
			foreach (Transform icon in new[] { icons.RifleIcon, icons.MachinegunIcon, icons.ShotgunIcon, icons.bgCollider }) {
				icon.gameObject.AddComponent<BoxCollider> ();
				icon.gameObject.SetActive (false);
			}
			icons.rifle = new Sprite (); icons.machinegun = new Sprite (); icons.shotgun = new Sprite ();
			ShootingGunLock locks = Go ("GunList").AddComponent<ShootingGunLock> ();
			locks.LockMachinegun = Go ("LockMachinegun").transform;
			locks.LockShotgun = Go ("LockShotgun").transform;
			icons.GunList = locks.transform;
			camera.AddComponent<DebugManager> ().GunSight = aim.GetComponent<Sight> ();
		});
		// Reset after the load, for the reason given at count.
		BulletHoleMark.count = 0;
		// Runs past the round's opening so that the first shot is scored.
		Engine.Run (2.4f);
	}

	// The shoot button (and, once the round is won, the continue button where it moves).
	static void Shoot (float x = 1700)
	{
		// x is the screen position; 900 is where the continue button sits once the round is won.
		Gui (x, 540);
	}

	[Fact]
	public void ProneRoundCountsAMissThenFiveHitsCreditsCoinsAndContinuesStanding ()
	{
		PlayerPrefs.SetInt ("goldCoins", 100);
		PlayerPrefs.SetInt ("extraBullets", 3);
		Round (true);
		// Raising target 1 by five units makes the first shot go into the back collider, counted
		// as one fault and no hit.
		targets [0].transform.position += new Vector3 (0, 5, 0);
		Shoot ();
		Assert.Equal (1, Counter.faults);
		Assert.Equal (0, Counter.roundHits);
		targets [0].transform.position -= new Vector3 (0, 5, 0);
		// Each 1.6 s wait lets the aim move to the next target; after the first hit it stands at x
		// −2, on target 2.
		Engine.Run (1.6f);

		Shoot ();
		Assert.Equal (1, Counter.roundHits);
		// A hit after a miss earns 1 to 75 coins, credited straight to goldCoins and shown as
		// "+coins" on a floating text under the aim.
		Assert.InRange (Counter.levelCoins, 1, 75);
		Assert.Equal (100 + Counter.levelCoins, PlayerPrefs.GetInt ("goldCoins"));
		Assert.Equal ("+" + Counter.levelCoins, aim.transform.Find ("FloatingText(Clone)").GetComponent<TextMesh> ().text);
		Assert.Same (HitTexture, ((GameObject[])Get (aim.GetComponent<raycastShootLvl1> (), "Targets")) [0].GetComponent<GUITexture> ().texture);
		Assert.True (Playing (targets [0].transform, "makuu"));
		Engine.Run (1.6f);
		Assert.Equal (-2f, aim.transform.position.x);
		for (int i = 1; i < 5; i++) {
			Shoot ();
			Engine.Run (1.6f);
		}
		Assert.Equal (5, Counter.roundHits);
		// Six shots were fired, the miss and five hits. The sixth took one of the three extra
		// bullets, the same way the extra-bullet test shows a shot past five does.
		Assert.Equal (2, PlayerPrefs.GetInt ("extraBullets"));
		Assert.Equal (1, Counter.roundCounter);
		Assert.Same (halfDone, GameObject.Find ("Stage1").GetComponent<SpriteRenderer> ().sprite);

		// The continue button at x 900 loads the standing round, resets roundHits and vibrates
		// once.
		Shoot (900);
		Engine.Run (1);
		Assert.Equal ("standPositionLevel", Application.loadedLevelName);
		Assert.Equal (0, Counter.roundHits);
		Assert.Equal (1, Engine.Vibrations);
	}

	[Theory]
	[InlineData (1.5f, 0, 0, 100)]
	[InlineData (3.5f, 1, 0, 55)]
	[InlineData (9f, 0, 2, 40)]
	[InlineData (2f, 5, 0, 0)]
	public void PointsFallWithTimeAndEarlierMisses (float timerCoin, int targetMisses, int machinegunMisses, int points)
	{
		Round (true);
		// Set 1/60 s below the listed time, allowing the clock to advance before the shot is
		// scored.
		Counter.timerCoin = timerCoin - 1f / 60;
		Counter.targetMisses = targetMisses;
		Counter.machinegunMisses = machinegunMisses;
		Shoot ();
		// Faster shots and fewer earlier misses pay more: 1.5 s clean pays 100, 3.5 s with one
		// target miss 55, 9 s with two machine-gun misses 40, and five target misses 0. Both miss
		// counts are cleared once the shot is scored.
		Assert.Equal (points, Counter.levelCoins);
		Assert.Equal (0, Counter.targetMisses + Counter.machinegunMisses);
	}

	[Fact]
	public void StandingRoundEndsTheRookieLevelOnTheResultScreen ()
	{
		// A roundCounter of 1 marks the prone round as done. Five standing hits raise it to 2, and
		// that ends this level on the result screen after two seconds.
		Counter.roundCounter = 1;
		Round (false);
		for (int i = 0; i < 5; i++) {
			Shoot ();
			Engine.Run (1.6f);
		}
		Assert.Equal (2, Counter.roundCounter);
		Engine.Run (2);
		Assert.Equal ("result", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (true, 0, 0, "standPositionLevel")]
	[InlineData (false, 3, 1, "startAnimation")]
	[InlineData (false, 4, 3, "result")]
	[InlineData (false, 7, 3, "startAnimation")]
	[InlineData (false, 10, 5, "result")]
	[InlineData (false, 13, 5, "startAnimation")]
	[InlineData (false, 13, 7, "result")]
	public void ARoundEndsTheLevelAfterItsLastRoundElseGoesOn (bool prone, int level, int roundCounter, string next)
	{
		// Each round adds one to roundCounter. A prone round always leads to the standing one.
		// Standing at level 3 goes on at 2, level 4 ends at 4, level 7 goes on at 4, level 10 ends
		// at 6, and level 13 goes on at 6 but ends at 8.
		Counter.level = level;
		Counter.roundCounter = roundCounter;
		Round (prone);
		// With four hits preset, the single shot here is the round's fifth hit.
		Counter.roundHits = 4;
		aim.GetComponent<targetScript> ().moveTarget2 ();
		aim.GetComponent<targetScript> ().moveTarget2 ();
		Shoot ();
		Engine.Run (1.5f);
		Shoot (900);
		Engine.Run (2);
		Assert.Equal (next, Application.loadedLevelName);
	}

	[Fact]
	public void ExtraBulletsAreUsedAfterFiveShotsAndBoughtWithCoins ()
	{
		PlayerPrefs.SetInt ("extraBullets", 1);
		Round (true);
		pronePositionLevel level = camera.GetComponent<pronePositionLevel> ();
		// With five shots already fired, the next shot draws on the extra bullets and takes the
		// last one.
		Counter.shots = 5;
		Shoot ();
		Assert.Equal (0, PlayerPrefs.GetInt ("extraBullets"));
		PlayerPrefs.SetInt ("goldCoins", 600);
		Engine.Run (1.6f);
		// With none left, the out-of-extra-ammo offer shows after the shot's delay.
		Assert.True (level.showOutOfExtraAmmo);

		// Buying at (500, 490) trades 600 coins for 10 extra bullets, and the next shot then uses
		// one of them.
		Gui (500, 490);
		Assert.Equal (10, PlayerPrefs.GetInt ("extraBullets"));
		Assert.Equal (0, PlayerPrefs.GetInt ("goldCoins"));
		Shoot ();
		Assert.Equal (9, PlayerPrefs.GetInt ("extraBullets"));

		PlayerPrefs.SetInt ("extraBullets", 0);
		PlayerPrefs.SetInt ("goldCoins", 1699);
		Engine.Run (1.6f);
		// With 1699 coins the purchase at (960, 490) is refused with the out-of-coin panel, and
		// (460, 440) closes it without charging.
		Gui (960, 490);
		Assert.True (level.showOutOfCoin);
		Gui (460, 440);
		Engine.Run (1);
		Assert.False (level.showOutOfCoin);
		Assert.Equal (1699, PlayerPrefs.GetInt ("goldCoins"));
	}

	[Theory]
	[InlineData (true, 700, "mainMenu")]
	[InlineData (true, 1200, "startAnimation")]
	[InlineData (false, 960, "standPositionLevel")]
	public void PauseMenuResumesEndsOrRestarts (bool prone, float button, string level)
	{
		Round (prone);
		// Two preset faults show which buttons keep the round's state: only the restart at x 1200
		// loads startAnimation and clears them.
		Counter.faults = 2;
		// (100, 60) opens the pause menu.
		Gui (100, 60);
		Assert.True ((bool)Get (camera.GetComponent (prone ? typeof(pronePositionLevel) : typeof(standPositionLevel)), "showMenu"));
		// The standing round's button at (960, 760) resumes play: the scene stays loaded and
		// showMenu turns off.
		Gui (button, button == 960 ? 760 : 540);
		Engine.Frame ();
		Assert.Equal (level, Application.loadedLevelName);
		Assert.Equal (level == "startAnimation" ? 0 : 2, Counter.faults);
		if (!prone)
			Assert.False (camera.GetComponent<standPositionLevel> ().showMenu);
	}

	[Fact]
	public void GunListBuysALockedGunThenSelectsItAndTheMachinegunFiresWithoutReload ()
	{
		PlayerPrefs.SetInt ("goldCoins", 10000);
		Round (true);
		// The first press on the locked machine gun spends all 10000 coins and removes its lock.
		// The second press selects it as gun 1, swaps the models and closes the list.
		Press (icons.SelectedGunIcon.gameObject);
		Assert.True (icons.RifleIcon.gameObject.activeSelf);
		Press (icons.MachinegunIcon.gameObject);
		Assert.Equal (0, PlayerPrefs.GetInt ("goldCoins"));
		Assert.False (GameObject.Find ("LockMachinegun"));
		Press (icons.MachinegunIcon.gameObject);
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedGun"));
		Assert.Same (icons.machinegun, icons.SelectedGunIcon.sprite);
		Assert.True (GameObject.Find ("MachinegunModel") && !GameObject.Find ("Rinki"));
		Assert.False (icons.MachinegunIcon.gameObject.activeSelf);

		// Two shots in a row both count as shots, but only one of them is scored as a hit or a
		// fault.
		Shoot ();
		Shoot ();
		Assert.Equal (2, Counter.shots);
		Assert.Equal (1, Counter.roundHits + Counter.faults);

		// With no coins left the shotgun cannot be bought: selectedGun stays 1 and the out-of-coin
		// panel shows.
		Press (icons.SelectedGunIcon.gameObject);
		Press (icons.ShotgunIcon.gameObject);
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedGun"));
		Assert.True (camera.GetComponent<pronePositionLevel> ().showOutOfCoin);
	}

	[Fact]
	public void ShotgunFiresFiveSpreadRays ()
	{
		PlayerPrefs.SetInt ("shotgunlock", 1);
		PlayerPrefs.SetInt ("selectedGun", 2);
		Round (false);
		// The wall at z 15 catches every ray, so one shotgun shot leaves five holes yet counts as
		// a single shot.
		GameObject wall = Go ("Wall");
		wall.transform.position = new Vector3 (0, 0, 15);
		wall.AddComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);
		Shoot ();
		Assert.Equal (5, BulletHoleMark.count);
		Assert.Equal (1, Counter.shots);
		Assert.True (GameObject.Find ("ShotgunModel"));
	}

	[Fact]
	public void SightSwaysByAmplitudeAndTheDebugPanelActs ()
	{
		Round (true);
		Sight sight = aim.GetComponent<Sight> ();
		// With amplitude 0 the aim stays at its start after a second.
		Engine.Run (1);
		Assert.Equal (new Vector3 (-4, 0, -5), aim.transform.position);
		// D opens the debug panel. Its buttons set the amplitude to 1000 and the tick rate to 55
		// per second, which makes the aim move, and (400, 840) puts the aim back at its start.
		Engine.Key (KeyCode.D);
		Engine.Frame ();
		Gui (400, 730);
		Assert.Equal (1000, sight.Amplitude);
		Gui (400, 1030);
		Assert.Equal (55, sight.timerTickPerSec, 1);
		Engine.Run (1);
		Assert.NotEqual (new Vector3 (-4, 0, -5), aim.transform.position);
		Gui (400, 840);
		Assert.Equal (new Vector3 (-4, 0, -5), aim.transform.position);

		// More debug buttons select gun 1 with zero reload time, set goldCoins to 10000 and then
		// set it to 0.
		Gui (980, 655);
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedGun"));
		Assert.Equal (0, camera.GetComponent<pronePositionLevel> ().reloadTime);
		Gui (1590, 755);
		Assert.Equal (10000, PlayerPrefs.GetInt ("goldCoins"));
		Gui (1590, 655);
		Assert.Equal (0, PlayerPrefs.GetInt ("goldCoins"));
	}

	/// <summary>
	/// Adds a SeasonSceneSelector with the eight scenery parts inactive, so after the frame
	/// GameObject.Find only finds the parts the selector turned on.
	/// </summary>
	SeasonSceneSelector Scenery ()
	{
		SeasonSceneSelector scenery = null;
		Engine.Load (() => {
			scenery = Scenes.MainCamera ().AddComponent<SeasonSceneSelector> ();
			foreach (string part in new[] { "TerrainWinter", "TerrainSummer", "BackgroundWinter", "BackgroundSummer", "Rain", "Snow", "RainGroundEffect", "LightningEffect" }) {
				Set (scenery, part, Go (part).transform);
				GameObject.Find (part).SetActive (false);
			}
			scenery.SceneLight = Go ("SceneLight").transform;
			scenery.skyboxclear = new Material (); scenery.skyboxfog = new Material ();
			scenery.skyboxevening = new Material (); scenery.skyboxnight = new Material ();
		});
		Engine.Frame ();
		return scenery;
	}

	[Fact]
	public void StartAnimationDrawsASunnyWinterMorningFirstShowsTheGunAndLoadsTheProneRound ()
	{
		PlayerPrefs.SetInt ("selectedGun", 2);
		Load ("startAnimation");
		fadeToBlack fade = null;
		Engine.Load (() => {
			GunSelecterAnimation guns = Go ("Guns").AddComponent<GunSelecterAnimation> ();
			guns.rifle = Go ("Rifle").transform; guns.machineGun = Go ("Machinegun").transform; guns.shotgun = Go ("Shotgun").transform;
			fade = Go ("Fade").AddComponent<fadeToBlack> ();
			Go ("Flash").AddComponent<flashControl> ().gameObject.AddComponent<Animator> ();
			Go ("Gun").AddComponent<gunRotate> ();
		});
		SeasonSceneSelector scenery = Scenery ();
		// With no stored choice, the selector writes weather 0, time 0 and season 1. That gives
		// winter terrain and background, no snow and the clear skybox.
		Assert.Equal (new[] { 0, 0, 1 }, new[] { "weather", "time", "season" }.Select (PlayerPrefs.GetInt));
		Assert.True (GameObject.Find ("TerrainWinter") && GameObject.Find ("BackgroundWinter") && !GameObject.Find ("TerrainSummer") && !GameObject.Find ("Snow"));
		Assert.Same (scenery.skyboxclear, RenderSettings.skybox);
		// A selectedGun of 2 shows the shotgun model and hides the rifle.
		Assert.True (GameObject.Find ("Shotgun") && !GameObject.Find ("Rifle"));

		// After 1.1 s of fading the overlay is fully opaque and the gun has turned; ChangeLevel
		// then loads the prone round.
		fade.Fade ();
		Engine.Run (1.1f);
		Assert.Equal (1, GameObject.Find ("iTween Camera Fade").GetComponent<GUITexture> ().color.a);
		Assert.NotEqual (Quaternion.identity, GameObject.Find ("Gun").transform.rotation);
		fade.ChangeLevel ();
		Assert.Equal ("pronePositionLevel", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (1, 0, 1, "TerrainWinter", "Snow")]
	[InlineData (0, 1, 1, "TerrainSummer", "Rain")]
	[InlineData (0, 2, 0, "TerrainSummer", "")]
	public void StoredWeatherTimeAndSeasonAreAppliedInTheRound (int season, int time, int weather, string terrain, string fall)
	{
		Load ("pronePositionLevel");
		// The prefs are set after Load but before Scenery's frame, which is when the selector
		// reads them.
		PlayerPrefs.SetInt ("season", season);
		PlayerPrefs.SetInt ("time", time);
		PlayerPrefs.SetInt ("weather", weather);
		SeasonSceneSelector scenery = Scenery ();
		Assert.True (GameObject.Find (terrain));
		Assert.True (fall == "" || GameObject.Find (fall));
		// Season 1 selects winter and 0 summer, and weather 1 adds snow in winter and rain in
		// summer. Time 1 gives the evening skybox, and time 2 the night one with the scene light
		// off. The rain ground effect stays off in each case.
		Assert.Same (time == 2 ? scenery.skyboxnight : time == 1 ? scenery.skyboxevening : scenery.skyboxclear, RenderSettings.skybox);
		Assert.Equal (time != 2, (bool)GameObject.Find ("SceneLight"));
		Assert.False (GameObject.Find ("RainGroundEffect"));
	}

	[Fact]
	public void DemoFiresFiveShotsByItselfAndAnyKeyReturnsToTheMenu ()
	{
		PlayerPrefs.SetInt ("DemoPlaying", 1);
		Load ("demoPositionLevel");
		raycastShootDemo shooter = null;
		GameObject root = null, back = null;
		Engine.Load (() => {
			GameObject demoCamera = Scenes.MainCamera ();
			demoPositionLevel demo = demoCamera.AddComponent<demoPositionLevel> ();
			demo.bulletSprite = Go ("Bullets").AddComponent<SpriteRenderer> ();
			demo.bulletSprites = new Sprite[6];
			demo.shootingStage = new Texture2D[1];
			demoCamera.AddComponent<DemoPlay> ();
			// The demo root parents the targets, the back collider and the holes, so its child
			// count also counts the holes.
			root = Go ("Demo");
			for (int i = 0; i < 5; i++) {
				targets [i] = Go ("Target" + (i + 1), root.transform, -4 + 2 * i, 0);
				targets [i].tag = "target1";
				targets [i].AddComponent<BoxCollider> ();
				targets [i].AddComponent<Animator> ();
			}
			Go ("spawnPoint");
			back = Go ("BackCollider", root.transform);
			back.transform.position = new Vector3 (0, 0, 20);
			back.AddComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);
			aim = Go ("Aim");
			aim.transform.position = new Vector3 (-4, 0, -5);
			shooter = aim.AddComponent<raycastShootDemo> ();
			aim.AddComponent<targetScript> ();
			aim.AddComponent<AudioSource> ();
			shooter.Targets = Enumerable.Range (1, 5).Select (i => { GameObject ui = Go ("TargetUi" + i); ui.AddComponent<GUITexture> (); return ui; }).ToArray ();
			shooter.GuiHitTexture = HitTexture;
			shooter.bulletHole = Go ("BulletHole");
			shooter.bullethitz = Go ("BulletHitZ");
			shooter.demoRoot = root.transform;
			Engine.Prefab (shooter.bulletHole);
		});
		// Nothing is fired in the first 2.9 s; after that the aim stands on the next target every
		// 3 s, checked for targets 2 to 5.
		Engine.Run (2.9f);
		Assert.Equal (0, Counter.shots);
		for (int shot = 2; shot <= 5; shot++) {
			Engine.Run (3);
			Assert.Equal (targets [shot - 1].transform.position.x, aim.transform.position.x);
			// Raising target 4 once the aim is on it makes that shot miss, so the first four shots
			// give a score of 3 and one fault.
			if (shot == 4)
				targets [3].transform.position += new Vector3 (0, 5, 0);
		}
		Assert.Equal (3, Counter.score);
		Assert.Equal (1, Counter.faults);
		// With target 5 raised and the back collider moved away, the fifth shot strikes nothing:
		// it counts as a shot but not as a fault, and it leaves no hole.
		targets [4].transform.position += new Vector3 (0, 5, 0);
		back.transform.position += new Vector3 (0, 200, 0);
		Engine.Run (1.2f);
		Assert.Equal (5, Counter.shots);
		Assert.Equal (1, Counter.faults);
		// the five targets, the back, and a hole for each of the four shots that struck something
		Assert.Equal (10, root.transform.childCount);
		Assert.True (targets [0].GetComponent<Animator> ().GetBool ("proneUp"));
		Assert.Equal (1, GameObject.Find ("iTween Camera Fade").layer / 5);
		// After 5.2 s more the demo root is gone, and a key press then loads the main menu.
		Engine.Run (5.2f);
		Assert.False (GameObject.Find ("Demo"));
		Engine.Key (KeyCode.Space);
		Engine.Frame ();
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}
}
