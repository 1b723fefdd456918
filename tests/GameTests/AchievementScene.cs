using System;
using UnityEngine;

/// <summary>
/// The achievement and mission panels the world map opens: "Prefabs/UI/achievement"
/// (achievementList) and "Prefabs/UI/missionList" (missionList), each with its own list camera
/// "CameraAchievement" (cameraSizeAchievement), its row prefab and its buttons. Use after MapScene.Register():
/// <c>AchievementScene.Register();</c> (it replaces the map's plain panel roots). For the mission HUD in scene
/// "Game": RegisterRunCoins() before GameScene.Load(), HudCoin() after it.
/// Panel buttons (raw screen hit, viewport units, clear of the map's own buttons): btMission (0.2, 0.92),
/// btClose (0.3, 0.92), "gamecenter" (0.4, 0.92), videos "v0".."v4" along y 0.05 from x 0.05.
/// Rows lie in the list camera's viewport; a row's "claim" sits at its local (0.3, 0).
/// </summary>
public static class AchievementScene
{
	public static void Register()
	{
		Host.RegisterPrefab("Prefabs/UI/achievement", AchievementPanel());
		Host.RegisterPrefab("Prefabs/UI/missionList", MissionPanel());
	}

	/// <summary>The coin a paid mission launches (Prefabs/UI/coin2DShop: goToMoneyShop flies it to its target).</summary>
	public static void RegisterRunCoins()
	{
		GameObject coin = Host.NewPrefab("coin2DShop");
		coin.AddComponent<GUITexture>();
		coin.AddComponent<AudioSource>();
		coin.AddComponent<goToMoneyShop>();
		Host.RegisterPrefab("Prefabs/UI/coin2DShop", coin);
	}

	/// <summary>Scene "Game"'s HUD coin "coin" (the target of the mission coins; GameScene does not build it).</summary>
	public static void HudCoin()
	{
		Boot.Make("coin", null, typeof(GUITexture), typeof(UIcoinEffect)).transform.position = new Vector3(0.03f, 0.95f, 1f);
	}

	/// <summary>The open panel (the map names either list "achievement").</summary>
	public static GameObject Panel { get { return GameObject.Find("achievement"); } }

	/// <summary>Row i of the open panel's list ("plancheAchievement"+i or "plancheMission"+i), active or not.</summary>
	public static Transform Row(string prefix, int i)
	{
		GameObject panel = Panel;
		GameObject container = panel.GetComponent<achievementList>() != null
			? panel.GetComponent<achievementList>().containerAchievement
			: panel.GetComponent<missionList>().containerAchievement;
		return container.transform.Find(prefix + i);
	}

	public static string Text(Transform row, string child) { return row.Find(child).GetComponent<GUIText>().text; }

	/// <summary>Press and release on a GUITexture drawn inside the list camera (its viewport scaled by the camera rect).</summary>
	public static void TapInList(GameObject target)
	{
		Camera cam = GameObject.Find("CameraAchievement").GetComponent<Camera>();
		Vector3 p = cam.ViewportToScreenPoint(target.transform.position);
		Host.TapAt(new Vector2(p.x, p.y));
	}

	// ---- prefabs ----

	static GameObject AchievementPanel()
	{
		GameObject root = Host.NewPrefab("achievement");
		achievementList list = root.AddComponent<achievementList>();
		list.myCamera = ListCamera(root);
		list.containerAchievement = Boot.Make("containerAchievement", root);
		list.planche = AchievementRow();
		list.doneIcon = Tex("doneIcon");
		list.fondDone = Tex("fondDone");
		list.fondDiamond = Tex("fondDiamond");
		list.fondDoneDiamond = Tex("fondDoneDiamond");
		list.medalDone = Tex("medalDone");
		list.decoAchievement = Boot.Make("decoAchievement", root, typeof(GUITexture)).GetComponent<GUITexture>();
		list.blocOnglet = Boot.Make("blocOnglet", root);
		list.btMission = MapScene.Button("btMission", list.blocOnglet, 0.2f, 0.92f).GetComponent<GUITexture>();
		list.btClose = MapScene.Button("btClose", root, 0.3f, 0.92f);
		GameObject blocGC = Boot.Make("blocGameCenter", root);
		list.btGameCenter = MapScene.Button("gamecenter", blocGC, 0.4f, 0.92f);
		Videos(root, out list.videoIntro, out list.listBtVideo, out list.videoLock, out list.videoUnlock);
		return root;
	}

