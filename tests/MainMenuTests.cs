/*
 * Exercises the loader, the ad scene and the main menu's street of rooms: consent, browsing,
 * unlocking, entering rooms, window unlock order, music and mail. Tests start a scene or the menu
 * with saved prefs, drive it through Host swipes, taps, clicks, presses and timed waits, and check
 * loaded scene names, PlayerPrefs, opened URLs and drawn GUI. Play.Button gives a button's number
 * for Host.Press, with 0 when none is drawn, which several tests use to check that an arrow is
 * missing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>Jobs J2 to J11: the loader, the ad scene and the main menu's street of rooms.</summary>
public class MainMenuTests
{
	static RootScript MenuAt (int window, params (string, object)[] prefs) { return Play.MenuAt (window, prefs); }
	static int Button (string background) { return Play.Button (background); }
	static bool Shows (string text) { return Play.Shows (text); }

	[Theory]
	[InlineData (0, "scene_2", null)]
	[InlineData (1, "AdLevel", "scene_2")]
	public void LoaderFadesInAndLoadsTheSceneOrTheAdSceneFirst (int adDue, string loaded, string remembered)
	{
		// With ShouldWatchAd 0 the loader goes straight to scene_2; with 1 it loads AdLevel and
		// saves scene_2 as SceneAfterAd.
		MenuAt (1, ("ShouldWatchAd", adDue));
		FaderLoader loader = GameObject.Find ("LOADER").GetComponent<FaderLoader> ();
		Assert.False (loader._show);
		GameObject.Find ("LOADER").SendMessage ("LoadScene", "scene_2");
		Host.Wait (0.5f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		// Half a second in, the menu is still loaded and the fade is more than 0.4 opaque; the new
		// scene follows 0.6 s later.
		Assert.True (loader._alfaGui > 0.4f);
		Host.Wait (0.6f);
		Assert.Equal (loaded, Application.loadedLevelName);
		// A key never saved reads back as "", which the ?? matches for the no-ad row.
		Assert.Equal (remembered ?? "", PlayerPrefs.GetString ("SceneAfterAd"));
	}

	[Fact]
	public void AdSceneOfflineCountsDownThenSkipsToTheRememberedScene ()
	{
		Play.Start ("AdLevel", ("ShouldWatchAd", 1), ("SceneAfterAd", "scene_4"));
		Host.Frames (1);
		// Offline, the ad scene draws adOffline and a countdown starting at 9; its first button
		// opens one URL.
		Assert.True (Shows ("9") && Shows ("adOffline"));
		Host.Press (1);
		Assert.Equal ("https://store.example/app/sample-app", Application.openedURLs.Single ());
		Host.Wait (8.5f);
		Assert.True (Shows ("1"));
		Host.Wait (0.6f);
		Assert.True (Host.Press (Button ("English/start")));
		// Pressing start deletes both ad keys before the remembered scene loads 1.1 s later.
		Assert.False (PlayerPrefs.HasKey ("ShouldWatchAd") || PlayerPrefs.HasKey ("SceneAfterAd"));
		Host.Wait (1.1f);
		Assert.Equal ("scene_4", Application.loadedLevelName);
	}

	[Fact]
	public void AdSceneShowsAReadyAdAndItsAnswerLoadsTheRememberedScene ()
	{
		Play.Start ("AdLevel", ("ShouldWatchAd", 1), ("SceneAfterAd", "scene_4"));
		// With an ad ready the ad is shown and answered within three frames, and the keys are
		// deleted.
		Advertisement.MakeReadyForTest ();
		Host.Frames (3);
		Assert.False (PlayerPrefs.HasKey ("ShouldWatchAd") || PlayerPrefs.HasKey ("SceneAfterAd"));
		Assert.True (Shows ("splash"));
		Host.Wait (1.1f);
		Assert.Equal ("scene_4", Application.loadedLevelName);
	}

	[Theory]
	[InlineData ("Yes", 1)]
	[InlineData ("No", 0)]
	public void ConsentIsAskedOnceWithTimeFrozenAndYesStartsAnalytics (string answer, int allowed)
	{
		Play.Start ("MainMenu");
		Host.Wait (1);
		// While the consent question is up, time is frozen at a time scale of 0.
		Assert.Equal (0f, Time.timeScale);
		// FindIndex's −1 becomes 0 when the answer is not drawn, and the assertion then fails.
		Assert.True (Host.Press (GUI.drawn.Where (e => e.kind == "button").ToList ().FindIndex (e => e.text == answer) + 1));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1, PlayerPrefs.GetInt ("AnaliticsIsAsked"));
		Assert.Equal (allowed, PlayerPrefs.GetInt ("AnaliticsAreAvaleble"));
		Host.Wait (3);
		// Analytics is started, within three seconds, only after Yes.
		Assert.Equal (allowed == 1, UnityAnalytics.startedWith != null);
		Assert.False (Shows (answer));
	}

	[Fact]
	public void SwipesAndArrowsBrowseTheRoomsUpToTheLastDiscoveredOne ()
	{
		RootScript root = MenuAt (1, ("POINTS", 1234), ("LEVEL", 3));
		Assert.True (Shows ("Room 1") && Shows ("1234") && Shows ("3"));
		// In room 1 there is no left arrow.
		Assert.Equal (0, Button ("arrows/left_norm"));
		// A 600-pixel swipe to the left moves to room 2, and the left arrow leads back.
		Host.Swipe (900, 320, 300, 320);
		Host.Wait (6);
		Assert.Equal (2, root.newScene);
		Assert.True (Shows ("Bathroom"));
		Host.Press (Button ("arrows/left_norm"));
		Host.Wait (6);
		Assert.Equal (1, root.newScene);

		// Room 12 has no right arrow, so it is the last room that can be reached here.
		root = MenuAt (12);
		Assert.Equal (12, root.newScene);
		Assert.Equal (0, Button ("arrows/right_norm"));
		Assert.NotEqual (0, Button ("arrows/left_norm"));
	}

	[Fact]
	public void UnlockingARoomSpendsItsPriceAndOpensTheWindow ()
	{
		MenuAt (2, ("UnlockWin2", 1), ("UnlockWindow", 1), ("POINTS", 1000));
		Assert.True (GameObject.Find ("WinPrice2/Label").renderer.enabled);
		Host.Tap (568, 320);
		Host.Wait (1);
		Assert.True (Shows ("Spend 300 points to unlock this room?") && Shows ("Screen/vannaya"));
		Host.Press (Button ("English/unlock"));
		// Room 2 costs 300 points: 1000 becomes 700 and the price label is hidden.
		Assert.Equal (700, PlayerPrefs.GetInt ("POINTS"));
		Assert.Equal (1, PlayerPrefs.GetInt ("OpenWin2"));
		Assert.False (GameObject.Find ("WinPrice2/Label").renderer.enabled);
		Host.Wait (2);
		// The window animation must have reached frame 60 at 30 frames per second, two seconds in.
		Assert.True (GameObject.Find ("gorod (Window_2)").animation ["Take 0010"].time * 30 >= 60);
	}

	[Fact]
	public void WithTooFewPointsTheUnlockDialogOffersTheStore ()
	{
		MenuAt (2, ("UnlockWin2", 1), ("UnlockWindow", 1), ("POINTS", 100));
		Host.Tap (568, 320);
		Host.Wait (1);
		Assert.True (Shows ("Not enough points. Collect more points to unlock this room."));
		Host.Press (Button ("English/more_points"));
		Host.Wait (1);
		// Too few points leave POINTS and OpenWin2 unchanged; the store button shows GPStatBack
		// and saves InAppIsWatched.
		Assert.Equal (100, PlayerPrefs.GetInt ("POINTS"));
		Assert.NotEqual (1, PlayerPrefs.GetInt ("OpenWin2"));
		Assert.True (Shows ("GPStatBack"));
		Assert.Equal (1, PlayerPrefs.GetInt ("InAppIsWatched"));
	}

	[Fact]
	public void AnOpenedWindowShowsItsTaskAndStartFliesIntoTheRoom ()
	{
		MenuAt (1);
		Host.Tap (568, 320);
		Host.Wait (1);
		Assert.True (Shows ("Swat them all without breaking too much") && Shows ("mode3"));
		// Ten fly pictures are drawn, one for each of the task's ten flies.
		Assert.Equal (10, GUI.drawn.Count (e => e.texture != null && e.texture.StartsWith ("fly")));
		Host.Press (Button ("English/back"));
		Host.Wait (1);
		Assert.False (Shows ("mode3"));
		Host.Tap (568, 320);
		Host.Wait (1);
		Host.Press (Button ("English/start"));
		Assert.Equal (3, PlayerPrefs.GetInt ("TaskGameMode"));
		// Start saves the mode and ten flies spread over kinds 1 to 18, then scene_1 loads within
		// four seconds.
		Assert.Equal (10, Enumerable.Range (1, 18).Sum (k => PlayerPrefs.GetInt ("Flies" + k)));
		Host.Wait (4);
		Assert.Equal ("scene_1", Application.loadedLevelName);
	}

	[Fact]
	public void InMasterModeTheViewFliesInAtOnce ()
	{
		// In master mode a single tap on the window loads scene_1, with no task panel and start
		// press.
		MenuAt (1, ("MasterMode", 1));
		Host.Tap (568, 320);
		Host.Wait (4);
		Assert.Equal ("scene_1", Application.loadedLevelName);
	}

	[Fact]
	public void FirstStartPlaysTheIntroAndOpensWindowOne ()
	{
		Play.Start ("MainMenu", ("AnaliticsIsAsked", 1));
		// On a first start the intro opens window 1 within 20 s and then enters scene_1.
		Host.Wait (20);
		Assert.Equal (1, PlayerPrefs.GetInt ("OpenWin1"));
		Assert.Equal (10, PlayerPrefs.GetInt ("TotalFlies"));
		Host.Wait (5);
		Assert.Equal ("scene_1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (0, "SceneDone1", 2, 2)]
	[InlineData (1, "SceneDone2", 3, 4)]
	[InlineData (2, "SceneDone3|SceneDone4", 6, 6)]
	[InlineData (4, "SceneDone7|SceneDone8", 5, 10)]
	public void FinishedRoomsUnlockTheNextWindowsInOrderAndTheViewTravelsThere (int stage, string done, int first, int last)
	{
		// Each finished room's key is saved as 1 with UnlockWindow at the stage; e.g. stage 2 with
		// SceneDone3 and SceneDone4 raises UnlockWindow to 3, marks window 6 unlockable and ends
		// the view on window 6.
		RootScript root = MenuAt (1, done.Split ('|').Select (k => (k, (object)1)).Append (("UnlockWindow", stage)).ToArray ());
		Assert.Equal (stage + 1, PlayerPrefs.GetInt ("UnlockWindow"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockWin" + first));
		Host.Wait (60);
		Assert.Equal (last, root.newScene);
		// After the journey control is back and the newly unlockable window shows its price label.
		Assert.True (root._control);
		Assert.True (GameObject.Find ("WinPrice" + first + "/Label").renderer.enabled);
	}

	[Fact]
	public void BackFromARoomTheViewReturnsToItsWindow ()
	{
		RootScript root = MenuAt (5, ("UnlockWindow", 5), ("OpenWin5", 1));
		Assert.Equal (5, root.newScene);
		// Coming back from room 5 puts the view on window 5 and resets PrevOpenedWindow to −1.
		Assert.Equal (-1, PlayerPrefs.GetInt ("PrevOpenedWindow"));
		Assert.True (Shows ("Shop"));
	}

	[Fact]
	public void TheMusicButtonTogglesTheMusicAndRemembers ()
	{
		MenuAt (1);
		AudioSource music = GameObject.Find ("MainCamera/Music").audio;
		Assert.True (music.isPlaying);
		Host.Click ("MusicButton");
		Assert.False (music.isPlaying);
		Assert.Equal (1, PlayerPrefs.GetInt ("MusicOFF"));
		Assert.Equal ("musicOn", GameObject.Find ("MusicButton").GetComponent<UnityEngine.UI.Image> ().sprite.name);
		// One click sound plays per button press.
		Assert.Equal (1, GameObject.Find ("MainCamera/Click").audio.plays);
		// A saved MusicOFF keeps the music off on the next load, and one click turns it on again.
		MenuAt (1, ("MusicOFF", 1));
		Assert.False (GameObject.Find ("MainCamera/Music").audio.isPlaying);
		Host.Click ("MusicButton");
		Assert.True (GameObject.Find ("MainCamera/Music").audio.isPlaying);
	}

	[Fact]
	public void TheMenuHandsOutItsMaterialsThenFadesTheLoaderOut ()
	{
		Play.Start ("MainMenu", ("AnaliticsIsAsked", 1));
		FaderLoader loader = GameObject.Find ("LOADER").GetComponent<FaderLoader> ();
		Host.Wait (1.2f);
		// Window 10 has its material by 1.2 s with the loader fully shown; Slot5 has its material
		// by 3.4 s, when the loader starts to fade.
		Assert.Equal ("menuMaterial10", GameObject.Find ("gorod (Window_10)").renderer.material.name);
		Assert.True (loader._show && loader._alfaGui >= 1);
		Host.Wait (2.2f);
		Assert.Equal ("menuMaterial19", GameObject.Find ("Slot5").renderer.material.name);
		Assert.False (loader._show);
		Host.Wait (1.1f);
		Assert.True (loader._alfaGui <= 0);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void TheMailButtonOpensTheMailAddressInRoomViewOnly ()
	{
		MenuAt (1);
		Host.Click ("MailButton");
		Assert.Equal ("mailto:info@studio.example", Application.openedURLs.Single ());
		// Once _prevmode is 3, a second click opens nothing more.
		GameObject.Find ("GUILayout").GetComponent<GUIScript> ()._prevmode = 3;
		Host.Click ("MailButton");
		Assert.Single (Application.openedURLs);
	}
}
