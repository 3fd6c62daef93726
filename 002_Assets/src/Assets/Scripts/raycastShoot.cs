/*
 * Handles the player's shots in the shooting scene. shootRay casts one ray forward, or five
 * randomly spread rays for other gun types, and sorts each hit into one of five cases: the current
 * target, the one before, the one after, other scenery or nothing. Target scoring needs the
 * targets to be named "Target" plus a one-based number, with Counter.roundHits as the count
 * already cleared. A hit awards coins through CalculatePoints, marks a UI slot and asks
 * targetScript to move the target, while a miss raises Counter's miss counts, which lower the next
 * award. Once five targets are cleared, OnGUI uses Counter.level and Counter.roundCounter to
 * choose between reloading the round and opening the result scene.
 */
using UnityEngine;
using System.Collections;

public class raycastShoot : MonoBehaviour
{
		public string tagCheck = "target1";

		public bool gameOver;
		public AudioClip hitClip;
		public AudioClip missClip;
		public AudioClip osuuAani;
		public AudioClip ohiAani;

	/// <summary>
	/// Set by the first instance to wake; any later instance leaves it unchanged.
	/// </summary>
	public static raycastShoot instance;
	/// <summary>
	/// Set when the fifth target of a round is cleared; OnGUI acts on it, and gameOverWindow or
	/// gameContinue clears it.
	/// </summary>
	public bool nextLevel;
		public SpriteRenderer levelNumber2;


		/// <summary>
		/// Indexed by Counter.roundCounter in Start, so it needs a sprite for every round that can
		/// be reached.
		/// </summary>
		public Sprite[] levelNumber;

		/// <summary>
		/// Targets cleared by this instance; it grows by one or two per hit, like
		/// Counter.roundHits, and at five or more it starts the attached AudioSource.
		/// </summary>
		public int hitCount;

		public Texture2D GuiHitTexture;
		public Texture2D GuiMissTexture;
	
		public GameObject[] Targets;
	
		/// <summary>
		/// While true, Update advances both Counter timers; OnGUI turns it off once the game ends.
		/// </summary>
		public bool increaseTime = true;


		public GUISkin gameStyle;

		public GameObject bulletHole;
	public GameObject bullethitz;

	public bool audioFinished;

		public Transform FloatingTextPrefab;

	/// <summary>
	/// True after the target following the current one has been shot early; the next hit on the
	/// current target then advances two targets at once and clears the flag.
	/// </summary>
	public bool nextTargetHitted;


	void Awake()
	{
		if (instance) {
		} else {

			instance = this;
		}
	}
	void Start()
	{
		levelNumber2.sprite = levelNumber [Counter.roundCounter];
	}




	void Update() {

		Debug.DrawRay(transform.position, Vector3.forward * 1900,Color.green); 

		// Counter.timerCoin measures time since the last award, because CalculatePoints resets it
		// to zero.
		if (increaseTime) {
						Counter.timer += Time.deltaTime;
						Counter.timerCoin += Time.deltaTime;
				}
				
	}

	/// <summary>
	/// Shows the points as a child text mesh of the shooter at a fixed local offset: yellow with a
	/// plus sign when hit is true, red with a minus otherwise. Every call in this class passes
	/// true.
	/// </summary>
	void SpawnFloatingText(float points,bool hit) {
		Transform txt = Instantiate(FloatingTextPrefab) as Transform;
		txt.parent = transform;
		txt.transform.localPosition = new Vector3(-0.12f, -0.043f, -53.74893f);

		if (hit) {
			txt.GetComponent<TextMesh>().text = "+" + points.ToString();
			txt.GetComponent<MeshRenderer> ().material.color = Color.yellow;

		} else {
			txt.GetComponent<TextMesh>().text = "-" + points.ToString();
			txt.GetComponent<MeshRenderer> ().material.color = Color.red;
		}

	}


