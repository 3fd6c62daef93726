/*
 * Handles a shot in a target-range level: shootRay casts either one ray straight ahead or five
 * rays with random offsets, and checks what they hit against the numbered targets "Target1",
 * "Target2" and so on. Progress lives in static Counter fields: roundHits picks which target is
 * current, and each scoring hit calls CalculatePoints, which turns the time since the last scoring
 * hit and the misses since then into coins, then resets them. Update feeds that timer every frame.
 * A scoring hit marks a GUI slot and has targetScript move the target after one second, and
 * reaching five round hits advances the round.
 */
using UnityEngine;
using System.Collections;

public class raycastShootLvl1 : MonoBehaviour {
	
	
	
	/// <summary>
	/// Played at once on a scoring hit or a first hit on the next target; missClip is played at
	/// once on misses, empty shots and hits on an already fallen target.
	/// </summary>
	public AudioClip hitClip;
	public AudioClip missClip;
	/// <summary>
	/// Played half a second after the shot by playOsuma on a hit; ohiAani is the delayed miss sound
	/// played by playOhi.
	/// </summary>
	public AudioClip osuuAani;
	public AudioClip ohiAani;
	/// <summary>
	/// Tag every shootable target must carry; in the single-ray branch any collider without it
	/// counts as a miss. A value set in the inspector replaces this default.
	/// </summary>
	public string tagCheck = "target1";
	
	public static raycastShootLvl1 instance;
	
	/// <summary>
	/// Set to true once roundHits reaches five; nothing here clears it.
	/// </summary>
	public bool nextLevel;
	public SpriteRenderer levelNumber1;
	/// <summary>
	/// Indexed by Counter.roundCounter in Start, so it needs at least roundCounter+1 entries.
	/// </summary>
	public Sprite[] levelNumber;
	
	/// <summary>
	/// Targets this component has knocked down, raised by one, or by two on a double advance; at
	/// five or more the attached AudioSource starts playing.
	/// </summary>
	public int hitCount;
	public Texture2D GuiHitTexture;
	public Texture2D GuiMissTexture;
	/// <summary>
	/// GUI slots, one per target and 0-based, so Target1 maps to Targets[0].
	/// </summary>
	public GameObject[] Targets;
	public GameObject bulletHole;
	public GameObject bullethitz;              //tämän myötä ammuttu reikä asetetaan Z akseliin.
	
	/// <summary>
	/// Cleared when the five-hit audio starts and set by fadeAudio after its volume ramp; fadeAudio
	/// loads the next scene only when it is true.
	/// </summary>
	public bool audioFinished = false;
	
	/// <summary>
	/// Keeps the first instance as the static reference; a later instance only logs an error and
	/// leaves instance pointing at the first.
	/// </summary>
	void Awake() {
	if (instance)
		Debug.LogError("SINGLETON ERROR");
 	else
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// Shows the sprite for the current round; an index past the end of levelNumber throws.
		levelNumber1.sprite = levelNumber[Counter.roundCounter];
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawRay(transform.position,Vector3.forward*1900,Color.green);
		// timer runs for the whole level, while timerCoin is reset by CalculatePoints after each
		// scoring hit and so measures the time since the last one.
		Counter.timer += Time.deltaTime;
		Counter.timerCoin += Time.deltaTime;
		
		
	}
	 
	public Transform FloatingTextPrefab;
	
	/// <summary>
	/// Creates a popup as a child of this object at a fixed local offset, showing "+points" in
	/// yellow for a hit or "-points" in red otherwise; 45 shows as "+45".
	/// </summary>
	void SpawnFloatingText(float points,bool hit)
	{
		var floatingText = (Transform) Instantiate(FloatingTextPrefab);
		floatingText.parent = transform;
		floatingText.transform.localPosition = new Vector3(-0.12f, -0.043f, -53.74893f);
		
		if(hit){
			floatingText.GetComponent<TextMesh>().text = "+" + points.ToString();
			floatingText.GetComponent<MeshRenderer>().material.color = Color.yellow;
		}else{
			floatingText.GetComponent<TextMesh>().text = "-" + points.ToString();
			floatingText.GetComponent<MeshRenderer>().material.color = Color.red;
		}
		
		
	}
	
	/// <summary>
	/// Set when the target after the current one (Target roundHits+2) falls first; the next hit on
	/// the current target then advances roundHits by two and clears it.
	/// </summary>
	public bool nextTargetHitted = false;
	
