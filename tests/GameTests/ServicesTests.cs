/*
 * Exercises the game's service scripts by building a scene with World and Boot, sending each
 * script the same messages the game uses, and advancing frames or seconds through Host. The
 * scripts covered are the Facebook leaderboard board, Google Play and Game Center sign-in, Unity
 * Ads and Chartboost, analytics, the video scene, the debug panel and the idle popup. Each test
 * starts from World.Fresh or World.BootToIntro. Results are read from PlayerPrefs, from scene
 * objects, and from the logs and event lists kept by Host, Social, Advertisement, Chartboost, FB,
 * Amplitude and Analytics. ServicesProbe records the messages a service sends back. Every test
 * ends with Host.Exceptions empty, so a script that throws during a frame fails the test even when
 * its visible result is right.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Stands for a script that asks a service for something and gets its answers by message.</summary>
public class ServicesProbe : MonoBehaviour
{
	/// <summary>
	/// Messages received, in arrival order, as "name arg" strings. Tests compare the whole list, so
	/// a duplicate or missing message fails.
	/// </summary>
	public List<string> got = new List<string>();
	/// <summary>
	/// Method names are spelled exactly as the services send them (videoAvalaible), because
	/// SendMessage matches by exact method name.
	/// </summary>
	void videoAvalaible(bool b) { got.Add("videoAvalaible " + b); }
	void videoDone() { got.Add("videoDone"); }
	void videoFailed() { got.Add("videoFailed"); }
}

public class ServicesTests
{
	/// <summary>
	/// Boots to the intro and adds a main camera, then returns the object named FACEBOOK that
	/// carries facebookAPI; tests message it directly.
	/// </summary>
	static GameObject FacebookBoard()
	{
		World.BootToIntro();
		Boot.MainCamera();
		return GameObject.Find("FACEBOOK");
	}

	/// <summary>
	/// Reads the GUIText of a named child under a row object, e.g. Text("planche5", "score"). Row
	/// names must be unique, since GameObject.Find returns the first match.
	/// </summary>
	static string Text(string row, string child)
	{
		return GameObject.Find(row).transform.Find(child).GetComponent<GUIText>().text;
	}

	/// <summary>
	/// Expected texts come from the localization manager, so the asserts hold whatever the loaded
	/// language.
	/// </summary>
	static string Loc(string key)
	{
		return World.Script<localizationManager>("localizationManager").getTextLocalized(key);
	}

	// J34: the offline board lists nine rivals and "You" with cumuleDistance, scrolls by drag, and closes.
	[Fact]
	public void LeaderboardShowsOfflineBoardScrollsAndCloses()
	{
		GameObject fbGo = FacebookBoard();
		facebookAPI fb = fbGo.GetComponent<facebookAPI>();
		Camera cam = fb.myCamera.GetComponent<Camera>();
		// With 12000 the player lands on row planche5 with rank "6", between the rivals' scores
		// (500,000 on the top row, down to 500 on the last).
		PlayerPrefs.SetInt("cumuleDistance", 12000);

		// false opens the board; the same message with true, later in this test, hides its camera,
		// background and title.
		fbGo.SendMessage("launchFacebook", false);
		Host.Frame(2);

		Assert.True(cam.enabled);
		Assert.Equal(10, fb.containerFacebook.transform.childCount);
		Assert.Equal("Dodo", Text("planche0", "nom"));
		// Scores are printed with thousands separators and an " M" suffix; a rival row has an
		// empty id and uses the first rank texture.
		Assert.Equal("500,000 M", Text("planche0", "score"));
		Assert.Equal("", Text("planche0", "id"));
		Assert.Same(fb.rankTexture[0], GameObject.Find("planche0").transform.Find("fondId").GetComponent<GUITexture>().texture);
		Assert.Equal("You", Text("planche5", "nom"));
		Assert.Equal("12,000 M", Text("planche5", "score"));
		Assert.Equal("6", Text("planche5", "id"));
		Assert.Same(fb.textureMyRank, GameObject.Find("planche5").transform.Find("fondId").GetComponent<GUITexture>().texture);
		Assert.Same(fb.textureFondMyRank, GameObject.Find("planche5").transform.Find("fondPlanche").GetComponent<GUITexture>().texture);
		Assert.Equal("Dodo", Text("planche9", "nom"));
		Assert.Equal("500 M", Text("planche9", "score"));
		// The player's row is also written to PlayerPrefs under name5 and score5, the row's index.
		Assert.Equal("You", PlayerPrefs.GetString("name5"));
		Assert.Equal(12000, PlayerPrefs.GetInt("score5"));

		// Two upward drags: the first follows the finger, the second is stopped at the last row (0.2 * 10 - 1).
		Host.Press(new Vector2(512, 10));
		Host.Frame(1);
		Host.Hold(new Vector2(512, 510));
		Host.Frame(40);
		// After 40 frames the first drag has moved the container to just under 1, short of the
		// clamp that the second drag then reaches exactly.
		float firstDrag = fb.containerFacebook.transform.position.y;
		Assert.InRange(firstDrag, 0.9f, 0.99f);
		// Releasing before the next press makes the second drag a new touch rather than a
		// continuation of the first.
		Host.Release(new Vector2(512, 510));
		Host.Frame(1);
		Host.Press(new Vector2(512, 10));
		Host.Frame(1);
		Host.Hold(new Vector2(512, 510));
		Host.Frame(40);
		Assert.Equal(1f, fb.containerFacebook.transform.position.y, 4);
		Host.Release(new Vector2(512, 510));
		Host.Frame(1);

		fbGo.SendMessage("launchFacebook", true);
		Host.Frame(1);
		Assert.False(cam.enabled);
		Assert.False(fb.bkg.GetComponent<GUITexture>().enabled);
		Assert.False(fb.titleScoreboard.enabled);
		Assert.False(fb.decoTitre.enabled);

		// Closing moves the board camera off screen (rect x = 3), hides the arrows and puts the
		// container back to y 0.
		fbGo.SendMessage("closeFacebook");
		Host.Frame(1);
		Assert.Equal(3f, cam.rect.x);
		Assert.False(fb.fleches.activeSelf);
		Assert.Equal(0f, fb.containerFacebook.transform.position.y);
		Assert.Empty(Host.Exceptions);
	}

	// J34: both entries open the board with their own title and message; only the map's one offers the sign-in button.
	[Theory]
	[InlineData("launchFacebook", "localization_398", "localization_356", true)]
	[InlineData("launchFacebookEnd", "localization_467", "localization_468", false)]
	public void LeaderboardEntriesShowTheirTitle(string entry, string titleKey, string textKey, bool connectButton)
	{
		GameObject fbGo = FacebookBoard();
		facebookAPI fb = fbGo.GetComponent<facebookAPI>();

		// entry is the message name; both entries take the same bool.
		fbGo.SendMessage(entry, false);
		Host.Frame(2);

		Assert.Equal(Loc(titleKey), fb.titleScoreboard.text);
		// The localized message marks line breaks with "|", which the board shows as newlines.
		Assert.Equal(Loc(textKey).Replace("|", "\n"), fb.texteFacebook.text);
		Assert.Equal(connectButton, fb.btConnexion.activeSelf);
		Assert.True(fb.fleches.activeSelf);
		// With cumuleDistance unset the player scores 0 and takes the last row, planche9.
		Assert.Equal("You", Text("planche9", "nom"));
		Assert.Equal("0 M", Text("planche9", "score"));
		Assert.Empty(Host.Exceptions);
	}

	// J34: the board's own sign-in button, tapped while signed out on a board opened again after a close, pulses and
	// asks for the sign-in (nobody signs in); on the closed board the tap does nothing.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LeaderboardSignInTapAsksForTheSignIn(bool reopen)
	{
		GameObject fbGo = FacebookBoard();
		facebookAPI fb = fbGo.GetComponent<facebookAPI>();
		Camera board = fb.myCamera.GetComponent<Camera>();
		Camera frame = GameObject.Find("CameraCadre").GetComponent<Camera>();
		fbGo.SendMessage("launchFacebook", false);
		Host.Frame(1);
		// The open x is kept so the test can check that a reopen after closeFacebook puts the
		// camera back in the same place.
		float openX = board.rect.x;
		Assert.InRange(openX, 0f, 0.5f);
		fbGo.SendMessage("closeFacebook");
		Host.Frame(1);
		// Closing also disables CameraCadre, the camera the tap below is projected through.
		Assert.False(frame.enabled);
		if (reopen) {
			fbGo.SendMessage("launchFacebook", false);
			Host.Frame(1);
			Assert.Equal(openX, board.rect.x);
			Assert.True(board.enabled && frame.enabled);
		}

		GameObject button = fb.btConnexion;
		Vector3 scale = button.transform.localScale;
		Vector2 c = Host.ScreenPointOf(button.GetComponent<GUITexture>());
		// The button's screen point becomes a viewport fraction and is mapped back through
		// CameraCadre, so the tap lands where that camera draws the button.
		Host.TapAt(frame.ViewportToScreenPoint(new Vector3(c.x / Screen.width, c.y / Screen.height, 0f)));
		Host.Frame(2);
		// The pulse is sampled two frames after the tap, while the button is enlarged; 0.3 s later
		// it must be back to its old scale.
		bool pulsing = button.transform.localScale.x > scale.x;
		Host.Seconds(0.3f);

		// obToReturnConnection is private, so reflection reads it: the tapped button on the
		// reopened board, null on the closed one.
		FieldInfo asked = typeof(facebookAPI).GetField("obToReturnConnection", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(reopen, pulsing);
		Assert.Equal(reopen ? button : null, (GameObject) asked.GetValue(fb));
		Assert.Equal(scale, button.transform.localScale);
		Assert.False(fb.logged);
		// Unity logs "has no receiver" for a SendMessage that finds no method; this checks that
		// every message the tap sent reached a script.
		Assert.DoesNotContain(Host.Log, l => l.Contains("has no receiver"));
		Assert.Empty(Host.Exceptions);
	}

	// J35: reports and screens sent to "googlePlay" go to Social, which refuses them: the player is never signed in.
	[Fact]
	public void GameServicesAreRefusedWhileSignedOut()
	{
		World.Fresh();
		// Creates the persistent service objects, including googlePlay and gamecenter, without
		// booting to the intro.
		Boot.PersistentObjects();
		GameObject gp = GameObject.Find("googlePlay");

		// Report messages carry their arguments in a Hashtable: "id" plus "progress" or "score".
		gp.SendMessage("ReportProgressGoogle", new Hashtable { { "id", "ach_distance" }, { "progress", 100 } });
		gp.SendMessage("ReportScoreGoogle", new Hashtable { { "id", "LEADERBOARD_ID_PLACEHOLDER" }, { "score", 4321 } });
		gp.SendMessage("showAchievementGoogle");
		gp.SendMessage("showLeaderboardGoogle", "YOUR_LEADERBOARD_ID");

		Assert.Contains("Social.ReportProgress ach_distance 100: not signed in", Host.Log);
		Assert.Contains("Social.ReportScore 4321 LEADERBOARD_ID_PLACEHOLDER: not signed in", Host.Log);
		// Two refusals for the two reports and two failed Authenticate attempts are expected, and
		// no Social.Show line may appear.
		Assert.Equal(2, Host.Log.Count(l => l == "GOOGLE PLAY report refused"));
		Assert.Equal(2, Host.Log.Count(l => l == "Social.localUser.Authenticate: not signed in"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Social.Show") || l.Contains("has no receiver"));
		Assert.False(gp.GetComponent<googlePlayInfo>().authenticated);

		gameCenter gc = World.Script<gameCenter>("gamecenter");
		// Only true sets authenticated: a later false leaves it true.
		gc.gameCenterAuthenticated(false);
		Assert.False(gc.authenticated);
		gc.gameCenterAuthenticated(true);
		gc.gameCenterAuthenticated(false);
		Assert.True(gc.authenticated);
		Assert.Empty(Host.Exceptions);
	}

	// J35: an unlocked achievement is reported to Google Play only while googlePlay holds a sign-in.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AchievementUnlockReportsToGooglePlayWhenSignedIn(bool signedIn)
	{
		World.BootToIntro();
		// setLogged decides whether the unlock is forwarded. Social still refuses it, so the "…
		// 100: not signed in" log line shows that a report was sent.
		World.Script<googlePlayInfo>("googlePlay").setLogged(signedIn);

		GameObject.Find("achievementManager").SendMessage("setAchievement", "distance_1");
		Host.Frame(2);

		// The unlock is stored as 1 whether or not it is reported.
		Assert.Equal(1, PlayerPrefs.GetInt("distance_1"));
		Assert.Equal(signedIn, Host.Log.Any(l => l.StartsWith("Social.ReportProgress") && l.EndsWith(" 100: not signed in")));
		Assert.DoesNotContain(Host.Log, l => l.Contains("has no receiver"));
		Assert.Empty(Host.Exceptions);
	}

	// J36: unityAds answers whether a video is ready and sends its outcome to the object that asked.
	[Theory]
	[InlineData(true, "videoDone")]
	[InlineData(false, "videoFailed")]
	public void UnityAdsReportsTheVideoToItsRequester(bool ready, string outcome)
	{
		World.Fresh();
		Boot.PersistentObjects();
		// One frame lets unityAds finish initializing Advertisement.
		Host.Frame(1);
		GameObject ads = GameObject.Find("unityAds");
		Assert.True(Advertisement.isInitialized);
		ServicesProbe asker = Boot.Make("asker", null, typeof(ServicesProbe)).GetComponent<ServicesProbe>();
		ServicesProbe map = Boot.Make("map", null, typeof(ServicesProbe)).GetComponent<ServicesProbe>();
		// The ready state of rewardedVideo decides both the availability answer and whether
		// m_showVideo plays anything.
		Advertisement.SetReady("rewardedVideo", ready);

		// Both askers get videoAvalaible, but only the object registered through m_haveVideo
		// receives the outcome of m_showVideo.
		ads.SendMessage("m_haveVideo", asker.gameObject);
		ads.SendMessage("m_haveVideoForMap", map.gameObject);
		ads.SendMessage("m_showVideo");

		Assert.Equal(new[] { "videoAvalaible " + ready, outcome }, asker.got);
		Assert.Equal(new[] { "videoAvalaible " + ready }, map.got);
		Assert.Equal(ready ? new[] { "rewardedVideo" } : new string[0], Advertisement.shown);
		Assert.Empty(Host.Exceptions);
	}

	// J36: Chartboost's cached ads are shown; a watched rewarded video reaches the object that asked haveVideo once, as done.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ChartboostShowsCachedAdsAndRelaysTheReward(bool cached)
	{
		World.Fresh();
		Boot.PersistentObjects();
		GameObject cb = GameObject.Find("Chartboost");
		ServicesProbe asker = Boot.Make("asker", null, typeof(ServicesProbe)).GetComponent<ServicesProbe>();
		Chartboost.SetRewardedVideoReady(cached);
		Chartboost.SetInterstitialReady(cached);
		// Frames run before haveVideo, so the manager's start-up has passed by the time the asker
		// is registered.
		Host.Frame(32);
		cb.GetComponent<chartboostManager>().haveVideo(asker.gameObject);

		cb.GetComponent<chartboostManager>().showVideo();
		cb.GetComponent<chartboostManager>().showAds();

		Assert.True(Chartboost.autoCacheAds);
		// With nothing cached, neither show call reaches Chartboost and the asker gets no message.
		Assert.Equal(cached ? new[] { "rewardedVideo Default", "interstitial Default" } : new string[0], Chartboost.shown);
		Assert.Equal(cached ? new[] { "videoDone" } : new string[0], asker.got);
		Assert.Empty(Host.Exceptions);
	}

	// J37: 0.1 s after start MainAnalytics sends AppFirstStart on the first run, AppStart afterwards, to all three services.
	[Theory]
	[InlineData(false, "AppFirstStart")]
	[InlineData(true, "AppStart")]
	public void AnalyticsSendsTheStartEvent(bool launchedBefore, string startEvent)
	{
		World.Fresh();
		// FirstGameStast marks an earlier launch; after either kind of run it must be 1.
		if (launchedBefore)
			PlayerPrefs.SetInt("FirstGameStast", 1);
		Boot.PersistentObjects();
		// Amplitude init and Facebook's ActivateApp already happen within PersistentObjects,
		// before any frame runs.
		Assert.Contains("Amplitude.init", Host.Log);
		Assert.True(FB.IsInitialized);
		Assert.Equal(new[] { "ActivateApp" }, FB.Events.Select(e => e.Name));

		Host.Frame(2);
		// Two frames are too early for the start event; 0.2 s later it has gone out exactly once
		// to each service.
		Assert.Empty(UnityEngine.Analytics.Analytics.Events);
		Host.Seconds(0.2f);

		Assert.Equal(new[] { startEvent }, UnityEngine.Analytics.Analytics.Events.Select(e => e.Name));
		Assert.Equal(new[] { startEvent }, Amplitude.Events.Select(e => e.Name));
		Assert.Equal(new[] { "ActivateApp", startEvent }, FB.Events.Select(e => e.Name));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstGameStast"));
		Assert.Empty(Host.Exceptions);
	}

	// J37: SendAnalyticsEvent reaches only the services asked, with its parameters (Facebook with a value of 1).
	[Fact]
	public void AnalyticsEventReachesTheServicesAsked()
	{
		World.Fresh();
		Boot.PersistentObjects();
		// Waiting past the start event's delay puts AppFirstStart first in every list.
		Host.Seconds(0.2f);
		MainAnalytics main = World.Script<MainAnalytics>("AnalyticsGO");
		Dictionary<string, object> data = new Dictionary<string, object> { { "Sum_distance", 1200 } };

		// The three bools pick Unity Analytics, Amplitude and Facebook in that order. MainSettings
		// reaches Analytics and Facebook; MainLike, sent without data, reaches only Amplitude.
		main.SendAnalyticsEvent("MainSettings", data, true, false, true);
		main.SendAnalyticsEvent("MainLike", false, true, false);

		Assert.Equal(new[] { "AppFirstStart", "MainSettings" }, UnityEngine.Analytics.Analytics.Events.Select(e => e.Name));
		// The same dictionary instance is passed on to both services that get data.
		Assert.Same(data, UnityEngine.Analytics.Analytics.Events[1].Data);
		Assert.Equal(new[] { "AppFirstStart", "MainLike" }, Amplitude.Events.Select(e => e.Name));
		FB.AppEvent fbEvent = FB.Events.Last();
		Assert.Equal("MainSettings", fbEvent.Name);
		Assert.Equal(1f, fbEvent.ValueToSum);
		Assert.Same(data, fbEvent.Parameters);
		Assert.Empty(Host.Exceptions);
	}

	// J39: the video scene plays the story movie and mutes the intro music (made from its prefab when missing).
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void VideoScenePlaysTheStoryMuted(bool musicPlaying)
	{
		World.Fresh();
		if (musicPlaying)
			Boot.Make("musicIntro", null, typeof(AudioSource)).GetComponent<AudioSource>().volume = 1f;
		Boot.Make("video", null, typeof(introVideo), typeof(video));
		Host.Frame(1);

		Assert.Contains("PlayFullScreenMovie story_L2F.mp4 CancelOnInput", Host.Log);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioSource>());
		Assert.Equal(0f, GameObject.Find("musicIntro").GetComponent<AudioSource>().volume);
		Assert.Empty(Host.Exceptions);
	}

	// J39: killMusicForVideo drops the intro music and goes to the video scene.
	[Fact]
	public void KillMusicGoesToTheVideoScene()
	{
		World.Fresh();
		Boot.Make("musicIntro", null, typeof(AudioSource));
		GameObject go = Boot.Make("downloader", null, typeof(killMusicForVideo));

		// One frame after init, musicIntro is gone and Demo_FullScreen is the only scene loaded.
		go.SendMessage("init");
		Host.Frame(1);

		Assert.Null(GameObject.Find("musicIntro"));
		Assert.Equal(new[] { "Demo_FullScreen" }, Host.SceneLoads);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Makes a root object with that name carrying a T, for one of the panel's inspector fields;
	/// callers fetch the component back.
	/// </summary>
	static GameObject Field<T>(string name) where T : Component
	{
		return Boot.Make(name, null, typeof(T));
	}

	// J40: the debug panel's calls set the distance, a mission's progress and the ad placement, show the ads and
	// schedule the test notification.
	[Fact]
	public void DebugPanelSetsValuesAndTriggersTests()
	{
		World.BootToIntro();
		mapScript map = MapScene.Open();
		GameObject panel = new GameObject("cheatPanel");
		// The panel stays inactive while its fields are wired, so its start-up only runs on
		// SetActive(true), once they are set.
		panel.SetActive(false);
		CheatScript cheat = panel.AddComponent<CheatScript>();
		cheat.mapscript = map;
		cheat.inField = Field<InputField>("inField").GetComponent<InputField>();
		cheat.plText = Field<Text>("plText").GetComponent<Text>();
		cheat.inputMissionProp = Field<InputField>("inputMissionProp").GetComponent<InputField>();
		cheat.missionTypeText = Field<Text>("missionTypeText").GetComponent<Text>();
		panel.SetActive(true);
		Host.Frame(1);
		// ChangeMissionType moves from the first mission to missions[1], whose PlayerPrefs value
		// SetMissionProperety then sets to 3.
		List<string> missions = World.Script<achievementManager>("achievementManager").getMissionCodename();
		unityAds ads = World.Script<unityAds>("unityAds");

		cheat.inField.text = "4321";
		// Each value is read into the panel by its ...Input call before the matching Set call
		// stores it.
		cheat.SetDistanceInput();
		cheat.SetDistance();
		cheat.ChangeMissionType();
		cheat.inputMissionProp.text = "3";
		cheat.SetMissionProperetyInput();
		cheat.SetMissionProperety();
		// ChoosePlacement steps through placements: Doublecoins first, then rewardedVideo after
		// the third call, which also becomes unityAds.plID.
		cheat.ChoosePlacement();
		string firstPlacement = cheat.plText.text;
		cheat.ChoosePlacement();
		cheat.ChoosePlacement();

		Assert.Equal(4321, PlayerPrefs.GetInt("cumuleDistance"));
		Assert.Equal(missions[1], cheat.missionTypeText.text);
		Assert.Equal(3, PlayerPrefs.GetInt(missions[1]));
		Assert.Equal("Doublecoins", firstPlacement);
		Assert.Equal("rewardedVideo", cheat.plText.text);
		Assert.Equal("rewardedVideo", ads.plID);

		Advertisement.SetReady("rewardedVideo", true);
		Advertisement.SetReady("video", true);
		Chartboost.SetRewardedVideoReady(true);
		Chartboost.SetInterstitialReady(true);
		// Frames run after the ready flags are set and before the panel asks the ad managers to
		// show.
		Host.Frame(32);
		cheat.UnityAdsRewarded();
		cheat.UnityAdsInterstitial();
		cheat.ChartRewarded();
		cheat.ChartInterstitial();
		cheat.testNotification();

		Assert.Equal(new[] { "rewardedVideo", "video" }, Advertisement.shown);
		Assert.Equal(new[] { "rewardedVideo Default", "interstitial Default" }, Chartboost.shown);
		Prime31.androidLocalNotif.Notification note = Prime31.androidLocalNotif.scheduled.Last();
		Assert.Equal(10, note.secondsFromNow);
		Assert.Equal("test", note.text);
		Assert.Empty(Host.Exceptions);
	}

	// J41: on the map, timerAction seconds without a press open the "noaction" popup through mapScript, inviting to
	// the coin shop, which its Yes opens; a press starts the count again.
	[Fact]
	public void IdleOnTheMapOpensTheNoActionPopup()
	{
		World.BootToIntro();
		IntroScene.RegisterPopups();
		MapScene.Open();
		// One second on the map before the timer is armed checks that no popup opens on its own.
		Host.Seconds(1f);
		Assert.Null(GameObject.Find("popup"));
		actionManager idle = World.Script<actionManager>("actionManager");
		// timerAction is the idle limit in seconds, set short here; setActive(true) starts the
		// count.
		idle.timerAction = 3f;
		idle.setActive(true);

		Host.Seconds(2f);
		// The tap at 2 s restarts the count, so 2 s later nothing is open yet; 3.5 s after the tap
		// the 3 s limit has passed.
		Host.TapAt(new Vector2(2, 2));
		Host.Seconds(2f);
		Assert.Null(GameObject.Find("popup"));
		Host.Seconds(1.5f);

		GameObject popup = GameObject.Find("popup");
		Assert.NotNull(popup);
		Assert.Equal("Need more coins?\nVisit the coin shop!", popup.transform.Find("texte_popup_T").GetComponent<GUIText>().text);
		// The popup pauses the game with timeScale 0, yet its Yes tap still opens the coin shop
		// within 0.5 s.
		Assert.Equal(0f, Time.timeScale);
		Host.Tap(popup.transform.Find("btYes").GetComponent<GUITexture>());
		Host.Seconds(0.5f);
		Assert.NotNull(GameObject.Find("coinShop"));
		Assert.Empty(Host.Exceptions);
	}

	// J41: elsewhere than the map the idle time opens nothing.
	[Fact]
	public void IdleOutsideTheMapOpensNothing()
	{
		World.BootToIntro();
		IntroScene.RegisterPopups();
		actionManager idle = World.Script<actionManager>("actionManager");
		// With the map never opened, 2.5 s passes the 1 s limit but no popup opens and timeScale
		// stays 1.
		idle.timerAction = 1f;
		idle.setActive(true);

		Host.Seconds(2.5f);

		Assert.Null(GameObject.Find("popup"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}
}
