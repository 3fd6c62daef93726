/*
 * Watches touches for a hidden three-point gesture on the top edge: left corner, centre and right
 * corner, all held in the same frame. The flags are cleared every frame, so separate taps never
 * add up. When all three are held, it asks the main camera's mainMenuScript to run OpenLock.
 */
using UnityEngine;

public class LockScript : MonoBehaviour
{
	private bool leftTop = false;
	private bool middleTop = false;
	private bool rightTop = false;
	/// <summary>
	/// The region side is a twelfth of the screen width, using integer division; a 1200-pixel-wide
	/// screen gives 100.
	/// </summary>
	private int cornerSize = Screen.width/12;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	leftTop = false;
	middleTop = false;
	rightTop = false;
	
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).position.x < cornerSize)
			{
				if (Input.GetTouch(i).position.y > Screen.height - cornerSize )
				{
				leftTop = true;
				}
			}
		}
		
		for (int i = 0; i < Input.touchCount; i++)
		{
			// The centre region spans width/2 ± cornerSize/2 horizontally.
			if (Input.GetTouch(i).position.x > Screen.width/2-cornerSize/2)
			{
				if (Input.GetTouch(i).position.x < Screen.width/2+cornerSize/2)
				{
					if (Input.GetTouch(i).position.y > Screen.height - cornerSize )
					{
					middleTop = true;
					}
				}
			}
		}
		
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).position.x > Screen.width-cornerSize)
			{
				if (Input.GetTouch(i).position.y > Screen.height - cornerSize)
				{
				rightTop = true;
				}
			}
		}
	
	
		if (leftTop == true && middleTop == true && rightTop == true)
		{
		// OpenLock is scheduled by name after 0.1 seconds, once for every frame all three touches
		// stay held.
		Camera.main.GetComponent<mainMenuScript>().Invoke("OpenLock", 0.1f);
		}
	
	}
	
	public void AutoResize(int screenWidth, int screenHeight) {
		// The GUI is scaled by the ratio of the actual screen to the reference size; with a
		// 1024x768 reference on 2048x1536, both axes scale by 2.
		Vector2 ratio = new Vector2((float)Screen.width/screenWidth, (float)Screen.height/screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.y, 1)); 
     }

}
