// The Root shelf scene that TouchListener names; the game never loads it, the example's load does.
using UnityEngine;

public static partial class Scenes
{
	static void Root ()
	{
	}
}
