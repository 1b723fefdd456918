using System;
using UnityEngine;

/// <summary>
/// The shops opened from scene "newMap": the
/// equipment shop prefab (mapScript.obShop, shopMap), the coin packs (Prefabs/UI/goldMoney, shopPackCoin), the
/// diamond shop (Prefabs/UI/realMoney, moneyGift), the popups they open and the stat gauge. The shop prefabs are
/// instantiated at the origin (shopMap) or at (0.45, 0.52) (coin and diamond shops), so their buttons sit at
/// viewport points away from the map's own buttons. Use: <c>World.BootToIntro(); ShopScene.OpenMap();</c>.
/// </summary>
public static class ShopScene
{
	// Where the shops' buttons are, in viewport units (world positions once instantiated).
	public static readonly Vector2 BuyPoint = new Vector2(0.6f, 0.45f);
	public static readonly Vector2 ClosePoint = new Vector2(0.8f, 0.85f);
	public const float StripY = 0.25f;
	static readonly Vector3 PackShopAt = new Vector3(0.45f, 0.52f, 0f);

	/// <summary>Registers the map (MapScene) and the shops' prefabs, loads "newMap", gives the map the full
	/// equipment shop prefab and runs frames until the map has read its data.</summary>
	public static mapScript OpenMap()
	{
		MapScene.Register();
		Register();
		MapScene.Load();
		mapScript map = MapScene.Map;
		map.obShop = EquipmentShop();
		Host.RunUntil(() => map.allLoaded, 200);
		Host.Frame(2);
		return map;
	}

	/// <summary>The prefabs the shops load by path.</summary>
	public static void Register()
	{
		Host.RegisterPrefab("Prefabs/UI/goldMoney", CoinShop());
		Host.RegisterPrefab("Prefabs/UI/realMoney", DiamondShop());
		Host.RegisterPrefab("Prefabs/UI/popup", Popup());
		Host.RegisterPrefab("Prefabs/UI/popupInfo", PopupInfo());
		GameObject gauge = Host.NewPrefab("jaugeItem");
		Boot.Make("jauge", gauge, typeof(GUITexture));
		Boot.Make("icon", gauge, typeof(GUITexture));
		Host.RegisterPrefab("Prefabs/UI/jaugeItem", gauge);
	}

	/// <summary>Opens a shop as the map's buttons and islands do (mapScript.openShop), and runs frames until
	/// it is built and takes input.</summary>
	public static shopMap OpenShop(mapScript map, string type, string type2, bool boolStuff, string shopContent)
	{
		map.StartCoroutine(map.openShop(type, type2, boolStuff, shopContent));
		Host.Seconds(1f);
		GameObject shop = GameObject.Find("shop");
		return shop != null ? shop.GetComponent<shopMap>() : null;
	}

	/// <summary>A finger's tap at a viewport point: pressed for a few frames, then released. (A press released
	/// at the next frame would leave the strip a fling: its speed is measured from the last drag point.)</summary>
	public static void TapViewport(Vector2 v)
	{
		Vector2 p = new Vector2(v.x * Screen.width, v.y * Screen.height);
		Host.Press(p);
		Host.Frame(3);
		Host.Release(p);
		Host.Frame(1);
	}

	/// <summary>Drags the finger from one viewport point to another over a few frames, then lifts it.</summary>
	public static void Swipe(Vector2 from, Vector2 to)
	{
		Vector2 a = new Vector2(from.x * Screen.width, from.y * Screen.height);
		Vector2 b = new Vector2(to.x * Screen.width, to.y * Screen.height);
		Host.Press(a);
		Host.Frame(3);
		for (int i = 1; i <= 10; i++)
		{
			Host.Hold(Vector2.Lerp(a, b, i / 10f));
			Host.Frame(1);
		}
		Host.Frame(3);
		Host.Release(b);
		Host.Frame(1);
	}

