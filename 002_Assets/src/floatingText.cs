/*
 * Fades its TextMesh from full alpha to zero over duration seconds while drifting up by scroll
 * units per second, then destroys its GameObject.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {

	public Color color;
	private float alpha;
	public float scroll = .001f;
	public float duration = 1.5f;

	// Use this for initialization
	void Start () {
		transform.GetComponent<TextMesh>().color = color;
		alpha = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if (this.alpha > 0) {
			transform.position = new Vector3(transform.position.x, transform.position.y + this.scroll * Time.deltaTime,
			                                 transform.position.z);
			// Example: with a duration of 1.5 at 60 fps, alpha drops by about 0.011 each frame.
			this.alpha -= Time.deltaTime / this.duration;
			Color color = transform.GetComponent<TextMesh>().color;
			transform.GetComponent<TextMesh>().color = new Color(color.r, color.g, color.b, alpha);
		}
		else Destroy (this.gameObject);
		}
}
