// Starts the game for a test as the example does, with its own PlayerPrefs file, and keeps what
// the game logged. The engine is one per process, so the tests run one at a time.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{
	public static List<string> Log = new List<string> ();

	/// <summary>A fresh game in that scene, with these saved values (int, float or string).</summary>
	public static void Start (string scene = "BufferScene", params (string key, object value)[] prefs)
	{
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "prefs-" + System.Guid.NewGuid () + ".txt");
		foreach (var p in prefs) {
			if (p.value is int) PlayerPrefs.SetInt (p.key, (int)p.value);
			else if (p.value is float) PlayerPrefs.SetFloat (p.key, (float)p.value);
			else PlayerPrefs.SetString (p.key, (string)p.value);
		}
		UnityEngine.Random.InitState (1);
		Log = new List<string> ();
		Host.Start (Log.Add, scene);
	}

	/// <summary>The main menu of a returning player back from a room: the view has flown back to
	/// that window and the player has control.</summary>
	public static RootScript MenuAt (int window, params (string, object)[] prefs)
	{
		Start ("MainMenu", new (string, object)[] { ("NotFirstStart", 1), ("AnaliticsIsAsked", 1), ("PrevOpenedWindow", window), ("OpenWin1", 1) }.Concat (prefs).ToArray ());
		Host.Wait (8);
		return (RootScript)GameObject.Find ("MainHouses").GetComponent ("RootScript");
	}

	/// <summary>The number (from 1) of the last frame's first GUI button with that background, or 0.</summary>
	public static int Button (string background)
	{
		return GUI.drawn.Where (e => e.kind == "button").ToList ().FindIndex (e => e.background == background) + 1;
	}

	/// <summary>Whether the last frame drew that text or texture.</summary>
	public static bool Shows (string textOrTexture) { return GUI.drawn.Any (e => e.text == textOrTexture || e.texture == textOrTexture); }

	public static IEnumerable<string> Errors { get { return Log.Where (l => l.StartsWith ("Error") || l.StartsWith ("Exception")); } }
}