	/// <summary>
	/// Gives 50 base points plus a speed bonus of 50 minus one per tenth of a second past 1.5 s,
	/// less 25 per target miss and 5 per machine-gun miss, clamped to 0..100. Example: 2.0 s and
	/// one target miss give extra 50-5=45, so points are 50+45-25=70.
	/// </summary>
	int CalculatePoints(){

		float aftertimeOver = Counter.timerCoin - 1.5f;
		int extraPoints = 50 - (int)(aftertimeOver * 10);
		// Only the lower bound is clamped here, so a shot under 1.5 s raises the bonus above 50:
		// 0.5 s gives extra 60 and a total of 110, which the clamp below cuts to 100.
		if (extraPoints < 0) {
						extraPoints = 0;
				}
		print ("kolikko testi:  extra " + extraPoints + "   timeri " + aftertimeOver + "   minus " + (int)(aftertimeOver * 10));

		int points =  50 + extraPoints - Counter.targetMisses * 25 - Counter.machinegunMisses * 5;

		if (points < 0) {


						points = 0;
				}

		if (points > 100) {
						points = 100;
				}

		// Starts the next timing window and clears target misses; machinegunMisses is not reset
		// here, so it keeps lowering later awards.
		Counter.timerCoin = 0;
		Counter.targetMisses = 0;

		return points;

	}





