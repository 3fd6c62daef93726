/*
 * Each frame merges the touch and left mouse button states into one pressed flag. It derives the
 * press and release edges by comparing with the previous frame. It reports pointer movement, in
 * screen and world units, only while a press continues.
 */
using UnityEngine;

// The mouse or the first touch, read once a frame.
public class SimpleInput : MonoBehaviour
{
	public static SimpleInput instance;

	public bool justClicked;
	public bool justReleased;
	public bool holdingDown;
	public Vector2 controlPosDelta;
	public Vector2 controlPosWorldDelta;

	private Vector3 lastPos;

	void Awake ()
	{
		instance = this;
	}

	void Update ()
	{
		bool touching = Input.touchCount > 0;
		Vector3 pos = touching ? (Vector3)Input.GetTouch (0).position : Input.mousePosition;
		bool wasHolding = holdingDown;

		holdingDown = touching || Input.GetMouseButton (0);
		justClicked = holdingDown && !wasHolding;
		justReleased = !holdingDown && wasHolding;

		controlPosDelta = Vector2.zero;
		controlPosWorldDelta = Vector2.zero;
		// The deltas stay zero on the press and release frames, so a new touch far from the last
		// position gives no jump.
		if (holdingDown && wasHolding) {
			controlPosDelta = pos - lastPos;
			controlPosWorldDelta = Camera.main.ScreenToWorldPoint (pos) - Camera.main.ScreenToWorldPoint (lastPos);
		}
		lastPos = pos;
	}
}
