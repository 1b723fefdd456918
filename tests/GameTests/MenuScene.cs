/*
 * Builds in code the GameObject hierarchies of the "menu" scene and the older map scene, and
 * registers them with the test host so that loading either scene name runs its builder. Register
 * links "menu" to Build and "oldMap" to BuildOldMap, and adds the prefabs under their
 * "Prefabs/UI/..." paths. Open then loads "menu" and waits for the shop to appear. Button, Label
 * and Badge place GUITexture and GUIText objects by viewport position and scale, and Tex and Clip
 * load assets from the "test/" resource folder. Each camera and the penguin are built inactive and
 * switched on only after every script field is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test-side builders: scene "menu" (Camera.main carrying `menu`, the shop prefab with its item cards, the
/// fishing penguin) and the older map scene of map.cs (registered as "oldMap"), with the prefabs they load.
/// </summary>
public static class MenuScene
{
	// Screen points (viewport) of the buttons, shared with the tests.
	public static readonly Vector2 TabShop = new Vector2(0.05f, 0.9f);
	/// <summary>
	/// Build places btShop and btAchievement exactly at TabShop and TabAchievement. A tap at
	/// Px(TabAchievement) therefore lands on the centre of that button.
	/// </summary>
	public static readonly Vector2 TabAchievement = new Vector2(0.05f, 0.6f);
	/// <summary>
	/// Tab 3, for example, sits at (0.5, 0.8).
	/// </summary>
	public static readonly Vector2 ShopTabsRow = new Vector2(0.2f, 0.8f); // tab i at x = 0.2 + 0.1 i

	/// <summary>Registers both scenes and every prefab they load.</summary>
	public static void Register()
	{
		Host.RegisterScene("menu", Build);
		Host.RegisterScene("oldMap", BuildOldMap);
		// The prefabs are registered here rather than inside Build, so they already exist when
		// Host.LoadScene runs either builder.
		RegisterMenuPrefabs();
	}

	/// <summary>Boots to intro, then loads scene "menu" and runs its start (up to the first tab opened).</summary>
	public static menu Open()
	{
		Register();
		Host.LoadScene("menu");
		menu m = Camera.main.GetComponent<menu>();
		// The bool from RunUntil is not checked. Open returns after the 300-step limit even if the
		// shop never appears, and the caller's assertions must notice that.
		Host.RunUntil(() => GameObject.Find("shop") != null && !m.getInAnimation(), 300);
		Host.Seconds(0.8f);
		return m;
	}

	/// <summary>
	/// On an 800 × 600 screen, TabShop (0.05, 0.9) maps to (40, 540) pixels.
	/// </summary>
	public static Vector2 Px(Vector2 viewport) { return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height); }

	public static Vector2 Px(float x, float y) { return Px(new Vector2(x, y)); }

	// A GUITexture button at a viewport point with a size in screen fractions (in a popup prefab: an offset
	// from the popup's centre, where the game places it).
	static GameObject Button(string name, GameObject parent, float x, float y, float w = 0.08f, float h = 0.06f)
	{
		GameObject go = Boot.Make(name, parent, typeof(GUITexture));
		// A GUITexture reads x and y of its position as viewport coordinates and z as its draw
		// order. Every button made here uses z = 1.
		go.transform.position = new Vector3(x, y, 1f);
		// With no pixel inset, the scale is the size as a fraction of the screen. The default 0.08
		// × 0.06 spans 8% of the width and 6% of the height.
		go.transform.localScale = new Vector3(w, h, 1f);
		return go;
	}

	// A GUIText with one GUIText child (its shadow).
	static GameObject Label(string name, GameObject parent)
	{
		GameObject go = Boot.Make(name, parent, typeof(GUIText));
		// The shadow's name is the parent's name plus "Ombre", so moneyText gets moneyTextOmbre.
		Boot.Make(name + "Ombre", go, typeof(GUIText));
		return go;
	}

	// A badge "notification" with its label and the label's shadow.
	static GameObject Badge(GameObject parent, bool animated)
	{
		// Badges on the menu tabs get notificationAnimation. Badges on the shop tabs and stuff
		// slots are plain.
		GameObject n = animated ? Boot.Make("notification", parent, typeof(GUITexture), typeof(notificationAnimation)) : Boot.Make("notification", parent, typeof(GUITexture));
		n.transform.localScale = new Vector3(0.03f, 0.03f, 1f);
		Label("count", n);
		return n;
	}

	/// <summary>
	/// A missing asset yields null, not an exception, because Resources.Load returns null and the
	/// cast passes it through.
	/// </summary>
	static Texture2D Tex(string name) { return (Texture2D) Resources.Load("test/" + name, typeof(Texture2D)); }

	static AudioClip Clip(string name) { return (AudioClip) Resources.Load("test/sound_" + name, typeof(AudioClip)); }

	static Texture2D[] Frames(string name, int n)
	{
		// Frames("plouf", 3) loads plouf0, plouf1 and plouf2, in that order.
		Texture2D[] t = new Texture2D[n];
		for (int i = 0; i < n; i++)
			t[i] = Tex(name + i);
		return t;
	}

	static void RegisterMenuPrefabs()
	{
		// The tutorial popup nests its text and speech bubble under "pop", and its button sits
		// 0.15 below the popup's centre.
		GameObject tuto = Host.NewPrefab("popupTutorial");
		GameObject pop = Boot.Make("pop", tuto);
		pop.transform.localScale = new Vector3(1f, 1f, 1f);
		Boot.Make("texte_tuto", pop, typeof(GUIText));
		Button("bulle", pop, 0f, 0f, 0.3f, 0.2f);
		Button("btTuto", tuto, 0f, -0.15f, 0.1f, 0.08f);
		Host.RegisterPrefab("Prefabs/UI/popupTutorial", tuto);

		GameObject env = Host.NewPrefab("enveloppe");
		// "front" must be created before "back", because the daily-gift tests open the envelope by
		// tapping child 0.
		Button("front", env, 0f, 0f, 0.3f, 0.3f);
		Button("back", env, 0f, 0f, 0.3f, 0.3f);
		Host.RegisterPrefab("Prefabs/UI/enveloppe", env);

		GameObject gift = Host.NewPrefab("monAndDad");
		Label("moneyTextGift", gift);
		Boot.Make("title", gift, typeof(GUIText));
		GameObject vignette = Button("vignette_collect", gift, 0f, -0.2f, 0.2f, 0.08f);
		Label("collect", vignette);
		// The collect button covers vignette_collect exactly. The tests tap it by name and read
		// the reward from moneyTextGift.
		Button("btCollecteMomAndDad", gift, 0f, -0.2f, 0.2f, 0.08f);
		Host.RegisterPrefab("Prefabs/UI/monAndDad", gift);

		GameObject tune = Host.NewPrefab("popupInfoTune");
		GameObject tuneVignette = Button("vignette_collect", tune, 0f, -0.2f, 0.2f, 0.08f);
		Label("collect", tuneVignette);
		Boot.Make("texte_popup", tune, typeof(GUIText));
		Label("moneyTextGift", tune);
		// This popup has the same layout as the gift popup but its own collect button name.
		Button("btCollecteOfferTune", tune, 0f, -0.2f, 0.2f, 0.08f);
		Host.RegisterPrefab("Prefabs/UI/popupInfoTune", tune);

		GameObject coin = Host.NewPrefab("coin2DShop");
		coin.AddComponent<GUITexture>();
		coin.AddComponent<AudioSource>();
		// The money sound is set on goToMoneyShop, and the AudioSource sits on the same coin
		// object.
		coin.AddComponent<goToMoneyShop>().soundMoney = Clip("money");
		coin.transform.localScale = new Vector3(0.03f, 0.03f, 1f);
		Host.RegisterPrefab("Prefabs/UI/coin2DShop", coin);

		GameObject jauge = Host.NewPrefab("jaugeItem");
		Boot.Make("jauge", jauge, typeof(GUITexture));
		Boot.Make("icon", jauge, typeof(GUITexture));
		Host.RegisterPrefab("Prefabs/UI/jaugeItem", jauge);

		// The screens of the other tabs are someone else's: plain stand-ins are enough to switch tabs.
		Host.RegisterPrefab("Prefabs/UI/achievement", Host.NewPrefab("achievement"));
		Host.RegisterPrefab("Prefabs/UI/realMoney", Host.NewPrefab("realMoney"));

		// The two answers sit side by side, 0.2 below the popup's centre: No at −0.1 and Yes at
		// +0.1.
		GameObject popup = Host.NewPrefab("popup");
		Button("btNo", popup, -0.1f, -0.2f);
		Button("btYes", popup, 0.1f, -0.2f);
		Boot.Make("texte_popup_T", popup, typeof(GUIText));
		Host.RegisterPrefab("Prefabs/UI/popup", popup);
	}

	/// <summary>The shop prefab (obShop) with its own item card prefab.</summary>
	static GameObject ShopPrefab()
	{
		GameObject root = Host.NewPrefab("shopPrefab");
		root.AddComponent<AudioSource>();
		// Every part built below is wired into this shop component's fields. The root also carries
		// the AudioSource next to it.
		shop s = root.AddComponent<shop>();
		s.containerItem = Boot.Make("containerItem", root);
		s.containerItem.transform.position = new Vector3(0.5f, 0.15f, 0f);
		s.containerFiche = Boot.Make("containerFiche", root);
		s.btBuyText = Boot.Make("btBuyText", s.containerFiche, typeof(GUIText)).GetComponent<GUIText>();
		s.itemName = Boot.Make("itemName", s.containerFiche, typeof(GUIText)).GetComponent<GUIText>();
		s.categorie = Boot.Make("categorie", s.containerFiche, typeof(GUIText)).GetComponent<GUIText>();
		s.itemDescr = Boot.Make("itemDescr", s.containerFiche, typeof(GUIText)).GetComponent<GUIText>();
		s.itemPrice = Label("itemPrice", s.containerFiche).GetComponent<GUIText>();
		s.promoPrice = Label("promoPrice", s.containerFiche).GetComponent<GUIText>();
		s.bigItem = Button("bigItem", s.containerFiche, 0.5f, 0.55f, 0.2f, 0.2f).GetComponent<GUITexture>();
		s.imgCoin = Button("imgCoin", s.containerFiche, 0.75f, 0.5f, 0.02f, 0.02f).GetComponent<GUITexture>();
		s.imgPromo = Button("imgPromo", s.containerFiche, 0.7f, 0.6f, 0.02f, 0.02f).GetComponent<GUITexture>();
		s.btBuy = Button("btBuy", s.containerFiche, 0.8f, 0.45f);
		s.containerJauge = Boot.Make("containerJauge", s.containerFiche);
		s.containerJauge.transform.position = new Vector3(0.3f, 0.5f, 0f);
		s.containerRampe = Boot.Make("containerRampe", root);
		Boot.Make("txtRampe", s.containerRampe, typeof(GUIText));
		s.btBuyRampeLeft = Button("btBuyRampeLeft", s.containerRampe, 0.3f, 0.5f);
		s.btBuyRampeRight = Button("btBuyRampeRight", s.containerRampe, 0.5f, 0.5f);
		// The ramp gauges start at zero width and the fuel gauge at zero height, so none of them
		// covers any screen area until its scale is changed.
		s.jaugeRampeLeft = Button("jaugeRampeLeft", s.containerRampe, 0.3f, 0.6f, 0f, 0.02f);
		s.jaugeRampeRight = Button("jaugeRampeRight", s.containerRampe, 0.5f, 0.6f, 0f, 0.02f);
		s.priceRampeLeft = Label("priceRampeLeft", s.containerRampe);
		s.priceRampeRight = Label("priceRampeRight", s.containerRampe);
		// The fuel button, its gauge and its price are grouped under "POMPE".
		GameObject pump = Boot.Make("POMPE", root);
		s.btFuel = Button("btFuel", pump, 0.6f, 0.45f);
		s.jaugeFuel = Button("jaugeFuel", pump, 0.65f, 0.45f, 0.01f, 0f);
		s.blocPriceFuel = Label("blocPriceFuel", pump);
		s.gazFiche = Boot.Make("gazFiche", root, typeof(GUITexture));
		string[] tabs = { "onglet0", "onglet1", "onglet2", "onglet3", "onglet4", "onglet5" };
		s.listCategorieShop = new GameObject[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			// Each of the six tabs gets an unanimated badge. Tab i lands at x = 0.2 + 0.1 i, so
			// onglet5 is at 0.7.
			s.listCategorieShop[i] = Button(tabs[i], root, ShopTabsRow.x + 0.1f * i, ShopTabsRow.y, 0.08f, 0.05f);
			Badge(s.listCategorieShop[i], false);
		}
		s.listCategorieStuff = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Each of the five slots is an empty parent holding an "img" button and a badge. Slot
			// 4's image sits at (0.6, 0.7).
			s.listCategorieStuff[i] = Boot.Make("stuff" + i, root);
			Button("img", s.listCategorieStuff[i], 0.2f + 0.1f * i, 0.7f, 0.05f, 0.05f);
			Badge(s.listCategorieStuff[i], false);
		}
		s.ongletSelected = Tex("ongletSelected");
		s.ongletUnselected = Tex("ongletUnselected");
		s.imgBtBuy = Tex("btBuy");
		s.imgBtEquipped = Tex("btEquip");
		s.imgBtDesequipped = Tex("btDesequip");
		s.soundCash = Clip("cash");
		s.soundEquip = Clip("equip");
		s.soundDesequip = Clip("desequip");

		// The item card is its own prefab, not a child of root. It points at this root's shop
		// component and is stored in obItemShop.
		GameObject card = Host.NewPrefab("itemShop");
		item it = card.AddComponent<item>();
		it.shopScript = s;
		it.carton = Button("carton", card, 0f, 0f, 0.15f, 0.2f).GetComponent<GUITexture>();
		it.poulie = Boot.Make("poulie", card, typeof(GUITexture)).GetComponent<GUITexture>();
		it.item2 = Boot.Make("item2", card, typeof(GUITexture)).GetComponent<GUITexture>();
		it.etat = Boot.Make("etat", card, typeof(GUITexture)).GetComponent<GUITexture>();
		// "image" has no field and is reached only by its name.
		Boot.Make("image", card, typeof(GUITexture));
		it.promo = Boot.Make("promo", card, typeof(GUITexture));
		it.textPromo = Label("textPromo", it.promo);
		it.cartonUnselect = Tex("cartonUnselect");
		it.cartonSelected = Tex("cartonSelected");
		it.cadenas = Tex("cadenas");
		it.buy = Tex("buy");
		it.equiped = Tex("equiped");
		s.obItemShop = card;
		return root;
	}

	/// <summary>Scene "menu": the menu on Camera.main, its tabs and badges, the money bar, the fishing penguin.</summary>
	public static void Build()
	{
		Boot.Fade();
		GameObject fadeUI = Boot.Make("fadeUI", null, typeof(GUITexture));
		// The fade texture is centred and drawn at z = 5, above the buttons at z = 1. It starts
		// fully transparent.
		fadeUI.transform.position = new Vector3(0.5f, 0.5f, 5f);
		fadeUI.GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0f);
		fadeUI.AddComponent<fade>();

		GameObject moneyBar = Boot.Make("moneyBar", null, typeof(bounceMoneyBar));
		Button("btPlus", moneyBar, 0.6f, 0.95f);
		// moneyText, coinBarre and coin are scene roots. Only btPlus is parented under moneyBar.
		Label("moneyText", null);
		Button("coinBarre", null, 0.5f, 0.95f, 0.04f, 0.04f).AddComponent<UIcoinEffect>();
		Button("coin", null, 0.5f, 0.95f, 0.04f, 0.04f);

		GameObject tabShop = Boot.Make("tabShop", null);
		// The tab parents hold animated badges, and btShop and btAchievement are parented under
		// them below.
		Badge(tabShop, true);
		GameObject tabAchievement = Boot.Make("tabAchievement", null);
		Badge(tabAchievement, true);

		GameObject cam = new GameObject("Main Camera");
		// Unity delays Awake and OnEnable of components added to an inactive object. Keeping the
		// camera off until every field is set means menu starts with all its references in place.
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioListener>();
		menu m = cam.AddComponent<menu>();
		m.btPlay = Button("btPlay", null, 0.85f, 0.1f, 0.12f, 0.08f);
		m.btShop = Button("btShop", tabShop, TabShop.x, TabShop.y);
		m.btClassement = Button("btClassement", null, 0.05f, 0.75f);
		m.btAchievement = Button("btAchievement", tabAchievement, TabAchievement.x, TabAchievement.y);
		m.btShopTune = Button("btShopTune", null, 0.05f, 0.45f);
		m.btHome = Button("btHome", null, 0.95f, 0.95f);
		m.obShop = ShopPrefab();
		m.soundWoosh = Clip("woosh");
		m.soundEnveloppe = Clip("enveloppe");
		m.playSound = Clip("play");
		m.enveloppeOpened = Tex("enveloppeOpened");
		cam.SetActive(true);

		FishingPenguin();
	}

	/// <summary>The fishing penguin ("pingoopeche"), its button, its loot and its exclamation mark.</summary>
	static void FishingPenguin()
	{
		GameObject go = new GameObject("pingoopeche");
		// The penguin follows the same pattern: inactive until pinguPecheur's fields are filled.
		go.SetActive(false);
		go.transform.position = new Vector3(0.9f, 0.3f, 2f);
		go.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		go.AddComponent<GUITexture>();
		go.AddComponent<AudioSource>();
		pinguPecheur p = go.AddComponent<pinguPecheur>();
		p.btPeche = Button("btPeche", null, 0.9f, 0.3f, 0.1f, 0.1f);
		p.obFishing = Button("obFishing", null, 0.85f, 0.25f, 0.04f, 0.04f);
		// The loot body is kinematic and ignores gravity, so physics never moves it.
		Rigidbody body = p.obFishing.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = true;
		p.exlamation = Button("exlamation", null, 0.9f, 0.4f, 0.02f, 0.04f);
		// The exclamation mark starts hidden.
		p.exlamation.GetComponent<GUITexture>().enabled = false;
		p.chaussure = Tex("chaussure");
		p.poisson = Tex("poisson");
		p.piece = Tex("piece");
		p.coffre = Tex("coffre");
		p.coffreOuvert = Tex("coffreOuvert");
		p.imgWaiting = Frames("waiting", 2);
		p.imgBouchonPlouf = Frames("plouf", 3);
		p.imgPeche = Frames("peche", 4);
		p.timerAnimation = 0.1f;
		p.fps = 8;
		p.totalCells = 2;
		// Seven clips are loaded, from peche0 to peche6.
		p.soundTab = new AudioClip[7];
		for (int i = 0; i < 7; i++)
			p.soundTab[i] = Clip("peche" + i);
		go.SetActive(true);
	}

	/// <summary>
	/// The older map scene: the rig holding Camera.main with `map`, the plots "plot0..18" along x, the links
	/// "link0..17" and progress lines "linkDone0..17" (full Y scale 1.5), the buttons and the balloon prefab.
	/// </summary>
	public static void BuildOldMap()
	{
		Boot.Fade();
		Button("coinBarre", null, 0.5f, 0.95f, 0.04f, 0.04f).AddComponent<UIcoinEffect>();
		// This loop creates nineteen plots, one unit apart at x = 0 … 18.
		for (int i = 0; i < 19; i++)
		{
			GameObject plot = Boot.Make("plot" + i, null);
			plot.transform.position = new Vector3(i, 0f, 0f);
			Boot.Make("dText", plot, typeof(TextMesh));
			Boot.Make("pText", plot, typeof(TextMesh));
			Boot.Make("flag", plot, typeof(Renderer));
			Boot.Make("coinPlot", plot, typeof(Renderer));
			// The last plot has no link after it, so links and progress lines run from 0 to 17
			// only.
			if (i < 18)
			{
				// Each link points its up axis (+y turned to +x) from plot i to plot i+1.
				GameObject link = Boot.Make("link" + i, null);
				link.transform.position = new Vector3(i, 0f, 0f);
				link.transform.eulerAngles = new Vector3(0f, 0f, -90f);
				GameObject done = Boot.Make("linkDone" + i, null, typeof(Renderer));
				done.transform.position = new Vector3(i, 0f, 0f);
				// Each progress line starts at the same point as its link, with Y scale 1.5.
				done.transform.localScale = new Vector3(0.2f, 1.5f, 1f);
			}
		}
		// The marker and balloon prefabs are not registered by path. They reach map only through
		// markerPos and ballonFB.
		GameObject marker = Host.NewPrefab("marker");
		marker.AddComponent<Renderer>();
		GameObject ballon = Host.NewPrefab("ballonFB");
		Boot.Make("photo", ballon, typeof(Renderer));

		GameObject rig = Boot.Make("rig", null);
		GameObject cam = new GameObject("Main Camera");
		cam.SetActive(false);
		cam.tag = "MainCamera";
		// The camera sits inside "rig", 10 units back along z.
		cam.transform.parent = rig.transform;
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		map mp = cam.AddComponent<map>();
		mp.water = Boot.Make("water", null, typeof(Renderer));
		mp.water2 = Boot.Make("water2", null, typeof(Renderer));
		mp.btMenu = Button("bt_menu", null, 0.1f, 0.9f);
		// This "moneyBar" holds only btPlus.
		GameObject plusBar = Boot.Make("moneyBar", null);
		mp.btPlus = Button("btPlus", plusBar, 0.6f, 0.95f);
		mp.ballonFB = ballon;
		mp.moneyText = Label("moneyText", null);
		mp.totalDistanceText = Boot.Make("totalDistanceText", null, typeof(GUIText)).GetComponent<GUIText>();
		// Unlike Label, this shadow is a separate root and not a child of the distance text.
		mp.totalDistanceTextOmbre = Boot.Make("totalDistanceTextOmbre", null, typeof(GUIText)).GetComponent<GUIText>();
		mp.markerPos = marker;
		mp.spritePositionneur = Boot.Make("spritePositionneur", null);
		// Activating the camera last gives map every assigned field when it wakes.
		cam.SetActive(true);
	}
}
