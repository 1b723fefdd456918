using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Ad wrapper on the object "unityAds", over Unity Ads. Scripts ask it by message whether a video
/// is ready (reply videoAvalaible(bool)) and to show one; the object that last asked m_haveVideo
/// then gets videoDone or videoFailed.
/// </summary>
[System.Serializable]
public class unityAds : MonoBehaviour {

	// Unity Ads game id and test mode (inspector).
	public string gameId;

	public bool testMode;

	// Rewarded placement that showVideo / m_showVideo shows: "rewardedVideo", "Doublecoins" or
	// "Freebooster", set by the callers just before asking.
	public string plID = "rewardedVideo";

	// Interstitial placement that showAds shows.
	public string adsID = "video";

	// The object that last asked m_haveVideo; the result of the next video goes to it.
	private GameObject ob;

	public virtual void Start () {
		getAds();
	}

	// Starts the ad service once; it then loads ads by itself.
	public virtual void getAds () {
		if (!Advertisement.isInitialized) {
			Advertisement.Initialize(gameId, testMode);
		}
	}

	public virtual void m_getVideo () {
		getAds();
	}

	public virtual void m_haveVideo (GameObject o) {
		ob = o;
		ob.SendMessage("videoAvalaible", Advertisement.IsReady(plID));
	}

	// Same answer for the map, which only shows a badge; the requester is not kept.
	public virtual void m_haveVideoForMap (GameObject o) {
		o.SendMessage("videoAvalaible", Advertisement.IsReady(plID));
	}

	public virtual void m_showVideo () {
		showVideo();
	}

	public virtual void showVideo () {
		if (Advertisement.IsReady(plID)) {
			ShowOptions options = new ShowOptions();
			options.resultCallback = videoResult;
			Advertisement.Show(plID, options);
		}
		else {
			videoResult(ShowResult.Failed);
		}
	}

	public virtual void showAds () {
		if (Advertisement.IsReady(adsID)) {
			Advertisement.Show(adsID, new ShowOptions());
		}
	}

	// A video watched to the end is a reward; skipped or failed is not.
	private void videoResult (ShowResult result) {
		if (ob == null) {
			return;
		}
		if (result == ShowResult.Finished) {
			ob.SendMessage("videoDone");
		}
		else {
			ob.SendMessage("videoFailed");
		}
	}
}
