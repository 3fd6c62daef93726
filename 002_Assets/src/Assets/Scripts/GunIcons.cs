/*
 * Keeps a sprite showing the gun stored under "selectedGun" and runs a click-driven picker that
 * either equips a gun or buys a locked one with gold coins. Every frame Update refreshes the
 * sprite and then checks the level script on the main camera: pronePositionLevel in that scene,
 * standPositionLevel otherwise. While that script shows an ammo, menu or out-of-coin dialog, the
 * picker is forced shut and clicks are ignored. Otherwise a click is raycast and routed by
 * collider name. Equipping writes the preference, refreshes the sight through GunSelecter and sets
 * reload time and shooting type on the level script.
 */
using UnityEngine;

public class GunIcons : MonoBehaviour 
{
	public SpriteRenderer SelectedGunIcon;
	public Transform RifleIcon;
	public Transform MachinegunIcon;
	public Transform ShotgunIcon;
	public Transform bgCollider;
	public Sprite rifle;
	public Sprite machinegun;
	public Sprite shotgun;
	public Transform GunList;
	
	/// <summary>
	/// True while the three icons and bgCollider are active. Only OpenSelection and CloseSelection
	/// change it, so it stays in step with what is shown.
	/// </summary>
	private bool selectionOpen=false;
	
	// Use this for initialization
	void Start () 
	{
		SelectIcon();
	}
	
