/*
 * Makes this object a clickable quit target. A left click that reaches this collider first plays
 * tauluNosto once at "pronePoseTargetPad". It then plays the "pysty" animation on item and calls
 * Application.Quit one second later. Each qualifying click starts the coroutine again.
 */
using UnityEngine;
using System.Collections;

public class menuTargetQuit : MonoBehaviour {
	public GameObject item;
	public AudioClip tauluNosto;
	bool soundPlayed;
	public Transform BannerAd;

	// Use this for initialization
	void Start() {
		soundPlayed = false;
	}
	void SoundEffect(){

		if (!soundPlayed) {
			soundPlayed = true;
			GameObject Target = GameObject.Find ("pronePoseTargetPad");
			AudioSource.PlayClipAtPoint (tauluNosto, Target.transform.position);
		}
	}
	
	IEnumerator Animation(){
		Animator anim = (Animator)item.GetComponent (typeof(Animator));
		anim.Play ("pysty");
		
		yield return new WaitForSeconds (1);
		Application.Quit ();
	}
	
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (GetComponent<Collider>().Raycast(ray, out hit, 100000000.0F))
			{
				// The cast ends just before the hit, so any collider nearer the camera blocks the
				// click.
				if (!Physics.Raycast(ray, hit.distance - 0.01f)) {
					SoundEffect();
					StartCoroutine("Animation");
				}
			}
		}
	}
}
