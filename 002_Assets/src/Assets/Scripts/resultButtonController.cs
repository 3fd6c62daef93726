/*
 * Handles taps on named 3D buttons across the menus, result screen, settings and shop: OnMouseDown
 * compares this GameObject's name against a series of separate checks and runs the branch that
 * matches. Game-start branches reset the static Counter fields and load the startAnimation scene,
 * differing in the Counter.level they leave. Shop branches check and spend the goldCoins value in
 * PlayerPrefs. Other branches forward to components on the main camera or found by GameObject
 * name, often through Invoke with a 0.1 s delay.
 */
using UnityEngine;



public class resultButtonController : MonoBehaviour {
	
	/// <summary>
	/// Runs when this object's collider is clicked or tapped; the checks are plain ifs, not
	/// else-ifs, and each string is different, so a given name runs at most one branch.
	/// </summary>
	void OnMouseDown(){
		
		if(name == "RetryLevel"){ //Retry level
			
			// On the result scene, while resultMenu shows its info panel, RetryLevel, NextLevel
			// and Main menu ignore taps until Ok closes the panel.
			if(Application.loadedLevelName == "result" && Camera.main.GetComponent<resultMenu>().showingInfo){
				return;
			}
			
			
			
			// hita animoi napin
			GameObject buttonBgRetryLevel = transform.Find("bg").gameObject;
			// Swaps the button background to the pressed material loaded from a Resources folder,
			// before the scene change below.
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBgRetryLevel.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
			
			
			// Retry clears all run counters but keeps Counter.level, so the same level restarts
			// from round 0.
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			// Retry, NextLevel and every play button start a run through the startAnimation scene.
			Application.LoadLevel("startAnimation");
		}
		
		if(name == "NextLevel"){  //Next level
			
			if(Application.loadedLevelName == "result" && Camera.main.GetComponent<resultMenu>().showingInfo){
				return;
			}
			
			
			
			//hita animoi napin
			GameObject buttonBgNextLevel = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBgNextLevel.GetComponent<MeshRenderer>().material = buttonPressed;

			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			// Only NextLevel raises the level, so level 2 becomes 3 before the run restarts.
			Counter.level++;
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("startAnimation");
		}
		
		if(name == "Main menu"){     //Main menu
			
			if(Application.loadedLevelName == "result" && Camera.main.GetComponent<resultMenu>().showingInfo){
				return;
			}
			
			GameObject buttonBg = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBg.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
		
			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			// Main menu also sets the level back to 0.
			Counter.level = 0;
			Counter.roundHits = 0; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("mainMenu");
		}
		if(name == "Exit"){       // Exit
			Application.Quit();
		}
		// The English button passes language index 0 and Suomi passes 1.
		if(name == "English"){
			LocaleManager.ChangeLanguage(0);
		}
		if(name == "Suomi"){
			LocaleManager.ChangeLanguage(1);
		}
		// The camera's SettingsMenu runs ChangeName 0.1 s later.
		if(name == "change name"){  // in settings / options
			Camera.main.GetComponent<SettingsMenu>().Invoke("ChangeName", 0.1f);
		}
		if(name == "acceptName"){
			
			print("test");
			// GameObject.Find only returns active objects, so nameChange must be showing when
			// acceptName is tapped.
			GameObject NameChanger = GameObject.Find("nameChange");
			NameChanger.GetComponent<NameChanger>().Invoke("SubmitName", 0.1f);
		}
		if(name == "submitName"){	// in UserName scene
			NamePrompt prompt = GameObject.Find("NamePrompt").GetComponent<NamePrompt>();
			// Passes both of NamePrompt's text fields to SubmitName.
			prompt.SubmitName(prompt.stringToEdit, prompt.stringToEditPhone);
		}
		if(name == "submitPW"){		// in settings
			pwQuestion question = GameObject.Find("pwQuestion").GetComponent<pwQuestion>();
			question.SubmitName(question.stringToEdit);
		}
		
		if(name == "Result list"){									// In end result screen
			Camera.main.GetComponent<UserResultMenu>().Invoke("ResultView", 0.1f);
			
		}
		if(name == "Shot statistics"){
			Camera.main.GetComponent<UserResultMenu>().Invoke("StatisticsView", 0.1f);
		}
		
		// The difficulty buttons differ only in the start level they set: rookie 0, medium 3, pro
		// 6, proplus 9, master 13; unlike Retry they have no result-screen guard.
		if(name == "play rookie"){     //Play
			
			
			//hita animoi napin
			GameObject buttonBg = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBg.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
			
			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			Counter.level = 0; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("startAnimation");
		}
		if(name == "play medium"){     //Play
			
			
			//hita animoi napin
			GameObject buttonBg = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBg.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
			
			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			Counter.level = 3; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("startAnimation");
		}
		if(name == "play pro"){     //Play
			
			
			//hita animoi napin
			GameObject buttonBg = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBg.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
			
			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			Counter.level = 6; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("startAnimation");
		}
		if(name == "play proplus"){     //Play
			
			
			//hita animoi napin
			GameObject buttonBg = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBg.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
			
			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			Counter.level = 9; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("startAnimation");
		}
		if(name == "play master"){     //Play
			
			
			//hita animoi napin
			GameObject buttonBg = transform.Find("bg").gameObject;
			Material buttonPressed = Resources.Load("ButtonbgSteelPressed",typeof(Material)) as Material;
			buttonBg.GetComponent<MeshRenderer>().material = buttonPressed;
			
			
			
			
			Counter.roundCounter = 0;
			Counter.score = 0;
			Counter.shots = 0;
			Counter.timer = 0;
			Counter.faults = 0;
			Counter.roundHits = 0; 
			Counter.level = 13; 
			Counter.levelCoins = 0;
			Counter.targetMisses = 0;
			Counter.machinegunMisses = 0;
			Application.LoadLevel("startAnimation");
		}
		
		
		// A locked difficulty button only opens the DifficultyLock popup with the localized text
		// for that key.
		if(name == "lock medium"){ //Difficulty locks
			GameObject panel = GameObject.Find("Difficulty buttons");
			panel.GetComponent<DifficultyLock>().showPopup = true;
			panel.GetComponent<DifficultyLock>().PopUpText.text =  Locale.GetStringByKey("MEDIUMLOCK");
		}
		if(name == "lock pro"){
			GameObject panel = GameObject.Find("Difficulty buttons");
			panel.GetComponent<DifficultyLock>().showPopup = true;
			panel.GetComponent<DifficultyLock>().PopUpText.text =  Locale.GetStringByKey("PROLOCK");
		}
		if(name == "lock proplus"){
			GameObject panel = GameObject.Find("Difficulty buttons");
			panel.GetComponent<DifficultyLock>().showPopup = true;
			panel.GetComponent<DifficultyLock>().PopUpText.text =  Locale.GetStringByKey("PROPLUSLOCK");
		}
		if(name == "lock master"){
			GameObject panel = GameObject.Find("Difficulty buttons");
			panel.GetComponent<DifficultyLock>().showPopup = true;
			panel.GetComponent<DifficultyLock>().PopUpText.text =  Locale.GetStringByKey("MASTERLOCK");
		}
		
		if(name == "Ok"){		//close info panel in end result screen
			// Ignores taps during the first second after the scene loads.
			if(Time.timeSinceLevelLoad<1f)return;
			Camera.main.GetComponent<resultMenu>().showingInfo = false;
			Camera.main.GetComponent<resultMenu>().Info.gameObject.SetActive(false);
			Camera.main.GetComponent<resultMenu>().GradeChange.gameObject.SetActive(false);
			Camera.main.GetComponent<resultMenu>().Buttons.gameObject.SetActive(true);
			Camera.main.GetComponent<resultMenu>().ResultList.gameObject.SetActive(true);
		}
		if(name == "cancel"){  // in settings / options
			GameObject OFFBUTTON = GameObject.Find("nameChange");
			OFFBUTTON.gameObject.SetActive(false);
		}
		// Shows the main menu's nameChange panel again, which cancel hides.
		if(name == "NameActivationArea"){   //in settings, opening the menu for settings
			Camera.main.GetComponent<mainMenuScript>().nameChange.gameObject.SetActive(true);
		}
		
		
		// Bullet packs cost 600 coins for 10, 1200 for 20 and 2000 for 50 extra bullets; with 700
		// coins, Bullets1 leaves 100 and adds 10. With too few coins only the SettingsMenu popup
		// is raised and nothing is spent.
		if(name == "Bullets1"){  // in shop locker
			int costs = 600;
			
			if(PlayerPrefs.GetInt("goldCoins")>=costs){   //10
						
						PlayerPrefs.SetInt("goldCoins",PlayerPrefs.GetInt("goldCoins")-costs);
						PlayerPrefs.SetInt("extraBullets",PlayerPrefs.GetInt("extraBullets")+10);
						
					}else{
						Camera.main.GetComponent<SettingsMenu>().showPopup = true;
					}
		
		}
		if(name == "Bullets2"){  // in shop locker
			int costs = 1200;
			
			if(PlayerPrefs.GetInt("goldCoins")>=costs){   //20
						
						PlayerPrefs.SetInt("goldCoins",PlayerPrefs.GetInt("goldCoins")-costs);
						PlayerPrefs.SetInt("extraBullets",PlayerPrefs.GetInt("extraBullets")+20);
						
					}else{
						Camera.main.GetComponent<SettingsMenu>().showPopup = true;
					}
		
		}
		if(name == "Bullets3"){  // in shop locker
			int costs = 2000;
			
			if(PlayerPrefs.GetInt("goldCoins")>=costs){   //50
						
						PlayerPrefs.SetInt("goldCoins",PlayerPrefs.GetInt("goldCoins")-costs);
						PlayerPrefs.SetInt("extraBullets",PlayerPrefs.GetInt("extraBullets")+50);
						
					}else{
						Camera.main.GetComponent<SettingsMenu>().showPopup = true;
					}
		
		}
		
		if(name == "Machinegun"){
			// The unlock charges only while the flag is not 1; once bought, further taps do
			// nothing, with no charge and no popup.
			if(PlayerPrefs.GetInt("machinegunlock")!=1){  //10000
				int costs = 10000;
			if(PlayerPrefs.GetInt("goldCoins")>=costs){
						
						
					
						
						PlayerPrefs.SetInt("goldCoins",PlayerPrefs.GetInt("goldCoins")-costs);
						PlayerPrefs.SetInt("machinegunlock",1);
						
					}else{
						Camera.main.GetComponent<SettingsMenu>().showPopup = true;
					}
			}
		}
		if(name == "Shotgun"){
			// Same unlock flow for the shotgun at 5000 coins.
			if(PlayerPrefs.GetInt("shotgunlock")!=1){  //5000
				int costs = 5000;
			if(PlayerPrefs.GetInt("goldCoins")>=costs){
						
						
					
						
						PlayerPrefs.SetInt("goldCoins",PlayerPrefs.GetInt("goldCoins")-costs);
						PlayerPrefs.SetInt("shotgunlock",1);
						
					}else{
						Camera.main.GetComponent<SettingsMenu>().showPopup = true;
					}
			}
		}
		
		 
		// IAP
	if(name == "Coins1")
		Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin1);

	// Each coin pack button starts an in-app purchase for its SKU through the IAPManager
	// singleton.
	if(name == "Coins2")
		Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin2);

	if(name == "Coins3")
		Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin3);

	if(name == "Coins4")
		Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin4);
		
	if(name == "Coins5")
		Singleton<IAPManager>.Instance.Purchase(IAPManager.SKU_Item.Coin5);
		
		// BX5
		if(name == "BX5Kuva"){
			// Opens a fixed external store page through Application.OpenURL.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.PelnoVan.BiathlonX5");
		}

}

	// for vibration
	void Vibrate(){
		// Triggers one device vibration through Handheld.Vibrate.
		Handheld.Vibrate();
	}
}