	/// <summary>
	/// Turns speed and misses into coins for one scoring hit. The bonus is 50 minus tenths of a
	/// second above 1.5 s, truncated toward zero and floored at 0: timerCoin 3.0 gives 50-15=35,
	/// timerCoin 1.0 gives 50+5=55. Then 50 plus the bonus loses 25 per target miss and 5 per
	/// machinegun miss and is clamped to 0..100: a bonus of 35 with one target miss and two
	/// machinegun misses gives 50+35-25-10=50.
	/// </summary>
	int CalculatePoints(){
		
		float timeMult = Counter.timerCoin-1.5f;
		
		int timeBonus = 50-(int)(timeMult*10);
		
		if(timeBonus<0){
			timeBonus = 0;
		}
		
		print("kolikko testi:  extra "+timeBonus+"   timeri "+(timeMult)+"   minus "+(int)(timeMult*10));
		int extraFault = Counter.machinegunMisses*5;
		int reducedPoints = 0;
		reducedPoints = 50+timeBonus-Counter.targetMisses*25-extraFault;
		
		if(reducedPoints < 0){
			reducedPoints = 0;
		}
		if(reducedPoints > 100){
			reducedPoints = 100;
		}
		
		// Resetting makes each scoring hit use only the time and misses gathered since the
		// previous one; a second call in the same shot sees timerCoin 0, a bonus of 65, and
		// returns the cap of 100.
		Counter.timerCoin=0f;
		Counter.targetMisses = 0;
		Counter.machinegunMisses = 0;
		
		
		return reducedPoints;
	}
	
	
	/// <summary>
	/// Fires one shot of the given type and returns true in both branches. A shootingType equal to
	/// GunType.Machinegun casts a single ray from this object's position along world forward; any
	/// other value takes the five-ray branch. Names are matched against roundHits: with roundHits
	/// 2, "Target3" is current, "Target2" is already down and "Target4" is the next one.
	/// </summary>
	public bool shootRay(int shootingType){
	
		
		if(shootingType==GunType.Machinegun){
			RaycastHit hit = new RaycastHit();
			
			Physics.Raycast(transform.position, Vector3.forward*900, out hit);
			
			
			
			
			if (hit.collider!=null){
					if (hit.collider.tag == tagCheck){	//jos osuu oikeaan määrättyyn taggiin. Jos osuu väärään taggiin, tapahtuva meininki seuraavalla else iffillä.
					
						
						
						PlayerPrefs.SetInt("shotsHit",PlayerPrefs.GetInt("shotsHit")+1); // for tutorial for beginners, raise "hit shots" -counter if target is hit
						ShotCounterToday.AddHit(); //Shots fired today -counter increment
						
					
				
						
						GameObject bulletInstance = Instantiate(bulletHole, hit.point, bulletHole.transform.rotation) as GameObject; //Laittaa bullethole palikan (transparentti seinä) niin että se näyttää siltä että osumapiste on reiän kohdalla.
						bulletInstance.transform.position = new Vector3(bulletInstance.transform.position.x,bulletInstance.transform.position.y, bullethitz.transform.position.z); //takimmaiseksi maaliksi.
						
						if (hit.collider.name == ("Target" + (Counter.roundHits+1))){ //jos osutaan maaliin, jolla on nimi "Target" sekä sitä edeltävä muuttujan roundHits numero, joka kertoo missä kierroksessa mennään. (+ koska alkaa numeroista 1 kohti 9, mutta listalla 0 kohti 8.)
				 		
					 		hit.collider.GetComponent<Animator>().Play("makuu"); //Play hit animation.
					 		
					 		Debug.Log ("Raycast hit object " + hit.transform.name);	
					 
					 		recoil();
					 		
							StartCoroutine(playOsuma());
							
							playAudio1();
					 
					 		Debug.Log ("osuma");
							
							int calculate = CalculatePoints();
							Counter.UpdateCoins(calculate);
							SpawnFloatingText(calculate,true);
					
							// Called before roundHits changes, so the 0-based slot of the target
							// just hit is marked: roundHits 2 marks Targets[2] for Target3.
							updateTargetUi(Counter.roundHits);
					 
					 		if(nextTargetHitted){ // for machinegun
					 			// The following target is already down, so the count skips past
					 			// both, and moveTarget2 is scheduled instead of moveTarget.
					 			Counter.roundHits+= 2;
					 			hitCount= hitCount+2;
					 			Counter.score+= 2;
					 			Invoke("callMoveTarget2", 1f);
					 			nextTargetHitted=false;
					 			print("double move");
					 		}else{
					 			Counter.roundHits++;
					 			hitCount++;
								Counter.score++;
								Invoke("callMoveTarget", 1f);
								print("one move");
					 		}
					 		
							// hitCount is not reset here, so each scoring hit at five or more
							// calls Play again.
							if(hitCount >= 5){
								audioFinished = false;
								GetComponent<AudioSource>().Play();
						
							}
						 }else{										
							
							if( hit.collider.name == ("Target" + Counter.roundHits)){ //Osu jo lyötyyn maaliin! (Aiemmin lyödyn)
								// A repeat hit on the fallen target gives only recoil and the miss
								// clip; it is not a fault and costs no points.
								recoil();	
								playAudio2();
							 }
						 	 if( hit.collider.name == ("Target" + (Counter.roundHits + 2))){ //for machinegun
								print("Hitted next target");
						 		// Only the first hit on the next target scores and marks slot
						 		// roundHits+1; roundHits itself waits until the current target is
						 		// hit.
						 		if(!nextTargetHitted){
							 		hit.collider.GetComponent<Animator>().Play("makuu");
							 		
									int calculate = CalculatePoints();
									Counter.UpdateCoins(calculate);
									SpawnFloatingText(calculate,true);
						 	
							 		updateTargetUi(Counter.roundHits+1);
							 		playAudio1();
									StartCoroutine(playOsuma());
						 		}else{
						 			playAudio2();
						 		}
						 		recoil();
						 		nextTargetHitted=true;
						 	}
						 							
						  	
						}
						 
				}else{
					// The back wall gets no bullet hole but still counts as a miss below.
					if(hit.collider.name != ("BackCollider")){
						GameObject bulletInstance = Instantiate(bulletHole, hit.point, bulletHole.transform.rotation) as GameObject;
						bulletInstance.transform.position = new Vector3(bulletInstance.transform.position.x,bulletInstance.transform.position.y, bullethitz.transform.position.z);
					}
						
					recoil();
					playAudio2();
					
					// selectedGun 0 costs 25 points at the next scoring hit through targetMisses
					// and plays the delayed miss sound; any other gun costs 5 points through
					// machinegunMisses.
					if(PlayerPrefs.GetInt("selectedGun")==0){
						StartCoroutine(playOhi());
						Counter.targetMisses++;
					}else{
						Counter.machinegunMisses++;
					}

					Counter.faults++;
				 
					Debug.Log ("ei osu");
					
				}
				 				
				
				
				
				
			}
			if( hit.collider == null){          // mitään ei ole osuttu. Faultit. Ei lähde yhtään mihinkään.
				recoil();
				Debug.Log ("Osu tyhjään");
				// Charged like a wrong-tag miss, with the same gun-dependent penalty, but with no
				// bullet hole since there is no hit point.
				Counter.faults++;
				
				playAudio2();
				
				if(PlayerPrefs.GetInt("selectedGun")==0){
					StartCoroutine(playOhi());
					Counter.targetMisses++;
				}else{
					Counter.machinegunMisses++;
				}
		
				
			}
			Debug.Log (Counter.score + "pistettä");
			// Checked after every shot: exactly five round hits finishes the round, raises
			// roundCounter, refreshes the LevelProgress object found by name and sets the prone
			// camera's reload time to 1.5 s.
			if(Counter.roundHits == 5){
				Counter.roundCounter++;			
				Debug.Log("Kierros "+Counter.roundCounter +" pelattu");
				nextLevel = true;
				GameObject LevelProgressGUI = GameObject.Find("LevelProgress");
				LevelProgressGUI.GetComponent<LevelProgress>().UpdateStages();
				
				Camera.main.GetComponent<pronePositionLevel>().reloadTime = 1.5f;
				
				
				
			}
			
			
			return true;
		}else{
			
			
			// Each ray starts from a random offset of up to 2.6 either way on x and 3 on y, and
			// rays are handled in order with roundHits read live, so rays after a scoring one see
			// the advanced target numbers.
			Vector3 pos = transform.position;
			
			// osuHit limits scoring of the current target to once per shot; osuNext records a
			// first hit on the next target; either one makes the whole shot count as a hit after
			// the loop.
			bool osuHit=false;
			bool osuNext=false;
			
			
			RaycastHit[] hits = new RaycastHit[5];
			for(int i=0; i<5; i++){
				
				float luku1 = Random.Range(-2.6f,2.6f);
				float luku2 = Random.Range(-3f,3f);
				
				
				
				Physics.Raycast(new Vector3(pos.x+luku1,pos.y+luku2,pos.z), Vector3.forward*900, out hits[i]);
				
				print("random1:"+luku1+"  random2: "+luku2);
					
				if (hits[i].collider!=null){
					// Every ray that hits anything but the back wall leaves a bullet hole, whether
					// tagged or not.
					if( hits[i].collider.name != ("BackCollider")){
						GameObject bulletInstance = Instantiate(bulletHole, hits[i].point, bulletHole.transform.rotation) as GameObject;
						bulletInstance.transform.position = new Vector3(bulletInstance.transform.position.x,bulletInstance.transform.position.y, bullethitz.transform.position.z);
						
						
					}
					
					print("kierros: "+i);
			
					if (hits[i].collider.tag == tagCheck){	//jos osuu oikeaan määrättyyn taggiin. Jos osuu väärään taggiin, tapahtuva meininki seuraavalla else iffillä.
						
						if (hits[i].collider.name == ("Target" + (Counter.roundHits+1))){ //jos osutaan maaliin, jolla on nimi "Target" sekä sitä edeltävä muuttujan roundHits numero, joka kertoo missä kierroksessa mennään. (+ koska alkaa numeroista 1 kohti 9, mutta listalla 0 kohti 8.)
							 
							if(!osuHit){ // Suodattaa ylimääräiset hitit yhden ampuskerran aikana.
								
							
							 
							 hits[i].collider.GetComponent<Animator>().Play("makuu"); //Play hit animation.
						 
							 int calculate = CalculatePoints();
							 Counter.UpdateCoins(calculate);
							 SpawnFloatingText(calculate,true);
							 
							 updateTargetUi(Counter.roundHits);
							 
							 //for machinegun
							 if(nextTargetHitted){

					 			Counter.roundHits+= 2;
					 			hitCount= hitCount+2;
					 			Counter.score+= 2;
					 			Invoke("callMoveTarget2", 1f);
					 			nextTargetHitted=false;
					 			print("double move");
					 		}else{
					 			Counter.roundHits++;
					 			hitCount++;
								Counter.score++;
								Invoke("callMoveTarget", 1f);
								print("one move");
					 		}
					 		
							if(hitCount >= 5){
								audioFinished = false;
								GetComponent<AudioSource>().Play();
							}
							 
							 	osuHit=true;
							}
						  	
						
						 	// Recoil, the hit clip and the log run for every ray on the current
						 	// target, even after osuHit has stopped further scoring.
						 	Debug.Log ("Raycast hit object " + hits[i].transform.name);	
					
							recoil();
					 
							playAudio1();
					 
							Debug.Log ("osuma");
						 }else{
							
							
							if( hits[i].collider.name == ("Target" + Counter.roundHits)){ //Osu jo lyötyyn maaliin! (Aiemmin lyödyn)
								// Example: with roundHits 0, ray 1 scores Target1 and roundHits
								// becomes 1; a later ray on Target1 now matches this name and gets
								// the miss clip.
								recoil();	
								playAudio2();
							 }
						 	 if( hits[i].collider.name == ("Target" + (Counter.roundHits + 2))){ //for machinegun
								
								print("Hitted next target");
						 		if(!nextTargetHitted){
							 		// Marks the shot as a hit even though roundHits does not move
							 		// yet.
							 		osuNext = true;
							 		hits[i].collider.GetComponent<Animator>().Play("makuu");
							 		
									int calculate = CalculatePoints();
									Counter.UpdateCoins(calculate);
									SpawnFloatingText(calculate,true);
						 	
							 		updateTargetUi(Counter.roundHits+1);
							 		playAudio1();
						 		}else{
						 			playAudio2();
						 		}
						 		recoil();
						 		nextTargetHitted=true;
						 	}
						 							
							
						}
						 
				}else{
					
					// A wrong-tag ray gives only recoil and the miss clip; misses are charged once
					// per shot after the loop, not per ray.
					recoil();
					
					playAudio2();
					
					Debug.Log ("Raycast hit object " + hits[i].transform.name);
					
					Debug.Log ("ei osu");
					
				}
				 				
				
				
				
				
			}
			if( hits[i].collider == null){          // mitään ei ole osuttu. Ei lähde yhtään mihinkään.
				recoil();
				
				Debug.Log ("Osu tyhjään");
				
				playAudio2();
				
				
				
			}
			Debug.Log (Counter.score + "pistettä");
			}
			// Same round-complete step as the single-ray branch, without the reload-time change.
			if(Counter.roundHits == 5){
				Counter.roundCounter++;			
				
				Debug.Log("Kierros "+Counter.roundCounter +" pelattu");
				nextLevel = true;
				
				GameObject LevelProgressGUI = GameObject.Find("LevelProgress");
				LevelProgressGUI.GetComponent<LevelProgress>().UpdateStages();
				
				
				
				
			}
			
			
			
				// A shot with any scoring ray counts once toward shotsHit and the daily counter;
				// otherwise it adds one fault and one target miss, 25 points at the next scoring
				// hit, whatever gun is selected.
				if(osuHit || osuNext){
					PlayerPrefs.SetInt("shotsHit",PlayerPrefs.GetInt("shotsHit")+1); // for tutorial for beginners, raise "hit shots" -counter if target is hit
					ShotCounterToday.AddHit(); //Shots fired today -counter increment
					
					// plays sounds
					
					StartCoroutine(playOsuma());
				}else{
					Counter.faults++;
					Counter.targetMisses++;
					StartCoroutine(playOhi());
				}
			
			
			
			
			return true;
		}
		
		
	}
	
	
	/// <summary>
	/// Pushes the view back through targetScript and schedules six recoilMoveBack calls 0.1 s
	/// apart, from 0.1 to 0.6 s; a five-ray shot can call this once per ray, stacking the scheduled
	/// calls.
	/// </summary>
	private void recoil(){
		
		targetScript.instance.recoilMove();
		
		targetScript.instance.Invoke("recoilMoveBack", 0.1f);
		targetScript.instance.Invoke("recoilMoveBack", 0.2f);
		targetScript.instance.Invoke("recoilMoveBack", 0.3f);
		targetScript.instance.Invoke("recoilMoveBack", 0.4f);
		targetScript.instance.Invoke("recoilMoveBack", 0.5f);
		targetScript.instance.Invoke("recoilMoveBack", 0.6f);
		
		
	}
	