	/// <summary>
	/// Always returns true. GunType.Machinegun fires one ray straight ahead; any other value fires
	/// the five-ray spread in the else branch.
	/// </summary>
	public bool shootRay(int shootingType)
		{

				// yhden osuman laukaus
				if (shootingType == GunType.Machinegun) {
				
						RaycastHit hit = new RaycastHit ();

						// The 900 only scales the direction; with no distance argument, Unity does
						// not limit the ray's length.
						Physics.Raycast (transform.position, Vector3.forward * 900, out hit); 
						Debug.DrawRay (transform.position, Vector3.forward * 900, Color.red);

							if (hit.collider != null) { 

				if (hit.collider.tag == tagCheck) {

				
					// Any collider carrying tagCheck counts as a hit for the saved and daily
					// statistics, even when it is not the target to be shot.
					PlayerPrefs.SetInt ("shotsHit", PlayerPrefs.GetInt ("shotsHit") + 1);
					ShotCounterToday.AddHit ();


					GameObject hole = Instantiate (bulletHole, hit.point, (bulletHole.transform.rotation)) as GameObject;
					// Keeps the hole's x and y at the impact point but moves it to the depth of
					// bullethitz, so every hole sits on one plane.
					hole.transform.position = new Vector3 (hole.transform.position.x, hole.transform.position.y, bullethitz.transform.position.z);
								
								// Targets are numbered from 1: with roundHits 2, the target to
								// shoot is Target3 and its UI slot is Targets[2].
								if (hit.collider.name == "Target" + (Counter.roundHits + 1)) {


											hit.collider.GetComponent<Animator> ().Play ("pysty");

											Debug.Log ("Raycast hit object " + hit.transform.name);
										
										recoil ();

										StartCoroutine (playOsuma ());

										playAudio1 ();

											Debug.Log ("osuma");

										int points = CalculatePoints ();
										Counter.UpdateCoins (points);
										SpawnFloatingText (points, true);

										updateTargetUi (Counter.roundHits);

										// If Target4 was shot early while Target3 was current,
										// hitting Target3 now takes roundHits from 2 to 4 and
										// moves on through callMoveTarget2.
										if (nextTargetHitted) {
												Counter.roundHits += 2;
												hitCount += 2;
												Counter.score += 2;

												// Invoke finds the method by its name string, so
												// renaming callMoveTarget or callMoveTarget2 stops
												// the move without a compile error.
												Invoke ("callMoveTarget2", 1f); 
												nextTargetHitted = false;

												print ("double move");


										} else {

												Counter.roundHits++;
												hitCount++;
												Counter.score++;

												Invoke ("callMoveTarget", 1f); 

												print ("one move");
										}



												
											if (hitCount >= 5) {
													audioFinished = false;
													GetComponent<AudioSource> ().Play ();
											}
	
								} else {

									// Shooting the target just cleared only plays recoil and the
									// miss sound; no miss counter is raised.
									if( hit.collider.name == "Target" + Counter.roundHits )
									{
										recoil();
									
										playAudio2();

									}

										// The target after the current one can be scored early
										// once. Repeat shots at it only play the miss sound, and
										// the flag makes the later hit on the current target skip
										// past it.
										if (hit.collider.name == "Target" + (Counter.roundHits + 2)) {

										print ("Hitted next target");

										if(!nextTargetHitted)
										{
												hit.collider.GetComponent<Animator> ().Play ("makuu");
												int points = CalculatePoints ();
												Counter.UpdateCoins (points);
												SpawnFloatingText (points, true);

												updateTargetUi (Counter.roundHits + 1);

												playAudio1 ();

												StartCoroutine (playOsuma ());
										}
										else
										{
												playAudio2 ();
												
										}
							

												recoil ();

												nextTargetHitted = true;
										}

								}
				} else {
					

									if( hit.collider.name != "BackCollider" ){
										GameObject hole = Instantiate (bulletHole, hit.point, (bulletHole.transform.rotation)) as GameObject;
										hole.transform.position = new Vector3 (hole.transform.position.x, hole.transform.position.y, bullethitz.transform.position.z);
									}

											recoil ();

											playAudio2 ();

											// A saved selectedGun of 0 takes the heavier
											// target-miss penalty and a delayed miss sound; any
											// other value raises the smaller machine-gun penalty.
											if (PlayerPrefs.GetInt ("selectedGun") == 0) {
												StartCoroutine (playOhi ());
												Counter.targetMisses++;
											} else {
												Counter.machinegunMisses++;
											}

									Counter.faults++;
											Debug.Log ("ei osu");
					
				}

								} 

					if (hit.collider == null) {
				
											recoil ();
						
											Debug.Log ("Osu tyhjään");
											Counter.faults++;

											playAudio2 ();

					if (PlayerPrefs.GetInt ("selectedGun") == 0) {
						StartCoroutine (playOhi ());
						Counter.targetMisses++;
					} else {
						Counter.machinegunMisses++;
					}
	
				}

					

						Debug.Log (Counter.score + " pistettä");


						// The check is for exact equality, so the round ends only when a shot
						// leaves roundHits at 5.
						if (Counter.roundHits == 5) {

				 
								Counter.roundCounter++;
								Debug.Log ("Kierros " + Counter.roundCounter + " pelattu");

								nextLevel = true;
	
						GameObject obj = GameObject.Find ("LevelProgress");
						obj.GetComponent<LevelProgress> ().UpdateStages ();

						Camera.main.GetComponent<standPositionLevel> ().reloadTime = 1.5f;


								}
				

		return true;
		}

				else {

				Vector3 hitPos = transform.position;
				bool hittedTarget = false;

				bool hittedNextTarget = false;
				RaycastHit[] hits = new RaycastHit[5];

				// Each pellet starts up to 2.6 off in x and 3 off in y from the shooter and flies
				// straight ahead.
				for (int i = 0; i < 5; i++) {
						float randomX = Random.Range (-2.6f, 2.6f);
						float randomNum = Random.Range (-3f, 3f);
						Physics.Raycast (new Vector3 (hitPos.x + randomX, hitPos.y + randomNum, hitPos.z), Vector3.forward * 900, out hits [i]);
						print ("random1:" + randomX + "  random2: " + randomNum);
						if (hits [i].collider != null) {
								if (hits [i].collider.name != "BackCollider") {
										GameObject hole = Instantiate (bulletHole, hits [i].point, (bulletHole.transform.rotation)) as GameObject;
										hole.transform.position = new Vector3 (hole.transform.position.x, hole.transform.position.y, bullethitz.transform.position.z);
								}

								print ("kierros: " + i);


				
				if (hits[i].collider.tag == tagCheck) {

																if (hits [i].collider.name == "Target" + (Counter.roundHits + 1)) {

					
						// hittedTarget limits scoring to one pellet per shot, but recoil and the
						// hit sound below still play for every pellet on that target. Because
						// roundHits advances inside the loop, later pellets are compared against
						// the new count.
						if (!hittedTarget) {

							hits [i].collider.GetComponent<Animator> ().Play ("makuu");

													int points = CalculatePoints ();
													Counter.UpdateCoins (points);
													SpawnFloatingText (points, true);

													updateTargetUi (Counter.roundHits);

													if (nextTargetHitted) {
														Counter.roundHits += 2;
														hitCount += 2;
														Counter.score += 2;
														
														Invoke ("callMoveTarget2", 1f); 
														nextTargetHitted = false;


														print ("double move");
													} else {
														
														Counter.roundHits++;
														hitCount++;
														Counter.score++;
														Invoke ("callMoveTarget", 1f); 

														print ("one move");
													}


											
												
											if (hitCount >= 5) {
													audioFinished = false;
													GetComponent<AudioSource> ().Play ();
											}
													
											hittedTarget = true;
						}
										Debug.Log ("Raycast hit object " + hits [i].transform.name);
										recoil ();

										playAudio1 ();

										Debug.Log ("osuma");
								
								} else {

					if( hits[i].collider.name == "Target" + Counter.roundHits )
					{
						recoil ();
		
						playAudio2 ();



					}

					if (hits[i].collider.name == "Target" + (Counter.roundHits + 2)) {
						
						print ("Hitted next target");
						
						if(!nextTargetHitted)
						{
							hittedNextTarget = true;
							hits[i].collider.GetComponent<Animator> ().Play ("makuu");

							int points = CalculatePoints ();
							Counter.UpdateCoins (points);
							SpawnFloatingText (points, true);
							
							updateTargetUi (Counter.roundHits+1);
							
							playAudio1 ();
						}
						else
						{
							playAudio2 ();
						}
						
		
						recoil ();
						
						nextTargetHitted = true;
					}
				}

			} else {
				
				recoil ();
				
				playAudio2 ();
				
					Debug.Log ("Raycast hit object " + hits [i].transform.name);
					Debug.Log ("ei osu");
				}
				}
					if(hits[i].collider == null){
						recoil ();
						
						Debug.Log ("Osu tyhjään");
						
						playAudio2 ();
					}
				
				
				Debug.Log (Counter.score + "pistettä");

				}

				if (Counter.roundHits == 5) {

					
					
					Counter.roundCounter++;
					Debug.Log ("Kierros " + Counter.roundCounter + " pelattu");
					
					nextLevel = true;
					
					GameObject obj = GameObject.Find ("LevelProgress");
					obj.GetComponent<LevelProgress> ().UpdateStages ();

					
				}


						// Statistics and the delayed sound are settled once per shot, after all
						// pellets. One scoring pellet counts the shot as a hit; otherwise it adds
						// one fault and one target miss, whichever gun is saved.
						if (hittedTarget || hittedNextTarget) {

								PlayerPrefs.SetInt ("shotsHit", PlayerPrefs.GetInt ("shotsHit") + 1);
								ShotCounterToday.AddHit ();

								StartCoroutine (playOsuma ());


				} else {
						Counter.faults ++;
						Counter.targetMisses++;
						StartCoroutine (playOhi ());
						
				}

				return true;

				}
	}


