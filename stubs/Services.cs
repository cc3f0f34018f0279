// Stand-ins for outside services that are not rebuilt: the ad network (UnityEngine.Advertisements),
// analytics (GoogleAnalytics) and the app store (AppStore).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	// A placeholder ad, always ready and always watched to the end.
	public static class Advertisement
	{
		public static bool isReady(string zone) { return true; }

		public static void Show(string zone, ShowOptions options)
		{
			Debug.Log("Ad shown: " + zone);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

public static class GoogleAnalytics
{
	public static void logScreen(string screen) { Debug.Log("Analytics screen: " + screen); }
}

// Never sells anything: a purchase always answers not bought. Only a test's own call adds to owned.
public static class AppStore
{
	public static HashSet<string> owned = new HashSet<string>();

	public static void purchase(string productId, Action<bool> done) { done(false); }
	public static void restore(Action<string[]> done) { done(owned.ToArray()); }
	public static bool owns(string productId) { return owned.Contains(productId); }
}
