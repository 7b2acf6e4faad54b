// The Root shelf scene that TouchListener names; the game never loads it, the example's load does.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the Root scene when the example loads it by name: a camera with accelerometer
	/// movement and a frame counter, the Root object with its four named children, and two fly
	/// generators.
	/// </summary>
	static void Root ()
	{
		GameObject camera = Build.Obj ("Main Camera", null, 0, 15, 50).Tagged ("MainCamera");
		camera.Add<Camera> ();
		camera.Add<CameraAccMovement> ();
		camera.Add<FPSCounter> ();

		GameObject root = Build.Obj ("Root");
		foreach (string part in new[] { "TopShelf", "Flies", "BottomShelf", "Tapki" }) Build.Obj (part, root);
		root.Add<TouchListener> (t => t.moveK = 0.1f);

		GameObject fly2D = Build.Obj ("Fly2D");
		fly2D.Add<FlyScript_2D> ();
		Build.Obj ("FlyBody", fly2D);
		GameObject fly3D = Build.Obj ("Fly3D");
		// playAutomatically keeps its default of true here, so the Animation starts this clip on
		// its first step.
		fly3D.Anim (1f, "Take 001");
		fly3D.Add<FlyScript_3D> ();
		// Root holds two FliesGenerator components, one per prefab: the 2D fly here, the 3D fly on
		// the next line.
		root.Add<FliesGenerator> (g => g.fly = Engine.MakePrefab (fly2D));
		root.Add<FliesGenerator> (g => g.fly = Engine.MakePrefab (fly3D));
	}
}
