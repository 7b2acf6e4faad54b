// Stand-ins for the outside services the game calls: ads (UnityEngine.Advertisements), analytics
// (UnityEngine.Cloud.Analytics) and Google Play billing (the Prime31 plug-in). Written for this
// project from how the game's scripts call them; no network is reached. Ads are never ready unless
// a test's own call readies them; analytics and billing requests are recorded; billing always
// answers unpaid, and nothing here can report a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
	internal static class Services
	{
		internal static void Reset ()
		{
			Advertisements.Advertisement.Reset ();
			Cloud.Analytics.UnityAnalytics.Reset ();
			Prime31.GoogleIAB.Reset ();
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool ready;

		internal static void Reset () { ready = false; }

		public static bool isSupported { get { return true; } }
		public static void Initialize (string appId, bool testMode) { Engine.Log ("Ads: Initialize"); }

		/// <summary>For a test's own call only: an ad becomes ready to show.</summary>
		public static void MakeReadyForTest () { ready = true; }

		public static bool IsReady () { return ready; }

		/// <summary>The ad "plays" and its callback answers Finished on a later frame.</summary>
		public static void Show (string zoneId, ShowOptions options)
		{
			if (!ready) return;
			ready = false;
			Action<ShowResult> callback = options == null ? null : options.resultCallback;
			Engine.Later (2, () => { if (callback != null) callback (ShowResult.Finished); });
		}
	}
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		/// <summary>The app id the SDK was started with, or null.</summary>
		public static string startedWith;
		/// <summary>Each custom event: its name and data.</summary>
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>> ();

		internal static void Reset () { startedWith = null; events.Clear (); }

		public static void StartSDK (string appId)
		{
			startedWith = appId;
			Engine.Log ("Analytics: StartSDK");
		}

		public static void CustomEvent (string name, IDictionary<string, object> data)
		{
			events.Add (new KeyValuePair<string, IDictionary<string, object>> (name, data));
			Engine.Log ("Analytics: " + name);
		}
	}
}

namespace Prime31
{
	/// <summary>Billing: requests are recorded and never answered as paid.</summary>
	public static class GoogleIAB
	{
		public static readonly List<string> requests = new List<string> ();
		/// <summary>Raised on the frame after init, as a device with a store answers that billing
		/// is supported; it pays nothing.</summary>
		public static event Action billingSupportedEvent;

		internal static void Reset () { requests.Clear (); billingSupportedEvent = null; }

		public static void init (string publicKey)
		{
			requests.Add ("init");
			Engine.Log ("Billing: init");
			Engine.Later (1, () => { if (billingSupportedEvent != null) billingSupportedEvent (); });
		}

		public static void purchaseProduct (string sku)
		{
			requests.Add ("purchase " + sku);
			Engine.Log ("Billing: purchase " + sku + " (unpaid)");
		}
	}
}
