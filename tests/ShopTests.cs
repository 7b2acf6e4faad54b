/*
 * Checks the menu's guide, in-app store and shop stall, with and without a ShopServer on the proxy
 * port. A module initializer points the HTTP proxy at a free local port before the tests run.
 * Online opens the server there, and disposing it ends the online part, so code after a using
 * block runs with no server. Results are read from drawn GUI text, opened URLs, billing requests
 * and PlayerPrefs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs J23 to J25: the guide, the in-app store and the shop stall, online (the content
/// server stand-in running) and offline (no server).</summary>
public class ShopTests
{
	/// <summary>.NET reads the proxy setting once per process, so every test goes through a proxy on
	/// this local port; the content server listens there only inside an online test.</summary>
	static readonly int port = FreePort ();

	/// <summary>
	/// Runs once when the test assembly loads, before any test code, and sets both spellings of the
	/// proxy variable to the same address.
	/// </summary>
	[ModuleInitializer]
	internal static void ThroughTheProxy ()
	{
		foreach (string setting in new[] { "HTTP_PROXY", "http_proxy" }) Environment.SetEnvironmentVariable (setting, "http://127.0.0.1:" + port);
	}

	/// <summary>
	/// Binding to port 0 lets the system pick an unused port; the listener is stopped right away so
	/// that ShopServer can take the port later.
	/// </summary>
	static int FreePort ()
	{
		TcpListener l = new TcpListener (IPAddress.Loopback, 0);
		l.Start ();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop ();
		return p;
	}

	static ShopServer Online () { return new ShopServer (port); }

	static void Press (string text) { Press (e => e.text == text); }

	/// <summary>The guide's sliding banner, a button over its picture.</summary>
	static void PressBanner () { Press (e => e.rect.Equals (GUI.drawn.First (l => l.texture == "alkanyaAlert").rect)); }

	static void Press (Predicate<GUIEntry> button)
	{
		// If no button matches, FindIndex returns -1 and the number passed becomes 0, not a button
		// number counted from 1.
		Assert.True (Host.Press (GUI.drawn.Where (e => e.kind == "button").ToList ().FindIndex (button) + 1));
	}

	/// <summary>
	/// An alert marker counts as raised while its renderer is enabled.
	/// </summary>
	static bool On (string alert) { return GameObject.Find (alert).renderer.enabled; }

	[Fact]
	public void TheGuidesTipRaisesItsMarkerAndBannerAndTheRateAnswerOpensTheServersLink ()
	{
		RootScript root;
		using (Online ()) {
			root = Play.MenuAt (1, ("LEVEL", 5));
			Assert.True (On ("AlkanyaAlert"));
			Assert.Equal (1, GameObject.Find ("Zov").audio.plays);
			Host.Wait (8);
			Assert.True (Play.Shows ("The guide has a tip for you!"));
			PressBanner ();
			Assert.True (Play.Shows ("The guide has a question for you!"));
			PressBanner ();
			Host.Wait (1);
			Assert.False (Play.Shows ("alkanyaAlert"));
			Host.Click ("AlkanyaButton");
			Host.Wait (1);
			Assert.True (Play.Shows ("Do you like the game? Will you rate it?"));
			Press ("Yes");
			Host.Wait (1.5f);
			Press ("OK");
			Assert.Equal ("https://store.example/app/sample-app", Application.openedURLs.Single ());
			Assert.Equal (1, PlayerPrefs.GetInt ("AlkanyaMessage0"));
		}
		// From here the server is gone; Escape shows the quit question and takes control away, No
		// gives it back, and Yes quits.
		Host.Wait (1);
		Host.Escape ();
		Assert.True (Play.Shows ("Do you want to quit?") && !root._control);
		Press ("No");
		Assert.True (root._control);
		Host.Escape ();
		Press ("Yes");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void WithNoTipPendingTheGuideOnlyReactsAndReturnsToItsIdleClip ()
	{
		Play.MenuAt (1);
		GameObject guide = GameObject.Find ("Alkanya (2)");
		Host.Click ("AlkanyaButton");
		Host.Wait (2.5f);
		Assert.Equal (1, guide.audio.plays);
		Assert.True (guide.animation ["Take 001"].enabled);
		Assert.Empty (Play.Errors);
	}

	[Fact]
	public void TheLettersYesOpensTheMailAddress ()
	{
		Play.MenuAt (1);
		Host.Click ("LetterButton");
		Host.Wait (1);
		Assert.True (Play.Shows ("A letter from the developers: thank you for playing!"));
		Press ("Yes");
		Assert.Equal ("mailto:info@studio.example", Application.openedURLs.Single ());
	}

	/// <summary>Online, billing starts and its answer that billing is supported activates the
	/// packs; offline a pack asks nothing.</summary>
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void TheStoreShowsThreePacksAndAdRemovalAndBillingAnswersUnpaid (bool online)
	{
		RootScript root;
		// A using statement accepts null, so the offline row simply has no server; in the online
		// row the server is disposed once the menu has started, before the store is opened.
		using (online ? Online () : null)
			root = Play.MenuAt (1, ("POINTS", 150));
		Host.Click ("InnAppButton");
		Host.Wait (1);
		foreach (string pack in new[] { "100 points", "1000 points", "10000 points", "Turn off ads" }) Press (pack);
		// The presses leave POINTS at 150 and set no Advertising key, because no purchase is
		// answered as paid.
		Assert.Equal (online ? new[] { "init", "purchase g100p", "purchase g1000p", "purchase g10000p", "purchase adturnoff" } : new string[0], GoogleIAB.requests);
		Assert.Equal (150, PlayerPrefs.GetInt ("POINTS"));
		Assert.False (PlayerPrefs.HasKey ("Advertising"));
		Host.Press (Play.Button ("English/back"));
		Host.Wait (1);
		Assert.False (Play.Shows ("100 points"));
		Assert.True (root._control);
	}

	[Theory]
	[InlineData ("", true)]
	[InlineData ("2016-05-01", false)]
	public void OnlineTheStallDownloadsItsItemsAndAnItemOpensItsLink (string savedDate, bool alert)
	{
		RootScript root;
		using (Online ()) {
			root = Play.MenuAt (1, ("Data", savedDate));
			// An empty saved Data raises ShopAlert, while a saved value equal to the one the
			// download stores leaves it down.
			Assert.Equal (alert, On ("ShopAlert"));
			Host.Click ("ShopButton");
			Host.Wait (3.1f);
		}
		// The stall view puts the camera at (4, 0, -1).
		Assert.Equal (new Vector3 (4, 0, -1), Camera.main.transform.position);
		for (int k = 1; k <= 6; k++)
			Assert.Equal ("http://www.shop-content.example/ZuZuZuShopContent/itemandroid" + k + ".png", GameObject.Find ("Item" + k).GetComponent<Image> ().sprite.name);
		Assert.Equal ("2016-05-01", PlayerPrefs.GetString ("Data"));
		Assert.False (On ("ShopAlert"));
		Host.Click ("Item3");
		Assert.Equal ("https://shop.example/item3", Application.openedURLs.Single ());
		Host.Click ("ShopBackButton");
		Host.Wait (3.1f);
		Assert.Equal (Vector3.zero, Camera.main.transform.position);
		Assert.True (root._control);
	}

	[Fact]
	public void OfflineTheStallShowsTheInternetRequiredNoticeAndTheGuideItsOfflineTips ()
	{
		Play.MenuAt (1, ("LEVEL", 5));
		Image notice = GameObject.Find ("InternetRequired").GetComponent<Image> ();
		Assert.Equal ("internetRequiredEnglish", notice.sprite.name);
		Assert.Equal (1f, notice.color.a);
		Assert.Empty (GoogleIAB.requests);
		Host.Click ("ShopButton");
		Host.Wait (3.1f);
		Host.Click ("Item3");
		// Offline, the item keeps its itemPlaceholder sprite, and clicking it opens no link.
		Assert.Equal ("itemPlaceholder", GameObject.Find ("Item3").GetComponent<Image> ().sprite.name);
		Assert.Empty (Application.openedURLs);
		Host.Click ("ShopBackButton");
		Host.Wait (3.1f);
		Host.Click ("AlkanyaButton");
		Host.Wait (1);
		Assert.True (Play.Shows ("Tip: pick a game mode on the mode shelf before you enter a room."));
	}
}
