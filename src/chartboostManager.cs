/*
 * Wraps the Chartboost SDK for interstitial and rewarded-video ads at the default location. Start
 * subscribes handlers and turns on auto-caching, and Update periodically refreshes two
 * availability flags, requesting a cache whenever one is missing. showAds, showVideo and the
 * haveVideo queries answer from those flags rather than from a live SDK call. Rewarded-video
 * outcomes go to pManager: completion calls m_videoDone, while dismiss or close calls
 * m_videoFailed. OnDisable removes the same handler set that SetupDelegates adds.
 */
using UnityEngine;
using ChartboostSDK;

public class chartboostManager : MonoBehaviour
{
    private int frameCount = 0;
    private bool hasInterstitial;
    private bool hasRewardedVideo;
    private bool activeAgeGate;
	private GameObject ob;
	public pubManager pManager ;
	// Use this for initialization
	void Start ()
	{
		SetupDelegates();
        Chartboost.setAutoCacheAds(true);
    }
	
	// Update is called once per frame
	void Update ()
	{
        frameCount += 1;
        // Runs on the 31st frame after each reset, so the flags can lag the SDK's real cache state
        // by up to 30 frames.
        if (frameCount > 30)
        {
            hasInterstitial = Chartboost.hasInterstitial(CBLocation.Default);
            // When nothing is cached, ask the SDK to fetch one; the flag stays false until a later
            // poll sees it ready.
            if (!hasInterstitial)
            {
                Chartboost.cacheInterstitial(CBLocation.Default);
            }

            hasRewardedVideo = Chartboost.hasRewardedVideo(CBLocation.Default);
            if (!hasRewardedVideo)
            {
                Chartboost.cacheRewardedVideo(CBLocation.Default);
            }

            frameCount = 0;
        }
    }
    
    /// <summary>
    /// Every handler added here must be removed in OnDisable with the same method, or the static
    /// SDK events keep calling this component after it is disabled.
    /// </summary>
    void SetupDelegates()
    {
        // Listen to all impression-related events
        Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didFailToRecordClick += didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        Chartboost.willDisplayVideo += willDisplayVideo;
    }

    private void OnDisable()
    {
        // Remove event handlers
        Chartboost.didInitialize -= didInitialize;
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didFailToRecordClick -= didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
        Chartboost.willDisplayVideo -= willDisplayVideo;
    }

    void didCompleteAppStoreSheetFlow()
    {

    }
    /// <summary>
    /// Unlike haveVideoForMap, this also records the asking object as pManager.requester before
    /// replying. The reply is a SendMessage carrying the last polled flag, and Unity logs an error
    /// if the target has no m_sendHaveVideoChartboost method.
    /// </summary>
    public void haveVideo(GameObject o){
		ob = o;
		pManager.requester = ob;
		ob.SendMessage ("m_sendHaveVideoChartboost", hasRewardedVideo);
	}
	public void haveVideoForMap(GameObject o){
		o.SendMessage ("m_sendHaveVideoChartboost", hasRewardedVideo);
	}
    public void showVideo()
    {
		Debug.Log("SHOW VIDEO CHARTBOOST "+hasRewardedVideo);
        // When no video was cached at the last poll, nothing is shown and pManager is not notified
        // either.
        if (hasRewardedVideo)
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }
    }
    public void showAds()
    {
		Debug.Log("SHOW ADS");
		Debug.Log("SHOW ADS Chart "+hasInterstitial.ToString());
		// Same rule as showVideo: without a cached interstitial at the last poll, the call only
		// logs.
		if (hasInterstitial) {
			Chartboost.showInterstitial (CBLocation.Default);
		} 
    }
    void didInitialize(bool status)
    {
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissInterstitial(CBLocation location)
    {
    }

    void didCloseInterstitial(CBLocation location)
    {
    }

    void didClickInterstitial(CBLocation location)
    {
    }

    void didCacheInterstitial(CBLocation location)
    {
    }

    void shouldDisplayInterstitial(CBLocation location)
    {
    }

    void didDisplayInterstitial(CBLocation location)
    {
    }
    void didFailToRecordClick(CBLocation location, CBClickError error)
    {
    }

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissRewardedVideo(CBLocation location)
    {
		// Dismiss and close both report failure to pManager, so either SDK event ends the request
		// as failed.
		pManager.m_videoFailed () ;
    }

    void didCloseRewardedVideo(CBLocation location)
    {
		Debug.Log("VIDEO CHARTBOOST FAILED");
		pManager.m_videoFailed () ;
    }

    void didClickRewardedVideo(CBLocation location)
    {
    }

    void didCacheRewardedVideo(CBLocation location)
    {
		Debug.Log("VIDEO CHARTBOOST CACHED");
    }

    void shouldDisplayRewardedVideo(CBLocation location)
    {
    }

    /// <summary>
    /// The reward amount from the SDK is ignored; only the completion itself is reported.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
		Debug.Log("VIDEO CHARTBOOST DONE");
		pManager.m_videoDone();
    }

    void didDisplayRewardedVideo(CBLocation location)
    {
    }

    void didPauseClickForConfirmation()
    {

    }


    void willDisplayVideo(CBLocation location)
    {
    }
}
