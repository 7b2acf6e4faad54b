// The room scenes scene_1 to scene_13.
using UnityEngine;

public static partial class Scenes
{
	static void Room (int number)
	{
	}
}
