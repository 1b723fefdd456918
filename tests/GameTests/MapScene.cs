using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene "newMap" as the game needs it: a map root "MAP" turned so that its local x/y lie on
/// the world x/z plane, Camera.main under it carrying mapScript and its inspector fields, the islands (ile)
/// and checkpoints under the root, the paths "path0".."path8", the scene's UI objects and the prefabs the
/// map loads by path. Use: <c>World.BootToIntro(); MapScene.Register(); MapScene.Load();</c>.
/// The UI lies in viewport space (GUITexture position = viewport point); the world map is seen from above.
/// </summary>
public static class MapScene
{
	public const string Name = "newMap";

	/// <summary>The hotspots of XML/gameParameter "map": name (= typeShop), linkShop, shopContent, textureName.</summary>
	public static readonly string[][] Hotspots =
	{
		new[] { "planeurs", "planeurs", "planeurs", "hotspot_gliders" },
		new[] { "puppets", "puppets", "puppets", "hotspot_puppets" },
		new[] { "luges", "luges", "luges", "hotspot_sledges" },
		new[] { "rampe", "rampe", "rampe", "hotspot_ramps" },
		new[] { "boosts", "boosts", "boosts", "hotspot_rockets" },
		new[] { "memory", "memory", "memory", "hotspot_memory" },
		new[] { "bonus", "bonus", "bonus", "hotspot_bonus" },
		new[] { "social", "social", "social", "hotspot_social" },
		new[] { "challenge", "challenge", "challenge", "hotspot_challenge" },
		new[] { "mammuth", "mammuth", "mammuth", "hotspot_mammuth" },
		new[] { "news", "news", "news", "hotspot_news" },
		new[] { "casino", "casino", "casino", "hotspot_casino" },
		new[] { "nemo_a", "nemo_a", "planeurs", "hotspot_nemo3" },
		new[] { "goodies", "goodies", "goodies", "hotspot_goodies" },
		new[] { "nemo_b", "nemo_b", "luges", "hotspot_nemo2" },
		new[] { "igloolab", "igloolab", "igloolab", "hotspot_igloolab" },
		new[] { "nemo_c", "nemo_c", "boosts", "hotspot_nemo1" },
		new[] { "costumes", "costumes", "bonus", "hotspot_costume" },
	};

	/// <summary>World point where path k starts (path k runs from PathPoint(k) to PathPoint(k + 1)).</summary>
	public static Vector3 PathPoint(int k) { return new Vector3(2f * k, 0f, k); }

	/// <summary>Registers the scene builder and the prefabs newMap loads by path (call after World.Fresh/BootToIntro).
	/// Another test may register its own, fuller prefab under the same path afterwards.</summary>
	public static void Register()
	{
		Host.RegisterScene(Name, Build);
		Host.RegisterPrefab("Prefabs/musicMap", Prefab("musicMap", typeof(AudioSource)));
		Host.RegisterPrefab("Prefabs/UI/enveloppe", Envelope());
		Host.RegisterPrefab("Prefabs/UI/monAndDad", GiftPopup());
		Host.RegisterPrefab("Prefabs/UI/popupTutorial", TutorialPopup());
		Host.RegisterPrefab("Prefabs/UI/boosterIG", Prefab("boosterIG", typeof(GUITexture)));
		GameObject coin = Prefab("coin2DShop", typeof(GUITexture), typeof(AudioSource), typeof(goToMoneyShop));
		Host.RegisterPrefab("Prefabs/UI/coin2DShop", coin);
		Host.RegisterPrefab("Prefabs/UI/diamond2DShop", Prefab("diamond2DShop", typeof(GUITexture), typeof(AudioSource), typeof(goToMoneyShop)));
		// Panels and shops opened from the map: plain roots here (navigation only needs them to exist).
		Host.RegisterPrefab("Prefabs/UI/achievement", Prefab("achievement"));
		Host.RegisterPrefab("Prefabs/UI/missionList", Prefab("missionList"));
		GameObject promo = Host.NewPrefab("popupPromo");
		Button("btYes", promo, 0.1f, -0.1f);
		Button("btNo", promo, -0.1f, -0.1f);
		Boot.Make("texte_popup_T", promo, typeof(GUIText));
		Host.RegisterPrefab("Prefabs/UI/popupPromo", promo);
		Host.RegisterPrefab("Prefabs/UI/goldMoney", Prefab("goldMoney"));
		Host.RegisterPrefab("Prefabs/UI/realMoney", Prefab("realMoney"));
		GameObject gauge = Host.NewPrefab("jaugeItem");
		Boot.Make("jauge", gauge, typeof(GUITexture));
		Boot.Make("icon", gauge, typeof(GUITexture));
		Host.RegisterPrefab("Prefabs/UI/jaugeItem", gauge);
		Host.RegisterPrefab("prefabs/map/NODE", Prefab("NODE"));
		Host.RegisterPrefab("prefabs/map/NODE_UNLOCK", Prefab("NODE_UNLOCK"));
		Host.RegisterPrefab("prefabs/map/ob_ile_anonymous", Cover("ob_ile_anonymous"));
		Host.RegisterPrefab("prefabs/map/ob_ile_anonymousChange", Cover("ob_ile_anonymousChange"));
	}

