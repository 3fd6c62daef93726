using UnityEngine;

public class GameTimer : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Rewrites the text every frame from Counter.GameTime().
		transform.GetComponent<TextMesh>().text =  Counter.GameTime();
	}
}
