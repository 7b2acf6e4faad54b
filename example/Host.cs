// The Unity player's part for the example and the tests: starts the engine with the scenes built
// in code, runs frames, feeds a player's input (taps, swipes, GUI and UI button clicks, keys) and
// reads back what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>A fresh engine with every scene registered, in the first scene; the game's log
	/// lines and scene loads go to show.</summary>
	public static void Start (Action<string> show, string firstScene = "BufferScene")
	{
		Engine.Reset ();
		Scenes.Register ();
		Engine.Logged += show;
		Engine.SceneLoaded += name => show ("scene " + name);
		Engine.LoadFirstScene (firstScene);
	}

	public static void Frames (int n)
	{
		for (int i = 0; i < n; i++) Engine.Step ();
	}

	public static void Wait (float seconds) { Frames (Mathf.CeilToInt (seconds * 30f - 0.001f)); }

	static Touch At (TouchPhase phase, Vector2 p, Vector2 delta)
	{
		return new Touch { fingerId = 0, phase = phase, position = p, deltaPosition = delta };
	}

	/// <summary>A touch held for three frames, then lifted (screen points, y from the bottom).</summary>
	public static void Tap (float x, float y)
	{
		Vector2 p = new Vector2 (x, y);
		Input.SetTouches (At (TouchPhase.Began, p, Vector2.zero));
		Frames (1);
		for (int i = 0; i < 2; i++) {
			Input.SetTouches (At (TouchPhase.Stationary, p, Vector2.zero));
			Frames (1);
		}
		Input.SetTouches (At (TouchPhase.Ended, p, Vector2.zero));
		Frames (2);
	}

	/// <summary>A finger moved from one point to another over eight frames.</summary>
	public static void Swipe (float x1, float y1, float x2, float y2)
	{
		Vector2 from = new Vector2 (x1, y1), to = new Vector2 (x2, y2), step = (to - from) * (1f / 8f);
		Input.SetTouches (At (TouchPhase.Began, from, Vector2.zero));
		Frames (1);
		for (int i = 1; i <= 8; i++) {
			Input.SetTouches (At (TouchPhase.Moved, from + step * i, step));
			Frames (1);
		}
		Input.SetTouches (At (TouchPhase.Ended, to, Vector2.zero));
		Frames (2);
	}

	/// <summary>Clicks the centre of the nth button (from 1) that the last frame drew.</summary>
	public static bool Press (int n)
	{
		List<GUIEntry> buttons = GUI.drawn.Where (e => e.kind == "button").ToList ();
		if (n < 1 || n > buttons.Count) return false;
		GUI.Click (buttons [n - 1].rect.center);
		Frames (2);
		return true;
	}

	/// <summary>Clicks the UI button on the object of that name.</summary>
	public static bool Click (string name)
	{
		GameObject g = GameObject.Find (name);
		Button b = g == null ? null : g.GetComponent<Button> ();
		if (b == null) return false;
		b.Click ();
		Frames (1);
		return true;
	}

	public static void Escape ()
	{
		Input.PressKey (KeyCode.Escape);
		Frames (1);
	}

	public static void Load (string scene)
	{
		Application.LoadLevel (scene);
		Frames (1);
	}

	/// <summary>What OnGUI drew on the last frame, buttons numbered.</summary>
	public static string Screen ()
	{
		StringBuilder s = new StringBuilder ();
		int n = 0;
		foreach (GUIEntry e in GUI.drawn) {
			if (e.kind == "button") s.Append ("#" + (++n) + " ");
			s.AppendLine (e.ToString ());
		}
		return s.ToString ().TrimEnd ();
	}

	/// <summary>An object's position and its components' state.</summary>
	public static string Find (string name)
	{
		GameObject g = GameObject.Find (name);
		if (g == null) return name + ": not found";
		StringBuilder s = new StringBuilder (g.name + " at " + g.transform.position + (g.tag != "Untagged" ? " tag " + g.tag : ""));
		foreach (Component c in g.GetComponents<Component> ()) {
			string state = Describe (c);
			if (state != null) s.Append ("\n  " + c.GetType ().Name + state);
		}
		return s.ToString ();
	}

	static string Describe (Component c)
	{
		if (c is Transform) return null;
		if (c is Renderer) return (((Renderer)c).enabled ? " on" : " off") + Name (((Renderer)c).material);
		if (c is Text) return (((Text)c).enabled ? " on" : " off") + " \"" + ((Text)c).text + "\"";
		if (c is Image) return Name (((Image)c).sprite) + " alpha " + ((Image)c).color.a.ToString ("F2");
		if (c is AudioSource) return (((AudioSource)c).isPlaying ? " playing" : " stopped") + Name (((AudioSource)c).clip) + " plays " + ((AudioSource)c).plays;
		if (c is ParticleSystem) return ((ParticleSystem)c).isPlaying ? " playing" : " stopped";
		if (c is Collider) return (((Collider)c).enabled ? " on" : " off") + (((Collider)c).isTrigger ? " trigger" : "");
		if (c is Rigidbody) return " velocity " + ((Rigidbody)c).velocity + (((Rigidbody)c).isKinematic ? " kinematic" : "");
		if (c is Animation) return string.Concat (((Animation)c).Cast<AnimationState> ().Select (a => " " + a.name + (a.enabled ? " playing" : "")
			+ " frame " + Mathf.FloorToInt (a.time * a.clip.frameRate + 0.001f) + (a.speed != 1 ? " speed " + a.speed : "")));
		if (c is Behaviour) return ((Behaviour)c).enabled ? "" : " disabled";
		return "";
	}

	static string Name (UnityEngine.Object o) { return o == null ? "" : " " + o.name; }

	/// <summary>A saved value, by the type it was saved as.</summary>
	public static string Prefs (string key)
	{
		if (!PlayerPrefs.HasKey (key)) return key + ": not set";
		string s = PlayerPrefs.GetString (key);
		if (s != "") return key + " = \"" + s + "\"";
		float f = PlayerPrefs.GetFloat (key);
		return key + " = " + (f != 0 ? f.ToString (CultureInfo.InvariantCulture) : PlayerPrefs.GetInt (key).ToString ());
	}

	/// <summary>One command of the example; null ends it.</summary>
	public static string Run (string line)
	{
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		Func<int, float> num = i => float.Parse (w [i], CultureInfo.InvariantCulture);
		string rest = line.Substring (line.IndexOf (' ') + 1).Trim ();
		try {
			switch (w [0]) {
			case "wait": Wait (num (1)); return "";
			case "tap": Tap (num (1), num (2)); return "";
			case "swipe": Swipe (num (1), num (2), num (3), num (4)); return "";
			case "press": return Press ((int)num (1)) ? "" : "no button " + w [1];
			case "click": return Click (rest) ? "" : "no UI button on " + rest;
			case "key": Escape (); return "";
			case "load": Load (rest); return "";
			case "gyro": Input.gyro.attitude = Quaternion.Euler (num (1), num (2), num (3)); Frames (1);
				return Camera.main == null ? "" : "camera rotation " + Camera.main.transform.eulerAngles;
			case "screen": return Screen ();
			case "find": return Find (rest);
			case "prefs": return Prefs (rest);
			case "quit": return null;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			return "bad command: " + line;
		}
		return "commands: wait S, tap X Y, swipe X1 Y1 X2 Y2, press N, click NAME, key escape, load NAME, gyro X Y Z, screen, find NAME, prefs KEY, quit";
	}
}
