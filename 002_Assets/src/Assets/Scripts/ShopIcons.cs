using UnityEngine;

public class ShopIcons : MonoBehaviour {
	public TextMesh coins;
	public TextMesh bullets;
	// Use this for initialization
	void Start () {
		UpdateAmounts();
	}
	
	// Update is called once per frame
	void Update () {
		//Meant only as a temporary solution until a function exists, from which event you could update the state.
		UpdateAmounts();
	}

	void UpdateAmounts(){
		coins.text = PlayerPrefs.GetInt ("goldCoins") +  "";
		bullets.text = PlayerPrefs.GetInt ("extraBullets") + "";
	}
}
