using UnityEngine;


[System.Serializable]
public partial class ScrollUV : MonoBehaviour
{
	public float scrollSpeed_X;
	public float scrollSpeed_Y;

	public ScrollUV ()
	{
		scrollSpeed_X = 0.5f;
		scrollSpeed_Y = 0.5f;
	}

	// Update is called once per frame
	public virtual void  Update (){
	
		// Offset comes from elapsed time, not summed deltas; at speed 0.5, two seconds gives
		// offset 1.
		float offset_X = Time.time * scrollSpeed_X ;
		float offset_Y = Time.time * scrollSpeed_Y ;
		this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (offset_X, offset_Y);
	}

	// Main function, but does nothing
	public virtual void  Main (){
	}

}
