// Stand-in for the Unity engine: the host driver (Engine, the stand-in's own, not Unity's) that runs the scripts'
// lifecycle frame by frame, plus Time, Input, Application, Screen, PlayerPrefs, Resources, Debug and Handheld.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; public int frame; public bool endOfFrame; }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Object> doomed = new List<Object> ();
		internal static bool levelRequested, loading;
		static int frameCount;

		public static bool QuitRequested;
		public static string OpenedURL;
		public static List<AudioClip> PlayedClips = new List<AudioClip> ();
		public static int Vibrations;

		public static void Reset ()
		{
			foreach (GameObject go in objects.ToList ())
				if (go.transform.parent == null) DestroyNow (go);
			objects.Clear (); invokes.Clear (); routines.Clear (); doomed.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.now = Time.levelStart = 0;
			Input.Clear ();
			GUI.Clear ();
			Application.loadedLevelName = string.Empty;
			levelRequested = false;
			QuitRequested = false; OpenedURL = null; PlayedClips.Clear (); Vibrations = 0;
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Ceiling (seconds * 60 - 1e-4); i > 0; i--) Frame ();
		}

		public static void Frame (float deltaTime = 1f / 60)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			Input.BeginFrame ();

			foreach (MonoBehaviour b in Running ())
				if (!b.started) { b.started = true; Call (b, "Start"); }

			RaycastHit hit;
			if (Input.GetMouseButtonDown (0) && Camera.main != null && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit))
				foreach (Component c in hit.collider.gameObject.components.ToArray ())
					if (c is MonoBehaviour && !c.destroyed) Call (c, "OnMouseDown");

			foreach (MonoBehaviour b in Running ())
				if (b.started) Call (b, "Update");

			foreach (Invocation i in invokes.OrderBy (i => i.due).ToList ())
				if (i.due <= Time.now + 1e-6) {
					invokes.Remove (i);
					if (!i.owner.destroyed) Call (i.owner, i.method);
				}

			RunRoutines (false);
			GUI.BeginFrame ();
			if (Input.GetMouseButtonDown (0)) {
				Event.current.type = EventType.MouseDown;
				foreach (MonoBehaviour b in Running ())
					Call (b, "OnGUI");
				GUI.EndMouseDown ();
			}
			Event.current.type = EventType.Repaint;
			foreach (MonoBehaviour b in Running ())
				Call (b, "OnGUI");
			GUI.EndFrame ();
			RunRoutines (true);

			DestroyDoomed ();
			if (levelRequested) {
				levelRequested = false;
				foreach (GameObject go in objects.ToList ())
					if (go.transform.parent == null && !go.kept) DestroyNow (go);
				Time.levelStart = Time.now;
			}
		}

		public static void Click (float x, float y) { Input.pendingClick = new Vector3 (x, y, 0); }
		public static void Key (KeyCode key) { Input.pendingKeys.Add (key); }
		public static void Touch (params Vector2[] points) { Input.pendingTouches = points; }
		public static void Type (string text) { GUI.typed += text; }

		static void DestroyDoomed ()
		{
			foreach (Object o in doomed.ToList ()) DestroyNow (o);
			doomed.Clear ();
		}

		// Loads a scene as the engine does: the objects that build makes get their fields set first, then Awake;
		// what an Awake destroyed is gone before any Start runs.
		public static void Load (Action build)
		{
			HashSet<GameObject> before = new HashSet<GameObject> (objects);
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToList ())
				if (!before.Contains (go) && go.activeInHierarchy)
					foreach (Component c in go.components.ToList ()) Awaken (c);
			DestroyDoomed ();
		}

		// Takes an object out of the scene and keeps it as an asset, as a prefab is kept: not run, not found, not unloaded.
		public static void Prefab (GameObject go) { Walk (go, g => objects.Remove (g)); }

		static IEnumerable<MonoBehaviour> Running ()
		{
			List<MonoBehaviour> list = objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ();
			return list.Where (b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static object Call (Component target, string method)
		{
			for (Type t = target.GetType (); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (m == null) continue;
				try {
					return m.Invoke (target, null);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				}
			}
			return null;
		}

		internal static void Walk (GameObject go, Action<GameObject> action)
		{
			action (go);
			foreach (Transform child in go.transform.children.ToList ()) Walk (child.gameObject, action);
		}

		// Unity's serializer leaves no public string, array or list field null on a new component.
		internal static void Serialize (Component c)
		{
			for (Type t = c.GetType (); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) || f.GetValue (c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue (c, string.Empty);
					else if (f.FieldType.IsArray) f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition () == typeof(List<>)) f.SetValue (c, Activator.CreateInstance (f.FieldType));
				}
		}

		internal static void Awaken (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || loading) return;
			b.awoken = true;
			Call (b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call (b, "OnEnable");
		}

		internal static void ActiveChanged (GameObject go, bool on) { Toggle (go, on, true); }

		static void Toggle (GameObject go, bool on, bool root)
		{
			if (!root && !go.active) return;
			foreach (Component c in go.components.ToList ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (on) {
					if (!b.awoken) Awaken (b);
					else if (b.enabled) Call (b, "OnEnable");
				} else if (b.awoken) {
					if (b.enabled) Call (b, "OnDisable");
					routines.RemoveAll (r => r.owner == b);
				}
			}
			foreach (Transform child in go.transform.children.ToList ()) Toggle (child.gameObject, on, false);
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
			return new Coroutine ();
		}

		static void Step (Routine r)
		{
			if (!r.body.MoveNext ()) { routines.Remove (r); return; }
			object y = r.body.Current;
			r.endOfFrame = y is WaitForEndOfFrame;
			r.resumeAt = Time.now + (y is WaitForSeconds ? ((WaitForSeconds)y).seconds : 0);
			r.frame = frameCount;
		}

		static void RunRoutines (bool endOfFrame)
		{
			foreach (Routine r in routines.ToList ()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove (r); continue; }
				if (r.endOfFrame == endOfFrame && (endOfFrame || (r.frame < frameCount && r.resumeAt <= Time.now + 1e-6))) Step (r);
			}
		}

		internal static void Keep (GameObject go) { go.kept = true; }

		internal static void Destroy (Object o)
		{
			if (o) doomed.Add (o);
		}

		static void DestroyNow (Object o)
		{
			if (!o) return;
			if (o is Component) {
				Component c = (Component)o;
				Disable (c);
				Call (c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject root = (GameObject)o;
			Walk (root, go => {
				foreach (Component c in go.components.ToList ()) Disable (c);
				foreach (Component c in go.components.ToList ()) if (c is MonoBehaviour && !c.destroyed) Call (c, "OnDestroy");
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove (go);
			});
			routines.RemoveAll (r => r.owner.destroyed);
			if (root.transform.parent != null) root.transform.parent.children.Remove (root.transform);
		}

		static void Disable (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call (b, "OnDisable");
		}

		internal static Object Instantiate (Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (source, map, true);
			foreach (Object o in map.Values.ToList ())
				if (o is MonoBehaviour) Remap ((Component)o, map);
			if (copy.activeInHierarchy) Toggle (copy, true, true);
			return map [original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map, bool root)
		{
			GameObject go = new GameObject (root ? source.name + "(Clone)" : source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			go.transform.position = source.transform.position;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					Component k = (Component)c.ShallowCopy ();
					k.gameObject = go;
					if (k is MonoBehaviour) ((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
					go.components.Add (k);
					map [c] = k;
				}
			foreach (Transform child in source.transform.children) {
				GameObject c = Copy (child.gameObject, map, false);
				c.transform.parent = go.transform;
				c.transform.localPosition = child.localPosition;
			}
			return go;
		}

		static void Remap (Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType (); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					Object found;
					if (v is Object && map.TryGetValue ((Object)v, out found)) f.SetValue (c, found);
					else if (v is Object[]) {
						Object[] items = (Object[])((Object[])v).Clone ();
						for (int i = 0; i < items.Length; i++)
							if (!ReferenceEquals (items [i], null) && map.TryGetValue (items [i], out found)) items [i] = found;
						f.SetValue (c, items);
					}
				}
		}
	}

	public static class Time
	{
		internal static double now, levelStart;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
	}

	/// <summary>
	/// Only five keys exist here, numbered from zero in this order, so their values are not Unity's
	/// KeyCode values. Unity's enum holds every key.
	/// </summary>
	public enum KeyCode { None, Space, D, L, Escape }

	/// <summary>
	/// Unity also has Stationary, Ended and Canceled phases. Here a lifted touch just vanishes from
	/// the next frame's list, with no Ended entry.
	/// </summary>
	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches also move the mouse, as Unity simulates the mouse from the first touch on a device.
	public static class Input
	{
		internal static Vector3? pendingClick;
		internal static List<KeyCode> pendingKeys = new List<KeyCode> ();
		internal static Vector2[] pendingTouches;
		static List<KeyCode> keys = new List<KeyCode> ();
		static Touch[] touches = new Touch[0];
		static bool down, held, up, releaseNext;

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 ever reports here. Buttons 1 and 2 always give false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		public static bool anyKeyDown { get { return keys.Count > 0 || down; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches [index]; }

		internal static void Clear ()
		{
			pendingClick = null; pendingKeys.Clear (); pendingTouches = null; keys.Clear ();
			touches = new Touch[0];
			down = held = up = releaseNext = false;
			mousePosition = Vector3.zero;
		}

		internal static void BeginFrame ()
		{
			bool wasTouching = touches.Length > 0, wasHeld = held;
			keys = pendingKeys.ToList ();
			pendingKeys.Clear ();
			touches = (pendingTouches ?? new Vector2[0]).Select (p => new Touch { position = p, phase = wasTouching ? TouchPhase.Moved : TouchPhase.Began }).ToArray ();
			pendingTouches = null;
			if (pendingClick != null) {
				mousePosition = pendingClick.Value;
				held = releaseNext = true;
				pendingClick = null;
			} else if (touches.Length > 0) {
				mousePosition = touches [0].position;
				held = true;
			} else if (releaseNext || wasTouching) {
				held = releaseNext = false;
			}
			down = held && !wasHeld;
			up = !held && wasHeld;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1920 by 1080 here, whereas Unity reports the real size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Unlike Unity, the name changes at once, before any frame runs, and no scene content is
		/// loaded. Engine.Frame only destroys the unkept root objects at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) { loadedLevelName = name; Engine.levelRequested = true; }
		/// <summary>
		/// Quit and OpenURL only record the request in Engine for tests to read. Nothing closes or
		/// opens.
		/// </summary>
		public static void Quit () { Engine.QuitRequested = true; }
		public static void OpenURL (string url) { Engine.OpenedURL = url; }
	}

	public static class Handheld
	{
		/// <summary>
		/// Counts the call instead of vibrating.
		/// </summary>
		public static void Vibrate () { Engine.Vibrations++; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and cleared by Engine.Reset. Unlike Unity, nothing is saved between
		/// runs.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { object v; return prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { object v; return prefs.TryGetValue (key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return prefs.TryGetValue (key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static void DeleteKey (string key) { prefs.Remove (key); }
		public static void DeleteAll () { prefs.Clear (); }
	}

	// Text assets are read from Resources/NAME.txt beside the program; missing art is a blank placeholder.
	public static class Resources
	{
		public static Object Load (string path) { return Load (path, typeof(Object)); }
		/// <summary>
		/// Only text assets come from files. A missing asset of any other type comes back as a new
		/// blank instance, where Unity returns null.
		/// </summary>
		public static Object Load (string path, Type type)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			if (type.IsAssignableFrom (typeof(TextAsset)) && File.Exists (file)) return new TextAsset { text = File.ReadAllText (file) };
			return type == typeof(Object) || type == typeof(TextAsset) ? null : (Object)Activator.CreateInstance (type);
		}
	}

	// Quiet unless UNITY_LOG is set, then written to standard error.
	public static class Debug
	{
		static void Write (string kind, object message) { if (Environment.GetEnvironmentVariable ("UNITY_LOG") != null) Console.Error.WriteLine (kind + message); }
		public static void Log (object message) { Write ("", message); }
		public static void LogWarning (object message) { Write ("warning: ", message); }
		public static void LogError (object message) { Write ("error: ", message); }
		/// <summary>
		/// Both draws do nothing here. In Unity they draw lines in the editor's scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}
}