	/// <summary>
	/// Waits half a second, then plays the hit sound once at this object's position; playOhi does
	/// the same with the miss sound.
	/// </summary>
	private IEnumerator playOsuma(){
		
		yield return new WaitForSeconds(0.5f);
      	AudioSource.PlayClipAtPoint(osuuAani, transform.position);
		
	}
	private IEnumerator playOhi(){
		
		yield return new WaitForSeconds(0.5f);
      	AudioSource.PlayClipAtPoint(ohiAani, transform.position);
		
	}
	
	private void playAudio1(){
		
		AudioSource.PlayClipAtPoint(hitClip, transform.position);
		
	}
	
	private void playAudio2(){
		
		AudioSource.PlayClipAtPoint(missClip, transform.position);
		
	}
	
	void updateTargetUi(int value){
		
		// value is a 0-based slot and must be below Targets.Length.
		Targets[value].GetComponent<GUITexture>().texture = GuiHitTexture;
	
		
	}
	
	/// <summary>
	/// Called by name through Invoke one second after a scoring hit, so its name must match those
	/// strings; callMoveTarget2 is the double-advance version.
	/// </summary>
	void callMoveTarget(){
		targetScript.instance.moveTarget(); //hittaaminen "instance" kautta, koska koko raycastShootista tehty instance (singletoni?) Tämän kautta voidaan kutsua funktiota, joka on scriptissä, jossa eri matemaattinen juttelu tapahtuu.
		}
	
	void callMoveTarget2(){
		targetScript.instance.moveTarget2();
		}
	
	
	void OnGUI() {
		
		
			
		
	}
	
	
	/// <summary>
	/// If the five-hit audio is still marked unfinished, vibrates once and lowers the AudioSource
	/// volume from 0.9 to 0.1 in nine steps 0.07 s apart, about 0.63 s, then marks it finished.
	/// Either way the volume ends at 0 and, since audioFinished is then true, the next scene loads.
	/// </summary>
	private IEnumerator fadeAudio(){
		
		if (!audioFinished){		
			
			Handheld.Vibrate();
		
		int i = 9;	
		while (i>0){
			GetComponent<AudioSource>().volume = i*0.1f;
			yield return new WaitForSeconds(.07f);
			Debug.Log("fading..");
			i--;
		}
		audioFinished = true;
		}
		
		GetComponent<AudioSource>().volume = 0;
		
		if(audioFinished)
		LoadLevel();
		
		
		
		
	}
	
	void LoadLevel(){
		// Loads by scene name, so standPositionLevel must be in the build's scene list.
		Application.LoadLevel("standPositionLevel");
	}
	
	
}
