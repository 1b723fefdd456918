using System;
using UnityEngine;

#if UNITY_IOS
#endif



[System.Serializable]
public class gameCenter : MonoBehaviour {
	public bool authenticated;		// have we Authenticated yet?
	public string myAlias;			// our local player's alias
	
	
	public virtual void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	public virtual void Start () {
		if(Application.platform==RuntimePlatform.IPhonePlayer){
		}
	}

	public virtual void connectToGameService() {}
	
	
	public virtual void gameCenterAuthenticated(bool success) {
		if(authenticated)//Permet de vérifier si le message est envoyé par erreur plusieurs fois
			return;
			
		if( success ) {
			Debug.Log("GAMECENTER Authenticated");
			authenticated = true;
		} else {
			Debug.Log("GAMECENTER Failed to authenticate");
		}
	}

	public virtual void ReportProgress(string achievementId, float progress) {}

	public virtual void ReportScore(string leaderboardId, int score) {}

	public virtual void showLeaderboard() {}

	public virtual void showAchievement(){}
}
