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

	public static IEnumerable<string> Errors { get { return Log.Where (l => l.StartsWith ("Error") || l.StartsWith ("Exception")); } }
}