	/// <summary>Loads scene "newMap" now (its objects wake at once; Start runs at the next frame).</summary>
	public static void Load() { Host.LoadScene(Name); }

	/// <summary>Register, load, and run frames until mapScript has read its data (allLoaded).</summary>
	public static mapScript Open()
	{
		Register();
		Load();
		Host.RunUntil(() => Map.allLoaded, 200);
		return Map;
	}

	public static mapScript Map { get { return Camera.main.GetComponent<mapScript>(); } }

	/// <summary>The island (or checkpoint "ile0".."ile9") of that name.</summary>
	public static ile Island(string name) { return GameObject.Find(name).GetComponent<ile>(); }

	/// <summary>Press and release over a world point of the map (e.g. an island), seen through Camera.main.</summary>
	public static void TapWorld(Vector3 world) { Host.TapAt(Host.ScreenPointOf(world)); }

	/// <summary>Centres the map camera over a world point (the map moves by the camera's local x/y).</summary>
	public static void LookAt(Vector3 world)
	{
		Transform cam = Camera.main.transform;
		cam.localPosition = new Vector3(world.x, world.z, cam.localPosition.z);
	}

	// ---- the time server ----

	/// <summary>Answers the game's clock URL (http://time.example/clock/clock.php) with that date text, as the
	/// server does, and gives timeManager the same server time (what intro's getTime would have fetched).</summary>
	public static void ServeClock(string now)
	{
		LocalHttpServer.Serve("time.example", now);
		GameObject tm = GameObject.Find("timeManager");
		if (tm != null)
			tm.GetComponent<timeManager>().currentDate = now;
	}

	// ---- the scene ----

	static void Build()
	{
		Boot.Fade();
		GameObject dim = Boot.Make("fadeMomAndDad", null, typeof(GUITexture), typeof(fade));
		dim.transform.position = new Vector3(0.5f, 0.5f, 5f);
		Boot.Make("bonusIG", null).transform.position = new Vector3(0.4f, 0.85f, 2f);
		Button("coinBarre", null, 0.55f, 0.95f).AddComponent<UIcoinEffect>();
		Button("diamondBarre", null, 0.75f, 0.95f).AddComponent<UIcoinEffect>();
		Boot.Make("imgPromo", null, typeof(GUITexture)).GetComponent<GUITexture>().enabled = false;
		Button("moneybarFond", null, 0.6f, 0.98f, 0f);
		Button("diamondbarFond", null, 0.8f, 0.98f, 0f);

		GameObject root = Boot.Make("MAP", null);
		root.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		for (int k = 0; k < 9; k++)
		{
			GameObject p = Boot.Make("path" + k, root);
			iTweenPath path = p.AddComponent<iTweenPath>();
			path.pathName = "path" + k;
			path.nodes = new List<Vector3> { PathPoint(k), (PathPoint(k) + PathPoint(k + 1)) / 2f, PathPoint(k + 1) };
		}

		GameObject cam = Boot.Make("Main Camera", root);
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		cam.transform.localRotation = Quaternion.identity;
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioListener>();
		mapScript map = cam.AddComponent<mapScript>();
		Fields(map, root);
		cam.SetActive(true);

		foreach (string[] h in Hotspots)
			Hotspot(root, h[0], h[1], h[2], h[3]);
		for (int k = 0; k <= 9; k++)
			Checkpoint(root, k);
	}

