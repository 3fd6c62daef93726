/*
 * Makes the aim's sway a fixed-rate stream of low-pass filtered random offsets, independent of
 * frame rate, and publishes it through a static instance. InitSight resets that stream and snaps
 * any aim object to its unswayed point.
 */
using UnityEngine;

// The sway of the aim: random values within plus or minus Amplitude, low-pass filtered.
public class Sight : MonoBehaviour
{
	public static Sight instance;

	public int Amplitude = 500;
	public float timerTickPerSec = 30;
	public Vector3 sway;

	private const float worldUnitsPerStep = 0.001f;
	private FilterIT filterX;
	private FilterIT filterY;
	private float tickTimer;

	void Awake ()
	{
		instance = this;
		InitSight ();
	}

	void Update ()
	{
		tickTimer += Time.deltaTime;
		// Runs one tick for each 1/timerTickPerSec seconds elapsed, so a long frame catches up
		// with several ticks and keeps only the last sway; at 30 a second, a 0.1 s frame runs
		// three ticks.
		while (tickTimer >= 1 / timerTickPerSec) {
			tickTimer -= 1 / timerTickPerSec;
			int x = filterX.DoFilterIt (Random.Range (-Amplitude, Amplitude + 1));
			int y = filterY.DoFilterIt (Random.Range (-Amplitude, Amplitude + 1));
			sway = new Vector3 (x, y, 0) * worldUnitsPerStep;
		}
	}

	public void InitSight ()
	{
		filterX = new FilterIT ();
		filterY = new FilterIT ();
		tickTimer = 0;
		sway = Vector3.zero;
		if (targetScript.instance)
			targetScript.instance.transform.position = targetScript.instance.AimPoint ();
	}
}
