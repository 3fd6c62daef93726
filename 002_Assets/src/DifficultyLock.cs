/*
 * Shows either the play object or the lock object for each of four difficulties, based on their
 * level prefs. It also slides a popup up when showPopup becomes true, holds it for two seconds,
 * then slides it back down.
 */
using UnityEngine;

public class DifficultyLock : MonoBehaviour
{
	public Transform MediumPlay;
	public Transform MediumLock;

	public Transform ProPlay;
	public Transform ProLock;

	public Transform ProPlusPlay;
	public Transform ProPlusLock;
	
	public Transform MasterPlay;
	public Transform MasterLock;

	public Transform PopUpInfo;
	public bool showPopup = false;
	float popupTimer;
	public TextMesh PopUpText;
	
	// Use this for initialization
	void Start ()
	{
		if(PlayerPrefs.GetInt("mediumLevel") == 1)
		{
			MediumLock.gameObject.SetActive(false);
		}
		else
		{
			MediumPlay.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("proLevel") == 1)
		{
			ProLock.gameObject.SetActive(false);
		}
		else
		{
			ProPlay.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("proplusLevel") == 1)
		{
			ProPlusLock.gameObject.SetActive(false);
		}
		else
		{
			ProPlusPlay.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("masterLevel") == 1)
		{
			MasterLock.gameObject.SetActive(false);
		}
		else
		{
			MasterPlay.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(showPopup)
		{
			
			// MoveTowards lands exactly on its target, so the exact comparison at y -2.5 succeeds
			// on arrival and starts the two-second hold.
			PopUpInfo.transform.position = Vector3.MoveTowards(PopUpInfo.transform.position, new Vector3(PopUpInfo.transform.position.x, -2.5f, -2f), 15 * Time.deltaTime);
			if(PopUpInfo.transform.position.y == -2.5f)
			{
				popupTimer = Time.time;
				showPopup = false;
			}
		}
		else if(popupTimer+2 < Time.time)
		{
			// This branch runs every frame while not showing; popupTimer starts at 0, so after two
			// seconds it keeps pulling the popup toward y -5 at 7 units per second.
			PopUpInfo.transform.position = Vector3.MoveTowards(PopUpInfo.transform.position, new Vector3(PopUpInfo.transform.position.x, -5, -2), 7 * Time.deltaTime);
		}
		
	}
}
