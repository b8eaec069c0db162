// Reads the typed commands (wait, click, hold, release, tilt, back, show, quit) and drives the game with them.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands {
	static Vector3 pointer;
	static bool held;

	// Starts the game at the splash level.
	public static void Start(bool android) {
		Engine.Reset();
		held = false;
		Engine.Platform = android ? RuntimePlatform.Android : RuntimePlatform.OSXEditor;
		Levels.Register();
		Engine.LoadLevel("splash");
	}

	// Runs one command; false once the player is to end.
	public static bool Execute(string line) {
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : null;
		switch (words.Length == 0 ? "" : words[0]) {
		case "":
			break;
		case "wait":
			Engine.Run(Number(arg));
			break;
		case "click":
			if (Target(arg, out Vector3 at)) {
				Press(true, at);
				Press(false, at);
			}
			break;
		case "hold":
			if (arg == null) {
				Press(true, new Vector3(Levels.WIDTH / 2, Levels.HEIGHT / 2, 0));
			} else if (Target(arg, out Vector3 on)) {
				Press(true, on);
			}
			break;
		case "release":
			Press(false, pointer);
			break;
		case "tilt":
			Engine.Tilt(Number(arg));
			break;
		case "back":
			Engine.Back();
			Engine.Frame();
			break;
		case "show":
			Show();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + line.Trim());
			break;
		}
		return !Engine.QuitRequested;
	}

	static float Number(string arg) {
		return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
	}

	// One pointer: a press elsewhere lifts it first.
	static void Press(bool down, Vector3 at) {
		if (down && held) {
			Press(false, pointer);
		}
		held = down;
		pointer = at;
		Engine.Pointer(down, at.x, at.y);
		Engine.Frame();
	}

	// Where the on-screen object of that name is.
	static bool Target(string name, out Vector3 at) {
		foreach (GameObject go in Engine.Objects) {
			if (go.name == name && OnScreen(go)) {
				Collider box = go.GetComponent<Collider>();
				at = box != null ? box.bounds.center : go.transform.position;
				return true;
			}
		}
		Console.WriteLine("no " + name + " on the screen");
		at = pointer;
		return false;
	}

	public static bool OnScreen(GameObject go) {
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		Vector3 p = go.transform.position;
		Vector3 half = sprite == null ? Vector3.zero : Vector3.Scale(go.transform.localScale, sprite.GetBounds().extents);
		return p.x + Math.Abs(half.x) >= 0 && p.x - Math.Abs(half.x) <= Levels.WIDTH && p.y + Math.Abs(half.y) >= 0 && p.y - Math.Abs(half.y) <= Levels.HEIGHT;
	}

	// The level's name, then each active on-screen object with a sprite, text or button, and its text.
	public static void Show() {
		Console.WriteLine("[" + Engine.LevelName + "]");
		foreach (GameObject go in Engine.Objects) {
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if ((text != null || go.GetComponent<tk2dBaseSprite>() != null || go.GetComponent<tk2dButton>() != null) && OnScreen(go)) {
				Console.WriteLine("  " + go.name + (text != null ? ": " + text.ShownText : ""));
			}
		}
	}
}
