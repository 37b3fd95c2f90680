// Stand-in for the Unity Ads API (UnityEngine.Advertisements), an ad service that can't be had
// here. Ads are supported, a zone is ready once initialized, and Show records the ad and answers
// with result, Finished unless the host has set another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static string gameId;
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize (string appId, bool testMode) { gameId = appId; }
		public static bool IsReady (string zoneId) { return gameId != null; }
		public static bool isReady (string zoneId) { return IsReady (zoneId); }

		public static void Show (string zoneId, ShowOptions options)
		{
			Application.record.Add ("video ad " + zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback (result);
		}
	}
}
