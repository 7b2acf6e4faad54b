// Stand-in for the Unity engine's runtime services (Time, Screen, Application, Debug, PlayerPrefs,
// Resources, Input): written for this project from how the game's scripts call them. The host
// sets the screen size, the PlayerPrefs file, the touches and keys of each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		/// <summary>Summed in double, so that waits of whole seconds take whole frames.</summary>
		internal static double exact;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)exact; } }
		internal static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Reset () { scale = 1f; deltaTime = 0; exact = 0; frameCount = 0; }
		internal static void Advance ()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * scale;
			exact += (double)Engine.FrameTime * scale;
		}
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
	}

	public enum SystemLanguage { English }

	public static class Application
	{
		public static int targetFrameRate = 30;
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>The URLs the game opened, for the host to show.</summary>
		public static readonly List<string> openedURLs = new List<string> ();
		/// <summary>Set when the game asks to quit.</summary>
		public static bool quitRequested;

		internal static void Reset () { openedURLs.Clear (); quitRequested = false; loadedLevelName = null; }

		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingScene = name; }
		public static void OpenURL (string url) { openedURLs.Add (url); Engine.Log ("OpenURL " + url); }
		public static void Quit () { quitRequested = true; PlayerPrefs.Save (); Engine.Log ("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Log ("Log: " + message); }
		public static void LogError (object message) { Engine.Log ("Error: " + message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	/// <summary>Ints, floats and strings kept in a file (path: <see cref="path"/>), written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file = "PlayerPrefs.txt";

		/// <summary>The host's setting: where the values are kept. Setting it reads that file.</summary>
		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file)) {
						string[] p = line.Split (new[] { '\t' }, 3);
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString (p [2]);
						values [Uri.UnescapeDataString (p [1])] = p [0] == "i" ? int.Parse (v, CultureInfo.InvariantCulture)
							: p [0] == "f" ? (object)float.Parse (v, CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}

		static T Get<T> (string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue (key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt (string key) { return Get (key, 0); }
		public static float GetFloat (string key) { return Get (key, 0f); }
		public static string GetString (string key) { return Get (key, ""); }
		public static void SetInt (string key, int value) { Values [key] = value; }
		public static void SetFloat (string key, float value) { Values [key] = value; }
		public static void SetString (string key, string value) { Values [key] = value; }
		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static void DeleteKey (string key) { Values.Remove (key); }
		public static void DeleteAll () { Values.Clear (); }

		public static void Save ()
		{
			File.WriteAllLines (file, Values.Select (p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString (p.Key) + "\t" + Uri.EscapeDataString (string.Format (CultureInfo.InvariantCulture, "{0}", p.Value))));
		}
	}

	/// <summary>Assets the host registered by path, else files under the Resources folder.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object> ();
		/// <summary>The game's Resources files, copied beside the program.</summary>
		static readonly string folder = Path.Combine (AppContext.BaseDirectory, "Resources");

		internal static void Reset () { registered.Clear (); }

		/// <summary>Host: an asset (a prefab built in code) under a path.</summary>
		public static void Register (string path, Object asset) { registered [path] = asset; }

		public static Object Load (string path)
		{
			Object o;
			if (registered.TryGetValue (path, out o)) return o;
			string baseName = Path.Combine (folder, path);
			foreach (string ext in new[] { ".xml", ".txt" })
				if (File.Exists (baseName + ext)) return new TextAsset (File.ReadAllText (baseName + ext)) { name = Path.GetFileName (path) };
			if (File.Exists (baseName + ".png")) return new Texture2D (1, 1) { name = path };
			if (File.Exists (baseName + ".mat")) return new Material ((Shader)null) { name = path };
			return null;
		}
	}

	/// <summary>The web download cache; the stand-in keeps none.</summary>
	public static class Caching
	{
		public static bool CleanCache () { return true; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	/// <summary>A plain device stand-in: the host may set its attitude.</summary>
	public class Gyroscope
	{
		public bool enabled;
		public float updateInterval;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static Touch[] next = new Touch[0];
		static List<KeyCode> keysNext = new List<KeyCode> ();
		static List<KeyCode> keysDown = new List<KeyCode> ();
		internal static Vector2? clickNext;
		public static readonly Gyroscope gyro = new Gyroscope ();

		public static Touch[] touches { get { return current; } }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }

		/// <summary>Host: the touches of the next frame.</summary>
		public static void SetTouches (params Touch[] touches) { next = touches; }
		/// <summary>Host: a key pressed in the next frame.</summary>
		public static void PressKey (KeyCode key) { keysNext.Add (key); }

		internal static void Reset ()
		{
			current = next = new Touch[0];
			keysNext.Clear ();
			keysDown.Clear ();
			clickNext = null;
			gyro.attitude = Quaternion.identity;
		}

		/// <summary>Takes the host's input for this frame; where a touch begins and ends is where the
		/// GUI is pressed and released.</summary>
		internal static void BeginFrame ()
		{
			current = next;
			next = new Touch[0];
			keysDown = keysNext;
			keysNext = new List<KeyCode> ();
			GUI.click = clickNext;
			clickNext = null;
			GUI.press = GUI.release = null;
			foreach (Touch t in current) {
				Vector2 p = new Vector2 (t.position.x, Screen.height - t.position.y);
				if (t.phase == TouchPhase.Began) GUI.press = p;
				if (t.phase == TouchPhase.Ended) GUI.release = p;
			}
		}
	}
}
