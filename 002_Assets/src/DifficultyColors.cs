/*
 * Tints the five difficulty backgrounds once, from pale cyan for rookie through green and yellow
 * to red for master.
 */
using UnityEngine;

public class DifficultyColors : MonoBehaviour {

	public SpriteRenderer RookieBg;
	public SpriteRenderer MediumBg;
	public SpriteRenderer ProBg;
	public SpriteRenderer ProplusBg;
	public SpriteRenderer MasterBg;

	// Use this for initialization
	void Start () {
		// Lerp at 0.5 gives the midpoint of the two colours.
		RookieBg.color = Color.Lerp(Color.cyan, Color.white, 0.5f);
		MediumBg.color = Color.green;
		ProBg.color = Color.yellow;
		ProplusBg.color = Color.Lerp(Color.yellow, Color.red, 0.5f);
		MasterBg.color = Color.red;
	}
}
