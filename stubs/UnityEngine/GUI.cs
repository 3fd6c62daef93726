// Stand-in for the Unity engine's immediate-mode GUI (not Unity's code). OnGUI runs once a frame as a Repaint,
// after a MouseDown pass on a click's frame; a click presses the first control under it (GUI.matrix and window offsets applied, y from the top of the screen),
// a click on a text field focuses it, one on no control drops the focus, and typed text goes to the focused field.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, Repaint = 7, repaint = 7 }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current { get; } = new Event ();
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle label = new GUIStyle ();
		public GUIStyle button = new GUIStyle ();
		public GUIStyle textField = new GUIStyle ();
	}

	public class GUIContent
	{
		public Texture image;
		public string text;
	}

	public static class GUI
	{
		public delegate void WindowFunction (int id);

		static GUISkin current = new GUISkin (), standard = current;
		static Vector2 offset;
		static bool used;
		static int controls, focused = -1;
		static string nextName, focusedName = string.Empty;
		internal static string typed = string.Empty;

		public static GUISkin skin { get { return current; } set { current = value ?? standard; } }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color contentColor { get; set; }

		internal static void Clear () { focusedName = typed = string.Empty; focused = -1; nextName = null; }
		internal static void BeginFrame () { used = false; controls = 0; offset = Vector2.zero; matrix = Matrix4x4.identity; }
		internal static void EndMouseDown ()
		{
			if (!used) { focused = -1; focusedName = string.Empty; }
			controls = 0; offset = Vector2.zero; matrix = Matrix4x4.identity;
		}
		internal static void EndFrame () { typed = string.Empty; }

		static bool Under (Rect r)
		{
			Vector3 a = matrix.MultiplyPoint (new Vector3 (r.x + offset.x, r.y + offset.y, 0));
			Vector3 b = matrix.MultiplyPoint (new Vector3 (r.x + offset.x + r.width, r.y + offset.y + r.height, 0));
			Vector3 m = Input.mousePosition;
			return new Rect (a.x, a.y, b.x - a.x, b.y - a.y).Contains (new Vector2 (m.x, Screen.height - m.y));
		}

		static bool Press (Rect r, bool repeat)
		{
			if (used || !(repeat ? Input.GetMouseButton (0) : Event.current.type == EventType.MouseDown) || !Under (r)) return false;
			return used = true;
		}

		public static bool Button (Rect position, string text) { return Press (position, false); }
		public static bool Button (Rect position, Texture image) { return Press (position, false); }
		public static bool Button (Rect position, GUIContent content) { return Press (position, false); }
		public static bool RepeatButton (Rect position, Texture image) { return Press (position, true); }
		public static void Label (Rect position, string text) { }
		public static void Label (Rect position, Texture image) { }

		public static void SetNextControlName (string name) { nextName = name; }
		public static string GetNameOfFocusedControl () { return focusedName; }

		public static string TextField (Rect position, string text, int maxLength)
		{
			int id = controls++;
			if (Press (position, false)) { focused = id; focusedName = nextName ?? string.Empty; }
			nextName = null;
			text = text ?? string.Empty;
			if (focused != id || typed == string.Empty) return text;
			foreach (char c in typed)
				text = c == '\b' ? (text.Length > 0 ? text.Substring (0, text.Length - 1) : text) : text + c;
			typed = string.Empty;
			return text.Length > maxLength ? text.Substring (0, maxLength) : text;
		}
		public static string PasswordField (Rect position, string password, char maskChar, int maxLength) { return TextField (position, password, maxLength); }

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue)
		{
			if (!Press (position, false)) return value;
			Vector3 left = matrix.MultiplyPoint (new Vector3 (position.x + offset.x, 0, 0)), right = matrix.MultiplyPoint (new Vector3 (position.x + offset.x + position.width, 0, 0));
			// The value changes only on a click's frame and is not clamped to the slider's range.
			// In Unity, dragging moves the slider and the value stays within the range.
			return leftValue + (Input.mousePosition.x - left.x) / (right.x - left.x) * (rightValue - leftValue);
		}

		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text)
		{
			Vector2 outer = offset;
			offset = new Vector2 (offset.x + clientRect.x, offset.y + clientRect.y);
			func (id);
			offset = outer;
			return clientRect;
		}
		/// <summary>
		/// Windows never move in this stub: DragWindow does nothing and Window returns the rect it
		/// was given. In Unity, dragging changes the returned rect.
		/// </summary>
		public static void DragWindow (Rect position) { }
	}
}
