/*
 * Shows the sight or model for the saved "selectedGun" index. For the rifle, rifleMesh goes on
 * this object's own MeshFilter and rinki is shown. For the machine gun or shotgun, that mesh is
 * cleared and the matching child object is activated instead. It runs at Start and whenever
 * GunIcons changes the selection.
 */
using UnityEngine;

public class GunSelecter : MonoBehaviour 
{
	public Transform machineGun;
	public Transform shotgun;
	public Mesh rifleMesh;
	public Transform rinki;
	// Use this for initialization
	void Start () 
	{
		updateGunSight();
	}
	/// <summary>
	/// Each case shows one display and hides the other two. Indexes outside 0 to 2 change nothing.
	/// </summary>
	public void updateGunSight()
	{
		int selectedgun = PlayerPrefs.GetInt("selectedGun");
		switch(selectedgun)
		{
			case 0:
				transform.GetComponent<MeshFilter>().mesh=rifleMesh;
				rinki.gameObject.SetActive(true);
				machineGun.gameObject.SetActive(false);
				shotgun.gameObject.SetActive(false);
				break;
			case 1:
				machineGun.gameObject.SetActive(true);
				transform.GetComponent<MeshFilter>().mesh=null;
				rinki.gameObject.SetActive(false);
				shotgun.gameObject.SetActive(false);
				break;
			case 2:
				shotgun.gameObject.SetActive(true);
				transform.GetComponent<MeshFilter>().mesh=null;
				rinki.gameObject.SetActive(false);
				machineGun.gameObject.SetActive(false);
				break;
		}
	}
}
