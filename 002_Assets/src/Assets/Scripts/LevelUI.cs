using UnityEngine;

public class LevelUI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Shown one-based, so level 0 reads as the LEVEL string followed by 1.
		transform.GetComponent<TextMesh>().text = Locale.GetStringByKey("LEVEL") + " " + (Counter.level + 1);
	}
}
