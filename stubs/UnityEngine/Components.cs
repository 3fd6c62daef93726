// Stand-in for the Unity engine: cameras, colliders and physics, renderers, animators, audio and assets,
// with only the members the game's scripts call (not Unity's code). Art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic, looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect (0, 0, 1, 1);

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2 * halfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3 (((w.x - c.x) / (2 * halfWidth) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
		public Ray ScreenPointToRay (Vector3 p) { return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), Vector3.forward); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Every collider type except BoxCollider never reports a hit in this stub. In Unity, every
		/// collider type can be hit by a raycast.
		/// </summary>
		internal virtual bool Cast (Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit (); return false; }
		public bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) { return Cast (ray, maxDistance, out hit); }
	}

	// An axis-aligned box: center and size scaled by the transform.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box ignores rotation here, unlike Unity, where a box collider turns with its
		/// transform.
		/// </summary>
		internal override bool Cast (Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			Vector3 scale = transform.lossyScale, mid = transform.position + Vector3.Scale (center, scale), half = Vector3.Scale (size, scale) * 0.5f;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { mid.x - Math.Abs (half.x), mid.y - Math.Abs (half.y), mid.z - Math.Abs (half.z) };
			float[] hi = { mid.x + Math.Abs (half.x), mid.y + Math.Abs (half.y), mid.z + Math.Abs (half.z) };
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d [i]) < 1e-9f) {
					if (o [i] < lo [i] || o [i] > hi [i]) return false;
					continue;
				}
				float t1 = (lo [i] - o [i]) / d [i], t2 = (hi [i] - o [i]) / d [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			if (near > far || near <= 0) return false;
			hit = new RaycastHit { collider = this, point = ray.origin + ray.direction * near, distance = near };
			return true;
		}
	}

	public static class Physics
	{
		static bool Cast (Ray ray, float maxDistance, out RaycastHit nearest)
		{
			nearest = new RaycastHit ();
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) {
						RaycastHit hit;
						if (c is Collider && ((Collider)c).enabled && !c.destroyed && ((Collider)c).Cast (ray, maxDistance, out hit)
							&& (nearest.collider == null || hit.distance < nearest.distance)) nearest = hit;
					}
			return nearest.collider != null;
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) { return Cast (new Ray (origin, direction), float.PositiveInfinity, out hit); }
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Cast (ray, float.PositiveInfinity, out hit); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) { return Cast (ray, maxDistance, out hit); }
		public static bool Raycast (Ray ray, float maxDistance) { RaycastHit hit; return Cast (ray, maxDistance, out hit); }
	}

	// Bounds are a unit box at the transform, scaled by it.
	public class Renderer : Component
	{
		Material mat;
		public Material material { get { return mat ?? (mat = new Material ()); } set { mat = value; } }
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName (string name) { return state == name; }
	}

	// Plays no clips: it keeps the state asked for and the triggers set.
	public class Animator : Behaviour
	{
		public float speed = 1;
		string state;
		HashSet<string> triggers = new HashSet<string> ();
		public void Play (string stateName) { state = stateName; }
		public void Play (string stateName, int layer, float normalizedTime) { state = stateName; }
		public void SetTrigger (string name) { triggers.Add (name); }
		/// <summary>
		/// GetBool reports whether SetTrigger was ever called with that name, and triggers are
		/// never cleared. In Unity, bools and triggers are separate parameters, and a trigger
		/// resets once a transition uses it.
		/// </summary>
		public bool GetBool (string name) { return triggers.Contains (name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) { return new AnimatorStateInfo { state = state }; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false when the
		/// clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Engine.PlayedClips.Add (clip); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { public string text; }

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
	}

	public static class Gizmos
	{
		public static void DrawWireCube (Vector3 center, Vector3 size) { }
	}
}
