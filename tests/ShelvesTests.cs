/*
 * Checks the main menu's bottom shelves from a returning player's menu: pulling and hiding them,
 * moving the jar and mode shelves, opening and zooming into jars, choosing master-mode flies,
 * selecting or unlocking modes, and choosing, buying or pricing shoes. Taps are screen points
 * derived from each item's slot index. The checks read ShelvesScript states, animation times and
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs J12 to J16: the main menu's bottom shelves of jars, game modes and shoes.</summary>
public class ShelvesTests
{
	/// <summary>
	/// These are the shelvesState values for shelves pulled up and pushed away.
	/// </summary>
	const int Active = 3, Hidden = 4;
	static ShelvesScript Shelves { get { return GameObject.Find ("Shelves").GetComponent<ShelvesScript> (); } }
	static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	/// <summary>
	/// Converts the clip time to a 30 fps frame; the 0.001 stops a time just under a whole frame
	/// from rounding down, so 149.9995 becomes frame 150.
	/// </summary>
	static int Frame (string name) { return Mathf.FloorToInt (GameObject.Find (name).animation ["Take 001"].time * 30 + 0.001f); }

	/// <summary>Taps the handle near the bottom of the screen and waits for the shelves.</summary>
	static void PullUp ()
	{
		Host.Tap (568, 30);
		Host.Wait (2);
		Assert.Equal (Active, Shelves.shelvesState);
	}

	// Screen points of the shown group: jars at y 430, modes at y 258, shoes at y 86.
	static void TapJar (int k) { Host.Tap (568 - ((k - 1) % 6 - 2.5f) * 172, 430); }
	/// <summary>
	/// Jars repeat every six slots, 172 apart around x 568: jar 1 sits at 998, jar 6 at 138, and
	/// jar 7 back at 998. Modes are 206.4 apart: mode 1 at 877.6 and mode 4 at 258.4.
	/// </summary>
	static void TapMode (int m) { Host.Tap (568 - (m - 2.5f) * 206.4f, 258); }
	/// <summary>
	/// Shoes repeat every four slots, 258 apart: shoe 1 at 955 and shoe 4 at 181.
	/// </summary>
	static void TapShoe (int s) { Host.Tap (568 - ((s - 1) % 4 - 1.5f) * 258, 86); }

	[Theory]
	[InlineData (0, 2)]
	[InlineData (6, 1)]
	[InlineData (12, 0)]
	public void TheHandlePullsTheShelvesAndSwipesOrArrowsMoveThemAsFarAsTheLevelOpens (int level, int lastJarGroup)
	{
		// Two swipes stop at the last group the level allows: group 2 for level 0, group 1 for
		// level 6 and group 0 for level 12.
		Play.MenuAt (1, ("LEVEL", level));
		ShelvesScript shelves = Shelves;
		Host.Swipe (568, 20, 568, 320);
		Host.Wait (2);
		Assert.Equal (Active, shelves.shelvesState);
		Assert.False (GameObject.Find ("MailButton").GetComponent<UnityEngine.UI.Button> ().enabled);
		for (int i = 0; i < 2; i++) {
			Host.Swipe (300, 430, 800, 430);
			Host.Wait (2);
		}
		Assert.Equal (lastJarGroup, shelves.topShelfState);
		// Group 0 sits at x -1.32 and group 2 at x 0, checked to one decimal place.
		Assert.Equal ((lastJarGroup - 2) * 0.66f, GameObject.Find ("TopShelf").transform.localPosition.x, 1);
		Host.Press (Play.Button ("arrows/right_norm"));
		Host.Wait (2);
		Assert.Equal (1, shelves.bottomShelfState);
		Assert.Equal (-0.66f, GameObject.Find ("BottomShelf").transform.localPosition.x, 1);
		Host.Swipe (568, 550, 568, 300);
		Host.Wait (2);
		Assert.Equal (Hidden, shelves.shelvesState);
		Assert.True (Play.Shows ("Room 1"));
	}

	[Fact]
	public void AnUnlockedJarOpensOnceThenZoomsInOnItsFlyAndATapZoomsOut ()
	{
		Play.MenuAt (1, ("LEVEL", 1));
		Assert.False (GameObject.Find ("Jar02").animation.isPlaying);
		PullUp ();
		Assert.Equal (1, Pref ("SetJar2"));
		Host.Wait (6);
		Assert.InRange (Frame ("Jar02"), 150, 257);
		// Jar 3 is still locked at level 1, so tapping it leaves the shelves as they were.
		TapJar (3);
		Host.Wait (1);
		Assert.Equal (Active, Shelves.shelvesState);
		TapJar (2);
		Host.Wait (2);
		Assert.True (Vector3.Distance (GameObject.Find ("Jar02").transform.position + new Vector3 (0, -0.01f, 0.15f), Camera.main.transform.position) < 0.001f);
		Assert.True (Play.Shows ("Points") && Play.Shows ("110") && Play.Shows ("120"));
		Host.Tap (568, 320);
		Host.Wait (2);
		Assert.Equal (Vector3.zero, Camera.main.transform.position);
		Assert.Equal (Active, Shelves.shelvesState);
		Assert.NotEqual (0, Play.Button ("arrows/down_norm"));
	}

	[Fact]
	public void InMasterModeTheArrowsChooseTenFliesAndTheSlipperReleasesThem ()
	{
		Play.MenuAt (1, Enumerable.Range (1, 10).Select (i => ("Sel" + i, (object)1))
			.Concat (new (string, object)[] { ("LEVEL", 18), ("MasterMode", 1), ("Flies1", 10) }).ToArray ());
		PullUp ();
		TapJar (2);
		Host.Wait (2);
		Host.Press (Play.Button ("arrows/right_norm"));
		// The right arrow moves one fly from kind 1 to kind 2, sets Sel1 to 2 and StTime0 to 3,
		// and keeps the total at ten; the left arrow then drops Flies2 to 0, TotalFlies to 9 and
		// sets Sel1 to 19.
		Assert.Equal (new[] { 9, 1, 10, 2, 3 }, new[] { Pref ("Flies1"), Pref ("Flies2"), Pref ("TotalFlies"), Pref ("Sel1"), Pref ("StTime0") });
		Host.Press (Play.Button ("arrows/left_norm"));
		Assert.Equal (new[] { 9, 0, 9, 19 }, new[] { Pref ("Flies1"), Pref ("Flies2"), Pref ("TotalFlies"), Pref ("Sel1") });
		Host.Press (Play.Button ("arrows/right_norm"));
		Assert.Equal (new[] { 9, 1, 10, 2 }, new[] { Pref ("Flies1"), Pref ("Flies2"), Pref ("TotalFlies"), Pref ("Sel1") });
		Assert.True (Play.Shows ("fly2"));
		Host.Tap (568, 400);
		Host.Wait (2);
		Assert.Equal (Active, Shelves.shelvesState);
		Assert.Equal (1, GameObject.Find ("MainCamera/JarFlies").audio.plays);
		Host.Wait (1.5f);
		Transform flies = GameObject.Find ("Released_flies").transform;
		Assert.True (flies.GetChild (0).animation.isPlaying);
		Assert.Equal ("fly2", flies.GetChild (0).GetChild (0).renderer.material.mainTexture.name);
		Assert.False (flies.GetChild (1).animation.isPlaying);
		TapJar (3);
		Host.Wait (2);
		Host.Press (Play.Button ("arrows/right_norm"));
		Host.Tap (568, 400);
		Host.Wait (3.5f);
		Assert.Equal ("fly3", flies.GetChild (0).GetChild (0).renderer.material.mainTexture.name);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void TappingAnUnlockedModeSelectsItAndALockedOneShakesItsLocker ()
	{
		Play.MenuAt (1, ("GameModeUnlocked1", 1), ("GameModeUnlocked3", 1));
		Assert.Equal ("gameModeGlow", GameObject.Find ("3Mode").renderer.material.mainTexture.name);
		PullUp ();
		TapMode (1);
		Assert.Equal (1, Pref ("GameMode"));
		Assert.Equal ("gameModeGlow", GameObject.Find ("1Mode").renderer.material.mainTexture.name);
		Assert.Equal ("gameModeNormal", GameObject.Find ("3Mode").renderer.material.mainTexture.name);
		TapMode (2);
		// Tapping locked mode 2 leaves GameMode at 1 and plays its locker's LockerLocked clip.
		Assert.Equal (1, Pref ("GameMode"));
		Assert.True (GameObject.Find ("2Mode/Locker").animation ["LockerLocked"].enabled);
	}

	[Fact]
	public void TheLevelUpCardUnlocksItsModeAndDropsTheLocker ()
	{
		Play.MenuAt (1, ("TotalKilledFly1", 10));
		Host.Wait (8);
		Assert.True (Play.Shows ("Text/message33"));
		Host.Press (1);
		Host.Wait (2);
		Assert.Equal (1, Pref ("GameModeUnlocked3"));
		Assert.True (GameObject.Find ("3Mode/Locker").transform.localPosition.y < -0.4f);
	}

	[Theory]
	[InlineData (1, 0, "English/start", 1, 0.82f, 0)]
	[InlineData (2, 1500, "English/unlock", 2, 0.74f, 500)]
	[InlineData (2, 100, "English/more_points", 1, 0f, 100)]
	public void ATappedShoeComesToTheCameraAndIsSelectedBoughtOrSentToTheStore (int shoe, int points, string button, int chosen, float reload, int left)
	{
		Play.MenuAt (1, ("POINTS", points));
		Assert.True (GameObject.Find ("ShoePrice2_0_1").renderer.enabled);
		PullUp ();
		Transform model = GameObject.Find ("obuv" + shoe).GetComponent<MenuBoots> ()._model.transform;
		Vector3 home = model.position;
		TapShoe (shoe);
		Host.Wait (1.5f);
		Assert.True (model.parent == Camera.main.transform);
		Assert.Equal (new Vector3 (0, -0.02f, 0.15f), model.localPosition);
		// For shoe 2, the stats shown are 20 and 40.
		Assert.True (Play.Shows ("Reload") && Play.Shows ("" + 10 * shoe) && Play.Shows ("" + (20 + 10 * shoe)));
		Host.Press (Play.Button (button));
		Host.Wait (1.5f);
		Assert.Equal (home, model.position);
		// Owned shoe 1 gets selected; shoe 2 bought with 1500 points is selected with reload 0.74
		// and leaves 500 points; with only 100 points, shoe 1 stays chosen and the store opens.
		Assert.Equal (new object[] { chosen, reload, left }, new object[] { Pref ("Shoe"), PlayerPrefs.GetFloat ("SkoroStr"), Pref ("POINTS") });
		Assert.True (GameObject.Find ("obuv" + chosen + "/ShoePrise/Selection").renderer.enabled);
		Assert.Equal (points < 1000, GameObject.Find ("ShoePrice2_0_1").renderer.enabled);
		Assert.Equal (points == 100, Play.Shows ("GPStatBack"));
	}
}
