/*
 * Handles shots in the demo scene with one forward ray per call. Any hit leaves a bullet hole
 * parented under demoRoot and fires the proneUp trigger on a collider that has an Animator. A hit
 * on a tagCheck collider raises Counter.score and hitCount and marks a UI slot, while any other
 * collider counts a fault. Every outcome, whether hit, miss or empty, starts the recoil and asks
 * targetScript to move the target after 1 s.
 */
using UnityEngine;
using System.Collections;

public class raycastShootDemo : MonoBehaviour {
	public string tagCheck = "target1";
	
	public AudioClip hitClip;
	public AudioClip missClip;


	public static raycastShootDemo instance;
	public bool nextLevel;
	public SpriteRenderer levelNumber1;
	
	public Sprite[] levelNumber3;
	
	public int hitCount;
	
	public Texture2D GuiHitTexture;
	public Texture2D GuiMissTexture;
	
	public GameObject[] Targets;

	public GameObject bulletHole;
	public GameObject bullethitz;

	public bool audioFinished;
	public Transform demoRoot;



	void Awake()
	{
		// A second instance logs an error and leaves the first in place.
		if (instance) {

			Debug.LogError ("SINGLETON ERROR");
			
		} else {
			
			instance = this;
		}
	}
	void Start()
	{
		// From the second round on, shows the first sprite of levelNumber3.
		if(Counter.roundCounter >= 2)
		{
			levelNumber1.sprite = levelNumber3[0];
			
		}
	}
	void Update() {
		
		Debug.DrawRay(transform.position, Vector3.forward * 1900,Color.green); 

		// Unlike the main shooter, the timer advances every frame with no switch to stop it.
		Counter.timer += Time.deltaTime;




	}





	public void shootRay()
	{
			
				RaycastHit hit = new RaycastHit ();
				
		Physics.Raycast (transform.position, Vector3.forward * 900, out hit); 


		if (hit.collider != null) {
			GameObject hole = Instantiate (bulletHole, hit.point, (bulletHole.transform.rotation)) as GameObject;
			hole.transform.parent = demoRoot;
			hole.transform.position = new Vector3 (hole.transform.position.x, hole.transform.position.y, bullethitz.transform.position.z);
		}

		if (hit.collider != null && hit.collider.GetComponent<Animator> ()) {
						hit.collider.GetComponent<Animator> ().SetTrigger ("proneUp");
				}
				
				if (hit.collider != null) { 
						
						if (hit.collider.tag == tagCheck) {
						
								Debug.Log ("Raycast hit object " + hit.transform.name);

								targetScript.instance.recoilMove ();
								
								Counter.score++;
								hitCount++;
								
								playAudio1 ();
								
								Debug.Log ("osuma");
								
								updateTargetUi ();
						
								if (hitCount >= 5) {
										audioFinished = false;
										GetComponent<AudioSource> ().Play ();
								}
								
	
								// Invoke uses the method name, so callMoveTarget must keep that
								// name.
								Invoke ("callMoveTarget", 1f); 
				} else {

						
								targetScript.instance.recoilMove ();
								
								
								playAudio2 ();
								Counter.faults++;
								
								Debug.Log ("ei osu");
								
								
								Invoke ("callMoveTarget", 1f); 
				}
						} 
				
						if (hit.collider == null) {
						
								targetScript.instance.recoilMove ();
						
								Debug.Log ("Osu tyhjään");
								playAudio2 ();
				
								Invoke ("callMoveTarget", 1f); 
						}
						
						Debug.Log (Counter.score + "pistettä");
	
	}



	void playAudio1() {

				

				AudioSource.PlayClipAtPoint (hitClip, transform.position);
				
		}
		
		void playAudio2() {
			
				AudioSource.PlayClipAtPoint (missClip, transform.position);
				
		}		
			



	
	/// <summary>
	/// Counter.shots is never changed in this class and is read as a one-based count: with shots 3,
	/// Targets[2] is marked. It must be at least 1 when a tagged hit lands.
	/// </summary>
	void updateTargetUi() {
		Targets [Counter.shots - 1].GetComponent<GUITexture>().texture = GuiHitTexture;
		
	}
	
	void callMoveTarget() {
		
		targetScript.instance.moveTarget();
	}


		/// <summary>
		/// Lowers the volume from 0.9 to 0.1 in nine 0.07 s steps, then mutes it; unlike the main
		/// shooter, it neither vibrates nor loads a scene.
		/// </summary>
		IEnumerator fadeAudio()
		{
		
				if (!audioFinished) {
				
						for (int i=9; i > 0; i--) {
					
								GetComponent<AudioSource> ().volume = i * 0.1f;
					
								yield return new WaitForSeconds (0.07f);
					Debug.Log("fading..");
						}
				
						audioFinished = true;
				}
		
				GetComponent<AudioSource> ().volume = 0f;
		}
		
}
