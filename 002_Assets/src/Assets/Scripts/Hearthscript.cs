/*
 * Toggles a popup whenever a mouse click's ray hits this object's collider; windowOpen records
 * whether enable or disable was called last.
 */
using UnityEngine;

public class Hearthscript : MonoBehaviour 
{
	public bool windowOpen=false;
	public PopUpScript popup;
	
	void Update () 
	{
		TogglePopup();
	}
	void TogglePopup()
	{
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			
			Ray ray= Camera.main.ScreenPointToRay (Input.mousePosition);
			// Collider.Raycast tests only this collider, so other objects in front do not block
			// the hit.
			if (GetComponent<Collider>().Raycast (ray, out hit, 100000000f))
			{
				if(windowOpen==false)
				{
					windowOpen=true;
					popup.enable();
				}
				else if(windowOpen==true)
				{
					windowOpen=false;
					popup.disable();
				}
			
			}
		}
	}
}
