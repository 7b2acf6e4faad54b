// The scenes the game loads by name, built in code as the Unity player would load them.
using UnityEngine;

public static partial class Scenes
{
	public static void Register ()
	{
		Engine.RegisterScene ("BufferScene", BufferScene);
		Engine.RegisterScene ("MainMenu", MainMenu);
		Engine.RegisterScene ("AdLevel", AdLevel);
		for (int n = 1; n <= 13; n++) {
			int room = n;
			Engine.RegisterScene ("scene_" + room, () => Room (room));
		}
		Engine.RegisterScene ("Root", Root);
	}

	/// <summary>The splash: it loads the main menu.</summary>
	static void BufferScene ()
	{
		Build.Obj ("BufferScene").Add<global::BufferScene> (b => b._splash = Build.Tex ("splash"));
	}
}