	/// <summary>Taps a button and runs frames past its press pulse (0.2 s) and any 1 s purchase wait.</summary>
	public static void TapAndWait(Vector2 v, float seconds = 1.5f)
	{
		TapViewport(v);
		Host.Seconds(seconds);
	}

	public static void TapAndWait(GameObject button, float seconds = 1.5f)
	{
		Vector2 p = Host.ScreenPointOf(button.GetComponent<GUITexture>());
		TapAndWait(new Vector2(p.x / Screen.width, p.y / Screen.height), seconds);
	}

	/// <summary>The shop's button of that name (btBuyRampeLeft, btFuel, bt1...) under the open shop.</summary>
	public static GameObject Part(string shopName, string part)
	{
		return Find(GameObject.Find(shopName).transform, part).gameObject;
	}

	static Transform Find(Transform t, string name)
	{
		if (t.name == name)
			return t;
		foreach (Transform c in t)
		{
			Transform r = Find(c, name);
			if (r != null)
				return r;
		}
		return null;
	}

	// ---- the promo server ----

	/// <summary>Answers the promo file URL (http://www.promo-server.example/promoManager.xml) with that text.</summary>
	public static void ServePromo(string xml)
	{
		LocalHttpServer.Serve("www.promo-server.example", xml);
	}

	// ---- the equipment shop (shopMap) ----

	/// <summary>The obShop prefab: shopMap and its inspector fields, the item strip along y = StripY.</summary>
	public static GameObject EquipmentShop()
	{
		GameObject root = Host.NewPrefab("shop");
		root.SetActive(false);
		root.AddComponent<AudioSource>();
		shopMap s = root.AddComponent<shopMap>();
		s.icon = Boot.Make("icon", root, typeof(GUITexture)).GetComponent<GUITexture>();
		s.titleText = Text("titleText", root);
		s.titleOmbreText = Text("titleOmbreText", root);
		s.descrText = Text("descrText", root);
		s.obAlpha = Boot.Make("obAlpha", root, typeof(GUITexture));
		s.containerItem = Boot.Make("containerItem", root);
		s.containerItem.transform.localPosition = new Vector3(0.5f, StripY, 2f);
		s.btClose = MapScene.Button("btClose", root, ClosePoint.x, ClosePoint.y, 0.06f);

		s.containerFiche = Boot.Make("containerFiche", root);
		s.btBuy = MapScene.Button("btBuy", s.containerFiche, BuyPoint.x, BuyPoint.y);
		s.btBuyText = Text("btBuyText", s.containerFiche);
		s.itemName = Text("itemName", s.containerFiche);
		s.categorie = Text("categorie", s.containerFiche);
		s.itemDescr = Text("itemDescr", s.containerFiche);
		s.itemPrice = Shadowed("itemPrice", s.containerFiche).GetComponent<GUIText>();
		s.promoPrice = Shadowed("promoPrice", s.containerFiche).GetComponent<GUIText>();
		s.bigItem = Boot.Make("bigItem", s.containerFiche, typeof(GUITexture)).GetComponent<GUITexture>();
		s.imgCoin = Boot.Make("imgCoin", s.containerFiche, typeof(GUITexture)).GetComponent<GUITexture>();
		s.imgPromo = Boot.Make("imgPromo", s.containerFiche, typeof(GUITexture)).GetComponent<GUITexture>();
		s.containerJauge = Boot.Make("containerJauge", s.containerFiche);

		s.containerRampe = Boot.Make("containerRampe", root);
		Text("txtRampe", s.containerRampe);
		s.jaugeRampeLeft = Boot.Make("jaugeRampeLeft", s.containerRampe);
		s.jaugeRampeRight = Boot.Make("jaugeRampeRight", s.containerRampe);
		s.priceRampeLeft = Shadowed("priceRampeLeft", s.containerRampe);
		s.priceRampeRight = Shadowed("priceRampeRight", s.containerRampe);
		s.btBuyRampeLeft = MapScene.Button("btBuyRampeLeft", s.containerRampe, 0.35f, 0.5f);
		s.btBuyRampeRight = MapScene.Button("btBuyRampeRight", s.containerRampe, 0.65f, 0.5f);

		// The fuel pump: pushed 5 to the right (off screen) when hidden, with its button and gauge.
		s.pompeObject = Boot.Make("POMPE", root);
		s.btFuel = MapScene.Button("btFuel", s.pompeObject, 0.45f, 0.62f);
		s.blocPriceFuel = Shadowed("blocPriceFuel", s.pompeObject);
		s.jaugeFuel = Boot.Make("jaugeFuel", s.pompeObject);
		s.gazFiche = Boot.Make("gazFiche", root);

		s.listCategorieShop = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			s.listCategorieShop[i] = MapScene.Button("onglet" + i, root, 0.3f + 0.08f * i, 0.78f, 0.05f);
			Boot.Make("notification", s.listCategorieShop[i]);
		}
		s.listCategorieStuff = new GameObject[1];
		s.listCategorieStuff[0] = Boot.Make("stuffIcon", root);
		Boot.Make("img", s.listCategorieStuff[0], typeof(GUITexture));
		Shadowed("label", Boot.Make("notification", s.listCategorieStuff[0]));

