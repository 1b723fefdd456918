// Stand-in for the Chartboost Unity SDK (ChartboostSDK): no ad is ready unless a test makes one ready; showing a ready ad plays it through at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		public CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		Internal, NoAdFound
	}

	public enum CBClickError
	{
		Internal
	}

	public static class Chartboost
	{
		/// <summary>
		/// Nothing in this stub raises didInitialize, which Chartboost raises once its start-up
		/// ends.
		/// </summary>
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action didPauseClickForConfirmation;
		public static event Action<CBLocation> willDisplayVideo;

		// Set by the test hooks below: what is cached (it stays so until a test changes it).
		static bool interstitialReady;
		static bool rewardedVideoReady;
		// Every ad shown, e.g. "interstitial Default", "rewardedVideo Default".
		public static List<string> shown = new List<string>();
		public static bool autoCacheAds;

		// Test hooks.
		public static void SetInterstitialReady(bool ready)
		{
			interstitialReady = ready;
		}

		public static void SetRewardedVideoReady(bool ready)
		{
			rewardedVideoReady = ready;
		}

		/// <summary>
		/// This only stores the flag; nothing here caches ads automatically, as Chartboost does
		/// when auto-caching is on.
		/// </summary>
		public static void setAutoCacheAds(bool autoCacheAds)
		{
			Chartboost.autoCacheAds = autoCacheAds;
		}

		/// <summary>
		/// The location is ignored here, and one flag answers for every location, unlike
		/// Chartboost, which caches ads per location.
		/// </summary>
		public static bool hasInterstitial(CBLocation location)
		{
			return interstitialReady;
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return rewardedVideoReady;
		}

		public static void cacheInterstitial(CBLocation location)
		{
			if (interstitialReady)
				didCacheInterstitial?.Invoke(location);
			else
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (rewardedVideoReady)
				didCacheRewardedVideo?.Invoke(location);
			else
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitialReady)
			{
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			shown.Add("interstitial " + location);
			Host.Write("Chartboost interstitial shown at " + location);
			didDisplayInterstitial?.Invoke(location);
			didDismissInterstitial?.Invoke(location);
			didCloseInterstitial?.Invoke(location);
		}

		// A ready video is watched to the end: display, complete, then dismiss and close (Chartboost's order).
		public static void showRewardedVideo(CBLocation location)
		{
			if (!rewardedVideoReady)
			{
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			shown.Add("rewardedVideo " + location);
			Host.Write("Chartboost rewarded video shown at " + location);
			willDisplayVideo?.Invoke(location);
			didDisplayRewardedVideo?.Invoke(location);
			// The reward is always 1 here and every event fires inside this call, whereas
			// Chartboost raises them later, as the video plays and closes.
			didCompleteRewardedVideo?.Invoke(location, 1);
			didDismissRewardedVideo?.Invoke(location);
			didCloseRewardedVideo?.Invoke(location);
		}

		internal static void Reset()
		{
			didInitialize = null;
			didFailToLoadInterstitial = null;
			didDismissInterstitial = null;
			didCloseInterstitial = null;
			didClickInterstitial = null;
			didCacheInterstitial = null;
			didDisplayInterstitial = null;
			didFailToRecordClick = null;
			didFailToLoadRewardedVideo = null;
			didDismissRewardedVideo = null;
			didCloseRewardedVideo = null;
			didClickRewardedVideo = null;
			didCacheRewardedVideo = null;
			didCompleteRewardedVideo = null;
			didDisplayRewardedVideo = null;
			didPauseClickForConfirmation = null;
			willDisplayVideo = null;
			interstitialReady = false;
			rewardedVideoReady = false;
			shown.Clear();
			autoCacheAds = false;
		}
	}
}
