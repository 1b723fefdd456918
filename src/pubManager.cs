using UnityEngine;

/// <summary>
/// Relay of chartboostManager (its inspector field pManager): passes the outcome of a rewarded
/// video on to the object that asked for it, as videoDone or videoFailed.
/// </summary>
[System.Serializable]
public class pubManager : MonoBehaviour {

	// The object that asked chartboostManager.haveVideo; it gets the outcome of the next video.
	public GameObject requester;

	// Chartboost reports a watched video as complete and then as dismissed/closed; the requester
	// is cleared after the first answer so it gets only one.
	public virtual void m_videoDone () {
		if (requester != null) {
			requester.SendMessage("videoDone");
			requester = null;
		}
	}

	public virtual void m_videoFailed () {
		if (requester != null) {
			requester.SendMessage("videoFailed");
			requester = null;
		}
	}
}
