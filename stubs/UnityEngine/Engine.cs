// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: the frame loop that the
// host calls, time, input, the GUI kept as the frame's screen, level loads and quitting.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Engine {
		public static Action<int> BuildScene;
		public static bool quit;
		// What the last frame drew: GUI calls, GUITexts and GUITextures, a line each.
		public static List<string> screen = new List<string> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static int levelToLoad = -1;
		static GameObject hovered, pressed;

		// Starts the game afresh at a level, the clock and the input at zero.
		public static void Begin (int level) {
			Time.frameCount = 0;
			Time.gameFrames = 0;
			Time.timeScale = 1;
			Input.mouseHeld = Input.wasHeld = false;
			Input.keys.Clear ();
			quit = false;
			Load (level);
		}

		static void Load (int level) {
			foreach (GameObject g in objects.ToArray ()) Kill (g);
			Application.loadedLevel = level;
			Console.WriteLine ("load level " + level);
			BuildScene (level);
		}

		static void Kill (GameObject g) {
			if (g.destroyed) return;
			foreach (Transform t in g.transform.children.ToArray ()) Kill (t.gameObject);
			bool live = g.activeInHierarchy;
			foreach (Component c in g.components) c.Die (live);
			g.destroyed = true;
			g.transform.parent = null;
			objects.Remove (g);
		}

		// The components of a type on active objects.
		internal static List<T> All<T> () where T : Component {
			List<T> all = new List<T> ();
			foreach (GameObject g in objects) {
				if (g.activeInHierarchy) all.AddRange (g.components.FindAll (c => c is T).ConvertAll (c => (T)c));
			}
			return all;
		}

		static void SendLive (string message) {
			foreach (MonoBehaviour b in All<MonoBehaviour> ()) {
				if (b.live) b.Send (message);
			}
		}

		// One frame: Time.fixedDeltaTime of real time, Time.deltaTime of game time.
		public static void Step () {
			Time.frameCount++;
			Time.gameFrames += Time.timeScale;
			foreach (MonoBehaviour b in All<MonoBehaviour> ()) {
				if (b.live && !b.started) {
					b.started = true;
					b.Send ("Start");
				}
			}
			SendLive ("Update");
			foreach (MonoBehaviour b in All<MonoBehaviour> ()) {
				if (b.gameObject.activeInHierarchy) b.RunRoutines ();
			}
			SendLive ("LateUpdate");
			// Physics steps on game time, so not while it stands still.
			if (Time.timeScale > 0) Physics.Step ();
			Mouse ();
			screen.Clear ();
			SendLive ("OnGUI");
			foreach (GUIText text in All<GUIText> ()) {
				if (text.enabled) screen.Add ("text " + text.text);
			}
			foreach (GUITexture texture in All<GUITexture> ()) {
				if (texture.enabled) screen.Add ("inset " + texture.pixelInset + " " + texture.name);
			}
			foreach (GameObject g in objects.ToArray ()) {
				if (g.destroyAt <= Time.time) Kill (g);
				if (g.destroyed) continue;
				foreach (Component c in g.components.ToArray ()) {
					if (c.destroyAt > Time.time) continue;
					c.Die (g.activeInHierarchy);
					g.components.Remove (c);
				}
			}
			Input.wasHeld = Input.mouseHeld;
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				Load (level);
			}
		}

		// The object under the mouse gets OnMouseEnter, OnMouseOver and OnMouseExit; the one the
		// mouse went down on gets OnMouseDrag while it is held and OnMouseUp on release.
		static void Mouse () {
			Camera camera = Camera.main;
			RaycastHit hit;
			GameObject over = null;
			if (camera != null && Physics.Raycast (camera.transform.position, camera.ScreenDirection (Input.mousePosition), out hit)) over = hit.collider.gameObject;
			if (over != hovered) {
				if (hovered) hovered.SendAll ("OnMouseExit");
				if (over) over.SendAll ("OnMouseEnter");
				hovered = over;
			}
			if (over) over.SendAll ("OnMouseOver");
			if (Input.GetMouseButtonDown (0)) pressed = over;
			if (!pressed) return;
			if (Input.GetMouseButton (0)) {
				pressed.SendAll ("OnMouseDrag");
			} else {
				pressed.SendAll ("OnMouseUp");
				pressed = null;
			}
		}

		internal static void Draw (string kind, Rect rect, string text, GUIStyle style) {
			string line = kind + " " + rect;
			if (!string.IsNullOrEmpty (text)) line += " " + text;
			if (style != null) line += " " + style.name;
			screen.Add (line);
		}
	}

	// A fixed step a frame, no wall clock, so runs repeat exactly; game time moves by the step
	// times timeScale, real time by the step alone.
	public static class Time {
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		internal static int frameCount;
		internal static float gameFrames;

		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float time { get { return gameFrames * fixedDeltaTime; } }
		public static float realtimeSinceStartup { get { return frameCount * fixedDeltaTime; } }
	}

	public enum KeyCode { Space }

	// Set by the host; mousePosition counts from the bottom left, as the engine's does.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static bool wasHeld;

		internal static Vector2 guiMousePosition { get { return new Vector2 (mousePosition.x, Screen.height - mousePosition.y); } }

		public static bool GetKey (KeyCode key) {
			return keys.Contains (key);
		}

		public static bool GetMouseButton (int button) {
			return mouseHeld;
		}

		public static bool GetMouseButtonDown (int button) {
			return mouseHeld && !wasHeld;
		}

		public static bool GetMouseButtonUp (int button) {
			return !mouseHeld && wasHeld;
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Application {
		public static int loadedLevel;

		// The level is built at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		public static void Quit () {
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogWarning (object message) {
			Console.Error.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}

	public class GUIStyle {
		public string name = "";

		public Vector2 CalcSize (GUIContent content) {
			return new Vector2 (content.image.width, content.image.height);
		}
	}

	public class GUIContent {
		public Texture2D image;

		public GUIContent (Texture2D image) {
			this.image = image;
		}
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle ();
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin ();

		public static void Label (Rect position, string text, GUIStyle style = null) {
			Engine.Draw ("label", position, text, style);
		}

		// True in the frame the mouse is released inside it.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Engine.Draw ("button", position, text, style);
			return Input.GetMouseButtonUp (0) && position.Contains (Input.guiMousePosition);
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			Engine.Draw ("texture", position, image.name, null);
		}
	}
}
