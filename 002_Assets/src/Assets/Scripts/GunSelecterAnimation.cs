/*
 * Once at Start, activates the one of three gun objects matching the saved "selectedGun" index (0
 * rifle, 1 machine gun, 2 shotgun) and hides the other two. Other values change nothing, and later
 * changes to the preference are not picked up.
 */
using UnityEngine;

public class GunSelecterAnimation : MonoBehaviour 
{
	public Transform machineGun;
	public Transform shotgun;
	public Transform rifle;
	
	// Use this for initialization
	void Start () 
	{
		int selectedgun = PlayerPrefs.GetInt("selectedGun");
		switch(selectedgun)
		{
			case 0:
				rifle.gameObject.SetActive(true);
				machineGun.gameObject.SetActive(false);
				shotgun.gameObject.SetActive(false);
				break;
			case 1:
				machineGun.gameObject.SetActive(true);
				rifle.gameObject.SetActive(false);
				shotgun.gameObject.SetActive(false);
				break;
			case 2:
				shotgun.gameObject.SetActive(true);
				rifle.gameObject.SetActive(false);
				machineGun.gameObject.SetActive(false);
				break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
