// Stand-in for the Unity engine: objects, components and behaviours as the game's scripts use them.
// Not Unity's code; the host driver Engine runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public string name {
			get { return this is Component ? ((Component)this).gameObject.name : objectName; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else objectName = value; }
		}

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b) { return Alive (a) && Alive (b) ? ReferenceEquals (a, b) : !Alive (a) && !Alive (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }

		public static Object Instantiate (Object original) { return Engine.Instantiate (original); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Instantiate (original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		public static void Destroy (Object obj) { Engine.Destroy (obj); }
		public static void DontDestroyOnLoad (Object obj) { Engine.Keep (obj is Component ? ((Component)obj).gameObject : (GameObject)obj); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive != activeInHierarchy) Engine.ActiveChanged (this, !wasActive);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default (T);
		}
		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Engine.Walk (this, go => { foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add ((T)(object)c); });
			return found.ToArray ();
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Engine.Serialize (c);
			if (activeInHierarchy) Engine.Awaken (c);
			return c;
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			// The options argument is not read here. In Unity, RequireReceiver makes a missing
			// receiver an error.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour) Engine.Call (c, methodName);
		}

		/// <summary>
		/// Only whole names match here. Unity's GameObject.Find also accepts a '/' path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && !go.destroyed && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && !go.destroyed && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); } }
		public Vector3 position {
			// The parent's rotation plays no part here, unlike Unity, where a child's position
			// turns with its parent.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = world;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		/// <summary>
		/// Only direct children with that exact name match here. Unity's Transform.Find also
		/// follows a '/' path to deeper children.
		/// </summary>
		public Transform Find (string name)
		{
			foreach (Transform child in children)
				if (child.name == name && !child.destroyed) return child;
			return null;
		}
		public void Rotate (Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis (angle, axis); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.now + time }); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartRoutine (this, routine); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine ((IEnumerator)Engine.Call (this, methodName)); }
	}

	public class ScriptableObject : Object { }

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Method)]
	public class ContextMenu : Attribute { public ContextMenu (string name) { } }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
