// The start: does the engine's part and no more. It loads the UserName scene, types the name and phone given on
// the command line into NamePrompt's two fields and clicks the submitName button; then it loads the mainMenu scene and prints
// what the menu shows, or the notifiers' texts when the name or phone is refused.
using System;
using UnityEngine;

public static class Program
{
	public static int Main (string[] args)
	{
		// Needs both a name and a phone. Exit codes are 2 for usage, 1 when the name or phone is
		// refused, and 0 when the menu is printed.
		if (args.Length < 2) {
			Console.Error.WriteLine ("usage: Example NAME PHONE");
			return 2;
		}
		// Reset also empties PlayerPrefs, so every run starts with no saved name or coins.
		Engine.Reset ();
		NamePrompt prompt = Scenes.UserName ();
		// One frame runs Start and a first OnGUI pass before any input arrives.
		Engine.Frame ();
		Scenes.Type (prompt.targetWorldCoordinates, args [0]);
		Scenes.Type (prompt.targetWorldCoordinatesPhone, args [1]);
		Scenes.Press (GameObject.Find ("submitName"));
		// LoadLevel sets loadedLevelName at once, so after Press this tells whether submitName
		// switched scenes.
		if (Application.loadedLevelName != "mainMenu") {
			foreach (TextMesh notifier in new[] { prompt.nameInvalidNotifier, prompt.nameInvalidNotifierPhone })
				if (notifier.gameObject.activeSelf) Console.WriteLine (notifier.text);
			return 1;
		}
		Engine.Frame ();
		mainMenuScript menu = Scenes.MainMenu ();
		// One frame so the menu's Start has run before its texts are read.
		Engine.Frame ();
		Console.WriteLine (menu.Username.text);
		Console.WriteLine (menu.Coins.text);
		return 0;
	}
}

// The scenes the start loads, built as the engine would load them.
public static class Scenes
{
	public static GameObject MainCamera ()
	{
		GameObject camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}

	public static TextMesh Text (string name, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.AddComponent<MeshRenderer> ();
		return go.AddComponent<TextMesh> ();
	}

	public static NamePrompt UserName ()
	{
		NamePrompt prompt = null;
		Engine.Load (() => {
			MainCamera ();
			prompt = new GameObject ("NamePrompt").AddComponent<NamePrompt> ();
			prompt.skin = new GUISkin ();
			prompt.targetWorldCoordinates = new Vector2 (-3, 1);
			prompt.targetWorldCoordinatesPhone = new Vector2 (-3, -1);
			prompt.nameInvalidNotifier = Text ("NameNotifier");
			prompt.nameInvalidNotifierPhone = Text ("PhoneNotifier");
			prompt.nameInvalidNotifier.gameObject.SetActive (false);
			prompt.nameInvalidNotifierPhone.gameObject.SetActive (false);
			GameObject submit = new GameObject ("submitName");
			submit.transform.position = new Vector3 (0, -3, 0);
			// Without a collider the click's raycast finds nothing and OnMouseDown never runs.
			submit.AddComponent<BoxCollider> ();
			submit.AddComponent<resultButtonController> ();
		});
		return prompt;
	}

	public static mainMenuScript MainMenu ()
	{
		mainMenuScript menu = null;
		Engine.Load (() => {
			GameObject camera = MainCamera ();
			camera.AddComponent<LocaleManager> ();
			menu = camera.AddComponent<mainMenuScript> ();
			menu.Username = Text ("Username");
			menu.Coins = Text ("Coins");
		});
		return menu;
	}

	// Clicks the object on the screen and runs the frame, and the next one that releases the mouse.
	public static void Press (GameObject target)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint (target.transform.position);
		Engine.Click (screen.x, screen.y);
		Engine.Frame ();
		Engine.Frame ();
	}

	// Clicks the text field whose top left corner the scripts draw at a world point, and types into it.
	public static void Type (Vector2 fieldWorldPoint, string text)
	{
		Vector3 field = Camera.main.WorldToScreenPoint (fieldWorldPoint);
		// Screen y grows upward, so a point 10 px inside the top left corner is +10 in x and −10
		// in y. Example: a corner at (600, 700) is clicked at (610, 690).
		Engine.Click (field.x + 10, field.y - 10);
		Engine.Frame ();
		Engine.Type (text);
		Engine.Frame ();
	}
}
