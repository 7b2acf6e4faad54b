/*
 * Tests drive the scene "Root" through the Play and Host helpers, then check GUI text, camera
 * rotation, shelf positions after a swipe, and the spawned fly prefabs. Each test starts play,
 * advances frames or time, then asserts on scene state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallBehaviourTests
{
	/// <summary>Every spawned copy of a prefab, found one by one by name.</summary>
	static GameObject[] Flies (string prefab)
	{
		List<GameObject> found = new List<GameObject> ();
		// GameObject.Find returns one match, so each found clone is renamed to "" to hide it from
		// the next Find; the loop ends when no clone is left.
		for (GameObject g; (g = GameObject.Find (prefab + "(Clone)")) != null; g.name = "") found.Add (g);
		// Restores the names so later Flies calls find the same clones again.
		foreach (GameObject g in found) g.name = prefab + "(Clone)";
		return found.ToArray ();
	}

	[Fact]
	public void FpsCounterShowsFramesPerSecond ()
	{
		Play.Start ("Root");
		Host.Wait (1);
		Assert.Contains (GUI.drawn, e => e.text == "30.00 FPS");
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void GyroCameraFollowsTheDeviceAttitude ()
	{
		Play.Start ("Root");
		Host.Frames (1);
		Input.gyro.attitude = Quaternion.Euler (10, 20, 30);
		Host.Frames (1);
		Assert.True (Input.gyro.enabled);
		Assert.True (Camera.main.transform.rotation == Quaternion.Euler (10, 20, 30));
	}

	[Theory]
	[InlineData (500f, "TopShelf", "Flies", "BottomShelf")]
	[InlineData (100f, "BottomShelf", "Tapki", "TopShelf")]
	public void ShelfSlidesAgainstTheFingerOnItsHalfOfTheScreen (float y, string moved, string movedWith, string still)
	{
		Play.Start ("Root");
		// The same y is used at both ends, so only x changes, from 800 to 400.
		Host.Swipe (800, y, 400, y);
		Assert.Equal (40f, GameObject.Find ("/Root/" + moved).transform.position.x, 3);
		Assert.Equal (40f, GameObject.Find ("/Root/" + movedWith).transform.position.x, 3);
		Assert.Equal (0f, GameObject.Find ("/Root/" + still).transform.position.x, 3);
	}

	[Fact]
	public void FliesGeneratorSpawnsTwentyFliesThatWander ()
	{
		Play.Start ("Root");
		Host.Frames (1);
		Assert.Equal (20, Flies ("Fly2D").Length);
		Assert.Equal (20, Flies ("Fly3D").Length);
		GameObject[] flies = Flies ("Fly2D").Concat (Flies ("Fly3D")).ToArray ();
		Vector3[] spawned = flies.Select (f => f.transform.position).ToArray ();
		// Each fly must spawn at y 2, with x in [-100, 90) and a whole-number z in (-30, -10].
		Assert.All (spawned, p => Assert.True (p.y == 2 && p.x >= -100 && p.x < 90 && p.z > -30 && p.z <= -10 && p.z == Mathf.Floor (p.z)));
		Assert.True (spawned.Select (p => p.z).Distinct ().Count () > 5);
		Host.Wait (20);
		// flies and spawned share one order, so index i pairs each fly's start and end positions.
		for (int i = 0; i < flies.Length; i++) {
			Vector3 p = flies [i].transform.position;
			Assert.True (Vector3.Distance (spawned [i], p) > 5);
			Assert.True (Mathf.Abs (p.x) < 110 && p.y > -15 && p.y < 45 && p.z > -110 && p.z < 30);
		}
		// Skip (20) leaves only the Fly3D copies, which were appended after the twenty Fly2D ones.
		Assert.All (flies.Skip (20), f => Assert.Equal (20f, f.animation ["Take 001"].speed));
		Assert.Empty (Play.Errors);
	}
}
