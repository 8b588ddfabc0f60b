// The host's part of the engine: builds scene 0, then plays frames from commands typed on
// standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Host {
	public static void Main () {
		Start (0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Command (line);
	}

	public static void Start (int level) {
		Engine.BuildScene = Scenes.Build;
		Engine.Begin (level);
	}

	// Each command runs at least one frame; coordinates are GUI pixels from the top left.
	public static void Command (string line) {
		string[] word = line.Trim ().Split (' ');
		switch (word [0]) {
		case "tap":
			Command ("down " + word [1] + " " + word [2]);
			Command ("up");
			return;
		case "down":
			Point (word);
			Input.mouseHeld = true;
			break;
		case "move":
			Point (word);
			break;
		case "up":
			Input.mouseHeld = false;
			break;
		case "hold":
			Input.keys.Add (KeyCode.Space);
			break;
		case "release":
			Input.keys.Remove (KeyCode.Space);
			break;
		case "wait":
			int frames = (int)Math.Round (float.Parse (word [1]) / Time.fixedDeltaTime);
			for (int i = 1; i < frames && !Engine.quit; i++) Engine.Step ();
			break;
		case "show":
			Engine.Step ();
			Console.WriteLine ("scene " + Application.loadedLevel);
			foreach (string item in Engine.screen) Console.WriteLine (item);
			return;
		case "":
			return;
		default:
			Console.WriteLine ("commands: tap X Y, down X Y, move X Y, up, hold space, release space, wait S, show");
			return;
		}
		Engine.Step ();
	}

	static void Point (string[] word) {
		Input.mousePosition = new Vector3 (float.Parse (word [1]), Screen.height - float.Parse (word [2]), 0);
	}
}