	// The inspector fields of mapScript.
	static void Fields(mapScript map, GameObject root)
	{
		map.pingu = Boot.Make("pingu", null);
		map.water5 = Boot.Make("water5", root, typeof(Renderer));
		map.listDistance = new float[9];
		map.tabSound = new AudioClip[14];
		for (int i = 0; i < map.tabSound.Length; i++)
			map.tabSound[i] = new AudioClip { name = "sound" + i };
		map.unselectedStuff = Tex("unselectedStuff");
		map.selectedStuff = Tex("selectedStuff");
		map.texGooglePlay = Tex("googlePlay");
		map.plusOn = Tex("plusOn");
		map.plusOff = Tex("plusOff");
		map.enveloppeOpened = Tex("enveloppeOpened");
		map.textureBoosterIG = new[] { Tex("booster0"), Tex("booster1"), Tex("booster2") };

		map.btPlay = Button("btPlay", null, 0.9f, 0.1f);
		GameObject homeBloc = Boot.Make("blocHome", null);
		map.btHome = Button("btHome", homeBloc, 0.08f, 0.92f);
		GameObject rampeBloc = Boot.Make("blocRampe", null);
		map.btRampe = Button("btRampe", rampeBloc, 0.08f, 0.78f);

		// Containers that slide with islocal: x 0 shows their buttons, -0.2 hides them.
		map.containerClose = Boot.Make("containerClose", null);
		map.containerClose.transform.position = new Vector3(-0.2f, 0f, 0f);
		map.btClose = Button("btClose", map.containerClose, 0.08f, 0.6f);
		map.containerGC = Boot.Make("containerGC", null);
		map.containerGC.transform.position = new Vector3(-0.2f, 0f, 0f);
		map.btGamecenter = Button("btGamecenter", map.containerGC, 0.08f, 0.45f);
		map.containerAchievement = Boot.Make("containerAchievement", null);
		map.containerAchievement.transform.position = new Vector3(-0.014f, 0f, 0f);
		map.btAchievement = Button("btAchievement", map.containerAchievement, 0.1f, 0.3f);
		GameObject notification = Boot.Make("notification", map.containerAchievement, typeof(notificationAnimation));
		GameObject label = Boot.Make("label", notification, typeof(GUIText));
		Boot.Make("shadow", label, typeof(GUIText));
		map.btClassement = Button("btClassement", map.containerAchievement, 0.1f, 0.18f);

		map.blocDistance = Boot.Make("blocDistance", null);
		GameObject distance = Button("DISTANCE", map.blocDistance, 0.5f, 0.04f);
		map.btDistance = distance.GetComponent<GUITexture>();
		map.txtDistance = Boot.Make("txtDistance", map.blocDistance, typeof(GUIText)).GetComponent<GUIText>();
		map.txtDistanceOmbre = Boot.Make("txtDistanceOmbre", map.blocDistance, typeof(GUIText)).GetComponent<GUIText>();

		map.blockNav = Boot.Make("blockNav", null);
		map.listCategorieStuff = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			map.listCategorieStuff[i] = Button("slot" + i, map.blockNav, 0.3f + 0.1f * i, 0.16f);
			Boot.Make("img", map.listCategorieStuff[i], typeof(GUITexture));
		}

		map.pin0 = Button("shortcut0", null, 0.95f, 0.4f);
		map.pin1 = Button("shortcut1", null, 0.95f, 0.5f);
		map.pin2 = Button("shortcut2", null, 0.95f, 0.6f);
		map.pin3 = Button("shortcut3", null, 0.95f, 0.7f);
		map.saver0 = Boot.Make("saver0", root);
		map.saver1 = Boot.Make("saver1", root);
		map.saver2 = Boot.Make("saver2", root);
		map.saver3 = Boot.Make("saver3", root);

		map.btPlusMoney = Button("btPlus", null, 0.62f, 0.92f);
		map.btPlusDiamond = Button("btPlusDiamond", null, 0.82f, 0.92f);
		map.plusMoney = Button("plus", null, 0.62f, 0.92f, 0f).GetComponent<GUITexture>();
		map.plusDiamant = Button("plusD", null, 0.82f, 0.92f, 0f).GetComponent<GUITexture>();
		map.moneyText = Boot.Make("moneyText", null, typeof(GUIText));
		Boot.Make("moneyTextShadow", map.moneyText, typeof(GUIText));
		map.diamondText = Boot.Make("diamondText", null, typeof(GUIText));
		Boot.Make("diamondTextShadow", map.diamondText, typeof(GUIText));

		map.notifVideo = Boot.Make("notifVideo", null);
		map.txtNotifVideo = Boot.Make("txtNotifVideo", map.notifVideo, typeof(GUIText)).GetComponent<GUIText>();
		map.txtOmbreNotifVideo = Boot.Make("txtOmbreNotifVideo", map.notifVideo, typeof(GUIText)).GetComponent<GUIText>();

