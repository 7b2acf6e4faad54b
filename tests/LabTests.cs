/*
 * Plays the lab room, scene_13, and an endless room, scene_4, through the test host, starting each
 * scene with the prefs the menu would save for a task. The lab tests follow the door opening, the
 * boss fly's health bar and offspring, the story pictures after a win and the results after a game
 * over. A boss fight repeats rounds of killing an ordinary fly and then tapping the boss, and
 * tests find flies by their muha tag and Career component. The endless test checks that each kill
 * brings a new fly and that the record keeps the higher score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LabTests
{
	/// <summary>What the menu saves for a task of ten flies of kind 3 in room N, in that mode.</summary>
	static (string, object)[] Task (int room, int mode, params (string, object)[] more)
	{
		// Ten flies of kind 3 are set both as Flies3 and as the ten FliesNujnoe entries, with
		// LEVEL 5; extra pairs go after these defaults, so a repeated key such as Shoe comes later
		// in the array.
		var p = new List<(string, object)> { ("NotFirstStart", 1), ("Shoe", 9), ("SkoroStr", 0.2f), ("PrevOpenedWindow", room),
			("CameFromMenu", 1), ("TaskGameMode", mode), ("TotalFlies", 10), ("Flies3", 10), ("FliesForLevel1", 10), ("LEVEL", 5) };
		for (int i = 0; i < 10; i++) p.Add (("FliesNujnoe" + i, 3));
		p.AddRange (more);
		return p.ToArray ();
	}

	static CameraScr Cam { get { return Camera.main.GetComponent<CameraScr> (); } }
	/// <summary>
	/// Only tagged objects that still carry a Career count as live; AllFlies counts every tagged
	/// object, which lets the endless test find 10 + kills.
	/// </summary>
	static List<Career> LiveFlies () { return GameObject.FindGameObjectsWithTag ("muha").Select (g => g.GetComponent<Career> ()).Where (c => c != null).ToList (); }
	static int AllFlies () { return GameObject.FindGameObjectsWithTag ("muha").Length; }
	/// <summary>
	/// Width of the first drawn element with the bossHealth background, or 0 when none is drawn.
	/// </summary>
	static float BossBar () { return GUI.drawn.Where (e => e.background == "bossHealth").Select (e => e.rect.width).FirstOrDefault (); }
	/// <summary>
	/// Fails at once if the button cannot be pressed, for example when Play.Button found none.
	/// </summary>
	static void Press (string background) { Assert.True (Host.Press (Play.Button (background))); }

	static void TapAt (Component c, float wait)
	{
		// Taps where the component's world position lands on the screen, then waits the given
		// seconds.
		Vector3 p = Camera.main.WorldToScreenPoint (c.transform.position);
		Host.Tap (p.x, p.y);
		Host.Wait (wait);
	}

	/// <summary>Start pressed on the lab's panel; the door opens and the flies have come in.</summary>
	static Career EnterTheLab ()
	{
		Host.Wait (1f);
		Press ("English/start");
		Host.Wait (7f);
		// The boss is the clone of fly19 made in the room.
		return GameObject.Find ("fly19(Clone)").GetComponent<Career> ();
	}

	/// <summary>Kills a fly, which makes the boss vulnerable, then hits the boss, until it dies.</summary>
	static void FightTheBoss (Career boss, Action afterRound = null)
	{
		// At most 20 rounds; the loop stops once the boss compares equal to null, as a destroyed
		// Unity object does.
		for (int n = 0; n < 20 && boss != null; n++) {
			Career fly = LiveFlies ().FirstOrDefault (f => f != boss);
			if (fly != null) TapAt (fly, 0.8f);
			// Up to six taps on the boss per round, each followed by 0.3 s.
			for (int i = 0; i < 6 && boss != null; i++) TapAt (boss, 0.3f);
			if (afterRound != null) afterRound ();
		}
	}

	[Fact]
	public void TheLabDoorOpensFliesComeInAndTheBossBearsOffspringLosesHealthAndDies ()
	{
		Play.Start ("scene_13", Task (13, 5));
		Host.Wait (1f);
		Assert.True (Play.Shows ("mode5") && Play.Shows ("Defeat the boss fly in the laboratory"));
		Press ("English/start");
		Host.Wait (2.6f);
		// 2.6 s after start the door animation runs and no fly has come in yet.
		Assert.True (Camera.main.animation ["LabDoorTakeOff"].enabled);
		Assert.Empty (LiveFlies ());
		Host.Wait (0.5f);
		List<Career> flies = LiveFlies ();
		// 0.5 s later the eleven flies, ten of the task plus the boss, exist but are neither drawn
		// nor tappable while LabView stands far back at z below −500.
		Assert.Equal (11, flies.Count);
		Assert.All (flies, f => Assert.False (f.renderer.enabled || f.collider.enabled));
		GameObject view = GameObject.Find ("LabView");
		Assert.True (view.renderer.enabled && view.transform.position.z < -500f);
		Host.Wait (4f);
		Assert.All (flies, f => Assert.True (f.renderer.enabled && f.collider.enabled));
		Assert.False (view.renderer.enabled);
		Assert.Equal (0f, view.transform.position.z);
		Assert.True (Play.Shows ("bossHealthBack"));
		float full = BossBar ();
		Career boss = GameObject.Find ("fly19(Clone)").GetComponent<Career> ();
		// Waits up to 300 frames until no other fly is within 200 units of the boss, so the tap at
		// the boss's screen point lands on the boss.
		for (int i = 0; i < 300 && flies.Any (f => f != boss && Vector3.Distance (f.transform.position, boss.transform.position) < 200f); i++) Host.Frames (1);
		TapAt (boss, 1f);
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalFliesKilledStat"));
		// A boss tap before any fly is killed leaves its health at 100 and counts no kill.
		Assert.Equal (100, boss._bossHealth);
		bool shrank = false;
		// Records whether the health bar was ever narrower than at the start of the fight, checked
		// after each round.
		FightTheBoss (boss, () => shrank |= BossBar () < full);
		Assert.True (shrank);
		Assert.True (boss == null);
		Assert.Equal (1, PlayerPrefs.GetInt ("KilledFly19"));
		// More than the eleven starting flies now carry the tag, so the boss left offspring
		// behind.
		Assert.True (AllFlies () > 11);
		Host.Wait (1.5f);
		Assert.False (Play.Shows ("bossHealthBack"));
		Assert.False (Cam._victory);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void WinningTheLabShowsStoryPictures14To16ThenTheResults ()
	{
		// A saved endless mode does not reach the lab: kills there count down to victory.
		Play.Start ("scene_13", Task (13, 5, ("GameMode", 4), ("UnlockWindow", 8), ("OpenWin13", 1)));
		FightTheBoss (EnterTheLab ());
		// Up to 30 taps on the first live fly, one second apart, until none is left.
		for (int n = 0; n < 30 && LiveFlies ().Count > 0; n++) TapAt (LiveFlies () [0], 1f);
		Assert.True (Cam._victory);
		Assert.Equal (1, PlayerPrefs.GetInt ("SceneDone13"));
		foreach (string picture in new[] { "message13", "message14", "message15", "message16" }) {
			Host.Wait (7f);
			Assert.True (Play.Shows ("Text/" + picture), picture);
			Press ("continue");
		}
		Host.Wait (8f);
		Assert.True (Play.Shows ("mode5") && Play.Shows ("points"));
		// The saved POINTS must equal PlayScore less the value Scenes.FlyCost gives for fly 19.
		Assert.Equal (PlayerPrefs.GetInt ("PlayScore") - Scenes.FlyCost (19), PlayerPrefs.GetInt ("POINTS"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void GameOverInTheLabHidesTheBossBarAndShowsTheResultsAfterTheFall ()
	{
		Play.Start ("scene_13", Task (13, 5, ("Shoe", 1), ("SkoroStr", 0.1f)));
		EnterTheLab ();
		Assert.True (Play.Shows ("bossHealthBack"));
		// Up to 400 taps on the same screen point, until the camera reports game over; the cap
		// keeps the test from looping forever.
		for (int i = 0; i < 400 && !Cam._gameOver; i++) Host.Tap (100, 600);
		Assert.True (Cam._gameOver);
		Assert.True (Camera.main.animation ["GMscene_13"].enabled);
		Host.Wait (1.5f);
		Assert.False (Play.Shows ("bossHealthBack"));
		Host.Wait (9.5f);
		// The results are not shown 11 s after game over, but are after 15 s.
		Assert.False (Play.Shows ("GPStatBack"));
		Host.Wait (4f);
		Assert.True (Play.Shows ("GPStatBack") && Play.Shows ("mode5"));
		Assert.True (Play.Button ("English/ContShoot") > 0);
		Assert.False (Cam._victory);
		Assert.Empty (Play.Errors);
	}

	[Theory]
	[InlineData (20)]
	[InlineData (1000)]
	public void EndlessModeBringsANewFlyPerKillAndKeepsTheRecord (int record)
	{
		Play.Start ("scene_4", Task (4, 1, ("GameMode", 4), ("UnlimRecord", record), ("Shoe", 1), ("SkoroStr", 0.1f),
			("Advertising", 1), ("OpenWin4", 1)));
		Host.Frames (2);
		// Three kills; the asserted range allows up to six, since a tap may kill more than one
		// fly.
		for (int n = 0; n < 3; n++) TapAt (LiveFlies () [0], 1f);
		int kills = PlayerPrefs.GetInt ("TotalFliesKilledStat");
		Assert.InRange (kills, 3, 6);
		Assert.Equal (10, LiveFlies ().Count);
		// The count of live flies stays at 10, so every kill must have brought in a new fly.
		Assert.Equal (10 + kills, AllFlies ());
		Assert.Equal (10, PlayerPrefs.GetInt ("FliesAlive"));
		int score = PlayerPrefs.GetInt ("PlayScore");
		Assert.True (Play.Shows (" " + score));
		for (int i = 0; i < 400 && !Cam._gameOver; i++) Host.Tap (100, 600);
		Assert.True (Cam._gameOver);
		Host.Wait (15f);
		score = PlayerPrefs.GetInt ("PlayScore");
		// The two rows cover both cases: a record of 20 is beaten, a record of 1000 is kept.
		int best = Math.Max (record, score);
		Assert.Equal (best, PlayerPrefs.GetInt ("UnlimRecord"));
		Assert.True (Play.Shows (score.ToString ()) && Play.Shows (best.ToString ()));
		Press ("English/ContShoot");
		Host.Wait (4f);
		Assert.Equal ("scene_4", Application.loadedLevelName);
		Assert.True (Play.Shows ("mode4") && Play.Shows (best.ToString ()));
		Assert.Empty (Play.Errors);
	}
}
