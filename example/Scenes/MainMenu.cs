// The main menu scene.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenu ()
	{
	}
}
