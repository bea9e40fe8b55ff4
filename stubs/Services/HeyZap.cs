// Plain stand-in for the HeyZap ads SDK; no ad network is reached. A fetched ad becomes available, showing it uses it
// up, and a shown incentivized ad reports to OnWatched that it was watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HZIncentivizedAd
{
	static HashSet<string> fetched = new HashSet<string> ();

	/// <summary>Raised with the ad's tag when an incentivized ad was watched.</summary>
	public static event Action<string> OnWatched;

	public static bool isAvailable () { return isAvailable ("default"); }

	public static bool isAvailable (string tag) { return fetched.Contains (tag); }

	public static void fetch () { fetch ("default"); }

	public static void fetch (string tag) { fetched.Add (tag); }

	public static void show () { show ("default"); }

	public static void show (string tag)
	{
		if (fetched.Remove (tag)) {
			Debug.Log ("Incentivized ad shown: " + tag);
			if (OnWatched != null) {
				OnWatched (tag);
			}
		}
	}
}

public static class HZInterstitialAd
{
	static bool fetched;

	public static bool isAvailable () { return fetched; }

	public static void fetch () { fetched = true; }

	public static void show ()
	{
		if (fetched) {
			fetched = false;
			Debug.Log ("Interstitial ad shown");
		}
	}
}
