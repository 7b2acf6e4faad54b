/*
 * Drives the main menu's side shelves, badge pop-ups, badge awards and the two leaderboards, then
 * checks saved prefs, analytics events, renderers and drawn GUI. Each test sets up the menu
 * through Play.MenuAt with (key, value) pairs and acts through Host taps, swipes, clicks and timed
 * waits. Results are read back from PlayerPrefs, UnityAnalytics.events and scene objects found by
 * path. The helpers turn scene state into values a test can compare: shelf states, badge material
 * names, board rows as text, and backdated visit times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>Jobs J20 to J22: the main menu's side shelves, badges and leaderboards.</summary>
public class BadgeTests
{
	// The handles on the screen: the left and right ones at the edges, and where each stands open.
	const float LeftHandle = 47, RightHandle = 1089, LeftOpen = 912, RightOpen = 224, Y = 320;

	/// <summary>
	/// Finds the shelf object by name and takes its BokShelves component, so a wrong name fails on
	/// the null object rather than in an assertion.
	/// </summary>
	static BokShelves Shelf (string name) { return GameObject.Find (name).GetComponent<BokShelves> (); }
	/// <summary>
	/// Open and Hidden compare the int shelvesState with the enum cast to int; a shelf in any other
	/// state is neither.
	/// </summary>
	static bool Open (BokShelves s) { return s.shelvesState == (int)BokShelves.shelvesStates.Active; }
	static bool Hidden (BokShelves s) { return s.shelvesState == (int)BokShelves.shelvesStates.Hidden; }
	/// <summary>
	/// A badge's look is judged by its material's name, such as badgeInactive or badgeActive1.
	/// </summary>
	static Material Look (string badge) { return GameObject.Find (badge).renderer.material; }
	/// <summary>
	/// Only the event names are kept, in the order they were sent, so tests can compare sequences.
	/// </summary>
	static IEnumerable<string> Events { get { return UnityAnalytics.events.Select (e => e.Key); } }

	/// <summary>A board's six rows as "name place points".</summary>
	static string[] Rows (string board)
	{
		// Joins each row's name, place and points with spaces, e.g. "ME 3 40"; tests that need the
		// points split on spaces and take the last field.
		return GameObject.Find (board).GetComponent<Leaderboard> ().LeaderboardScores
			.Select (r => r._playerName.text + " " + r._playerScore.text + " " + r._playerPoints.text).ToArray ();
	}

	/// <summary>The saved times of a board's first and last visit, that long ago.</summary>
	static (string, object)[] Visits (string board, double hoursAway, double daysPlayed)
	{
		// Builds twelve pairs, six date parts for each of Last and First, keyed kind + "Update" +
		// part + board, e.g. LastUpdateHourleaderboardMain. Last is hoursAway before now and First
		// is daysPlayed days before now.
		List<(string, object)> prefs = new List<(string, object)> ();
		foreach (var (kind, t) in new[] { ("Last", DateTime.Now.AddHours (-hoursAway)), ("First", DateTime.Now.AddDays (-daysPlayed)) })
			foreach (var (part, v) in new[] { ("Year", t.Year), ("Month", t.Month), ("Day", t.Day), ("Hour", t.Hour), ("Minute", t.Minute), ("Second", t.Second) })
				prefs.Add ((kind + "Update" + part + board, v));
		return prefs.ToArray ();
	}

	[Fact]
	public void SideShelvesOpenByTapOrSwipeOnTheirHandlesOneAtATime ()
	{
		// The first handle tap leaves the left shelf hidden; a handle tap only opens it after the
		// tap at (568, 584) and a two-second wait.
		Play.MenuAt (1);
		BokShelves left = Shelf ("Lpolka"), right = Shelf ("Rpolka");
		Host.Tap (LeftHandle, Y);
		Assert.True (Hidden (left));
		Host.Tap (568, 584);
		Host.Wait (2);
		Host.Tap (LeftHandle, Y);
		Assert.True (Open (left) && !left._isHidden);
		// With the left shelf open, tapping the right handle does not open the right one; it stays
		// hidden with a positive scrollShift.
		Host.Tap (RightHandle, Y);
		Assert.True (Hidden (right) && right.scrollShift > 0);
		Host.Tap (LeftOpen, Y);
		Assert.True (Hidden (left) && left._isHidden);
		// A 200-pixel swipe inward from the right handle opens the right shelf after one frame,
		// while the left shelf stays hidden.
		Host.Swipe (RightHandle, Y, RightHandle - 200, Y);
		Host.Frames (1);
		Assert.True (Open (right));
		Assert.True (Hidden (left) && left.scrollShift > 0);
		Host.Swipe (RightOpen, Y, RightOpen + 200, Y);
		Host.Frames (1);
		Assert.True (Hidden (right));
		// After this sequence the GUIScript mode is 5 and AlkMessBadge is saved as 1.
		Assert.Equal (5, GameObject.Find ("GUILayout").GetComponent<GUIScript> ()._mode);
		Assert.Equal (1, PlayerPrefs.GetInt ("AlkMessBadge"));
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void VisitingFromBadgeNineAwardsItWithItsAnimationAndShelfLook ()
	{
		// AnaliticsAreAvaleble is set so the award's analytics events are recorded and can be
		// checked.
		Play.MenuAt (1, ("AnaliticsAreAvaleble", 1));
		Host.Tap (LeftHandle, Y);
		Host.Click ("Badge9");
		Host.Wait (1);
		Assert.True (Play.Shows ("Friend (badge 9, tier 0)") && Play.Shows ("Visit our page.") && Play.Shows ("facebookBadge"));
		// FindIndex gives a 0-based index among the drawn buttons; adding 1 turns it into the
		// number Host.Press takes.
		Host.Press (GUI.drawn.Where (e => e.kind == "button").ToList ().FindIndex (e => e.text == "VISIT") + 1);
		Assert.Equal (1, PlayerPrefs.GetInt ("Badge9"));
		// Events whose names start with Start are left out; the rest must be exactly these two, in
		// this order.
		Assert.Equal (new[] { "Facebook Is Visited", "Badge9" }, Events.Where (e => !e.StartsWith ("Start")));
		Assert.Equal ("badgeActive1", Look ("BadgeShelf/b9").name);
		// The award animation runs in steps: the Statistic copy shows at once, takes the active
		// look after a second with its splash and sound, and is hidden 1.1 s later.
		Assert.True (GameObject.Find ("Statistic/b9").renderer.enabled);
		Host.Wait (1);
		Assert.Equal ("badgeActive1", Look ("Statistic/b9").name);
		Assert.True (GameObject.Find ("Statistic/b9/Splash").particleSystem.isPlaying && GameObject.Find ("SoundCareer2").audio.isPlaying);
		Host.Wait (1.1f);
		Assert.False (GameObject.Find ("Statistic/b9").renderer.enabled);
		// The page is not opened at once; a single URL is recorded only after the further 1.5 s
		// wait.
		Assert.Empty (Application.openedURLs);
		Host.Wait (1.5f);
		Assert.Single (Application.openedURLs);
		Host.Click ("Badge9");
		Host.Wait (1);
		// The second visit shows tier 1, and without the VISIT button the badge cannot be awarded
		// twice.
		Assert.True (Play.Shows ("Friend (badge 9, tier 1)") && !Play.Shows ("VISIT"));
		Assert.Empty (Play.Errors);
	}

	[Theory]
	[InlineData ("Badge8", "TotalFliesKilledStat", 42, 0, "Swat many flies: 42/100")]
	[InlineData ("Badge6", "SnayperMax", 70, 2, "Finish a room with a high score: 70/100")]
	[InlineData ("Badge7", "LEVEL", 20, 3, "Reach a high level: ")]
	[InlineData ("Badge11", "DailyTaskCount", 7, 1, "Finish daily tasks: 7/10")]
	public void ABadgesPopUpShowsItsTierTextAndProgressAndBackClosesIt (string badge, string counter, int count, int tier, string task)
	{
		// Sets the counter the badge reads and the badge's own tier, e.g. Badge11 with
		// DailyTaskCount 7 at tier 1 expects "Finish daily tasks: 7/10".
		Play.MenuAt (1, (counter, count), (badge, tier));
		Host.Click (badge);
		Host.Wait (1.1f);
		// Substring(5) strips "Badge", so Badge11 becomes "11"; tier 0 expects "not earned yet.",
		// any other tier expects "earned, tier N.".
		Assert.True (Play.Shows (task) && Play.Shows ("Badge " + badge.Substring (5) + (tier == 0 ? ", not earned yet." : ", earned, tier " + tier + ".")));
		// While the pop-up is open the Vpolka handle's collider is off, and the back button turns
		// it on again.
		Assert.False (GameObject.Find ("Vpolka/Handle").collider.enabled);
		Host.Press (Play.Button ("English/back"));
		Host.Wait (1.1f);
		Assert.False (Play.Shows (task));
		Assert.True (GameObject.Find ("Vpolka/Handle").collider.enabled);
	}

	[Theory]
	[InlineData (0, 99, "Badge8", 1, "badgeActive1")]
	[InlineData (1, 499, "Badge802", 2, "badgeActive2")]
	[InlineData (2, 999, "Badge803", 3, "badgeActive3")]
	[InlineData (1, 100, null, 1, "badgeActive1")]
	public void AKillPastATierAwardsOrUpgradesTheBadge (int tier, int killed, string sent, int after, string look)
	{
		// Rows pair a tier with a kill count just below the next threshold: 99 at tier 0 becomes
		// 100 and sends Badge8, 499 at tier 1 sends Badge802, 999 at tier 2 sends Badge803. The
		// last row, 100 at tier 1, crosses nothing and sends no event.
		Play.MenuAt (1, ("AnaliticsAreAvaleble", 1), ("Badge8", tier), ("TotalFliesKilledStat", killed));
		// Before the kill, tier 0 shows badgeInactive and tier N shows badgeActiveN.
		Assert.Equal (tier == 0 ? "badgeInactive" : "badgeActive" + tier, Look ("BadgeShelf/b8").name);
		// The kill is sent straight to Statistic with fly kind 4, which also feeds the per-kind
		// counter TotalFliesOfKindStat4.
		GameObject.Find ("Statistic").SendMessage ("FlyKilled", 4);
		Host.Wait (2.1f);
		Assert.Equal (killed + 1, PlayerPrefs.GetInt ("TotalFliesKilledStat"));
		Assert.Equal (1, PlayerPrefs.GetInt ("TotalFliesOfKindStat4"));
		Assert.Equal (after, PlayerPrefs.GetInt ("Badge8"));
		Assert.Equal (sent == null ? new string[0] : new[] { sent }, Events.Where (e => e.StartsWith ("Badge")));
		Assert.Equal (look, Look ("BadgeShelf/b8").name);
	}

	[Fact]
	public void AwardsInOneFrameQueueOneAnimationAfterAnother ()
	{
		Play.MenuAt (1);
		GameObject statistic = GameObject.Find ("Statistic");
		// Three award messages arrive in one frame, one of them twice; Badge4 is still 1 after two
		// frames, so the repeat does not raise it.
		statistic.SendMessage ("AlkanyuSbili");
		statistic.SendMessage ("MokriyAlkanya");
		statistic.SendMessage ("AlkanyuSbili");
		Host.Frames (2);
		Assert.Equal (1, PlayerPrefs.GetInt ("Badge4"));
		// Badge5 is still unawarded while b4's animation plays; it is awarded with its own
		// animation only after the two-second wait.
		Assert.Equal (0, PlayerPrefs.GetInt ("Badge5"));
		Assert.True (statistic.transform.Find ("b4").animation.isPlaying);
		Host.Wait (2);
		Assert.Equal (1, PlayerPrefs.GetInt ("Badge5"));
		Assert.True (statistic.transform.Find ("b5").animation.isPlaying);
		Assert.Equal ("badgeActive1", Look ("BadgeShelf/b5").name);
		// No consent pref is set in this test, so no analytics events are recorded.
		Assert.Empty (UnityAnalytics.events);
		Host.Wait (3);
		Assert.False (statistic.transform.Find ("b4").animation.isPlaying);
	}

	[Fact]
	public void TheBoardsSeedFiveRivalsAndPlaceThePlayerByScore ()
	{
		// With 40 kills at level 3 the player is placed third, between the seeded 60 and 30; the
		// seeded main board sums to 100 + 60 + 30 + 15 + 10 = 215.
		Play.MenuAt (1, ("TotalFliesKilledStat", 40), ("LEVEL", 3));
		Assert.Equal (new[] { "Buzz Killer 1 100", "Slipper Sam 2 60", "ME 3 40", "Fly Hunter 4 30", "Swatter Sue 5 15", "New Player 6 10" }, Rows ("leaderboardMain"));
		// The seeded rivals are saved too, keyed by board name, "_points_" and a 0-based index.
		Assert.Equal (60, PlayerPrefs.GetInt ("leaderboardMain_points_1"));
		// At level 3 the endless board is locked: its names and points are hidden and the locked
		// text, board and Rpolka locker are shown.
		Assert.True (GameObject.Find ("leaderboardInfinite").GetComponent<Leaderboard> ().LeaderboardScores.All (r => !r._playerName.enabled && !r._playerPoints.enabled));
		Assert.True (GameObject.Find ("InfiniteLBLockedText/LockedText").GetComponent<UnityEngine.UI.Text> ().enabled);
		Assert.True (GameObject.Find ("InfiniteLBLockedText/Doska").renderer.enabled && GameObject.Find ("Rpolka/Locker").renderer.enabled);
		// LockerDisAppear alone shows the endless rows and hides the locked text and board.
		GameObject.Find ("leaderboardInfinite").SendMessage ("LockerDisAppear");
		Assert.True (GameObject.Find ("leaderboardInfinite").GetComponent<Leaderboard> ().LeaderboardScores.All (r => r._playerName.enabled && r._playerPoints.enabled));
		Assert.False (GameObject.Find ("InfiniteLBLockedText/LockedText").GetComponent<UnityEngine.UI.Text> ().enabled || GameObject.Find ("InfiniteLBLockedText/Doska").renderer.enabled);

		// With 900 kills the player tops the main board; the endless board places the record of
		// 500 between 644 and 455, and at level 17 it starts unlocked.
		Play.MenuAt (1, ("TotalFliesKilledStat", 900), ("UnlimRecord", 500), ("LEVEL", 17));
		Assert.Equal ("ME 1 900", Rows ("leaderboardMain") [0]);
		Assert.Equal (new[] { "Buzz Killer 1 753", "Slipper Sam 2 644", "ME 3 500", "Fly Hunter 4 455" }, Rows ("leaderboardInfinite").Take (4));
		Assert.True (GameObject.Find ("leaderboardInfinite").GetComponent<Leaderboard> ().LeaderboardScores.All (r => r._playerName.enabled));
		Assert.False (GameObject.Find ("Rpolka/Locker").renderer.enabled || GameObject.Find ("InfiniteLBLockedText/LockedText").GetComponent<UnityEngine.UI.Text> ().enabled);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void ARivalThatPassedThePlayerWhileAwayIsShownAboveIt ()
	{
		string[] names = { "Buzz Killer", "Slipper Sam", "Fly Hunter", "Swatter Sue", "New Player" };
		int[] points = { 100, 60, 30, 80, 10 };
		// Saves five rivals in their seeded order but with Swatter Sue at 80, plus the download
		// flag, so the saved list is used instead of fresh seeds.
		Play.MenuAt (1, Enumerable.Range (0, 5).SelectMany (i => new (string, object)[] { ("leaderboardMain_name_" + i, names [i]),
			("leaderboardMain_points_" + i, points [i]), ("leaderboardMain_number_" + i, i) })
			.Append (("LeaderBoardDefaultDownloadleaderboardMain", 1)).Append (("TotalFliesKilledStat", 40)).ToArray ());
		// The rows are sorted by points and renumbered: Swatter Sue at 80 moves from fourth to
		// second, above the player's 40.
		Assert.Equal (new[] { "Buzz Killer 1 100", "Swatter Sue 2 80", "Slipper Sam 3 60", "ME 4 40", "Fly Hunter 5 30", "New Player 6 10" }, Rows ("leaderboardMain"));
	}

	[Fact]
	public void RivalsGainPointsForHoursAwayLessTheLongerTheGameIsPlayed ()
	{
		// Loads the menu with the board's visit times backdated and sums the five rivals' saved
		// points.
		Func<double, double, int> rivalsAfter = (hours, days) => {
			Play.MenuAt (1, Visits ("leaderboardMain", hours, days));
			return Enumerable.Range (0, 5).Sum (i => PlayerPrefs.GetInt ("leaderboardMain_points_" + i));
		};
		// 0.4 hours away adds nothing, so the sum stays at the seeded 215.
		Assert.Equal (215, rivalsAfter (0.4, 2));
		int fresh = rivalsAfter (100, 2), bored = rivalsAfter (100, 40);
		// After 100 hours away, a game begun two days ago gains more than one begun forty days
		// ago, and both gain something.
		Assert.True (fresh > bored && bored > 215);
		// The shown rows must hold the same points that were saved, parsed from each rival row's
		// last field.
		Assert.Equal (bored, Rows ("leaderboardMain").Where (r => !r.StartsWith ("ME")).Sum (r => int.Parse (r.Split (' ').Last ())));
	}

	[Theory]
	[InlineData (3, false)]
	[InlineData (17, true)]
	public void TheEndlessBoardsRivalsGrowOnlyFromLevel17 (int level, bool grows)
	{
		// 753 + 644 + 455 + 231 + 195 = 2278 is the endless board's seeded total; after 500 hours
		// away it grows past that only at level 17.
		Play.MenuAt (1, Visits ("leaderboardInfinite", 500, 2).Append (("LEVEL", (object)level)).ToArray ());
		Assert.Equal (grows, Enumerable.Range (0, 5).Sum (i => PlayerPrefs.GetInt ("leaderboardInfinite_points_" + i)) > 753 + 644 + 455 + 231 + 195);
		// The last update day is saved as today whether or not the rivals grew.
		Assert.Equal (DateTime.Now.Day, PlayerPrefs.GetInt ("LastUpdateDayleaderboardInfinite"));
	}
}
