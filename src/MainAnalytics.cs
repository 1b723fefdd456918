/*
 * Starts analytics for the app and reports each launch. LaunchAnalytics survives scene loads and
 * enables a MainAnalytics component 0.1 seconds after its own Start, so MainAnalytics's Start, and
 * with it the launch event, runs only after that. MainAnalytics sets up Amplitude and the Facebook
 * SDK in Awake. In Start it sends one launch event, picking the first-launch or repeat-launch name
 * from a flag kept in PlayerPrefs. SendAnalyticsEvent sends one event name, with or without
 * parameters, to Unity Analytics, Amplitude and Facebook, each behind its own flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Analytics;

public class LaunchAnalytics : MonoBehaviour {


	/// <summary>
	/// Must be assigned, because setEnableScript uses it without a null check.
	/// </summary>
	public MainAnalytics ta;

	void Awake(){
		DontDestroyOnLoad (gameObject);
	
	}

	// Use this for initialization
	void Start () {
		// Invoke finds the method by its name at run time, so renaming setEnableScript would stop
		// it from being called.
		Invoke ("setEnableScript", 0.1f);
	}
	
	void setEnableScript(){
		ta.enabled = true;
	}


}



public class MainAnalytics : MonoBehaviour {


	void Awake()  {

		Amplitude amplitude = Amplitude.Instance;
		amplitude.logging = true;
		amplitude.init ("YOUR_AMPLITUDE_API_KEY");


		// FB.Init reports back through InitCallback, so app activation is logged there. If the SDK
		// is already initialised, activation is logged right away.
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(InitCallback, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp ();
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}


			

	/// <summary>
	/// The Facebook SDK calls this when it shows or hides its own UI. A timeScale of 0 also stops
	/// the albatross and cloud movers, which only move while Time.timeScale &gt; 0.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}


	void Start(){
		StartEvent ();
	}

	/// <summary>
	/// Each flag turns on one backend, so if all three are false nothing is sent. No parameters are
	/// attached.
	/// </summary>
	public void  SendAnalyticsEvent(string nameEvent,bool UnityEnableA,bool AmptlitudeEnableA, bool FacebookEnableA) {
	
	
		if (UnityEnableA) {
			UnityEngine.Analytics.Analytics.CustomEvent (nameEvent);

		}

		if (AmptlitudeEnableA) {
			
			Amplitude.Instance.logEvent (nameEvent);
		}

		if (FacebookEnableA) {
			FB.LogAppEvent (nameEvent);
		}
	}


	public void  SendAnalyticsEvent(string nameEvent,Dictionary<string,object> dictionaryEvent ,bool UnityEnableA,bool AmptlitudeEnableA, bool FacebookEnableA) {


		if (UnityEnableA) {
			UnityEngine.Analytics.Analytics.CustomEvent (nameEvent, dictionaryEvent);
		}

		if (AmptlitudeEnableA) {

			Amplitude.Instance.logEvent (nameEvent,dictionaryEvent);
		}

		if (FacebookEnableA) {
			// Facebook takes a value to sum along with the parameters, and every event here is
			// sent with a value of 1.
			FB.LogAppEvent (nameEvent,(float?)1f,dictionaryEvent);
		}


	}




	void StartEvent(){
	
		// GetInt returns 0 when the key is missing, so the first run on a device takes this
		// branch. Saving the 1 right away makes every later launch send AppStart.
		if (PlayerPrefs.GetInt ("FirstGameStast") == 0) {

			SendAnalyticsEvent ("AppFirstStart",true,true,true);
			PlayerPrefs.SetInt ("FirstGameStast", 1);
			PlayerPrefs.Save ();

		} else {

			SendAnalyticsEvent ("AppStart",true,true,true);

		}
	
	}





}