	static GameObject MissionPanel()
	{
		GameObject root = Host.NewPrefab("missionList");
		missionList list = root.AddComponent<missionList>();
		list.myCamera = ListCamera(root);
		list.containerAchievement = Boot.Make("containerAchievement", root);
		list.planche = MissionRow();
		list.doneIcon = Tex("doneIcon");
		list.fondDone = Tex("fondDone");
		list.fondInProgress = Tex("fondInProgress");
		list.fondDiamond = Tex("fondDiamond");
		list.fondDoneDiamond = Tex("fondDoneDiamond");
		list.medalDone = Tex("medalDone");
		list.medalInProgress = Tex("medalInProgress");
		list.decoAchievement = Boot.Make("decoAchievement", root, typeof(GUITexture)).GetComponent<GUITexture>();
		list.blocOnglet = Boot.Make("blocOnglet", root);
		list.btMission = MapScene.Button("btMission", list.blocOnglet, 0.2f, 0.92f).GetComponent<GUITexture>();
		Videos(root, out list.videoIntro, out list.listBtVideo, out list.videoLock, out list.videoUnlock);
		return root;
	}

	// The list camera "CameraAchievement" with cameraSizeAchievement and the two cameras it sizes with it.
	static GameObject ListCamera(GameObject root)
	{
		GameObject cam = Boot.Make("CameraAchievement", root, typeof(Camera));
		cam.GetComponent<Camera>().enabled = false;
		cameraSizeAchievement size = cam.AddComponent<cameraSizeAchievement>();
		size.otherCamera = Boot.Make("CameraAchievementFrame", root, typeof(Camera)).GetComponent<Camera>();
		size.fullCamera = Boot.Make("CameraAchievementFull", root, typeof(Camera)).GetComponent<Camera>();
		size.otherCamera.enabled = false;
		size.fullCamera.enabled = false;
		return cam;
	}

	// The intro video "v0" and the four ending videos "v1".."v4", locked.
	static void Videos(GameObject root, out GameObject intro, out GameObject[] videos, out Texture2D locked, out Texture2D unlocked)
	{
		locked = Tex("videoLock");
		unlocked = Tex("videoUnlock");
		intro = MapScene.Button("v0", root, 0.05f, 0.05f);
		videos = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			videos[i] = MapScene.Button("v" + (i + 1), root, 0.14f + 0.09f * i, 0.05f);
			videos[i].GetComponent<GUITexture>().texture = locked;
		}
	}

	// An achievement row: done, fondPlanche, gain, nom, claim (achievementClaiming), vignette (with its label), medal, descr.
	static GameObject AchievementRow()
	{
		GameObject row = Host.NewPrefab("plancheAchievement");
		Boot.Make("done", row, typeof(GUITexture));
		Boot.Make("fondPlanche", row, typeof(GUITexture));
		GUIText gain = Boot.Make("gain", row, typeof(GUIText)).GetComponent<GUIText>();
		Boot.Make("nom", row, typeof(GUIText));
		GameObject vignette = Boot.Make("vignette", row, typeof(GUITexture));
		GUIText label = Boot.Make("label", vignette, typeof(GUIText)).GetComponent<GUIText>();
		GameObject claim = Boot.Make("claim", row, typeof(GUITexture));
		claim.transform.localPosition = new Vector3(0.3f, 0f, 1f);
		claim.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		achievementClaiming c = claim.AddComponent<achievementClaiming>();
		c.myText = gain;
		c.vignette = vignette.GetComponent<GUITexture>();
		c.txtVignette = label;
		Boot.Make("medal", row, typeof(GUITexture));
		Boot.Make("descr", row, typeof(GUIText));
		return row;
	}

	// A mission row: done, fondJauge, jauge (its bar a GUITexture child), fondPlanche, gain, nom, medal, descr.
	static GameObject MissionRow()
	{
		GameObject row = Host.NewPrefab("plancheMission");
		Boot.Make("done", row, typeof(GUITexture));
		Boot.Make("fondJauge", row, typeof(GUITexture));
		GameObject jauge = Boot.Make("jauge", row);
		Boot.Make("bar", jauge, typeof(GUITexture));
		Boot.Make("fondPlanche", row, typeof(GUITexture));
		Boot.Make("gain", row, typeof(GUIText));
		Boot.Make("nom", row, typeof(GUIText));
		Boot.Make("medal", row, typeof(GUITexture));
		Boot.Make("descr", row, typeof(GUIText));
		return row;
	}

	static Texture2D Tex(string name) { return new Texture2D { name = name }; }
}
