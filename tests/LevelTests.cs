/*
 * Covers the upper level shelf, level-ups with their reward cards, and the daily task in the main
 * menu. Tests save kill counts and targets per fly kind, load the menu, and check the saved level,
 * targets and unlocks along with the renderers and GUI that show them. The daily task is checked
 * across menu loads: it is made once a day, counts only kills of its kind sent by message, and its
 * prize is paid on one visit.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs J17 to J19: the upper level shelf, level-ups with their reward cards, the daily task.</summary>
public class LevelTests
{
	/// <summary>
	/// Whether the object at that path is drawn; used for digit renderers and alerts.
	/// </summary>
	static bool On (string path) { return GameObject.Find (path).renderer.enabled; }

	/// <summary>A player at that level whose kills of kinds 1 to 3 (targets 16, 6, 3) are these.</summary>
	static (string, object)[] Kills (int level, int k1, int k2, int k3)
	{
		// Kinds 1 and 2 have a PrevFFl value, the count where the level began; kind 3 has none.
		return new (string, object)[] { ("LEVEL", level), ("AlkMessMode", 1), ("LEVELopened2", 1), ("LEVELopened3", 1),
			("FliesForLevel1", 16), ("PrevFFl1", 13), ("TotalKilledFly1", k1),
			("FliesForLevel2", 6), ("PrevFFl2", 3), ("TotalKilledFly2", k2),
			("FliesForLevel3", 3), ("TotalKilledFly3", k3) };
	}

	/// <summary>Every one of the 18 kinds at 50 of 50 kills (40 before this level).</summary>
	static (string, object)[] AllReached (int level)
	{
		// 18 kinds times four keys, plus LEVEL and AlkMessMode, make 74 pairs.
		return Enumerable.Range (1, 18).SelectMany (i => new (string, object)[] {
			("FliesForLevel" + i, 50), ("TotalKilledFly" + i, 50), ("PrevFFl" + i, 40), ("LEVELopened" + i, 1) })
			.Append (("LEVEL", level)).Append (("AlkMessMode", 1)).ToArray ();
	}

	[Fact]
	public void PullingTheUpperShelfDownShowsKillsTowardTheNextLevelAndTheLevel ()
	{
		// Kills of 15 and 4 against targets 16 and 6 leave both kinds short, so the level stays at
		// 2.
		Play.MenuAt (1, Kills (2, 15, 4, 0));
		Transform shelf = GameObject.Find ("UpperShelf").transform;
		Assert.Equal (0f, shelf.localPosition.y);
		// A downward swipe from y 600 to 380 pulls the shelf; after four seconds it has moved
		// below −0.59.
		Host.Swipe (568, 600, 568, 380);
		Host.Wait (4);
		Assert.True (shelf.localPosition.y < -0.59f);
		Assert.True (On ("Slot1/Killed1/Killed1_2") && On ("Slot1/Need100/Need100_3"));
		Assert.True (On ("Slot2/Killed1/Killed1_1") && On ("Slot3/Killed1/Killed1_0"));
		// The bars fit the kills made since the level began: (15 − 13) / (16 − 13) = 2/3 for kind
		// 1 and (4 − 3) / (6 − 3) = 1/3 for kind 2.
		Assert.Equal (2f / 3f, GameObject.Find ("Count1/Progression").transform.localScale.x, 3);
		Assert.Equal (1f / 3f, GameObject.Find ("Count2/Progression").transform.localScale.x, 3);
		Assert.True (On ("Level1/Level1_2"));
		// No renderer of the Level10 number is on.
		Assert.DoesNotContain (GameObject.Find ("Level10").GetComponent<Chislo> ()._int, r => r.enabled);
		Host.Swipe (568, 67, 568, 250);
		Host.Wait (3);
		Assert.Equal (0f, shelf.localPosition.y);
	}

	[Theory]
	[InlineData (3, 3)]
	[InlineData (2, 2)]
	public void WithEveryKindReachedTheLevelRisesAndItsCardUnlocksTheNewMode (int killsOf3, int level)
	{
		// Kinds 1 and 2 are at their targets; 3 kills of kind 3 reach its target of 3 and the
		// level rises to 3, while 2 kills leave level 2 and FliesForLevel1 at 16.
		Play.MenuAt (1, Kills (2, 16, 6, killsOf3));
		Host.Wait (4);
		Assert.Equal (level, PlayerPrefs.GetInt ("LEVEL"));
		if (level == 2) {
			Assert.Equal (16, PlayerPrefs.GetInt ("FliesForLevel1"));
			return;
		}
		Assert.True (Play.Shows ("kubok") && Play.Shows ("3"));
		// After the rise, kinds 1 to 4 get the new targets 19, 9, 6 and 3.
		Assert.Equal (new[] { 19, 9, 6, 3 }, Enumerable.Range (1, 4).Select (i => PlayerPrefs.GetInt ("FliesForLevel" + i)));
		Host.Wait (8);
		Assert.True (Play.Shows ("Text/message31") && Play.Shows ("New game mode unlocked: mode 1, points. Pick it on the mode shelf."));
		// Pressing next on the card saves the mode unlock, clears LEVEL_UP_Reward and gives
		// control back to RootScript.
		Host.Press (Play.Button ("next"));
		Host.Wait (10);
		Assert.Equal (1, PlayerPrefs.GetInt ("GameModeUnlocked1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LEVEL_UP_Reward"));
		Assert.True (GameObject.Find ("MainHouses").GetComponent<RootScript> ()._control);
		// A tap on the screen centre then shows a line containing "90% = ".
		Host.Tap (568, 320);
		Host.Wait (1);
		Assert.True (Play.Shows ("90% = "));
	}

	[Fact]
	public void LevelEighteenStartsMasterModeAndItsCardSwapsInThePrizeShoe ()
	{
		// Every kind at its target at level 17 raises the level to 18, which turns on MasterMode
		// and sets kind 18's target to 65.
		Play.MenuAt (1, AllReached (17));
		Host.Wait (16);
		Assert.Equal (18, PlayerPrefs.GetInt ("LEVEL"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MasterMode"));
		Assert.Equal (65, PlayerPrefs.GetInt ("FliesForLevel18"));
		Assert.True (Play.Shows ("Text/message2000") && Play.Shows ("Text/prizi/02"));
		Host.Press (Play.Button ("next"));
		Host.Wait (6);
		// After the card, Shoe is 9 and the model's inner texture is Tapki/tapok1.
		Assert.Equal (9, PlayerPrefs.GetInt ("Shoe"));
		Assert.Equal ("Tapki/tapok1", GameObject.Find ("obuv1/Model/Body/Inner").renderer.material.mainTexture.name);
		Assert.True (GameObject.Find ("MainHouses").GetComponent<RootScript> ()._mastermode);
		Assert.Equal (0, PlayerPrefs.GetInt ("LEVEL_UP_Reward"));
	}

	[Fact]
	public void TheDailyTaskIsMadeOnceADayCountsItsKindAndPaysOnce ()
	{
		Play.MenuAt (1, ("LEVEL", 2), ("FliesForLevel1", 16), ("POINTS", 500));
		// The date is saved in the string form of DateTime.Today, so the test builds the same
		// string.
		string today = "" + DateTime.Today;
		Assert.Equal (today, PlayerPrefs.GetString ("DaylyTData"));
		int kind = PlayerPrefs.GetInt ("DaylyTFlyID"), number = PlayerPrefs.GetInt ("DaylyTNumber"), prize = PlayerPrefs.GetInt ("DaylyTPrize");
		Assert.InRange (kind, 1, 2);
		Assert.Contains (number, new[] { 20, 30 });
		// The prize is number × kind × (1.5 + 0.2 × level 2), floored; e.g. 30 flies of kind 2
		// give floor(30 × 2 × 1.9) = 114.
		Assert.Equal (Mathf.FloorToInt (number * kind * (1.5f + 0.2f * 2)), prize);
		Assert.Equal ("Daily task", GameObject.Find ("DailyNews/Title").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal ("0/" + number, GameObject.Find ("DailyNews/Progress").GetComponent<UnityEngine.UI.Text> ().text);
		GameObject news = GameObject.Find ("DailyNews");
		news.SendMessage ("AlertStart");
		Assert.True (On ("DailyNews/DailyAlert"));
		// Clicking the DailyNewsButton turns off the alert that AlertStart turned on.
		Host.Click ("DailyNewsButton");
		Assert.False (On ("DailyNews/DailyAlert"));

		// A room's Career hands each kill over by this message.
		news.SendMessage ("FlyCheck", 3 - kind);
		// Exactly number kills of the task's kind follow; DaylyTCollected must equal number, so
		// the kill of the other kind, 3 − kind, was not counted.
		for (int i = 0; i < number; i++) news.SendMessage ("FlyCheck", kind);
		Assert.Equal (number, PlayerPrefs.GetInt ("DaylyTCollected"));
		Assert.Equal (1, PlayerPrefs.GetInt ("DaylyTPrizeAsk"));

		// The menu is loaded twice: the prize message shows only on the first visit, and POINTS is
		// 500 + prize both times, so the prize is paid once.
		for (int visit = 0; visit < 2; visit++) {
			PlayerPrefs.SetInt ("PrevOpenedWindow", 1);
			Host.Load ("MainMenu");
			Host.Wait (12);
			Assert.Equal (number, PlayerPrefs.GetInt ("DaylyTCollected"));
			Assert.Equal (visit == 0, Play.Shows ("Daily task done! Here is your prize of points."));
			Host.Press (Play.Button ("next"));
			Host.Wait (2);
			Assert.Equal (500 + prize, PlayerPrefs.GetInt ("POINTS"));
			Assert.Equal (new Vector3 (100, 100, 100), GameObject.Find ("DailyNews").transform.position);
		}
	}

	[Fact]
	public void ANewDayMakesANewTask ()
	{
		// The saved task is dated yesterday and marked done, which must be replaced when the menu
		// loads.
		Play.MenuAt (1, ("LEVEL", 2), ("FliesForLevel1", 16), ("DaylyTData", "" + DateTime.Today.AddDays (-1)),
			("DaylyTFlyID", 1), ("DaylyTNumber", 20), ("DaylyTCollected", 20), ("DailyTDone", 1));
		Assert.Equal ("" + DateTime.Today, PlayerPrefs.GetString ("DaylyTData"));
		Assert.Equal (0, PlayerPrefs.GetInt ("DaylyTCollected"));
		// DailyTDone is deleted, not set to 0, and DailyNews is back at the origin.
		Assert.False (PlayerPrefs.HasKey ("DailyTDone"));
		Assert.Equal (Vector3.zero, GameObject.Find ("DailyNews").transform.position);
	}
}
