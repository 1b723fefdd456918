using UnityEngine;
using System.Collections;

[System.Serializable]
public class googlePlayInfo : MonoBehaviour {
    public bool authenticated;
	
	/// <summary>
	/// Stores the sign-in state reported to this object.
	/// </summary>
	public virtual void setLogged(bool b) {
		authenticated = b;
	}

	/// <summary>
	/// Reports an achievement to Google Play Games through Social; h holds "id" (string) and
	/// "progress" (int, 100 when unlocked).
	/// </summary>
	public virtual void ReportProgressGoogle(Hashtable h) {
		Social.ReportProgress((string) h["id"], (int) h["progress"], reported);
	}

	/// <summary>
	/// Posts a score; h holds "id" (leaderboard, string) and "score" (int).
	/// </summary>
	public virtual void ReportScoreGoogle(Hashtable h) {
		Social.ReportScore((int) h["score"], (string) h["id"], reported);
	}

	// Signed out, the player is asked to sign in first; the screen opens once signed in.
	public virtual void showAchievementGoogle() {
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		} else {
			Social.localUser.Authenticate(success => {
				setLogged(success);
				if (success) {
					Social.ShowAchievementsUI();
				}
			});
		}
	}

	// Social's board screen lists every leaderboard; id names the one the caller meant.
	public virtual void showLeaderboardGoogle(string id) {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
			Social.localUser.Authenticate(success => {
				setLogged(success);
				if (success) {
					Social.ShowLeaderboardUI();
				}
			});
		}
	}

	// The service refuses a report while the player is not signed in.
	void reported(bool success) {
		Debug.Log("GOOGLE PLAY report " + (success ? "sent" : "refused"));
	}

}
