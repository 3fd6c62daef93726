/*
 * Runs one shooting round's controls and its saved economy. It reads the chosen gun from
 * PlayerPrefs to set the reload delay and shooting type, fades the round in, and only turns on the
 * immediate-mode GUI once a timed hold ends. Each OnGUI pass reads the shared Counter statics
 * (shots, roundHits, roundCounter) and the show and hide flags to pick one of these: the shoot
 * button, a pause menu, an extra-ammo shop or a coin shop. Successful shots come from
 * raycastShoot.instance.shootRay and then update PlayerPrefs counters, play a sound and step the
 * bullet sprite. Extra ammo is paid from the "goldCoins" balance, and coins are bought through the
 * IAPManager singleton.
 */
using UnityEngine;
using System.Collections;

public class standPositionLevel : MonoBehaviour {

	public Texture2D menuButton;
	public Texture2D shootButton;
	public AudioClip shotClip;
	public AudioClip machinegunShotClip;
	public AudioClip shotgunShotClip;
	public int shotCount;
	public SpriteRenderer bulletSprite;
	/// <summary>
	/// Indexed by bulletAmt every frame, so it needs at least bulletAmt + 1 entries (six with the
	/// default of 5).
	/// </summary>
	public  Sprite[] bulletSprites;
	public Texture2D standPosIcon;
	/// <summary>
	/// Seconds since the last successful shot. It is reset to 0 on each shot and compared with
	/// reloadTime before firing or continuing.
	/// </summary>
	public float timer;
	public Texture2D[] shootingStage;
	public int maxShots = 5;
	/// <summary>
	/// Counts down once per shot and stops at 0. It selects the bullet sprite shown.
	/// </summary>
	public int bulletAmt = 5;
	/// <summary>
	/// Set by HoldOn; until it is true, OnGUI draws nothing but the skin.
	/// </summary>
	public bool waitTimeExpired = false;
	public float reloadTime = 1.5f;
	public Texture2D continueIcon;

	public GUISkin gameStyle;
	public Transform shootText;
	public Transform nextText;
	/// <summary>
	/// Set by changeButtonIcon once the round is won, so the button no longer fires and the shoot
	/// text stays off.
	/// </summary>
	private bool dontShoot = false;
	public bool hideShootButton = false;
	/// <summary>
	/// Once true, every successful shot also takes one from the saved "extraBullets" count.
	/// </summary>
	private bool useExtraAmmo = false;
	public bool showExtraAmmoQuestion  = false;
	public bool showMenu = false;
	public bool showOutOfExtraAmmo = false;
	public bool showOutOfCoin = false;
	private bool gameOver = false;
	private bool victory = false;
	public Texture2D ok;
	public Texture2D cancel;
	private GUIContent content1 = new GUIContent();
	private GUIContent content2 = new GUIContent();
	private GUIContent content3 = new GUIContent();
	private GUIContent content1coin = new GUIContent();
	private GUIContent content2coin = new GUIContent();
	private GUIContent content3coin = new GUIContent();
	private GUIContent content4coin = new GUIContent();
	private GUIContent content5coin = new GUIContent();
	public Texture2D Ammo1;

	/// <summary>
	/// Extra-ammo prices, paid from the "goldCoins" PlayerPrefs balance.
	/// </summary>
	private int Bullet1Cost = 600;
	private int Bullet2Cost = 1700;
	private int Bullet3Cost = 4000;

	/// <summary>
	/// Coin bundle sizes, used only in the coin button labels here.
	/// </summary>
	private int Coin1Amount = 600;
	private int Coin2Amount = 1200;
	private int Coin3Amount = 2000;
	private int Coin4Amount = 6000;
	private int Coin5Amount = 12000;

	/// <summary>
	/// Filled in Awake so that Start can put the bonuses into the coin labels.
	/// </summary>
	private int rankBonus1;
	private int rankBonus2;
	private int rankBonus3;
	private int rankBonus4;
	private int rankBonus5;

	public TextMesh UserCoins;
	public int shootingType = GunType.Machinegun;

	/// <summary>
	/// The modifier is 1 plus four saved level values, and GetInt gives 0 for absent keys. For
	/// example, with mediumLevel and proLevel both 1 the modifier is 3, so bundle 2 gives 120 * 3 =
	/// 360.
	/// </summary>
	private int RankBonus(int bundle){
		
		int modifier = 1 + PlayerPrefs.GetInt("mediumLevel") + PlayerPrefs.GetInt("proLevel") + PlayerPrefs.GetInt("proplusLevel")  + PlayerPrefs.GetInt("masterLevel");
		
		switch(bundle){
		case 1:
			return 60 * modifier;
		case 2:
			return 120 * modifier;
		case 3:
			return 200 * modifier;
		case 4:
			return 600 * modifier;
		case 5:
			return 1200 * modifier;
		default:
			return 123;
		}
		
	}

