using System;
using UnityEngine;

/// <summary>
/// The engine's part for the game's first scene: the prefabs it loads by path, the persistent objects and
/// the loading scene. Tests reuse these registrations.
/// </summary>
public static class Boot
{
	/// <summary>A scene object with the given components, under parent when one is given.</summary>
	public static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = parent != null && Host.IsPrefab(parent) ? Host.NewPrefab(name) : new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>Registers every prefab the first scene loads by path.</summary>
	public static void RegisterPrefabs()
	{
		GameObject fb = Host.NewPrefab("FACEBOOK");
		facebookAPI fbApi = fb.AddComponent<facebookAPI>();
		fbApi.fleches = Make("fleches", fb);
		fbApi.titleScoreboard = Make("titleScoreboard", fb, typeof(GUIText)).GetComponent<GUIText>();
		fbApi.decoTitre = Make("decoTitre", fb, typeof(GUITexture)).GetComponent<GUITexture>();
		fbApi.myCamera = Make("CameraFacebook", fb, typeof(Camera));
		fbApi.myCamera.GetComponent<Camera>().enabled = false;
		// The board camera's sizing, with the framing camera "CameraCadre" (the sign-in button's) and the full one.
		cameraSize fbSize = fbApi.myCamera.AddComponent<cameraSize>();
		fbSize.otherCamera = Make("CameraCadre", fb, typeof(Camera)).GetComponent<Camera>();
		fbSize.fullCamera = Make("CameraFull", fb, typeof(Camera)).GetComponent<Camera>();
		fbSize.otherCamera.enabled = false;
		fbSize.fullCamera.enabled = false;
		fbApi.containerFacebook = Make("containerFacebook", fb);
		fbApi.obAlpha = Make("obAlpha", fb, typeof(GUITexture));
		fbApi.bkg = Make("bkg", fb, typeof(GUITexture));
		fbApi.btConnexion = Make("btFacebook", fb, typeof(GUITexture), typeof(InviteFriendFacebook));
		// A button's size on the board, not the whole screen (it would catch the score board's presses).
		fbApi.btConnexion.transform.localPosition = new Vector3(0.5f, 0.2f, 1);
		fbApi.btConnexion.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		fbApi.texteFacebook = Make("texteFacebook", fb, typeof(GUIText)).GetComponent<GUIText>();
		fbApi.textureMyRank = (Texture2D) Resources.Load("facebook/myRank", typeof(Texture2D));
		fbApi.textureFondMyRank = (Texture2D) Resources.Load("facebook/fondMyRank", typeof(Texture2D));
		fbApi.rankTexture = new Texture2D[3];
		for (int i = 0; i < 3; i++)
			fbApi.rankTexture[i] = (Texture2D) Resources.Load("facebook/rank" + i, typeof(Texture2D));
		GameObject planche = Host.NewPrefab("planche");
		foreach (string n in new[] { "facebook_portrait", "fondId", "fondPlanche" })
			Make(n, planche, typeof(GUITexture));
		foreach (string n in new[] { "score", "nom", "id" })
			Make(n, planche, typeof(GUIText));
		fbApi.planche = planche;
		Host.RegisterPrefab("prefabs/FacebookAPI/FACEBOOK", fb);

		GameObject music = Host.NewPrefab("musicIntro");
		music.AddComponent<AudioSource>();
		Host.RegisterPrefab("Prefabs/musicIntro", music);

		GameObject loca = Host.NewPrefab("localizationManager");
		loca.AddComponent<localizationManager>().getDataOnline = false;
		Host.RegisterPrefab("Prefabs/UI/localizationManager", loca);

		GameObject param = Host.NewPrefab("parameterManager");
		param.AddComponent<parameterManager>().getDataOnline = false;
		Host.RegisterPrefab("Prefabs/UI/parameterManager", param);

		GameObject popup = Host.NewPrefab("popupManager");
		popup.AddComponent<popupManager>();
		Host.RegisterPrefab("Prefabs/UI/popupManager", popup);

		GameObject achievements = Host.NewPrefab("achievementManager");
		achievementManager am = achievements.AddComponent<achievementManager>();
		achievements.AddComponent<AudioSource>();
		am.getDataOnline = false;
		am.achievementBloc = Make("achievementBloc", achievements);
		Make("title", am.achievementBloc, typeof(GUIText));
		Make("txt", am.achievementBloc, typeof(GUIText));
		Make("bkgPerk", am.achievementBloc, typeof(GUITexture));
		Host.RegisterPrefab("Prefabs/UI/achievementManager", achievements);

		GameObject action = Host.NewPrefab("actionManager");
		action.AddComponent<actionManager>().timerAction = 60f;
		Host.RegisterPrefab("Prefabs/UI/actionManager", action);

		GameObject iap = Host.NewPrefab("IAPmanager");
		IAPmanager iapScript = iap.AddComponent<IAPmanager>();
		iapScript.isAndroid = true;
		Host.RegisterPrefab("Prefabs/UI/IAPmanager", iap);
	}

