/*
 * Runs one shooting round from a prone position. After a fade-in and a short delay it shows a
 * scaled shoot button, fires through raycastShootLvl1, counts shots and hits in the static
 * Counter, and turns the shoot button into a continue button once five hits land. When five shots
 * are spent without five hits, further shots draw on the extraBullets count in PlayerPrefs, and an
 * empty supply opens a store where ammo is bought with goldCoins, or coins through IAPManager. All
 * drawing and input happen in OnGUI on a 1920x1080 virtual canvas, gated by the waitTimeExpired
 * flag that the HoldOn coroutine sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class pronePositionLevel : MonoBehaviour {

	public Texture2D menuButton; public Texture2D shootButton; public AudioClip shotClip;
	public AudioClip machinegunShotClip; public AudioClip shotgunShotClip; public int shotCount;
	public int maxShots = 5; public int bulletAmt = 5; public SpriteRenderer bulletSprite;
	public Sprite[] bulletSprites; public Texture2D pronePosIcon; public float timer;
	public float reloadTime = 1.5f; public Texture2D[] shootingStage; public bool waitTimeExpired;
	public Texture2D continueIcon; public GUISkin gameStyle; public Transform shootText;
	public Transform nextText; private bool dontShoot; public bool hideShootButton;
	/// <summary>
	/// Horizontal position of the shoot button on the 1920-wide canvas; changeButtonIcon moves it
	/// from 1620 to 815.
	/// </summary>
	private int nappulaSij = 1620; private bool useExtraAmmo; public bool showExtraAmmoQuestion;
	public bool showMenu; public bool showOutOfExtraAmmo; private bool gameOver; private bool victory;
	public Texture2D ok; public Texture2D cancel; public Texture2D Ammo1;
	private int rankBonus1;
	private int rankBonus2;
	private int rankBonus3;
	private int rankBonus4;
	private int rankBonus5;
	public bool showOutOfCoin; public TextMesh UserCoins; public Texture2D CoinIcon;
	private GUIContent content1 = new GUIContent();
	private GUIContent content2 = new GUIContent();
	private GUIContent content3 = new GUIContent();
	private GUIContent content1coin = new GUIContent();
	private GUIContent content2coin = new GUIContent();
	private GUIContent content3coin = new GUIContent();
	private GUIContent content4coin = new GUIContent();
	private GUIContent content5coin = new GUIContent();
	/// <summary>
	/// Gold-coin prices for the x10, x30 and x100 ammo packs; a pack is bought only when goldCoins
	/// covers its price.
	/// </summary>
	private int Bullet1Cost = 600;
	private int Bullet2Cost = 1700;
	private int Bullet3Cost = 4000;
	/// <summary>
	/// Coin counts shown on the five coin store buttons, each followed by the matching bonus from
	/// RankBonus.
	/// </summary>
	private int Coin1Amount = 600;
	private int Coin2Amount = 1200;
	private int Coin3Amount = 2000;
	private int Coin4Amount = 6000;
	private int Coin5Amount = 12000;
	/// <summary>
	/// Price strings filled from IAPManager on each GUI call while the coin store is open.
	/// </summary>
	private string Coin1Cost;
	private string Coin2Cost;
	private string Coin3Cost;
	private string Coin4Cost;
	private string Coin5Cost;

	/// <summary>
	/// Passed to shootRay on every shot; Start overrides it from the selected gun.
	/// </summary>
	public int shootingType = GunType.Machinegun;

	/// <summary>
	/// Gives the bonus for coin bundle 1 to 5 as a base amount times a multiplier of 1 plus the
	/// four stored level values. For example, with mediumLevel and proLevel at 1 and the others at
	/// 0, the multiplier is 3, so bundle 2 gives 120 * 3 = 360. Any other bundle number falls to
	/// the default case.
	/// </summary>
	int RankBonus(int bundle)
	{
		int boxMultiplier = 1 + PlayerPrefs.GetInt("mediumLevel") + PlayerPrefs.GetInt("proLevel") + PlayerPrefs.GetInt("proplusLevel") + PlayerPrefs.GetInt("masterLevel");
		switch(bundle)
		{
		case 1: return 60 * boxMultiplier;
		case 2: return 120 * boxMultiplier;
		case 3: return 200 * boxMultiplier;
		case 4: return 600 * boxMultiplier;
		case 5: return 1200 * boxMultiplier;
		default: return 123;
		}
	}

	/// <summary>
	/// Computes the bonuses here because Start builds the coin button labels from them; the print
	/// writes all five to the log.
	/// </summary>
	void Awake(){
		rankBonus1 = RankBonus(1);
		rankBonus2 = RankBonus(2);
		rankBonus3 = RankBonus(3);
		rankBonus4 = RankBonus(4);
		rankBonus5 = RankBonus(5);
		print (rankBonus1 + " " + rankBonus2 + " " + rankBonus3 + " " + rankBonus4 + " " + rankBonus5);
	}

	void Start(){
		// Maps the stored gun index to reload time and shot type on the main camera's copy of this
		// component: 0 and 2 wait 1.5 s between shots, 1 has no wait, and only 2 uses shotgun
		// shots. Any other index keeps the inspector values.
		int select = PlayerPrefs.GetInt("selectedGun");
		switch(select)
		{
		case 0: Camera.main.GetComponent<pronePositionLevel>().reloadTime = 1.5f;
				Camera.main.GetComponent<pronePositionLevel>().shootingType = GunType.Machinegun; break;
		case 1: Camera.main.GetComponent<pronePositionLevel>().reloadTime = 0f;
			    Camera.main.GetComponent<pronePositionLevel>().shootingType = GunType.Machinegun; break;
		case 2: Camera.main.GetComponent<pronePositionLevel>().reloadTime = 1.5f;
			    Camera.main.GetComponent<pronePositionLevel>().shootingType = GunType.Shotgun; break;
		}

		//Buy more ammo button content
		content1.image = Ammo1;
		content1.text = " x10";
		content2.image = Ammo1;
		content2.text = " x30";
		content3.image = Ammo1;
		content3.text = " x100";	
		//Coin buy
		content1coin.image = CoinIcon;
		// With every level value at 0, the first label reads 600, then +60 bonus on the next line.
		content1coin.text = Coin1Amount + "\n+" + rankBonus1 + " bonus\n";
		content2coin.image = CoinIcon;
		content2coin.text = Coin2Amount + "\n+" + rankBonus2 + " bonus\n";
		content3coin.image = CoinIcon;
		content3coin.text = Coin3Amount + "\n+" + rankBonus3 + " bonus\n";
		content4coin.image = CoinIcon;
		content4coin.text = Coin4Amount + "\n+" + rankBonus4 + " bonus\n";
		content5coin.image = CoinIcon;
		content5coin.text = Coin5Amount + "\n+" + rankBonus5 + " bonus\n";

		// The fade texture is picked by the current round number, so Counter.roundCounter must be
		// a valid index into shootingStage.
		iTween.CameraFadeAdd (shootingStage [Counter.roundCounter], 100);
		iTween.CameraFadeFrom (2f, 2f);
		StartCoroutine ("HoldOn");
	}

	void OnDestroy(){
	}

	void Update(){

		// Seconds since the last counted shot; a new shot needs it to exceed reloadTime.
		timer += Time.deltaTime;
		// bulletAmt indexes the sprites directly, so bulletSprites needs bulletAmt + 1 entries;
		// shootBullets keeps it from going below zero.
		bulletSprite.sprite = bulletSprites [bulletAmt];
		//Quit the game when back button is pressed
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		// Rewritten every frame, so coins spent in the store show at once.
		UserCoins.text = PlayerPrefs.GetInt("goldCoins") + "";
	}
	//Skalaus
	public void AutoResize(int screenWidth, int screenHeight) { 
		// Scales all later GUI drawing so that coordinates given for a screenWidth by screenHeight
		// canvas fill the real screen; on a 960x540 screen both ratios are 0.5.
		Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
	}

	void OnGUI(){
		GUI.skin = gameStyle;
		GUI.skin.label.fontSize = 80;

		// Nothing is drawn until HoldOn sets waitTimeExpired, 2.3 seconds after Start.
		if (waitTimeExpired) {
			AutoResize (1920, 1080);
			int ScreenW = 1920;
			int ScreenH = 1080;

			if(!dontShoot){
				shootText.gameObject.SetActive(true);
			}
		
			// Five hits win the round. victory blocks the extra-ammo checks and the menu button,
			// and changeButtonIcon runs a second later.
			if(Counter.roundHits == 5){
				Invoke("changeButtonIcon", 1f);
				victory = true;
			}
		
			if(!showMenu){
				// Once the fifth shot misses the five-hit mark and reloading has ended, later
				// shots draw on extraBullets.
				if(Counter.shots == 5 && Counter.roundHits < 5 && !useExtraAmmo && timer > reloadTime && !gameOver && !victory){
					useExtraAmmo = true; 
				}
				// With no extra bullets left, the shoot button is hidden and the ammo store opens,
				// unless the coin store is already showing.
				if(useExtraAmmo && PlayerPrefs.GetInt("extraBullets") == 0 && timer > reloadTime && !gameOver && !victory && !showOutOfCoin){
					showOutOfExtraAmmo = true;
					hideShootButton = true;
				}
			}
		
			if(hideShootButton){
				shootText.gameObject.SetActive(false);
			}

			// RepeatButton returns true while held, so holding it keeps firing, spaced by
			// reloadTime. Its height is offset by a seventh of the stored scaleheight.
			if(!hideShootButton && GUI.RepeatButton(new Rect(nappulaSij, ScreenH/2 -80 + PlayerPrefs.GetFloat("scaleheight")/7, 290, 160),shootButton)){
			
				if(Counter.roundHits < 5){
					if (!dontShoot && timer > reloadTime) {
						// Only a shot that shootRay reports as fired raises the lifetime and daily
						// totals, spends an extra bullet in extra-ammo mode and restarts the
						// reload timer.
						bool isShot = raycastShootLvl1.instance.shootRay (shootingType);

						if (isShot) {
							PlayerPrefs.SetInt ("shots", (PlayerPrefs.GetInt ("shots") + 1));
							ShotCounterToday.AddShot (); //today's shots
							if (useExtraAmmo) {
								PlayerPrefs.SetInt ("extraBullets", (PlayerPrefs.GetInt ("extraBullets") - 1));
							}
							shootBullets ();
							Counter.shots++;	
							timer = 0.0f;
						}
					}
				}

				else if (timer > reloadTime) {
						// After five hits the same button acts as continue: it clears the round's
						// shot and hit counts and starts fadeAudio on raycastShootLvl1.
						Counter.shots = 0;
						Counter.roundHits = 0;
						raycastShootLvl1.instance.nextLevel = false;
						raycastShootLvl1.instance.StartCoroutine ("fadeAudio");
				}
			}
			
			// The prompt, the menu and both stores share this block; the menu button below is
			// drawn only while none of them is open and the round is not won.
			if(showExtraAmmoQuestion || showMenu || showOutOfExtraAmmo || showOutOfCoin){
			
				if(showExtraAmmoQuestion){
				
					GUI.Label(new Rect(ScreenW / 2 - 500, ScreenH / 2 - 350, 1000, 100),Locale.GetStringByKey("USEEXTRA"));
					
					if(GUI.Button(new Rect(ScreenW / 2 - 300, ScreenH / 2 - 60, 250, 120), ok)){
						useExtraAmmo = true;
						showExtraAmmoQuestion = false;
						hideShootButton = false;
					}
					// Declining extra ammo ends the game: the menu opens without its resume
					// button, because gameOver is set.
					if(GUI.Button(new Rect(ScreenW / 2 + 50, ScreenH / 2 - 60, 250, 120), cancel)){
						showExtraAmmoQuestion = false;
						showMenu = true;
						gameOver = true;
					}
				}
				
				if(showMenu){
				
					GUI.Label(new Rect(ScreenW / 2 - 500, ScreenH / 2 - 350, 1000, 100),Locale.GetStringByKey("MENU"));
					
					if(GUI.Button(new Rect(ScreenW / 2 - 500, ScreenH / 2 - 60, 450, 120),Locale.GetStringByKey("ENDGAME"))){
						// Destroys the object tagged "tag" before loading the main menu.
						Destroy(GameObject.FindGameObjectWithTag("tag"));
						Application.LoadLevel("mainMenu");
					}
					
					if(GUI.Button(new Rect(ScreenW / 2 + 50, ScreenH / 2 - 60, 450, 120),Locale.GetStringByKey("RESTART"))){
						// Resets the round, score, shot, timer, fault and hit counts before
						// replaying from the opening animation.
						Counter.roundCounter = 0;
						Counter.score = 0;
						Counter.shots = 0;
						Counter.timer = 0;
						Counter.faults = 0;
						Counter.roundHits = 0;
						Application.LoadLevel("startAnimation");
						
					}
					
					if(!gameOver && GUI.Button(new Rect(ScreenW / 2 - 150, ScreenH / 2 + 160, 300, 120),Locale.GetStringByKey("RESUME"))){
						showMenu = false;
						hideShootButton = false;
					}
				}
				
				if(showOutOfExtraAmmo){
					
					GUI.Label(new Rect(ScreenW / 2 - 500, ScreenH / 2 - 400, 1000, 100),Locale.GetStringByKey("BUYMORE"));
					if(GUI.Button(new Rect(ScreenW / 2 - 625, ScreenH / 2 - 150, 350, 200), content1)){
						// Each pack button charges its price only when goldCoins covers it;
						// otherwise it swaps to the coin store.
						if(PlayerPrefs.GetInt("goldCoins") >= Bullet1Cost){
							showOutOfExtraAmmo = false;
							hideShootButton = false;
							useExtraAmmo = true;
							AddAmmo(10);
							PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") - Bullet1Cost);
						}else{
							showOutOfCoin = true;
							showOutOfExtraAmmo = false;
						}
					}
					GUI.Label(new Rect(ScreenW / 2 - 720, ScreenH / 2 + 40, 400, 200), CoinIcon);
					GUI.Label(new Rect(ScreenW / 2 - 600 , ScreenH / 2 + 50, 400 , 200), Bullet1Cost + "");
					
					if(GUI.Button(new Rect(ScreenW / 2 - 175, ScreenH / 2 - 150, 350, 200), content2)){
						if(PlayerPrefs.GetInt("goldCoins") >= Bullet2Cost){
							showOutOfExtraAmmo = false;
							hideShootButton = false;
							useExtraAmmo = true;
							AddAmmo(30);
							PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") - Bullet2Cost);
						}else{
							showOutOfCoin = true;
							showOutOfExtraAmmo = false;
						}
					}
					GUI.Label(new Rect(ScreenW / 2 - 290, ScreenH / 2 + 40, 400, 200), CoinIcon);
					GUI.Label(new Rect(ScreenW / 2 - 150, ScreenH / 2 + 50, 400, 200), Bullet2Cost + "");
					
					if(GUI.Button(new Rect(ScreenW / 2 + 275, ScreenH / 2 - 150, 350, 200), content3)){
						if(PlayerPrefs.GetInt("goldCoins") >= Bullet3Cost){
							showOutOfExtraAmmo = false;
							hideShootButton = false;
							useExtraAmmo = true;
							AddAmmo(100);
							PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") - Bullet3Cost);
						}else{
							showOutOfCoin = true;
							showOutOfExtraAmmo = false;
						}
					}
					GUI.Label(new Rect(ScreenW / 2 + 160, ScreenH / 2 + 40, 400, 200), CoinIcon);
					GUI.Label(new Rect(ScreenW / 2 + 300, ScreenH / 2 + 50, 400, 200), Bullet3Cost + "");
					
					// Refusing to buy ends the game in the same way as declining the prompt.
					if(GUI.Button(new Rect(ScreenW / 2 - 350, ScreenH / 2 + 150, 700, 200), Locale.GetStringByKey("DONTBUYMORE"))){
						showOutOfExtraAmmo = false;
						showMenu = true;
						gameOver = true;
					}
				}

				if(showOutOfCoin){
					
					GUI.Label(new Rect(ScreenW / 2 - 500, ScreenH / 2 - 400, 1000, 100),Locale.GetStringByKey("BUYMORECOINS"));
					if(GUI.Button(new Rect(ScreenW / 2 - 650, ScreenH / 2 - 200, 400, 200), content1coin)){
						// Each coin button closes the store and restores the shoot button before
						// asking IAPManager for the matching bundle.
						hideShootButton = false;
						showOutOfCoin = false;
						Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin1);
					}

					if(GUI.Button(new Rect(ScreenW / 2 - 200, ScreenH / 2 - 200, 400, 200), content2coin)){
						hideShootButton = false;
						showOutOfCoin = false;
						Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin2);
					}
					
					if(GUI.Button(new Rect(ScreenW / 2 + 250, ScreenH / 2 - 200, 400, 200), content3coin)){
						hideShootButton = false;
						showOutOfCoin = false;
						Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin3);
					}

					if(GUI.Button(new Rect(ScreenW / 2 - 200, ScreenH / 2 + 100, 400, 200), content4coin)){
						hideShootButton = false;
						showOutOfCoin = false;
						Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin4);
					}
					
					if(GUI.Button(new Rect(ScreenW / 2 + 250, ScreenH / 2 + 100, 400, 200), content5coin)){
						hideShootButton = false;
						showOutOfCoin = false;
						Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin5);
					}
					
					if(GUI.Button(new Rect(ScreenW / 2 - 650, ScreenH / 2 + 150, 300, 150),Locale.GetStringByKey("BACK"))){
						hideShootButton = false;
						showOutOfCoin = false;
					}
					// Prices are looked up on every GUI call while this screen is open and drawn
					// in black under the coin buttons.
					IAPManager store = Singleton<IAPManager>.Instance;
					Coin1Cost = store.GetPrice(store.FindProduct(IAPManager.SKU_Item.Coin1));
					Coin2Cost = store.GetPrice(store.FindProduct(IAPManager.SKU_Item.Coin2));
					Coin3Cost = store.GetPrice(store.FindProduct(IAPManager.SKU_Item.Coin3));
					Coin4Cost = store.GetPrice(store.FindProduct(IAPManager.SKU_Item.Coin4));
					Coin5Cost = store.GetPrice(store.FindProduct(IAPManager.SKU_Item.Coin5));
					GUI.contentColor = Color.black;
					GUI.Label(new Rect(ScreenW / 2 - 650, ScreenH / 2 - 90, 500, 100), Coin1Cost);
					GUI.Label(new Rect(ScreenW / 2 - 200, ScreenH / 2 - 90, 500, 100), Coin2Cost);
					GUI.Label(new Rect(ScreenW / 2 + 250, ScreenH / 2 - 90, 500, 100), Coin3Cost);
					GUI.Label(new Rect(ScreenW / 2 - 200, ScreenH / 2 + 210, 500, 100), Coin4Cost);
					GUI.Label(new Rect(ScreenW / 2 + 250, ScreenH / 2 + 210, 500, 100), Coin5Cost);
				}
			}else if(!victory && GUI.Button(new Rect(10, 10 + PlayerPrefs.GetFloat("scaleheight"), 250, 120),menuButton)){
				showMenu = true;
				hideShootButton = true;
			}
		}
	}
	
	/// <summary>
	/// extraBullets is kept in PlayerPrefs, so bought ammo carries over to later rounds.
	/// </summary>
	void AddAmmo(int amount){
		PlayerPrefs.SetInt("extraBullets", (PlayerPrefs.GetInt("extraBullets") + amount));
	}
	
	/// <summary>
	/// Plays the firing sound for the stored gun at the spawnPoint object; other gun indexes play
	/// nothing. The displayed bullet count stops at zero, while shotCount keeps rising.
	/// </summary>
	void shootBullets(){
		GameObject shootingPoint = GameObject.Find("spawnPoint");
		int select = PlayerPrefs.GetInt("selectedGun");

			switch (select) {
			case 0: AudioSource.PlayClipAtPoint (shotClip, shootingPoint.transform.position);break;
			case 1: AudioSource.PlayClipAtPoint (machinegunShotClip, shootingPoint.transform.position);break;
			case 2: AudioSource.PlayClipAtPoint (shotgunShotClip, shootingPoint.transform.position);break;
			}

		if (bulletAmt > 0) {
			bulletAmt--;
		}
		shotCount++;
	}

	/// <summary>
	/// Waits 0.89 s, zeroes Counter.timerCoin, then waits 1.41 s more before enabling the GUI.
	/// </summary>
	IEnumerator HoldOn()
	{
		yield return new WaitForSeconds(0.89f);
		Counter.timerCoin = 0;
		yield return new WaitForSeconds(1.41f);
		waitTimeExpired = true;
		
	}
	/// <summary>
	/// Makes the shoot button a centred continue button (815 plus half its 290 width is 960, the
	/// middle of the 1920 canvas), swaps the shoot text for the next text, blocks firing through
	/// dontShoot and closes the menu.
	/// </summary>
	void changeButtonIcon()
	{
		shootButton = continueIcon;
		nappulaSij = 815;
		shootText.gameObject.SetActive(false);
		nextText.gameObject.SetActive(true);
		dontShoot = true;
		showMenu = false;
	}
}
