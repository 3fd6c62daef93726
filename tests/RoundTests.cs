using System.Linq;
using UnityEngine;
using Xunit;

// Counts the bullet holes a round leaves, as a marker on the bullet hole prefab.
public class BulletHoleMark : MonoBehaviour
{
	public static int count;
	void Awake () { count++; }
}

public class RoundTests : GameTest
{
	static readonly Texture2D HitTexture = new Texture2D ();
	GameObject aim, camera;
	GameObject[] targets = new GameObject[5];
	Sprite halfDone = new Sprite ();

	static void Set (object target, string field, object value) { target.GetType ().GetField (field).SetValue (target, value); }
	static object Get (object target, string field) { return target.GetType ().GetField (field).GetValue (target); }

	// Loads pronePositionLevel or standPositionLevel with the objects their scripts look up.
	void Round (bool prone)
	{
		Engine.Load (() => {
			camera = Scenes.MainCamera ();
			Component level = prone ? camera.AddComponent<pronePositionLevel> () : (Component)camera.AddComponent<standPositionLevel> ();
			Set (level, "bulletSprite", Go ("Bullets").AddComponent<SpriteRenderer> ());
			Set (level, "bulletSprites", new Sprite[6]);
			Set (level, "shootingStage", new Texture2D[8]);
			Set (level, "shootText", Go ("ShootText").transform);
			Set (level, "nextText", Go ("NextText").transform);
			Set (level, "UserCoins", Text ("UserCoins"));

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
		});
		BulletHoleMark.count = 0;
		Engine.Run (2.4f);
	}

	// The shoot button (and, once the round is won, the continue button where it moves).
	static void Shoot (float x = 1700)
	{
		Gui (x, 540);
	}

	[Fact]
	public void ProneRoundCountsAMissThenFiveHitsCreditsCoinsAndContinuesStanding ()
	{
		PlayerPrefs.SetInt ("goldCoins", 100);
		PlayerPrefs.SetInt ("extraBullets", 3);
		Round (true);
		targets [0].transform.position += new Vector3 (0, 5, 0);
		Shoot ();
		Assert.Equal (1, Counter.faults);
		Assert.Equal (0, Counter.roundHits);
		targets [0].transform.position -= new Vector3 (0, 5, 0);
		Engine.Run (1.6f);

		Shoot ();
		Assert.Equal (1, Counter.roundHits);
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
		Assert.Equal (2, PlayerPrefs.GetInt ("extraBullets"));
		Assert.Equal (1, Counter.roundCounter);
		Assert.Same (halfDone, GameObject.Find ("Stage1").GetComponent<SpriteRenderer> ().sprite);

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
	[InlineData (2f, 3, 0, 20)]
	[InlineData (2f, 5, 0, 0)]
	public void PointsFallWithTimeAndEarlierMisses (float timerCoin, int targetMisses, int machinegunMisses, int points)
	{
		Round (true);
		Counter.timerCoin = timerCoin - 1f / 60;
		Counter.targetMisses = targetMisses;
		Counter.machinegunMisses = machinegunMisses;
		Shoot ();
		Assert.Equal (points, Counter.levelCoins);
		Assert.Equal (0, Counter.targetMisses + Counter.machinegunMisses);
	}

	[Fact]
	public void StandingRoundEndsTheRookieLevelOnTheResultScreen ()
	{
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
		Counter.level = level;
		Counter.roundCounter = roundCounter;
		Round (prone);
		Counter.roundHits = 4;
		aim.GetComponent<targetScript> ().moveTarget ();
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
		Counter.shots = 5;
		Shoot ();
		Assert.Equal (0, PlayerPrefs.GetInt ("extraBullets"));
		PlayerPrefs.SetInt ("goldCoins", 600);
		Engine.Run (1.6f);
		Assert.True (level.showOutOfExtraAmmo);

		Gui (500, 490);
		Assert.Equal (10, PlayerPrefs.GetInt ("extraBullets"));
		Assert.Equal (0, PlayerPrefs.GetInt ("goldCoins"));
		Shoot ();
		Assert.Equal (9, PlayerPrefs.GetInt ("extraBullets"));

		PlayerPrefs.SetInt ("extraBullets", 0);
		PlayerPrefs.SetInt ("goldCoins", 1699);
		Engine.Run (1.6f);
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
	[InlineData (false, 960, "")]
	public void PauseMenuResumesEndsOrRestarts (bool prone, float button, string level)
	{
		Round (prone);
		Counter.faults = 2;
		Gui (100, 60);
		Assert.True ((bool)Get (camera.GetComponent (prone ? typeof(pronePositionLevel) : typeof(standPositionLevel)), "showMenu"));
		Gui (button, button == 960 ? 760 : 540);
		Engine.Frame ();
		Assert.Equal (level, Application.loadedLevelName);
		Assert.Equal (level == "startAnimation" ? 0 : 2, Counter.faults);
		if (level == string.Empty)
			Assert.False (camera.GetComponent<standPositionLevel> ().showMenu);
	}
}
