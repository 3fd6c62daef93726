using UnityEngine;

// The aim: the point the rounds shoot from, straight ahead.
public class targetScript : MonoBehaviour
{
	public static targetScript instance;

	public float recoil = 0.3f;

	private Vector3 aim;
	private float kick;
	private int number = 1;	//the target aimed at

	void Awake ()
	{
		instance = this;
		aim = transform.position;
	}

	void Update ()
	{
		Place ();
	}

	//aim on the next target, if there is one
	public void moveTarget ()
	{
		AimAt (number + 1);
	}

	//after a machinegun double hit, on the one after next
	public void moveTarget2 ()
	{
		AimAt (number + 2);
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

	private void AimAt (int target)
	{
		GameObject next = GameObject.Find ("Target" + target);
		if (next != null) {
			number = target;
			aim = new Vector3 (next.transform.position.x, next.transform.position.y, aim.z);
			kick = 0;
		}
		Place ();
	}

	private void Place ()
	{
		transform.position = AimPoint () + (Sight.instance ? Sight.instance.sway : Vector3.zero);
	}
}
