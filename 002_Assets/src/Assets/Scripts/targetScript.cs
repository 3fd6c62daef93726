using UnityEngine;

// The aim: the point the rounds shoot from, straight ahead.
public class targetScript : MonoBehaviour
{
	public static targetScript instance;

	public float recoil = 0.3f;

	private Vector3 aim;
	private float kick;

	void Awake ()
	{
		instance = this;
		aim = transform.position;
	}

	void Update ()
	{
		Place ();
	}

	//aim on the next target, "Target" + (Counter.roundHits + 1), if there is one
	public void moveTarget ()
	{
		GameObject next = GameObject.Find ("Target" + (Counter.roundHits + 1));
		if (next != null) {
			aim = new Vector3 (next.transform.position.x, next.transform.position.y, aim.z);
			kick = 0;
		}
		Place ();
	}

	//after a machinegun double hit roundHits has gone up by two
	public void moveTarget2 ()
	{
		moveTarget ();
	}

	public void recoilMove ()
	{
		kick += recoil;
		Place ();
	}

	//six of these bring the aim back down
	public void recoilMoveBack ()
	{
		kick = Mathf.Max (0, kick - recoil / 6);
		Place ();
	}

	public Vector3 AimPoint ()
	{
		return aim + Vector3.up * kick;
	}

	private void Place ()
	{
		transform.position = AimPoint () + (Sight.instance ? Sight.instance.sway : Vector3.zero);
	}
}
