/*
 * Lets the player drag this object up and down. An outside caller invokes PressedDown to start a
 * drag. Update then adds SimpleInput's vertical pointer delta, divided by 50, to an offset. The
 * offset is clamped to minY..maxY and applied on top of the y position recorded in Start, until
 * SimpleInput reports a release. When getBoundsAutomatically is true, maxY and the BoxCollider are
 * fitted to the combined renderer bounds half a second after Start.
 */
using UnityEngine;

public class ScrollableView : MonoBehaviour
{
		public bool getBoundsAutomatically = true;
		public bool scrollingThis;
		public float minY;
		public float maxY;

		/// <summary>
		/// Extra scroll room added to the measured content height.
		/// </summary>
		public float maxYExtra = 0;
	// used internally

	private float offset;

	private float origY;

		public float test;

		void Start ()
		{
				origY = transform.position.y;
				if (getBoundsAutomatically == true) {
						Invoke ("GetBoundsDelayed", .5f); //moved later because otherwise bounds were not yet calculated properly
				}
		}
	
		void GetBoundsDelayed ()
		{
				Bounds bounds = Utils.GetCombinedRendererBounds (transform);
				// For example, content 12 units tall with maxYExtra 2 gives maxY 14. The clamp
				// keeps the result between 0 and 999999.
				maxY = bounds.size.y + maxYExtra; //because we're ignoring negatives
				maxY = Mathf.Clamp (maxY, 0, 999999);
		
				BoxCollider boxCollider = GetComponent<BoxCollider> ();
		
				// The collider takes the content's height and is centered on it relative to the
				// object's position. Assigning a Vector2 sets the z of size and center to 0.
				boxCollider.size = new Vector2 (GetComponent<BoxCollider> ().size.x, bounds.size.y);
				boxCollider.center = new Vector2 (boxCollider.center.x, bounds.center.y - boxCollider.transform.position.y);
		}

		/// <summary>
		/// Fits the bounds like GetBoundsDelayed. Then, when resultMenu.instance.position is above
		/// 5 and a "Player"-tagged object exists, it shifts this object down by the player's y, and
		/// by 2 more units when the position is 51.
		/// </summary>
		void GetBoundsDelayedTest ()
		{
				Bounds bounds = Utils.GetCombinedRendererBounds (transform);
				maxY = bounds.size.y + maxYExtra; //because we're ignoring negatives
				maxY = Mathf.Clamp (maxY, 0, 999999);

				BoxCollider boxCollider = GetComponent<BoxCollider> ();

				boxCollider.size = new Vector2 (GetComponent<BoxCollider> ().size.x, bounds.size.y);
				boxCollider.center = new Vector2 (boxCollider.center.x, bounds.center.y - boxCollider.transform.position.y);


				GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if(resultMenu.instance.position > 5 && player != null){
				test = transform.position.y + -player.transform.position.y; //reset
				transform.position = new Vector3 (transform.position.x, test, transform.position.z);
				if (resultMenu.instance.position == 51) {
						transform.position = new Vector3 (transform.position.x, test - 2, transform.position.z);
				}
		}
	}

	
		void OnDrawGizmosSelected ()
		{
				Bounds bounds = Utils.GetCombinedRendererBounds (transform);
				Gizmos.DrawWireCube (bounds.center, bounds.size);
		}
	
		public void PressedDown ()
		{
				scrollingThis = true;	
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (SimpleInput.instance.justReleased) {
						scrollingThis = false;
				}
		
				if (!scrollingThis) {
						return; //opitmization, since it would still execute the other functions
				}
		
		
				// A 100-unit upward delta moves the offset by 2.
				offset += SimpleInput.instance.controlPosDelta.y / 50;
		
		
				offset = Mathf.Clamp (offset, minY, maxY); //keep within limits
		
				// origY keeps the starting height, so an offset of 0 puts the object back where it
				// began.
				transform.position = new Vector2 (transform.position.x, offset + origY);
		}
}