	/// <summary>The objects kept across scenes that no code creates.</summary>
	public static void PersistentObjects()
	{
		GameObject analyticsGO = Make("AnalyticsGO", null);
		MainAnalytics main = analyticsGO.AddComponent<MainAnalytics>();
		main.enabled = false;
		analyticsGO.AddComponent<LaunchAnalytics>().ta = main;
		Make("timeManager", null, typeof(timeManager));
		Make("googlePlay", null, typeof(googlePlayInfo));
		Make("gamecenter", null, typeof(gameCenter));
		Make("unityAnalytics", null, typeof(analytics));
		Make("unityAds", null, typeof(unityAds));
		GameObject chartboost = Make("Chartboost", null);
		pubManager pub = chartboost.AddComponent<pubManager>();
		chartboost.AddComponent<chartboostManager>().pManager = pub;
		foreach (string n in new[] { "AnalyticsGO", "timeManager", "googlePlay", "gamecenter", "unityAnalytics", "unityAds", "Chartboost" })
			UnityEngine.Object.DontDestroyOnLoad(GameObject.Find(n));
	}

	/// <summary>A Main Camera, with the given scripts on it.</summary>
	public static GameObject MainCamera(params Type[] scripts)
	{
		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(AudioListener));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		foreach (Type t in scripts)
			cam.AddComponent(t);
		return cam;
	}

	/// <summary>The full-screen "fade" overlay.</summary>
	public static GameObject Fade()
	{
		GameObject f = Make("fade", null);
		f.transform.position = new Vector3(0.5f, 0.5f, 10);
		f.AddComponent<GUITexture>();
		f.AddComponent<fade>();
		return f;
	}

	/// <summary>The loading scene: persistent objects, camera, fade and the flip-book.</summary>
	public static void LoadingScene()
	{
		PersistentObjects();
		MainCamera();
		Fade();
		GameObject loading = Make("loadingScreen", null);
		loading.AddComponent<GUITexture>();
		loadingScreen ls = loading.AddComponent<loadingScreen>();
		ls.listImage = new Texture2D[4];
		for (int i = 0; i < ls.listImage.Length; i++)
			ls.listImage[i] = (Texture2D) Resources.Load("loading/frame" + i, typeof(Texture2D));
		ls.totalCells = ls.listImage.Length;
		ls.fps = 10;
		ls.play = true;
		ls.loop = false;
		ls.is3D = false;
	}

	/// <summary>A fresh world with the first scene's registrations, the loading scene built and loaded.</summary>
	public static void Start()
	{
		Host.Reset();
		RegisterPrefabs();
		Host.RegisterScene("loading", LoadingScene);
		Host.LoadScene("loading");
	}

	/// <summary>Runs frames until the game asks for scene "intro"; false when it never does.</summary>
	public static bool RunToIntro(int maxFrames = 3000)
	{
		return Host.RunUntil(() => Host.SceneLoads.Contains("intro"), maxFrames);
	}
}
