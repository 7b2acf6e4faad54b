// The main menu scene.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenu ()
	{
	}
}

public static partial class Scenes
{
	/// <summary>The ad scene the loader goes through when an ad is due.</summary>
	static void AdLevel ()
	{
	}
}
