/*
 * Plays room scenes end to end: the task panel, the tutorial, throwing and reload, fly kills and
 * the prefs they update, victory stars and banked results, the points game over and the pause
 * dialog. Task builds the PlayerPrefs a round starts from, and Play.Start writes them before the
 * scene starts. The helpers act only through taps, swipes, button presses and timed waits, then
 * read CameraScr, Launch and the prefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests
{
	/// <summary>What the menu saves when it starts a task of ten flies of one kind in room N.</summary>
	internal static (string, object)[] Task (int room, int mode, int kind, params (string, object)[] more)
	{
		// These defaults give ten flies, reload SkoroStr 0.8, StTime0 to StTime2 at 60, 90 and
		// 120, and DestLim0 to DestLim2 at 20, 40 and 60. Tests pass CameFromMenu 0 to get the
		// task panel first.
		var p = new List<(string, object)> { ("NotFirstStart", 1), ("Shoe", 1), ("SkoroStr", 0.8f), ("PrevOpenedWindow", room),
			("CameFromMenu", 1), ("TaskGameMode", mode), ("TotalFlies", 10), ("Flies" + kind, 10), ("FliesForLevel1", 10),
			("StTime0", 60), ("StTime1", 90), ("StTime2", 120), ("DestLim0", 20f), ("DestLim1", 40f), ("DestLim2", 60f) };
		// Adds one FliesNujnoe entry per fly, 0 to 9, each naming the same kind.
		for (int i = 0; i < 10; i++) p.Add (("FliesNujnoe" + i, kind));
		// Extras go after the defaults and Play.Start sets them in order, so a repeated key wins:
		// Task (3, 1, 1, ("Shoe", 7)) sets Shoe to 1 and then to 7.
		p.AddRange (more);
		return p.ToArray ();
	}

	static CameraScr Cam { get { return Camera.main.GetComponent<CameraScr> (); } }
	static Launch Launcher { get { return GameObject.Find ("Launcer").GetComponent<Launch> (); } }
	/// <summary>
	/// Tagged objects without a Career component are left out of the list.
	/// </summary>
	static List<Career> LiveFlies () { return GameObject.FindGameObjectsWithTag ("muha").Select (g => g.GetComponent<Career> ()).Where (c => c != null).ToList (); }
	static int Throws () { return GameObject.Find ("Launcer").GetComponents<AudioSource> ().Sum (a => a.plays); }
	/// <summary>
	/// Fails the test when no drawn button has that background or Host.Press reports that the press
	/// did not land.
	/// </summary>
	static void Press (string background) { Assert.True (Host.Press (Play.Button (background))); }

	/// <summary>Taps the flies one after another until none is left.</summary>
	static void KillAll ()
	{
		// Up to 40 taps, each aimed at whichever fly is listed first at that moment and followed
		// by a second of waiting; callers assert the outcome, since flies may remain.
		for (int n = 0; n < 40 && LiveFlies ().Count > 0; n++) {
			Vector3 p = Camera.main.WorldToScreenPoint (LiveFlies () [0].transform.position);
			Host.Tap (p.x, p.y);
			Host.Wait (1f);
		}
	}

	/// <summary>A tap on the side wall, away from the flies.</summary>
	static void TapWall () { Host.Tap (100, 600); }

	/// <summary>After the last fly: the room's story, the next tasks, then the counted results.</summary>
	static void ToResults ()
	{
		Host.Wait (8f);
		Press ("continue");
		Host.Wait (3f);
		Press ("continue");
		Host.Wait (6f);
	}

	[Fact]
	public void TheTaskPanelShowsModeSloganGoalsAndFliesAndStartBeginsTheRound ()
	{
		Play.Start ("scene_7", Task (7, 1, 5, ("CameFromMenu", 0), ("GameMode", 2)));
		Host.Wait (1.5f);
		Assert.True (Play.Shows ("mode2") && Play.Shows ("Swat them all before the time runs out"));
		Assert.True (Play.Shows ("60' =") && Play.Shows ("90' =") && Play.Shows ("120' ="));
		Assert.Equal (10, GUI.drawn.Count (e => e.texture == "fly5"));
		Assert.True (Play.Button ("English/Outside") > 0);
		Assert.Equal (10, LiveFlies ().Count);
		Assert.False (Launcher.enabled);
		Press ("English/start");
		Host.Wait (3f);
		Assert.True (Launcher.enabled && Cam._watchLaunched);
		Assert.True (Play.Shows ("2'"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void EveryRoomStartsWithoutAnErrorWithAnyShoe ()
	{
		// Rooms 1 to 13 each use a different shoe: room 1 uses shoe 5 and room 13 uses shoe 17.
		for (int room = 1; room <= 13; room++) {
			Play.Start ("scene_" + room, Task (room, 1, 1, ("Shoe", room + 4)));
			Host.Wait (2f);
			Assert.Equal ("scene_" + room, Application.loadedLevelName);
			Assert.Empty (Play.Errors);
		}
	}

	[Theory]
	[InlineData (0, "AdLevel")]
	[InlineData (1, "MainMenu")]
	public void BackOnTheTaskPanelGoesToTheMenuThroughTheAdSceneUnlessAdsAreOff (int adsOff, string scene)
	{
		Play.Start ("scene_8", Task (8, 1, 1, ("CameFromMenu", 0), ("Advertising", adsOff)));
		Host.Wait (1.5f);
		Press ("English/Outside");
		Host.Wait (1.5f);
		Assert.Equal (scene, Application.loadedLevelName);
		Assert.Equal (adsOff == 0 ? "MainMenu" : "", PlayerPrefs.GetString ("SceneAfterAd"));
	}

	[Fact]
	public void TheFirstGameShowsTheTutorialBeforeTheTask ()
	{
		Play.Start ("scene_1", Task (1, 3, 1, ("NotFirstStart", 0)));
		Host.Wait (5f);
		Assert.True (Play.Shows ("Text/message0"));
		Press ("continue");
		Host.Wait (7f);
		Assert.True (Play.Shows ("Text/message1000"));
		Press ("continue");
		Host.Wait (3f);
		Assert.True (Play.Shows ("mode3") && Play.Shows ("20% = "));
		Assert.False (Launcher.enabled);
		Press ("English/start");
		Host.Wait (1f);
		Assert.True (Launcher.enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("NotFirstStart"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void ATapThrowsOnceTheReloadIsOverAndASwipeThrowsOnce ()
	{
		Play.Start ("scene_2", Task (2, 1, 1, ("Shoe", 3), ("SkoroStr", 0.2f)));
		Host.Frames (2);
		// The first tap throws and marks the slipper used; an immediate second tap falls within
		// the reload, so the count stays at 1.
		TapWall ();
		Tapok slipper = GameObject.Find ("tapok3(Clone)").GetComponent<Tapok> ();
		Assert.True (slipper._used);
		TapWall ();
		Assert.Equal (1, Throws ());
		Host.Wait (1f);
		Assert.False (slipper._used);
		// Once reloaded, the slipper rests at z -3000 until the next throw.
		Assert.Equal (-3000f, slipper.transform.position.z);
		Host.Swipe (100, 600, 300, 600);
		Assert.Equal (2, Throws ());
		Assert.True (slipper._used);
		Assert.Single (GameObject.FindGameObjectsWithTag ("tapok"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void TheTaskFliesCircleInTheRoomAndAHitCountsTheKill ()
	{
		Play.Start ("scene_5", Task (5, 1, 4, ("DaylyTFlyID", 4), ("DaylyTNumber", 20)));
		Host.Frames (2);
		Vector3[] start = LiveFlies ().Select (f => f.transform.position).ToArray ();
		Host.Wait (4f);
		List<Career> flies = LiveFlies ();
		Assert.Equal (10, flies.Count);
		Assert.All (flies, f => Assert.Equal ("fly4(Clone)", f.name));
		// Pairs flies with their start positions by index, so it relies on both LiveFlies calls
		// listing the flies in the same order.
		Assert.All (flies.Select ((f, i) => (f.transform.position, start [i])), p => Assert.NotEqual (p.Item1, p.Item2));
		Assert.All (flies, f => Assert.InRange (f.transform.position.x, -600f, 508f));
		Assert.All (flies, f => Assert.InRange (f.transform.position.y, -420f, 410f));
		Vector3 s = Camera.main.WorldToScreenPoint (flies [0].transform.position);
		Host.Tap (s.x, s.y);
		Host.Wait (1.5f);
		// One tap may kill more than one fly, so the count is read back and each pref below must
		// match it.
		int killed = 10 - LiveFlies ().Count;
		Assert.InRange (killed, 1, 10);
		Assert.Equal (10 - killed, PlayerPrefs.GetInt ("FliesAlive"));
		Assert.Equal (killed, PlayerPrefs.GetInt ("KilledFly4"));
		Assert.Equal (killed, PlayerPrefs.GetInt ("TotalKilledFly4"));
		Assert.Equal (killed, PlayerPrefs.GetInt ("TotalFliesKilledStat"));
		Assert.Equal (killed, PlayerPrefs.GetInt ("DaylyTCollected"));
		Assert.Equal (killed * Scenes.FlyCost (4), PlayerPrefs.GetInt ("PlayScore"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void AllFliesDownBanksTheResultsOnceAndContinueGoesToAnOpenedRoom ()
	{
		Play.Start ("scene_1", Task (1, 2, 2, ("POINTS", 100), ("UnlockWindow", 1), ("OpenWin1", 1), ("OpenWin2", 1)));
		Host.Frames (2);
		KillAll ();
		Assert.True (Cam._victory);
		Assert.Equal (3, Cam._starsResult);
		Assert.Equal (1, PlayerPrefs.GetInt ("SceneDone1"));
		ToResults ();
		int points = 10 * Scenes.FlyCost (2);
		// The bonus is exactly three times the fly cost, because 10 × cost × 30 is a whole
		// multiple of 100: with a cost of 5, the total is 50 + 15 = 65.
		points += points * 30 / 100;
		Assert.True (Play.Shows (points.ToString ()));
		Assert.Equal (100 + points, PlayerPrefs.GetInt ("POINTS"));
		Host.Wait (5f);
		// Five more seconds must not bank the points a second time.
		Assert.Equal (100 + points, PlayerPrefs.GetInt ("POINTS"));
		Press ("English/ContShoot");
		Host.Wait (2.5f);
		Assert.Equal ("AdLevel", Application.loadedLevelName);
		Assert.Equal ("scene_" + PlayerPrefs.GetInt ("PrevOpenedWindow"), PlayerPrefs.GetString ("SceneAfterAd"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CameFromMenu"));
		// Flies1 to Flies18 together still hold the task's ten flies.
		Assert.Equal (10, Enumerable.Range (1, 18).Sum (k => PlayerPrefs.GetInt ("Flies" + k)));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void FinishingAStageListsEachRoomItOpensOnTheTaskPage ()
	{
		Play.Start ("scene_8", Task (8, 1, 1, ("UnlockWindow", 4), ("SceneDone7", 1), ("OpenWin7", 1), ("OpenWin8", 1)));
		Host.Frames (2);
		KillAll ();
		Host.Wait (8f);
		Press ("continue");
		Host.Wait (3f);
		Assert.True (Play.Shows ("Purposes/room5") && Play.Shows ("Purposes/room9") && Play.Shows ("Purposes/room10"));
		Assert.Empty (Play.Errors);
	}

	[Theory]
	[InlineData (1, 0, 0)]
	[InlineData (2, 0, 2)]
	[InlineData (3, 2, 2)]
	public void VictoryStarsFollowTheMode (int mode, int wallHits, int stars)
	{
		// StTime0 0, StTime1 600 and DestLim 0, 1 and 2 are the same in every row, so only the
		// mode and the wall hits vary. Mode 1 with no hits gives 0 stars, mode 2 with none gives
		// 2, and mode 3 with two hits gives 2.
		Play.Start ("scene_3", Task (3, mode, 1, ("StTime0", 0), ("StTime1", 600), ("DestLim0", 0f), ("DestLim1", 1f), ("DestLim2", 2f)));
		Host.Frames (2);
		for (int i = 0; i < wallHits; i++) {
			TapWall ();
			Host.Wait (1f);
		}
		KillAll ();
		Assert.True (Cam._victory);
		Assert.Equal (stars, Cam._starsResult);
	}

	[Fact]
	public void FiveThousandPointsEndTheRoundAndMenuLeavesThroughTheAdScene ()
	{
		Play.Start ("scene_4", Task (4, 1, 1, ("SkoroStr", 0.1f)));
		Host.Frames (2);
		for (int i = 0; i < 400 && !Cam._gameOver; i++) TapWall ();
		Assert.True (Cam._gameOver);
		Assert.True (Camera.main.animation ["GMscene_4"].enabled);
		Assert.False (GameObject.Find ("AAABorder2").GetComponent<Collider> ().enabled);
		int thrown = Throws ();
		TapWall ();
		Assert.Equal (thrown, Throws ());
		Host.Wait (14f);
		Assert.Equal (0, Cam._starsResult);
		Press ("English/Outside");
		Host.Wait (1.5f);
		Assert.Equal ("AdLevel", Application.loadedLevelName);
		Assert.Equal ("MainMenu", PlayerPrefs.GetString ("SceneAfterAd"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void BackPausesAndAsksNoResumesYesQuits ()
	{
		Play.Start ("scene_6", Task (6, 1, 1));
		Host.Frames (2);
		Host.Escape ();
		// Escape pauses with timeScale 0; a wall tap then throws nothing, and the first button
		// (No) resumes at timeScale 1.
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Play.Shows ("No") && Play.Shows ("Yes"));
		TapWall ();
		Assert.Equal (0, Throws ());
		Host.Press (1);
		Assert.Equal (1f, Time.timeScale);
		Host.Wait (0.2f);
		TapWall ();
		Assert.Equal (1, Throws ());
		Host.Escape ();
		Host.Press (2);
		Assert.True (Application.quitRequested);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void NoAfterTheRoundEndsArmsNoSlipperAndOnTheResultsResumes ()
	{
		Play.Start ("scene_4", Task (4, 1, 1, ("SkoroStr", 0.1f)));
		Host.Frames (2);
		for (int i = 0; i < 400 && !Cam._gameOver; i++) TapWall ();
		// No, pressed after the round has ended, resumes without arming a slipper; on the results
		// page it resumes the scene without the quit question.
		Host.Escape ();
		Host.Press (1);
		Host.Wait (0.2f);
		int thrown = Throws ();
		TapWall ();
		Assert.Equal (thrown, Throws ());
		Host.Wait (14f);
		Assert.True (Play.Shows ("GPStatBack"));
		Host.Escape ();
		Host.Press (1);
		Host.Wait (2f);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Play.Shows ("Do you want to quit?"));
		Assert.Equal ("scene_4", Application.loadedLevelName);
		Assert.Empty (Play.Errors);
	}
}
