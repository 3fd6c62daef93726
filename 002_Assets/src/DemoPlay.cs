using UnityEngine;

public class DemoPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Any key returns to the main menu, but only while DemoPlaying is 1.
		if(Input.anyKeyDown)
		{
			if(PlayerPrefs.GetInt("DemoPlaying") == 1)
				Application.LoadLevel("mainMenu");
		}
	}
}