	/// <summary>
	/// Awake runs before Start, so the bonuses are ready when Start builds the coin labels.
	/// </summary>
	void Awake(){
		rankBonus1 = RankBonus(1);
		rankBonus2 = RankBonus(2);
		rankBonus3 = RankBonus(3);
		rankBonus4 = RankBonus(4);
		rankBonus5 = RankBonus(5);
		
		print(rankBonus1 + " " + rankBonus2 + " " + rankBonus3 + " " +	rankBonus4 + " " + rankBonus5);
	}

	void Start () {



		// Both rifle and machinegun use the Machinegun shooting type and differ only in reload
		// time. With 0 reload, the held RepeatButton can fire on every GUI pass. Any other value
		// keeps the inspector values. The settings are written to the component on Camera.main.
		int gunType = PlayerPrefs.GetInt("selectedGun");
		switch(gunType){
		case 0://rifle
			Camera.main.GetComponent<standPositionLevel>().reloadTime = 1.5f;
			Camera.main.GetComponent<standPositionLevel>().shootingType = GunType.Machinegun;
			break;
		case 1://machinegun
			Camera.main.GetComponent<standPositionLevel>().reloadTime = 0f;
			Camera.main.GetComponent<standPositionLevel>().shootingType = GunType.Machinegun;
			break;
		case 2://shotgun
			Camera.main.GetComponent<standPositionLevel>().reloadTime = 1.5f;
			Camera.main.GetComponent<standPositionLevel>().shootingType = GunType.Shotgun;
			break;
		default:
			break;
		}




		content1.image = Ammo1;
		content1.text = " x10";

		content2.image = Ammo1;
		content2.text = " x30";

		content3.image = Ammo1;
		content3.text = " x100";

		content1coin.image = CoinIcon;
		content1coin.text = Coin1Amount + "\n" + "+" + rankBonus1 + " bonus\n";

		content2coin.image = CoinIcon;
		content2coin.text = Coin2Amount + "\n" + "+" + rankBonus2 + " bonus\n";

		content3coin.image = CoinIcon;
		content3coin.text = Coin3Amount + "\n" + "+" + rankBonus3 + " bonus\n";

		content4coin.image = CoinIcon;
		content4coin.text = Coin4Amount + "\n" + "+" + rankBonus4 + " bonus\n";
		
		content5coin.image = CoinIcon;
		content5coin.text = Coin5Amount + "\n" + "+" + rankBonus5 + " bonus\n";

		// The fade texture is picked by round, so shootingStage needs an entry for each
		// roundCounter value.
		iTween.CameraFadeAdd(shootingStage[Counter.roundCounter], 100);
		iTween.CameraFadeFrom(2f, 2f);
		StartCoroutine("HoldOn");

	}
	
	/// <summary>
	/// Resets Counter.timerCoin after 0.89 s and enables the GUI after 2.3 s in total.
	/// </summary>
	IEnumerator HoldOn(){
		yield return new WaitForSeconds(0.89f);
		Counter.timerCoin = 0;
		yield return new WaitForSeconds(1.41f);
		waitTimeExpired = true;
	}

	void OnDestroy(){
	}

	
	void Update () {
		bulletSprite.sprite = bulletSprites[bulletAmt];
		timer += Time.deltaTime;
		
		if (Input.GetKeyDown (KeyCode.Escape) ) {  //exit
			Application.Quit();
		}
		// Refreshed every frame, so the label picks up any balance change, including ones made by
		// purchases.
		UserCoins.text = PlayerPrefs.GetInt("goldCoins") + "";
	}

	
	/// <summary>
	/// Scales the GUI matrix so that layout coordinates in the given design size map onto the real
	/// screen. For example, a 1280x720 screen with a 1920x1080 design gives a scale of about 0.667
	/// on both axes.
	/// </summary>
	public void AutoResize(int screenWidth, int screenHeight)
	{
		
		Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
	}

