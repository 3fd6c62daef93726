/*
 * Each frame, sets the movable transform's y to one renderer height plus padding below this
 * object's position, keeping its x and z.
 */
using UnityEngine;

[System.Serializable]
public partial class MoveTextBody : MonoBehaviour
{
	public float padding;
	public Transform movable;

	public MoveTextBody ()
	{
	}

	public virtual void  Start (){
	}

	public virtual void  Update (){

		// Bounds extents are half sizes, so doubling gives the full height; for example, y 5,
		// extents 1 and padding 0.5 give 2.5.
		float tempY = this.transform.position.y - (this.GetComponent<Renderer>().bounds.extents.y*2+padding);
		Vector3 tempV3 = movable.position;
		tempV3.y = tempY;
		movable.position = tempV3;


	}

	public virtual void  Main (){
	}

}
