// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the player is never signed in; every report answers false.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string id { get { return ""; } }
			public string userName { get { return ""; } }

			public void Authenticate(Action<bool> callback)
			{
				Host.Write("Social.localUser.Authenticate: not signed in");
				if (callback != null)
					callback(false);
			}
		}

		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		/// <summary>
		/// Only writes a line here; no achievements screen is shown, unlike Unity, which opens the
		/// active social platform's UI.
		/// </summary>
		public static void ShowAchievementsUI()
		{
			Host.Write("Social.ShowAchievementsUI");
		}

		public static void ShowLeaderboardUI()
		{
			Host.Write("Social.ShowLeaderboardUI");
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Host.Write("Social.ReportProgress " + achievementID + " " + progress + ": not signed in");
			if (callback != null)
				callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Host.Write("Social.ReportScore " + score + " " + board + ": not signed in");
			if (callback != null)
				callback(false);
		}
	}
}