		/// <summary>
		/// Starts the recoil on targetScript's shared instance and schedules six recoilMoveBack
		/// calls 0.1 s apart, so the return takes 0.6 s.
		/// </summary>
		void recoil()
		{
		targetScript.instance.recoilMove();
		
		targetScript.instance.Invoke("recoilMoveBack",0.1f);
		targetScript.instance.Invoke("recoilMoveBack",0.2f);
		targetScript.instance.Invoke("recoilMoveBack",0.3f);
		targetScript.instance.Invoke("recoilMoveBack",0.4f);
		targetScript.instance.Invoke("recoilMoveBack",0.5f);
		targetScript.instance.Invoke("recoilMoveBack",0.6f);
		}

		/// <summary>
		/// Plays the hit sound half a second after the shot, at the shooter's position.
		/// </summary>
		IEnumerator playOsuma()
		{

				yield return new WaitForSeconds (0.5f);

				AudioSource.PlayClipAtPoint (osuuAani, transform.position);

		}

		IEnumerator playOhi()
		{
				
				yield return new WaitForSeconds (0.5f);
				
				AudioSource.PlayClipAtPoint (ohiAani, transform.position);
				
		}

/// <summary>
/// Looks up the object named spawnPoint on each call and plays the hit clip there, so the scene
/// must contain it.
/// </summary>
void playAudio1() {

						GameObject spawnPoint = GameObject.Find ("spawnPoint");

						
						AudioSource.PlayClipAtPoint (hitClip, spawnPoint.transform.position);

				}
				
