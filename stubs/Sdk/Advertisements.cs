// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ready unless a test makes one ready; showing a ready ad reports Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static readonly HashSet<string> ready = new HashSet<string>();
		// Every placement shown, in order.
		public static List<string> shown = new List<string>();

		public static bool isInitialized { get; private set; }
		public static string gameId;
		public static bool testMode;

		// Test hook: makes a placement ready (it stays ready until a test changes it).
		public static void SetReady(string placementId, bool isReady)
		{
			if (isReady)
				ready.Add(placementId);
			else
				ready.Remove(placementId);
		}

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			Advertisement.testMode = testMode;
			isInitialized = true;
			Host.Write("Advertisement.Initialize " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			return placementId != null && ready.Contains(placementId);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (IsReady(placementId))
			{
				shown.Add(placementId);
				Host.Write("Advertisement.Show " + placementId);
				result = ShowResult.Finished;
			}
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}

		internal static void Reset()
		{
			ready.Clear();
			shown.Clear();
			isInitialized = false;
			gameId = null;
			testMode = false;
		}
	}
}