		// Inventory links, below the screen until the inventory shows them (local y 0.208).
		s.lien1 = MapScene.Button("lien1", root, 0.3f, -1f);
		s.imgLien1 = Boot.Make("img", s.lien1, typeof(GUITexture)).GetComponent<GUITexture>();
		s.lien2 = MapScene.Button("lien2", root, 0.45f, -1f);
		s.imgLien2 = Boot.Make("img", s.lien2, typeof(GUITexture)).GetComponent<GUITexture>();
		s.notif1 = Boot.Make("notif1", s.lien1);
		s.notifText1 = Text("notifText1", s.notif1);
		s.notifTextOmbre1 = Text("notifTextOmbre1", s.notif1);
		s.notif2 = Boot.Make("notif2", s.lien2);
		s.notifText2 = Text("notifText2", s.notif2);
		s.notifTextOmbre2 = Text("notifTextOmbre2", s.notif2);

		s.imgBtBuy = Tex("bt_buy");
		s.imgBtEquipped = Tex("bt_equip");
		s.imgBtDesequipped = Tex("bt_unequip");
		s.texCoin = Tex("coin");
		s.texDiamond = Tex("diamond");
		s.soundCash = new AudioClip { name = "cash" };
		s.soundEquip = new AudioClip { name = "equip" };
		s.soundDesequip = new AudioClip { name = "unequip" };
		s.obItemShop = ItemCard();
		root.SetActive(true);
		return root;
	}

	// The item card (obItemShop): item with its four pictures and the promo badge. item.shopScript is typed
	// `shop` (the menu's shop); in newMap it only gives the spacing for the culling in FixedUpdate, so the card
	// holds an inactive `shop` of its own for that.
	static GameObject ItemCard()
	{
		GameObject card = Host.NewPrefab("itemShop");
		card.SetActive(false);
		item it = card.AddComponent<item>();
		Boot.Make("image", card, typeof(GUITexture));
		GameObject carton = Boot.Make("carton", card, typeof(GUITexture));
		carton.transform.localScale = new Vector3(0.15f, 0.08f, 1f);
		it.carton = carton.GetComponent<GUITexture>();
		it.poulie = Boot.Make("poulie", card, typeof(GUITexture)).GetComponent<GUITexture>();
		it.item2 = Boot.Make("item2", card, typeof(GUITexture)).GetComponent<GUITexture>();
		it.etat = Boot.Make("etat", card, typeof(GUITexture)).GetComponent<GUITexture>();
		it.promo = Boot.Make("promo", card, typeof(GUITexture));
		it.textPromo = Shadowed("textPromo", it.promo);
		it.cartonUnselect = Tex("carton");
		it.cartonSelected = Tex("cartonSelected");
		it.cadenas = Tex("cadenas");
		it.buy = Tex("buy");
		it.equiped = Tex("equiped");
		GameObject spacing = Boot.Make("spacing", card);
		spacing.SetActive(false);
		it.shopScript = spacing.AddComponent<shop>();
		card.SetActive(true);
		return card;
	}

	// ---- coin packs (shopPackCoin) and diamond shop (moneyGift) ----

	/// <summary>The viewport point of coin pack button bt(i+1): two rows of three.</summary>
	public static Vector2 PackPoint(int i) { return new Vector2(0.3f + 0.2f * (i % 3), i < 3 ? 0.6f : 0.4f); }

	static GameObject CoinShop()
	{
		GameObject root = Host.NewPrefab("goldMoney");
		root.SetActive(false);
		root.AddComponent<AudioSource>();
		shopPackCoin s = root.AddComponent<shopPackCoin>();
		s.btPack = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			s.btPack[i] = PackButton("bt" + (i + 1), root, PackPoint(i));
			Text("price", s.btPack[i]);
			Text("title", s.btPack[i]);
		}
		s.btClose = PackButton("btClose", root, ClosePoint);
		s.obAlpha = Boot.Make("obAlpha", root, typeof(GUITexture));
		s.txtCardRevive = Text("txtCardRevive", root);
		s.txtCardReviveOmbre = Text("txtCardReviveOmbre", root);
		s.soundCash = new AudioClip { name = "cash" };
		root.SetActive(true);
		return root;
	}

	static GameObject DiamondShop()
	{
		GameObject root = Host.NewPrefab("realMoney");
		root.SetActive(false);
		moneyGift s = root.AddComponent<moneyGift>();
		s.btIAP = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			s.btIAP[i] = PackButton("bt" + (i + 1), root, PackPoint(i));
			if (i < 4)
				Text("price", s.btIAP[i]);
		}
		s.obPricePromo = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			s.obPricePromo[i] = Boot.Make("pricePromo" + i, s.btIAP[i], typeof(GUIText));
			Text("pricePromo", s.obPricePromo[i]);
			s.obPricePromo[i].SetActive(false);
		}
		s.btClose = PackButton("btClose", root, ClosePoint);
		s.obAlpha = Boot.Make("obAlpha", root, typeof(GUITexture));
		s.notificationVideo = Boot.Make("notificationVideo", s.btIAP[4], typeof(GUITexture));
		s.priceVideo = Text("priceVideo", s.btIAP[4]);
		Boot.Make("tinyDiamond", s.btIAP[4], typeof(GUITexture));
		root.SetActive(true);
		return root;
	}

	// A button of a shop instantiated at (0.45, 0.52): local position so that it lands on the viewport point.
	static GameObject PackButton(string name, GameObject parent, Vector2 at)
	{
		return MapScene.Button(name, parent, at.x - PackShopAt.x, at.y - PackShopAt.y);
	}

	// ---- popups (popupManager) ----

	static GameObject Popup()
	{
		GameObject root = Host.NewPrefab("popup");
		MapScene.Button("btYes", root, 0.1f, -0.15f);
		MapScene.Button("btNo", root, -0.1f, -0.15f);
		Text("texte_popup_T", root);
		return root;
	}

	static GameObject PopupInfo()
	{
		GameObject root = Host.NewPrefab("popupInfo");
		MapScene.Button("btCloseInfo", root, 0.2f, 0.2f);
		Text("texte_popup_T", root);
		return root;
	}

	// ---- helpers ----

	static GUIText Text(string name, GameObject parent)
	{
		return Boot.Make(name, parent, typeof(GUIText)).GetComponent<GUIText>();
	}

	// A GUIText with a GUIText shadow child.
	static GameObject Shadowed(string name, GameObject parent)
	{
		GameObject go = Boot.Make(name, parent, typeof(GUIText));
		Text("shadow", go);
		return go;
	}

	static Texture2D Tex(string name) { return new Texture2D { name = name }; }
}
