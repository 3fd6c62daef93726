// Stand-in for the iTween tween library, with only the members the game's scripts call. Not iTween's code.
// CameraFadeAdd makes one "iTween Camera Fade" object whose GUITexture alpha CameraFadeFrom/To tween;
// MoveTo moves x and y over "time" (1 s by default), then sends "oncomplete" to the object, needing no receiver.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;
	bool fade;
	string oncomplete;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table [args [i]] = args [i + 1];
		return table;
	}

	public static GameObject CameraFadeAdd () { return CameraFadeAdd (null, 999999); }
	public static GameObject CameraFadeAdd (Texture2D texture) { return CameraFadeAdd (texture, 999999); }
	/// <summary>
	/// The depth argument is ignored in this stub. With no argument the texture is null here,
	/// whereas iTween's own CameraFadeAdd uses a black texture by default.
	/// </summary>
	public static GameObject CameraFadeAdd (Texture2D texture, int depth)
	{
		GameObject fader = GameObject.Find ("iTween Camera Fade");
		if (fader == null) {
			fader = new GameObject ("iTween Camera Fade");
			fader.AddComponent<GUITexture> ().color = new Color (0.5f, 0.5f, 0.5f, 0);
		}
		fader.GetComponent<GUITexture> ().texture = texture;
		return fader;
	}

	public static void CameraFadeFrom (float amount, float time) { Fade (amount, 0, time); }
	public static void CameraFadeTo (float amount, float time)
	{
		GameObject fader = GameObject.Find ("iTween Camera Fade");
		if (fader != null) Fade (fader.GetComponent<GUITexture> ().color.a, amount, time);
	}

	static void Fade (float from, float to, float time)
	{
		GameObject fader = GameObject.Find ("iTween Camera Fade");
		if (fader == null) return;
		iTween tween = fader.AddComponent<iTween> ();
		tween.fade = true;
		tween.from = new Vector3 (from, 0, 0);
		tween.to = new Vector3 (to, 0, 0);
		tween.duration = time;
		tween.Apply (0);
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.position;
		tween.to = new Vector3 (args.ContainsKey ("x") ? System.Convert.ToSingle (args ["x"]) : tween.from.x,
			args.ContainsKey ("y") ? System.Convert.ToSingle (args ["y"]) : tween.from.y, tween.from.z);
		tween.duration = args.ContainsKey ("time") ? System.Convert.ToSingle (args ["time"]) : 1;
		tween.oncomplete = args ["oncomplete"] as string;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		// Progress is linear in this stub, while iTween eases by default (easeOutExpo) unless
		// another easetype is given.
		Apply (duration > 0 ? Mathf.Clamp (elapsed / duration, 0, 1) : 1);
		if (elapsed < duration) return;
		Destroy (this);
		if (oncomplete != null) gameObject.SendMessage (oncomplete, SendMessageOptions.DontRequireReceiver);
	}

	void Apply (float t)
	{
		Vector3 at = from + (to - from) * t;
		if (!fade) {
			transform.position = at;
			return;
		}
		GUITexture texture = GetComponent<GUITexture> ();
		texture.color = new Color (texture.color.r, texture.color.g, texture.color.b, at.x);
	}
}
