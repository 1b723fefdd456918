// Stand-in for the Facebook SDK for Unity (Facebook.Unity): init works, sign-in never succeeds, app events are logged and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public static class FB
	{
		// One logged app event (ActivateApp is kept as "ActivateApp").
		public class AppEvent
		{
			public string Name;
			public float? ValueToSum;
			public Dictionary<string, object> Parameters;
		}

		public static List<AppEvent> Events = new List<AppEvent>();

		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			Host.Write("FB.Init");
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
			Events.Add(new AppEvent { Name = "ActivateApp" });
			Host.Write("FB.ActivateApp");
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Events.Add(new AppEvent { Name = logEvent, ValueToSum = valueToSum, Parameters = parameters });
			Host.Write("FB.LogAppEvent " + logEvent);
		}

		internal static void Reset()
		{
			IsInitialized = false;
			Events.Clear();
		}
	}
}