		map.ballonFB = Balloon();
		map.obShop = Shop();
	}

	// A regular island: its typeShop keys hashMap (ile.Start places it from posX/posY).
	static void Hotspot(GameObject root, string name, string linkShop, string shopContent, string textureName)
	{
		GameObject go = Boot.Make(name, root);
		go.SetActive(false);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 0.8f, 0.8f);
		ile island = go.AddComponent<ile>();
		island.typeShop = name;
		island.linkShop = linkShop;
		island.shopContent = shopContent;
		island.textureName = textureName;
		Parts(island);
		island.obNew = Boot.Make("NEW", go, typeof(Renderer));
		island.txtNew = Boot.Make("txtNew", island.obNew, typeof(TextMesh), typeof(Renderer)).GetComponent<TextMesh>();
		go.SetActive(true);
	}

	// A checkpoint "ile<k>" on the way: reward bubble, price and distance labels; placed at the start of path k.
	static void Checkpoint(GameObject root, int k)
	{
		GameObject go = Boot.Make("ile" + k, root);
		go.SetActive(false);
		go.transform.localPosition = new Vector3(PathPoint(k).x, PathPoint(k).z, 0f);
		ile island = go.AddComponent<ile>();
		island.isOnTheWay = true;
		island.idWorld = k;
		island.enableShop = false;
		island.typeShop = "ile" + k;
		island.textureName = "other/red_flag";
		Parts(island);
		island.bulle = Boot.Make("bulle", go, typeof(Renderer));
		island.textPrice = Boot.Make("textPrice", island.bulle, typeof(TextMesh)).GetComponent<TextMesh>();
		island.textPriceOmbre = Boot.Make("textPriceOmbre", island.bulle, typeof(TextMesh)).GetComponent<TextMesh>();
		island.piece = Boot.Make("piece", island.bulle);
		island.txtDistance = Boot.Make("txtDistance", go, typeof(TextMesh), typeof(Renderer)).GetComponent<TextMesh>();
		go.SetActive(true);
	}

	// What every island has: its picture and its badge (every direct child but "NEW" has a Renderer).
	static void Parts(ile island)
	{
		GameObject go = island.gameObject;
		island.obIle = Boot.Make("obIle", go, typeof(Renderer));
		island.notification = Boot.Make("notification", go, typeof(Renderer));
		island.notifText = Boot.Make("notifText", island.notification, typeof(TextMesh)).GetComponent<TextMesh>();
		island.notifOmbreText = Boot.Make("notifOmbreText", island.notification, typeof(TextMesh)).GetComponent<TextMesh>();
		island.notificationExlamation = Boot.Make("exclamation", island.notification, typeof(Renderer));
		island.notificationHorloge = Boot.Make("horloge", island.notification, typeof(Renderer));
	}

	// ---- prefabs ----

	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Host.NewPrefab(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// The envelope: every child is a GUITexture (viewport units once the root sits at the screen centre).
	static GameObject Envelope()
	{
		GameObject env = Host.NewPrefab("enveloppe");
		GameObject back = Boot.Make("back", env, typeof(GUITexture));
		back.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
		GameObject front = Boot.Make("front", env, typeof(GUITexture));
		front.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
		return env;
	}

	// The gift popup (renamed "popupGift"): amount, title, collect label and the collect button.
	static GameObject GiftPopup()
	{
		GameObject pop = Host.NewPrefab("monAndDad");
		GameObject amount = Boot.Make("moneyTextGift", pop, typeof(GUIText));
		Boot.Make("shadow", amount, typeof(GUIText));
		Boot.Make("title", pop, typeof(GUIText));
		GameObject vignette = Boot.Make("vignette_collect", pop, typeof(GUITexture));
		vignette.transform.localPosition = new Vector3(0f, -0.2f, 0f);
		Boot.Make("label", vignette, typeof(GUIText));
		Boot.Make("shadow", vignette, typeof(GUIText));
		GameObject collect = Boot.Make("btCollecteMomAndDad", pop, typeof(GUITexture));
		collect.transform.localPosition = new Vector3(0f, -0.2f, 1f);
		collect.transform.localScale = new Vector3(0.2f, 0.1f, 1f);
		return pop;
	}

	// The tutorial popup: "pop" with the text, the bubble and the next button "btTuto".
	static GameObject TutorialPopup()
	{
		GameObject popup = Host.NewPrefab("popupTutorial");
		GameObject pop = Boot.Make("pop", popup);
		Boot.Make("texte_tuto", pop, typeof(GUIText));
		Boot.Make("bulle", pop, typeof(GUITexture)).transform.localScale = new Vector3(0.4f, 0.2f, 1f);
		GameObject next = Boot.Make("btTuto", pop, typeof(GUITexture));
		next.transform.localPosition = new Vector3(0.3f, -0.3f, 1f);
		next.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		return popup;
	}

	// The cloud cover of a locked island: skeletonManager over its own SkeletonAnimation.
	static GameObject Cover(string name)
	{
		GameObject cover = Host.NewPrefab(name);
		cover.AddComponent<Spine.Unity.SkeletonAnimation>();
		cover.AddComponent<skeletonManager>().ile = cover;
		return cover;
	}

	// The shop (obShop, instantiated as "shop"): shopMap and the objects of its inspector. Its item
	// template is a prefab of its own; item.shopScript (a `shop`) is left empty.
	static GameObject Shop()
	{
		GameObject go = Host.NewPrefab("shop");
		go.AddComponent<AudioSource>();
		shopMap sm = go.AddComponent<shopMap>();
		sm.icon = Boot.Make("icon", go, typeof(GUITexture)).GetComponent<GUITexture>();
		sm.titleText = Text("titleText", go, 0).GetComponent<GUIText>();
		sm.titleOmbreText = Text("titleOmbreText", go, 0).GetComponent<GUIText>();
		sm.descrText = Text("descrText", go, 0).GetComponent<GUIText>();
		sm.obAlpha = Boot.Make("obAlpha", go, typeof(GUITexture));
		sm.containerItem = Boot.Make("containerItem", go);
		sm.containerItem.transform.position = new Vector3(0.5f, 0.15f, 0f);
		sm.containerRampe = Boot.Make("containerRampe", go);
		Text("txtRampe", sm.containerRampe, 0);
		sm.containerFiche = Boot.Make("containerFiche", go);
		sm.containerJauge = Boot.Make("containerJauge", sm.containerFiche);
		sm.btBuyText = Text("btBuyText", sm.containerFiche, 0).GetComponent<GUIText>();
		sm.itemName = Text("itemName", sm.containerFiche, 0).GetComponent<GUIText>();
		sm.categorie = Text("categorie", sm.containerFiche, 0).GetComponent<GUIText>();
		sm.itemDescr = Text("itemDescr", sm.containerFiche, 0).GetComponent<GUIText>();
		sm.itemPrice = Text("itemPrice", sm.containerFiche, 1).GetComponent<GUIText>();
		sm.promoPrice = Text("promoPrice", sm.containerFiche, 1).GetComponent<GUIText>();
		sm.bigItem = Boot.Make("bigItem", sm.containerFiche, typeof(GUITexture)).GetComponent<GUITexture>();
		sm.imgCoin = Boot.Make("imgCoin", sm.containerFiche, typeof(GUITexture)).GetComponent<GUITexture>();
		sm.imgPromo = Boot.Make("imgPromo", sm.containerFiche, typeof(GUITexture)).GetComponent<GUITexture>();
		sm.btClose = Button("btClose", go, 0.92f, 0.9f);
		sm.btBuy = Button("btBuy", sm.containerFiche, 0.75f, 0.35f);
		sm.btBuyRampeLeft = Button("btBuyRampeLeft", sm.containerRampe, 0.3f, 0.3f);
		sm.btBuyRampeRight = Button("btBuyRampeRight", sm.containerRampe, 0.7f, 0.3f);
		sm.jaugeRampeLeft = Boot.Make("jaugeRampeLeft", sm.containerRampe, typeof(GUITexture));
		sm.jaugeRampeRight = Boot.Make("jaugeRampeRight", sm.containerRampe, typeof(GUITexture));
		sm.priceRampeLeft = Text("priceRampeLeft", sm.containerRampe, 1);
		sm.priceRampeRight = Text("priceRampeRight", sm.containerRampe, 1);
		sm.pompeObject = Boot.Make("POMPE", go);
		sm.btFuel = Button("btFuel", sm.pompeObject, 0.1f, 0.3f);
		sm.jaugeFuel = Boot.Make("jaugeFuel", sm.pompeObject, typeof(GUITexture));
		sm.blocPriceFuel = Text("blocPriceFuel", sm.pompeObject, 1);
		sm.gazFiche = Boot.Make("gazFiche", sm.containerFiche);
		sm.lien1 = Button("lien1", go, 0.1f, -0.2f);
		sm.imgLien1 = Boot.Make("img", sm.lien1, typeof(GUITexture)).GetComponent<GUITexture>();
		sm.lien2 = Button("lien2", go, 0.2f, -0.2f);
		sm.imgLien2 = Boot.Make("img", sm.lien2, typeof(GUITexture)).GetComponent<GUITexture>();
		sm.notif1 = Boot.Make("notif1", sm.lien1);
		sm.notifText1 = Text("notifText1", sm.notif1, 0).GetComponent<GUIText>();
		sm.notifTextOmbre1 = Text("notifTextOmbre1", sm.notif1, 0).GetComponent<GUIText>();
		sm.notif2 = Boot.Make("notif2", sm.lien2);
		sm.notifText2 = Text("notifText2", sm.notif2, 0).GetComponent<GUIText>();
		sm.notifTextOmbre2 = Text("notifTextOmbre2", sm.notif2, 0).GetComponent<GUIText>();
		string[] tabs = { "onglet0", "onglet1", "onglet2", "onglet3", "onglet4", "onglet5" };
		sm.listCategorieShop = new GameObject[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			sm.listCategorieShop[i] = Button(tabs[i], go, 0.2f + 0.1f * i, 0.8f, 0.05f);
			Boot.Make("notification", sm.listCategorieShop[i]);
		}
		sm.listCategorieStuff = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			sm.listCategorieStuff[i] = Button("stuff" + i, go, 0.3f + 0.1f * i, -0.5f, 0.05f);
			Boot.Make("img", sm.listCategorieStuff[i], typeof(GUITexture));
			Text("notification", sm.listCategorieStuff[i], 1);
		}
		sm.imgBtBuy = Tex("imgBtBuy");
		sm.imgBtEquipped = Tex("imgBtEquipped");
		sm.imgBtDesequipped = Tex("imgBtDesequipped");
		sm.texDiamond = Tex("texDiamond");
		sm.texCoin = Tex("texCoin");
		sm.soundCash = new AudioClip { name = "soundCash" };
		sm.soundEquip = new AudioClip { name = "soundEquip" };
		sm.soundDesequip = new AudioClip { name = "soundDesequip" };
		sm.obItemShop = ItemTemplate();
		return go;
	}

	// An item of the shop strip.
	static GameObject ItemTemplate()
	{
		GameObject go = Host.NewPrefab("item");
		item it = go.AddComponent<item>();
		it.carton = Boot.Make("carton", go, typeof(GUITexture)).GetComponent<GUITexture>();
		it.carton.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
		it.poulie = Boot.Make("poulie", go, typeof(GUITexture)).GetComponent<GUITexture>();
		it.item2 = Boot.Make("image", go, typeof(GUITexture)).GetComponent<GUITexture>();
		it.etat = Boot.Make("etat", go, typeof(GUITexture)).GetComponent<GUITexture>();
		it.promo = Boot.Make("promo", go, typeof(GUITexture));
		it.textPromo = Text("textPromo", it.promo, 1);
		it.cartonUnselect = Tex("cartonUnselect");
		it.cartonSelected = Tex("cartonSelected");
		it.cadenas = Tex("cadenas");
		it.buy = Tex("buy");
		it.equiped = Tex("equiped");
		return go;
	}

	// A friend balloon: "contentBallon" (collider) holding the "photo" renderer.
	static GameObject Balloon()
	{
		GameObject ballon = Host.NewPrefab("ballonFB");
		GameObject content = Boot.Make("contentBallon", ballon, typeof(BoxCollider));
		Boot.Make("photo", content, typeof(Renderer));
		return ballon;
	}

	// ---- helpers ----

	/// <summary>A GUITexture button at a viewport point (under parent when given), 0.08 of the screen wide.</summary>
	public static GameObject Button(string name, GameObject parent, float x, float y, float size = 0.08f)
	{
		GameObject go = Boot.Make(name, parent, typeof(GUITexture));
		go.transform.localPosition = new Vector3(x, y, 1f);
		go.transform.localScale = new Vector3(size, size, 1f);
		return go;
	}

	/// <summary>A GUIText under parent, with that many GUIText shadow children.</summary>
	public static GameObject Text(string name, GameObject parent, int shadows)
	{
		GameObject go = Boot.Make(name, parent, typeof(GUIText));
		for (int i = 0; i < shadows; i++)
			Boot.Make(name + "Shadow" + i, go, typeof(GUIText));
		return go;
	}

	static Texture2D Tex(string name) { return new Texture2D { name = name }; }
}