	/// <summary>
	/// Maps the stored index to a sprite: 0 rifle, 1 machine gun, 2 shotgun. Any other value leaves
	/// the sprite as it is. A missing key reads as 0, so the rifle shows by default.
	/// </summary>
	private void SelectIcon()
	{
		int selectedGun = PlayerPrefs.GetInt("selectedGun");
		switch(selectedGun)
		{
			case 0:
				SelectedGunIcon.sprite=rifle;
				break;
			case 1:
				SelectedGunIcon.sprite=machinegun;
				break;
			case 2:
				SelectedGunIcon.sprite=shotgun;
				break;
		}
			
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Re-reading every frame keeps the sprite current even when the preference changes
		// elsewhere.
		SelectIcon();
		if(Application.loadedLevelName=="pronePositionLevel")
		{
			// Any of these dialog flags closes the picker and skips click handling for this frame.
			if(Camera.main.GetComponent<pronePositionLevel>().showExtraAmmoQuestion||Camera.main.GetComponent<pronePositionLevel>().showMenu||(Camera.main.GetComponent<pronePositionLevel>().showOutOfExtraAmmo||Camera.main.GetComponent<pronePositionLevel>().showOutOfCoin))
			{
				CloseSelection();
				return;
			}
		}
		else
		{
			if(Camera.main.GetComponent<standPositionLevel>().showExtraAmmoQuestion||Camera.main.GetComponent<standPositionLevel>().showMenu||(Camera.main.GetComponent<standPositionLevel>().showOutOfExtraAmmo||Camera.main.GetComponent<standPositionLevel>().showOutOfCoin))
			{
				CloseSelection();
				return;
			}
		}
		// Clicks are matched by the hit GameObject's name. Each name test is separate, but a
		// single hit can only match one of them.
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray= Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit))
			{
				// bgCollider is active only while the picker is open, so clicking outside the
				// icons closes it.
				if(hit.collider.name =="bgCollider")
				{
					print("bgcollider");
					CloseSelection();
				}
				
				// Clicking the current-gun icon toggles the picker open or closed.
				if(hit.collider.name=="SelectedGun")
				{
					print("selectedgun");
					if(selectionOpen)
					{
						CloseSelection();
					}
					else
					{
						OpenSelection();
					}
				}
				
				// The rifle has no lock check and is always selectable.
				if(hit.collider.name=="Rifle")
				{
					print("rifle selected");
					SelectRifle();
					CloseSelection();
				}
				if(hit.collider.name=="Machinegun")
				{
					// A stored value of 1 marks the machine gun as bought.
					if(PlayerPrefs.GetInt("machinegunlock")==1)
					{
						print("machinegun selected");
						SelectMachinegun();
						CloseSelection();
					}
					else
					{
						print("machinegun not purchased");
						int cost = 10000;
						// Example: with 12000 coins the purchase leaves 2000 and sets the lock.
						// The gun is not equipped by this click, so a second click selects it.
						// ShootingGunLock on GunList is told of the new state.
						if(PlayerPrefs.GetInt("goldCoins")>=cost)
						{
							PlayerPrefs.SetInt("goldCoins",(PlayerPrefs.GetInt("goldCoins")-cost));
							PlayerPrefs.SetInt("machinegunlock",1);
							GunList.GetComponent<ShootingGunLock>().LockState();
						}
						else
						{
							// Too few coins raises the out-of-coin prompt and hides the shoot
							// button. That flag then makes the next Update close the picker.
							if(Application.loadedLevelName=="pronePositionLevel")
							{
								Camera.main.GetComponent<pronePositionLevel>().showOutOfCoin=true;
								Camera.main.GetComponent<pronePositionLevel>().hideShootButton=true;
							}
							else
							{
								Camera.main.GetComponent<standPositionLevel>().showOutOfCoin=true;
								Camera.main.GetComponent<standPositionLevel>().hideShootButton=true;
							}
						}
					}
				}
				
				if(hit.collider.name=="Shotgun")
				{
					// Same buy-or-select flow as the machine gun, but it costs 5000 coins and uses
					// the "shotgunlock" key.
					if(PlayerPrefs.GetInt("shotgunlock")==1)
					{
						print("shotgun selected");
						SelectShotgun();
						CloseSelection();
					}
					else
					{
						print("shotgun not purchased");
						int cost = 5000;
						if(PlayerPrefs.GetInt("goldCoins")>=cost)
						{
							PlayerPrefs.SetInt("goldCoins",(PlayerPrefs.GetInt("goldCoins")-cost));
							PlayerPrefs.SetInt("shotgunlock",1);
							GunList.GetComponent<ShootingGunLock>().LockState();
						}
						else
						{
							if(Application.loadedLevelName=="pronePositionLevel")
							{
								Camera.main.GetComponent<pronePositionLevel>().showOutOfCoin=true;
								Camera.main.GetComponent<pronePositionLevel>().hideShootButton=true;
							}
							else
							{
								Camera.main.GetComponent<standPositionLevel>().showOutOfCoin=true;
								Camera.main.GetComponent<standPositionLevel>().hideShootButton=true;
							}
						}
					}
				}
				
			}
			Debug.DrawLine(ray.origin, hit.point, Color.red);
		}
	}
	
	/// <summary>
	/// Each Select method writes the index read by SelectIcon and GunSelecter, then refreshes the
	/// sight on the object named "etuTahtain". The rifle gets a 1.5 reload time.
	/// </summary>
	private void SelectRifle()
	{
		PlayerPrefs.SetInt("selectedGun", 0);
		GameObject gunSelecter = GameObject.Find("etuTahtain");
		gunSelecter.GetComponent<GunSelecter>().updateGunSight();
		if(Application.loadedLevelName=="pronePositionLevel")
		{
			Camera.main.GetComponent<pronePositionLevel>().reloadTime=1.5f;
			Camera.main.GetComponent<pronePositionLevel>().shootingType=GunType.Machinegun;
		}
		else
		{
			Camera.main.GetComponent<standPositionLevel>().reloadTime=1.5f;
			Camera.main.GetComponent<standPositionLevel>().shootingType=GunType.Machinegun;
		}
	}
	/// <summary>
	/// The machine gun gets a reload time of 0.
	/// </summary>
	private void SelectMachinegun()
	{
		PlayerPrefs.SetInt("selectedGun", 1);
		GameObject gunSelecter = GameObject.Find("etuTahtain");
		gunSelecter.GetComponent<GunSelecter>().updateGunSight();
		if(Application.loadedLevelName=="pronePositionLevel")
		{
			Camera.main.GetComponent<pronePositionLevel>().reloadTime=0f;
			Camera.main.GetComponent<pronePositionLevel>().shootingType=GunType.Machinegun;
		}
		else
		{
			Camera.main.GetComponent<standPositionLevel>().reloadTime=0f;
			Camera.main.GetComponent<standPositionLevel>().shootingType=GunType.Machinegun;
		}
	}
	/// <summary>
	/// The shotgun gets a 1.5 reload time and the Shotgun shooting type.
	/// </summary>
	private void SelectShotgun()
	{
		PlayerPrefs.SetInt("selectedGun", 2);
		GameObject gunSelecter = GameObject.Find("etuTahtain");
		gunSelecter.GetComponent<GunSelecter>().updateGunSight();
		if(Application.loadedLevelName=="pronePositionLevel")
		{
			Camera.main.GetComponent<pronePositionLevel>().reloadTime=1.5f;
			Camera.main.GetComponent<pronePositionLevel>().shootingType=GunType.Shotgun;
		}
		else
		{
			Camera.main.GetComponent<standPositionLevel>().reloadTime=1.5f;
			Camera.main.GetComponent<standPositionLevel>().shootingType=GunType.Shotgun;
		}
	}
	
	/// <summary>
	/// The three icons and bgCollider are switched together, so the outside-click catcher exists
	/// only while icons are clickable.
	/// </summary>
	private void OpenSelection()
	{
		RifleIcon.gameObject.SetActive(true);
		MachinegunIcon.gameObject.SetActive(true);
		ShotgunIcon.gameObject.SetActive(true);
		bgCollider.gameObject.SetActive(true);
		selectionOpen=true;
	}
	
	private void CloseSelection()
	{
		RifleIcon.gameObject.SetActive(false);
		MachinegunIcon.gameObject.SetActive(false);
		ShotgunIcon.gameObject.SetActive(false);
		bgCollider.gameObject.SetActive(false);
		selectionOpen=false;
	}
}
