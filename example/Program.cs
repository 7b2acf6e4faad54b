// The game's start: plays the Unity player's part. Loads BufferScene, then reads one command a
// line from standard input and prints what happens (scene loads, opened URLs, analytics, errors).
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Host.Start (Console.WriteLine);
		Host.Frames (1);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string output = Host.Run (line.Trim ());
			if (output == null) break;
			if (output.Length > 0) Console.WriteLine (output);
			if (Application.quitRequested) break;
		}
		PlayerPrefs.Save ();
	}
}
