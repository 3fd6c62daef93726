/*
 * Raises the target board for a difficulty grade. TargetAnimation opens the board for grade 2 to 5
 * and resets every higher board, each in its own coroutine. Any other value does nothing.
 */
using UnityEngine;
using System.Collections;

public class GradeTargetBox : MonoBehaviour
{
	public GameObject RookieTaulu;
	public GameObject ChallengerTaulu;
	public GameObject ProTaulu;
	public GameObject ProPlusTaulu;
	public GameObject MasterTaulu;
	
	public AudioClip tauluNosto;
	/// <summary>
	/// This is cleared only in Start, so the lift sound plays once per component lifetime.
	/// </summary>
	bool soundPlayed;

	// Use this for initialization
	void Start () {
		soundPlayed = false;
	}

	void SoundEffect()
	{
		if(!soundPlayed)
		{
			soundPlayed = true;
			// The sound plays at the position of the object named pronePoseTargetPad.
			GameObject scoreManager = GameObject.Find("pronePoseTargetPad");

			AudioSource.PlayClipAtPoint(tauluNosto, scoreManager.transform.position);
		}
	}
	
	/// <summary>
	/// The method jumps the pysty state to its end while paused, waits one second, then plays it
	/// backwards at speed -1.
	/// </summary>
	IEnumerator Open(GameObject taulu)
	{
		Animator anim = (Animator) taulu.GetComponent(typeof(Animator));
		anim.speed = 0;
		anim.Play("pysty", 0, 1);
		yield return new WaitForSeconds(1f);
		anim.speed = -1;
		SoundEffect();
	}
	
	/// <summary>
	/// This holds the pysty state paused at its end frame.
	/// </summary>
	IEnumerator Close(GameObject taulu)
	{
		Animator anim = (Animator) taulu.GetComponent(typeof(Animator));
		anim.speed = 0;
		anim.Play("pysty", 0, 1);
		
		yield break;
	}
	
	public void TargetAnimation(int target)
	{
		switch(target)
		{
		case (2):
			StartCoroutine(Open(ChallengerTaulu));
			StartCoroutine(Close(ProTaulu));
			StartCoroutine(Close(ProPlusTaulu));
			StartCoroutine(Close(MasterTaulu));
			break;
		case (3):
			StartCoroutine(Open(ProTaulu));
			StartCoroutine(Close(ProPlusTaulu));
			StartCoroutine(Close(MasterTaulu));
			break;
		case (4):
			StartCoroutine(Open(ProPlusTaulu));
			StartCoroutine(Close(MasterTaulu));
			break;
		case (5):
			StartCoroutine(Open(MasterTaulu));
			break;
		}
	}
}
