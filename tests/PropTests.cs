/*
 * Checks the room props through taps and timed waits: the setup that swaps each prop for an
 * animated copy with collider children and release lists, then shaking, falling, bursting and
 * breaking under hits, and the wall, flood and guide scenes played at game over. Each test starts
 * with RoomTests.Task and two frames so the scene scripts finish their setup. Hit and TapUntil
 * retry because a target can move or be missed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
	static GameObject Obj (string name) { return GameObject.Find (name); }
	static AnimDet Det (string name) { return Obj (name).GetComponent<AnimDet> (); }
	static CameraScr Cam { get { return Camera.main.GetComponent<CameraScr> (); } }
	/// <summary>
	/// Counts throws as the sum of plays over every AudioSource on Launcer; tests compare it before
	/// and after a tap, so only the difference matters.
	/// </summary>
	static int Throws () { return Obj ("Launcer").GetComponents<AudioSource> ().Sum (a => a.plays); }

	/// <summary>Taps at a point of the room until the game has done it (a fly may take the slipper).</summary>
	static void TapUntil (Func<Vector3> at, Func<bool> done)
	{
		// At most six tries, 1.2 s apart; the point is recomputed each try because the target may
		// move, and the assert after the loop fails the test if done never held.
		for (int n = 0; n < 6 && !done (); n++) {
			Vector3 p = Camera.main.WorldToScreenPoint (at ());
			Host.Tap (p.x, p.y);
			Host.Wait (1.2f);
		}
		Assert.True (done ());
	}

	static void Hit (AnimDet prop)
	{
		// A drop below this snapshot is how a registered hit shows, whatever the prop does
		// afterwards.
		int shots = prop._shotCount;
		TapUntil (() => prop.transform.position, () => prop._shotCount < shots);
	}

	/// <summary>Taps the side wall until the points end the round.</summary>
	static void ToGameOver ()
	{
		for (int i = 0; i < 400 && !Cam._gameOver; i++) Host.Tap (100, 600);
		Assert.True (Cam._gameOver);
	}

	[Fact]
	public void SetupCallsBuildTheAnimatedCopyColliderChildExplosivePiecesReleaseListDustParticlesAndSounds ()
	{
		Play.Start ("scene_4", RoomTests.Task (4, 1, 1));
		Host.Frames (2);
		AnimDet shelf = Det ("polka"), jar = Det ("banka"), vase = Det ("vaza");
		GameObject copy = Obj ("polka(Clone)");
		// The originals are hidden and the clone carries the animation: the shelf has no Animation
		// left, and both props point _animation at the copy's.
		Assert.False (shelf.renderer.enabled || jar.renderer.enabled);
		Assert.True (copy.renderer.enabled && shelf.animation == null && shelf._animation == copy.animation && jar._animation == copy.animation);
		Assert.Equal (new[] { "polka(Clone)", "banka", "PilnoeOblako(Clone)" }, shelf._release.Select (t => t.name));
		Transform jarCopy = copy.transform.Find ("banka");
		Assert.Equal (jarCopy, jar._release [0]);
		Assert.True (jarCopy.GetComponent<AnimDet> ()._explosive && jarCopy.rigidbody == null && jarCopy.collider == null);
		Transform coll = shelf.transform.Find ("coll");
		// The coll child holds only the collider: a BoxCollider plus ChildCollider, with no
		// renderer and no AnimDet.
		Assert.True (coll.GetComponent<BoxCollider> () && coll.GetComponent<ChildCollider> () && !coll.renderer && !coll.GetComponent<AnimDet> ());
		Assert.True (shelf.rigidbody.isKinematic && jar.rigidbody.isKinematic && shelf.collider == null);
		Assert.True (vase._explosive && vase.rigidbody == null && vase.transform.Find ("coll").collider.enabled);
		Assert.Equal ("tomatoP(Clone)", jar._spalsh.name);
		Assert.Equal ("part", vase._spalsh.transform.GetChild (0).name);
		Assert.Equal ("udar1", shelf._onShootSound.name);
		Assert.StartsWith ("steklo", jar._onFallSound.name);
		Hit (shelf);
		Assert.True (copy.animation ["Take 001"].enabled && shelf.audio.isPlaying);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void PropsShakeThenFallOrBurstReleaseLinkedPiecesBreakOnHardLandingsAndTheirPointsLeadToTheGameOverClip ()
	{
		// SkoroStr is 0.1 here instead of Task's 0.8, as in the other tests that tap until game
		// over.
		Play.Start ("scene_4", RoomTests.Task (4, 1, 1, ("SkoroStr", 0.1f)));
		Host.Frames (2);
		Transform stena = Obj ("stena 0-100").transform;
		TapUntil (() => new Vector3 (0, 300, -300), () => stena.childCount > 0);
		Assert.True (stena.GetChild (0).renderer.enabled && Obj ("AAABorder1").audio.isPlaying);
		AnimDet shelf = Det ("polka"), jar = Det ("banka"), vase = Det ("vaza");
		GameObject copy = Obj ("polka(Clone)");
		// The first two hits only shake the copy, through Take 001 and then Take 0010; the third
		// drops the real shelf.
		Hit (shelf);
		Assert.True (copy.animation ["Take 001"].enabled);
		Hit (shelf);
		Assert.True (copy.animation ["Take 0010"].enabled);
		Hit (shelf);
		Assert.True (shelf.renderer.enabled && !shelf.rigidbody.isKinematic && !copy.renderer.enabled && !copy.animation.isPlaying);
		Assert.True (jar.renderer.enabled && !jar.rigidbody.isKinematic && jar.transform.parent == null);
		Assert.True (Det ("PilnoeOblako(Clone)")._spalsh.isPlaying);
		Hit (vase);
		Assert.True (vase.renderer.enabled);
		Hit (vase);
		Assert.False (vase.renderer.enabled || vase.transform.Find ("coll").collider.enabled);
		Assert.True (vase._spalsh.isPlaying && vase.audio.clip == vase._onFallSound);
		// Nine seconds lets the released jar land and break, after which it is hidden with its
		// collider off.
		Host.Wait (9f);
		Assert.False (jar.renderer.enabled || jar.transform.Find ("coll").collider.enabled);
		Assert.True (jar._spalsh.isPlaying);
		// This sum is 305, the exact total that the hits and breaks above must give.
		Assert.Equal (25 + 10 + 10 + 50 + 50 + 10 + 50 + 100, Cam._points);

		ToGameOver ();
		Host.Wait (2f);
		// Game over plays the wall's Take 001 with particles at once, Take 0010 two seconds later,
		// and stops the particles two seconds after that.
		Assert.True (stena.animation ["Take 001"].enabled && stena.particleSystem.isPlaying);
		Assert.Equal (1, Cam._gameOverSounds [3].plays);
		Assert.True (Obj ("pyl").particleSystem.isPlaying && !Det ("kartina").rigidbody.isKinematic);
		Host.Wait (2f);
		Assert.True (stena.animation ["Take 0010"].enabled);
		Host.Wait (2f);
		Assert.False (stena.particleSystem.isPlaying);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void FallenPipesFloodTheRoomOneJetAfterAnotherAndTheBatherDroppedAtGameOverFloatsUp ()
	{
		Play.Start ("scene_2", RoomTests.Task (2, 1, 1, ("SkoroStr", 0.1f)));
		Host.Frames (2);
		ParticleSystem jet1 = Obj ("struya1").particleSystem, jet2 = Obj ("struya2").particleSystem;
		Hit (Det ("truba1"));
		Assert.True (jet1.isPlaying && jet1.audio.isPlaying);
		GameObject puddle = Obj ("LugaPotopa(Clone)");
		Assert.Equal (-454f, puddle.transform.position.y);
		Hit (Det ("truba2"));
		// One jet at a time: the second pipe's jet starts, and the first jet stops along with its
		// sound.
		Assert.True (jet2.isPlaying && !jet1.isPlaying && !jet1.audio.isPlaying);
		ToGameOver ();
		Transform bath = Obj ("vanna").transform;
		// Polls each second, for up to 90 s, until vanna is reparented to the puddle.
		for (int i = 0; i < 90 && bath.parent != puddle.transform; i++) Host.Wait (1f);
		Assert.Equal (puddle.transform, bath.parent);
		Assert.Equal (puddle.transform, Obj ("mut").transform.parent);
		Assert.True (Obj ("puziri").particleSystem.isPlaying && Obj ("DamaVVannoy").animation ["Plavanie"].enabled);
		float y = bath.position.y;
		Host.Wait (1f);
		Assert.True (bath.position.y > y);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void TheBucketWetsTheGuideWhoFallsInAtGameOverWalksToTheDoorAndCanBeKnockedDown ()
	{
		Play.Start ("scene_3", RoomTests.Task (3, 1, 1, ("SkoroStr", 0.1f)));
		Host.Frames (2);
		GameObject bucket = Obj ("vedro"), guide = Obj ("Alkanya");
		TapUntil (() => bucket.transform.position, () => bucket.animation ["Take 001"].enabled);
		Assert.True (bucket.audio.isPlaying);
		Assert.False (guide.collider.enabled);
		ToGameOver ();
		Host.Wait (7f);
		Assert.True (guide.collider.enabled && guide.animation ["Take 0010"].enabled);
		Assert.Equal (400f, guide.transform.position.x, 1);
		Assert.False (Det ("dver").rigidbody.isKinematic);
		TapUntil (() => guide.transform.position, () => guide.animation ["Take 0011"].enabled);
		Assert.True (guide.audio.isPlaying && Obj ("iscri").particleSystem.isPlaying);
		// After game over, a wall tap must not add a throw.
		int thrown = Throws ();
		Host.Tap (100, 600);
		Assert.Equal (thrown, Throws ());
		Host.Wait (4f);
		Assert.True (guide.animation ["Take 0012"].enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("Badge4"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Badge5"));
		Assert.Empty (Play.Errors);
	}
}