	/// <summary>
	/// X position of the shoot button in 1920-wide design space. changeButtonIcon moves it.
	/// </summary>
	private int nappulaSij = 1620;
	void OnGUI(){

		GUI.skin = gameStyle;
		
		if(waitTimeExpired){

			AutoResize(1920, 1080);
			int scrWidth = 1920;
			int scrHeight = 1080;

			if(!dontShoot)
				shootText.gameObject.SetActive(true);
			
			// Only rounds 0 and 1 turn the button into a continue button. This Invoke is queued on
			// every GUI pass while the condition holds, and changeButtonIcon only sets fixed
			// values, so repeated calls give the same result.
			if(Counter.roundHits == 5 && Counter.roundCounter < 2)
				Invoke("changeButtonIcon" , 1f);
			
			if(Counter.roundHits == 5){
				hideShootButton = true;
				victory = true;
			}
			
			if(!showMenu && !hideShootButton){
				// After five counted shots without five hits, and once the reload has passed,
				// later shots switch to using saved extra bullets.
				if(Counter.shots == 5 && Counter.roundHits < 5 && !useExtraAmmo && timer > reloadTime && !gameOver && !victory){
					useExtraAmmo = true;
				}
				
				// With extra ammo needed and none left, the shop opens and the shoot button hides.
				if(useExtraAmmo && PlayerPrefs.GetInt("extraBullets") == 0 && timer > reloadTime && !gameOver && !victory && !showOutOfCoin){
					showOutOfExtraAmmo = true;
					hideShootButton = true;
				}
			}
			
			if(hideShootButton)
				shootText.gameObject.SetActive(false);

			if(!hideShootButton){
				// RepeatButton reports true on each pass while held. Its vertical position is
				// shifted by the saved "scaleheight" divided by 7.
				if(GUI.RepeatButton(new Rect(nappulaSij, scrHeight/2-80+PlayerPrefs.GetFloat("scaleheight")/7, 290, 160), shootButton)){
			
					// With five hits the same button acts as a continue control instead of firing.
					if(Counter.roundHits < 5){
						if(!dontShoot && timer > reloadTime){
								
							bool shot = raycastShoot.instance.shootRay(shootingType);
								
							if(shot){
								// The saved "shots" total is kept apart from Counter.shots, which
								// counts shots in the round.
								PlayerPrefs.SetInt("shots", PlayerPrefs.GetInt("shots") + 1);
								ShotCounterToday.AddShot();
								if(useExtraAmmo)
									PlayerPrefs.SetInt("extraBullets", PlayerPrefs.GetInt("extraBullets") - 1);
								shootBullets();
								Counter.shots++;
								Debug.Log("Laukaus " + Counter.shots);
								timer = 0;
							}
						}
					} else {
						//next level
						if(timer > reloadTime){
							
							// Clears the per-round counters before raycastShoot starts its
							// fadeAudio coroutine. This is still gated by reloadTime through
							// timer.
							Counter.shots = 0;
							Counter.roundHits = 0;
							raycastShoot.instance.nextLevel = false;

							raycastShoot.instance.StartCoroutine("fadeAudio");
						}
					}
				}
			}
		
		// While any panel is open, the menu button in the else branch is not drawn.
		if(showExtraAmmoQuestion || showMenu || showOutOfExtraAmmo || showOutOfCoin){
			
			if(showExtraAmmoQuestion){
				
				GUI.Label (new Rect (scrWidth/2 - 500, scrHeight/2 - 350, 1000, 100), Locale.GetStringByKey("USEEXTRA"));
				if(GUI.Button (new Rect (scrWidth/2 - 300, scrHeight/2 - 60, 250, 120), ok)) {
					
					useExtraAmmo = true;
					showExtraAmmoQuestion = false;
					hideShootButton = false;
					
				}
				// Declining extra ammo ends the game: the menu opens without its Resume button.
				if(GUI.Button (new Rect (scrWidth/2 + 50, scrHeight/2 - 60, 250, 120), cancel)) {
					showExtraAmmoQuestion = false;
					showMenu = true;
					gameOver = true;
				}	
				
			}
			
			if(showMenu){
				
				GUI.Label (new Rect (scrWidth/2 - 500, scrHeight/2 - 350, 1000, 100), Locale.GetStringByKey("MENU"));
				if(GUI.Button (new Rect (scrWidth/2 - 500, scrHeight/2 - 60, 450, 120), Locale.GetStringByKey("ENDGAME"))) {
					// Destroys the object tagged "tag" before loading the main menu scene.
					Destroy (GameObject.FindGameObjectWithTag("tag"));
					Application.LoadLevel("mainMenu");
				}	
				
				if(GUI.Button (new Rect (scrWidth/2 + 50, scrHeight/2 - 60, 450, 120), Locale.GetStringByKey("RESTART"))) {
					// Restart resets every Counter static used in this file, then loads the intro
					// scene.
					Counter.roundCounter = 0;
					Counter.score = 0;
					Counter.shots = 0;
					Counter.timer = 0;
					Counter.faults = 0;
					Counter.roundHits = 0;
					Application.LoadLevel("startAnimation");
				}	
				
				// Resume is offered only while the game is not over.
				if(!gameOver)
				if(GUI.Button (new Rect (scrWidth/2 - 150, scrHeight/2 +160, 300, 120), Locale.GetStringByKey("RESUME"))) {
					showMenu = false;
					hideShootButton = false;
				}
				
			}
			
			if(showOutOfExtraAmmo){
				
				GUI.Label (new Rect (scrWidth/2 - 500, scrHeight/2 - 400, 1000, 100), Locale.GetStringByKey("BUYMORE"));
				
				// Each buy button checks the balance, then adds ammo and deducts the price. If the
				// balance is short, it swaps to the coin shop instead. For example, with 1000
				// coins the first pack leaves 400, while the second (1700) opens the coin shop.
				if(GUI.Button (new Rect (scrWidth/2 - 625, scrHeight/2 - 150, 350, 200), content1)) {
					if(PlayerPrefs.GetInt("goldCoins") >= Bullet1Cost){
						showOutOfExtraAmmo = false;
						hideShootButton = false;
						useExtraAmmo = true;
						AddAmmo(10);
						PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") - Bullet1Cost);
					} else {
						showOutOfCoin = true;
						showOutOfExtraAmmo = false;
					}
				}	
				
				GUI.Label (new Rect ( scrWidth/2 - 720, scrHeight/2 + 40, 400, 200),CoinIcon);
				GUI.Label (new Rect ( scrWidth/2 - 600, scrHeight/2 + 50, 400, 200),Bullet1Cost+"");
				
				
				if(GUI.Button (new Rect (scrWidth/2 - 175, scrHeight/2 - 150, 350, 200), content2)) {
					if(PlayerPrefs.GetInt("goldCoins") >= Bullet2Cost){
						showOutOfExtraAmmo = false;
						hideShootButton = false;
						useExtraAmmo = true;
						AddAmmo(30);
						PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") - Bullet2Cost);
					} else {
						showOutOfCoin = true;
						showOutOfExtraAmmo = false;
					}
					
				}	
				
				GUI.Label (new Rect ( scrWidth/2 - 290, scrHeight/2 + 40, 400, 200),CoinIcon);
				GUI.Label (new Rect ( scrWidth/2 - 150, scrHeight/2 + 50, 400, 200),Bullet2Cost+"");
				
				if(GUI.Button (new Rect (scrWidth/2 + 275, scrHeight/2 - 150, 350, 200), content3)) {
					if(PlayerPrefs.GetInt("goldCoins") >= Bullet3Cost){
						showOutOfExtraAmmo = false;
						hideShootButton = false;
						useExtraAmmo = true;
						AddAmmo(100);
						PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") - Bullet3Cost);
					} else {
						showOutOfCoin = true;
						showOutOfExtraAmmo = false;
					}
					
				}	
				
				GUI.Label (new Rect ( scrWidth/2 + 160, scrHeight/2 + 40, 400, 200),CoinIcon);
				GUI.Label (new Rect ( scrWidth/2 + 300, scrHeight/2 + 50, 400, 200),Bullet3Cost+"");
				
				
				// Refusing to buy ends the game and shows the menu.
				if(GUI.Button (new Rect (scrWidth/2 - 350, scrHeight/2 + 150, 700, 200), Locale.GetStringByKey("DONTBUYMORE"))) {
					showOutOfExtraAmmo = false;
					
					showMenu = true;
					gameOver = true;
				}
				
				
				
			}
			
			if(showOutOfCoin){
				
				GUI.Label (new Rect (scrWidth/2 - 500, scrHeight/2 - 400, 1000, 100), Locale.GetStringByKey("BUYMORECOINS"));
				
				// Each bundle button closes the shop and brings back the shoot button before
				// requesting the store purchase.
				if(GUI.Button (new Rect (scrWidth/2 - 650, scrHeight/2 - 200, 400, 200), content1coin)) {
					hideShootButton = false;
					showOutOfCoin = false;
					Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin1);
				}	
				if(GUI.Button (new Rect (scrWidth/2 - 200, scrHeight/2 - 200, 400, 200), content2coin)) {
					hideShootButton = false;
					showOutOfCoin = false;
					Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin2);
				}	
				if(GUI.Button (new Rect (scrWidth/2 + 250, scrHeight/2 - 200, 400, 200), content3coin)) {
					hideShootButton = false;
					showOutOfCoin = false;
					Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin3);
				}	
				if(GUI.Button (new Rect (scrWidth/2 - 200, scrHeight/2 + 100, 400, 200), content4coin)) {
					hideShootButton = false;
					showOutOfCoin = false;
					Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin4);
				}	
				if(GUI.Button (new Rect (scrWidth/2 + 250, scrHeight/2 +  100, 400, 200), content5coin)) {
					hideShootButton = false;
					showOutOfCoin = false;
					Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin5);
				}	
				
				if(GUI.Button (new Rect (scrWidth/2 - 650, scrHeight/2 +  100, 300, 150), Locale.GetStringByKey("BACK"))) {
					hideShootButton = false;
					showOutOfCoin = false;
				}
				// Prices are asked from the store on every GUI pass while this panel is shown, and
				// kept as display strings.
				IAPManager store = Singleton<IAPManager>.Instance;
				Coin1Cost = store.GetPrice (store.FindProduct (IAPManager.SKU_Item.Coin1));
				Coin2Cost = store.GetPrice (store.FindProduct (IAPManager.SKU_Item.Coin2));
				Coin3Cost = store.GetPrice (store.FindProduct (IAPManager.SKU_Item.Coin3));
				Coin4Cost = store.GetPrice (store.FindProduct (IAPManager.SKU_Item.Coin4));
				Coin5Cost = store.GetPrice (store.FindProduct (IAPManager.SKU_Item.Coin5));
				GUI.contentColor = Color.black;
				
				GUI.Label (new Rect ( scrWidth/2 - 650, scrHeight/2 - 90, 500, 100),Coin1Cost);
				GUI.Label (new Rect ( scrWidth/2 - 200, scrHeight/2 - 90, 500, 100),Coin2Cost);
				GUI.Label (new Rect ( scrWidth/2 + 250, scrHeight/2 - 90, 500, 100),Coin3Cost);
				
				
				GUI.Label (new Rect ( scrWidth/2 - 200, scrHeight/2 + 210, 500, 100),Coin4Cost);
				GUI.Label (new Rect ( scrWidth/2 + 250, scrHeight/2 + 210, 500, 100),Coin5Cost);
			}
			
		} else {

			

			// The menu button is hidden once the round is won.
			if(!victory)
			if(GUI.Button (new Rect (10,10+PlayerPrefs.GetFloat("scaleheight"), 250, 120), menuButton)) {
				showMenu = true;
				hideShootButton = true;
			}
			
			
		}
		
	}
}
	/// <summary>
	/// Icon used on the coin bundle buttons and next to the ammo prices.
	/// </summary>
	public Texture2D CoinIcon;
	/// <summary>
	/// Store price strings, filled while the coin panel is drawn.
	/// </summary>
	private string Coin1Cost;
	private string Coin2Cost;
	private string Coin3Cost;
	private string Coin4Cost;
	private string Coin5Cost;
	
	/// <summary>
	/// Adds to the saved extra-bullet count. The buy handlers deduct coins after calling it.
	/// </summary>
	void AddAmmo (int amount){
		PlayerPrefs.SetInt("extraBullets", PlayerPrefs.GetInt("extraBullets") + amount);
	}
	
	/// <summary>
	/// Plays the selected gun's clip at the "spawnPoint" object, counts the shot and takes one from
	/// bulletAmt without going below 0.
	/// </summary>
	void shootBullets(){
		
		GameObject aseenPiippu=GameObject.Find("spawnPoint");
		
		
		// The saved gun choice is read again on each shot rather than reusing shootingType.
		// Unknown values play no sound.
		int selectedGun = PlayerPrefs.GetInt("selectedGun");
		switch(selectedGun){
		case 0:
			AudioSource.PlayClipAtPoint (shotClip, aseenPiippu.transform.position);
			break;
		case 1://machinegun
			AudioSource.PlayClipAtPoint (machinegunShotClip, aseenPiippu.transform.position);
			break;
		case 2://shotgun
			AudioSource.PlayClipAtPoint (shotgunShotClip, aseenPiippu.transform.position);
			break;
		default:
			break;
		}
		
		shotCount++;
		if(bulletAmt > 0){
			bulletAmt--;
		}
	}

	/// <summary>
	/// Turns the shoot button into the continue control and stops firing. At x 815 the 290-wide
	/// button spans 815 to 1105, centred on 960 of the 1920 design width.
	/// </summary>
	void changeButtonIcon(){
		shootButton = continueIcon;
		shootText.gameObject.SetActive(false);
		nextText.gameObject.SetActive(true);
		dontShoot = true;
		showMenu = false;
		nappulaSij = 815;
	}
}
