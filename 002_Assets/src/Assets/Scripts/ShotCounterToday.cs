/*
 * Static counters of shots fired and hits; nothing here resets them.
 */
using UnityEngine;

public class ShotCounterToday : MonoBehaviour
{
	public static int shots = 0;
	public static int shotsHit;
	
	public static void AddShot() {
		shots++;
	}
	public static void AddHit() {
		shotsHit++;
	}
	
}
