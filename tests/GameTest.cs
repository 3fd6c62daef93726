using System;
using OnePF;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from an empty engine and a new game state, and builds its scene as the engine would load it.
public abstract class GameTest
{
	/// <summary>
	/// Tests share static engine and game state, which is why parallel runs are switched off for
	/// the assembly; every static a test can change is reset here.
	/// </summary>
	protected GameTest ()
	{
		Engine.Reset ();
		// Convert.ChangeType gives each Counter field a zero of its own type, so float and int
		// fields can both be cleared in one loop.
		foreach (var field in typeof(Counter).GetFields ())
			field.SetValue (null, Convert.ChangeType (0, field.FieldType));
		ShotCounterToday.shots = ShotCounterToday.shotsHit = 0;
		Locale.CurrentLanguage = 0;
		OpenIAB.AnswerPaid (false);
		OpenIAB.Consumed.Clear ();
	}

	protected static GameObject Go (string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	protected static TextMesh Text (string name = "Text", Transform parent = null) { return Scenes.Text (name, parent); }

	protected static Animator Animated (string name, Transform parent = null) { return Go (name, parent).AddComponent<Animator> (); }

	protected static bool Playing (Component target, string state) { return target.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName (state); }

	// A 3D button as the scenes hold them: a box collider with resultButtonController and its "bg" child.
	protected static GameObject Button (string name, float x = 0, float y = 0)
	{
		GameObject button = Go (name, null, x, y);
		button.AddComponent<BoxCollider> ();
		button.AddComponent<resultButtonController> ();
		Go ("bg", button.transform).AddComponent<MeshRenderer> ();
		return button;
	}

	// Clicks the object on the screen and runs the frame, and the next one that releases the mouse.
	protected static void Press (GameObject target) { Scenes.Press (target); }

	// Clicks a GUI point (y from the top of the screen, as GUI rects are) and runs the frame.
	protected static void Gui (float x, float y)
	{
		// GUI rects count y from the top, but clicks count it from the bottom, so y is flipped
		// against the screen height.
		Engine.Click (x, Screen.height - y);
		Engine.Frame ();
		Engine.Frame ();
	}

	protected static void Load (string level)
	{
		Application.LoadLevel (level);
		Engine.Frame ();
	}
}
