using UnityEngine;

/// <summary>
/// Splash screen setup: localized "START" text and the gold background material.
/// </summary>
public class PlatformDifferences : MonoBehaviour {

		//MATERIALS AND VALUES
		public Material SteelBG;
		public Material GoldBG;

		//FOR METHOD USE
		public TextMesh MasterText;
		public MeshRenderer MasterBG;

	// Use this for initialization
	void Start () {
		//CHANGE ALL SPLASH SCREEN TEXTS.	
		MasterText.text = Locale.GetStringByKey("START");
		MasterBG.material = GoldBG;

	}
}