				void playAudio2() {

						AudioSource.PlayClipAtPoint (missClip, transform.position);
				}


		/// <summary>
		/// value is the zero-based slot of the target just cleared and must lie within Targets.
		/// </summary>
		void updateTargetUi(int value) {

						Targets[value].GetComponent<GUITexture>().texture = GuiHitTexture;

		}
		
		void callMoveTarget() {
		
		targetScript.instance.moveTarget();
		}

		void callMoveTarget2() {
			
			targetScript.instance.moveTarget2();
		}
	
		
		/// <summary>
		/// From the second round on, a won round is judged by Counter.level. Below 3 the game ends;
		/// levels 3–5 end at round 4, 6–12 at round 6, and 13 up at round 8; any other round
		/// continues after 2 s. Example: level 7 with roundCounter 3 continues, while roundCounter
		/// 6 opens the result scene. OnGUI runs on every GUI event, so the Invoke is queued again
		/// until the delayed call clears nextLevel.
		/// </summary>
		void OnGUI() {
		
		GUI.skin = gameStyle;



				if (nextLevel && Counter.roundCounter >= 2) {

			
						gameOver = true;

			if(Counter.level < 3)
			{
					increaseTime = false;
						Invoke ("gameOverWindow", 2.5f);
			}
						if (Counter.level >= 3 && Counter.level < 6) {
						if(Counter.roundCounter != 4)
						{
						Invoke("gameContinue", 2f);
						}
						else{
		
								increaseTime = false;
						Invoke ("gameOverWindow", 2.5f);
						}
						}
			if (Counter.level >= 6 && Counter.level < 9) {
				if(Counter.roundCounter != 6)
				{
					Invoke("gameContinue", 2f);
				}
				else{
					
					increaseTime = false;
					Invoke ("gameOverWindow", 2.5f);
				}
			}
			if (Counter.level >= 9 && Counter.level < 13) {
				if(Counter.roundCounter != 6)
				{
					Invoke("gameContinue", 2f);
				}
				else{
					
					increaseTime = false;
					Invoke ("gameOverWindow", 2.5f);
				}
			}
			if (Counter.level >= 13) {
				if(Counter.roundCounter != 8)
				{
					Invoke("gameContinue", 2f);
				}
				else{
					
					increaseTime = false;
					Invoke ("gameOverWindow", 2.5f);
				}
			}
				}

		}

		void gameOverWindow()
		{
		if(gameOver)
		{
			nextLevel = false;

					
			Application.LoadLevel ("result");
		}
		}


		/// <summary>
		/// Clears the per-round counts before reloading the start animation; roundCounter is kept,
		/// so Start shows the next round's sprite.
		/// </summary>
		void gameContinue()
		{
			
		if(gameOver)
		{

			Counter.shots = 0;
			Counter.roundHits = 0;
			
			nextLevel = false;

			Application.LoadLevel ("startAnimation");
			
		}
			
		}

		/// <summary>
		/// Vibrates, lowers the AudioSource volume from 0.9 to 0.1 in nine steps 0.07 s apart, then
		/// mutes it and loads pronePositionLevel. If audioFinished is already true, it skips the
		/// fade and loads at once.
		/// </summary>
		IEnumerator fadeAudio()
		{
		
				if (!audioFinished) {

						Handheld.Vibrate ();


						for (int i=9; i > 0; i--) {
							
								GetComponent<AudioSource> ().volume = i * 0.1f;
							
								yield return new WaitForSeconds (0.07f);
							
						}

						audioFinished = true;
				}
		 
				GetComponent<AudioSource> ().volume = 0f;

				if (audioFinished) {
						LoadLevel ();
						
				}


		}

		void LoadLevel ()
		{
				Application.LoadLevel ("pronePositionLevel");
		}
	
}
