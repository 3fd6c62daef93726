/*
 * Pulses this object's x and y scale with a sine wave and shows a heart-rate number; both rise
 * with Counter.level.
 */
using UnityEngine;

public class HeartPulse : MonoBehaviour
{
	public TextMesh HeartRate;
	Vector3 startScale;
	float value= 15f;
	int levelMultiplier;

	void Start () 
	{
		startScale=transform.localScale;
		// The rate is 150 plus 5 per level, capped at 210. Level 4 shows 170; level 12 and above
		// show 210.
		int levelBonus = 150 + (Counter.level * 5);
		if (levelBonus > 210) 
		{
			levelBonus = 210;
		}
		HeartRate.text = "" + levelBonus;
		levelMultiplier = Counter.level;
		if (levelMultiplier > 12) 
		{
			levelMultiplier = 12;
		}
	}

	void Update () 
	{
		// The frequency is 15 + 0.5 × multiplier, which reaches 21 at level 12. Scale swings up to
		// 1/70 around the start scale plus 0.005, and z stays at 1.
		float x = Mathf.Sin(Time.time*(value+(0.5f*levelMultiplier)));
		transform.localScale = new Vector3(startScale.x+0.005f+(x/70)
		                                   ,startScale.y+0.005f+(x/70)
		                                   ,1);
	}
}
