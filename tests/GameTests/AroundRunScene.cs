using System;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>
/// Around the run in scene "Game": the prefabs
/// Prefabs/UI/shopIG, PAUSE, spin, scoreBoard and coin2DShop, the popups, and the scene objects GameScene does not
/// build ("fade", the HUD "coin", the spin button panel). Use after World.BootToIntro():
/// AroundRunScene.Register(); AroundRunScene.Load(); then GameScene.RunToRamp() (or PassShop() first when
/// playFirstTime > 0).
/// </summary>
public static class AroundRunScene
{
	// The booster shop's buttons (viewport points once the panel stands at its place, 0.46/0.495).
	public static readonly Vector2[] BuyAt = { new Vector2(0.21f, 0.6f), new Vector2(0.46f, 0.6f), new Vector2(0.71f, 0.6f) };

	public static shopIG Shop { get { GameObject s = GameObject.Find("shopIG"); return s != null ? s.GetComponent<shopIG>() : null; } }
	public static pause Pause { get { GameObject p = GameObject.Find("PAUSE(Clone)"); return p != null ? p.GetComponent<pause>() : null; } }
	public static spin Wheel { get { GameObject w = GameObject.Find("spin(Clone)"); return w != null ? w.GetComponent<spin>() : null; } }
	public static scoreBoard Board { get { GameObject b = GameObject.Find("scoreBoard(Clone)"); return b != null ? b.GetComponent<scoreBoard>() : null; } }

	public static GUITexture Gui(string name) { return GameObject.Find(name).GetComponent<GUITexture>(); }
	public static void Tap(string name) { Host.Tap(Gui(name)); }
	public static int Money { get { return PlayerPrefs.GetInt("money"); } }

	/// <summary>Registers scene "Game" (GameScene), the popups and the prefabs around the run.</summary>
	public static void Register()
	{
		GameScene.Register();
		IntroScene.RegisterPopups();
		Host.RegisterPrefab("Prefabs/UI/shopIG", ShopPrefab());
		Host.RegisterPrefab("Prefabs/UI/PAUSE", PausePrefab());
		Host.RegisterPrefab("Prefabs/UI/spin", SpinPrefab());
		Host.RegisterPrefab("Prefabs/UI/scoreBoard", ScoreBoardPrefab());
		GameObject coin = Host.NewPrefab("coin2DShop");
		coin.AddComponent<GUITexture>();
		coin.AddComponent<AudioSource>();
		coin.AddComponent<goToMoneyShop>().soundMoney = Clip("money");
		Host.RegisterPrefab("Prefabs/UI/coin2DShop", coin);
	}

	/// <summary>Loads scene "Game" and adds the objects around the run; Start runs at the next frame.</summary>
	public static void Load()
	{
		GameScene.Load();
		Boot.Fade();
		GameObject coin = Boot.Make("coin", null, typeof(GUITexture), typeof(UIcoinEffect));
		coin.transform.position = new Vector3(0.03f, 0.95f, 1);
		// The spin button panel waits below the screen; the wheel slides it up to y 0.25.
		GameObject panel = Boot.Make("spinPanel", null);
		panel.transform.position = new Vector3(0, -0.28f, 0);
		Button("bt_spin", panel, 0.5f, 0.1f);
		Boot.Make("nbSpin", panel, typeof(GUIText));
	}

	/// <summary>Equipment and hints as a seasoned player, registered and loaded.</summary>
	public static void Start()
	{
		GameScene.Equip();
		GameScene.SeenHints();
		Register();
		Load();
	}

	/// <summary>Waits for the booster shop to open, taps "nextShopIG", and runs until the player has control.</summary>
	public static bool PassShop()
	{
		Assert.True(WaitShopOpen(), "the booster shop never opened");
		Tap("nextShopIG");
		return GameScene.RunToRamp();
	}

	/// <summary>Runs until the booster shop stands at full height (it waits for the ads' answer first).</summary>
	public static bool WaitShopOpen()
	{
		return Host.RunUntil(() => Shop != null && Shop.transform.localScale.y == 1f, 300);
	}

	/// <summary>Launches and flies to x 15 (where the ground scrolls), on for the given time, then an obstacle ahead
	/// kills the penguin.</summary>
	public static void FlyAndCrash(float flight = 0f)
	{
		SpriteScript s = GameScene.Sprite;
		Assert.True(GameScene.Launch(), "the penguin never took off");
		Assert.True(Host.RunUntil(() => s.transform.position.x >= 15f, 200));
		Host.Seconds(flight);
		Assert.True(s.fly && !s.dead, "the flight ended before the obstacle");
		Vector3 p = s.transform.position;
		GameObject o = (GameObject)UnityEngine.Object.Instantiate(GameScene.Obstacle("petiteMontagne"), new Vector3(p.x + 2f, p.y - 5f, 1f), Quaternion.identity);
		o.name = "petiteMontagne";
		Assert.True(Host.RunUntil(() => s.dead, 5), "the obstacle did not kill");
	}

	/// <summary>The gear popupManager.rentStuff lends at the fifth session (shop items planeurs 12, luges 5, boosts 9),
	/// registered as GameScene registers the usual gear; returns the three asset names.</summary>
	public static string[] RegisterRentedGear()
	{
		parameterManager pm = World.Script<parameterManager>("parameterManager");
		string glider = (string)((Hashtable)pm.getShopData("planeurs")["12"])["asset"];
		string sled = (string)((Hashtable)pm.getShopData("luges")["5"])["asset"];
		string booster = (string)((Hashtable)pm.getShopData("boosts")["9"])["asset"];
		Host.RegisterPrefab("Prefabs/equipement/planeurs/" + glider, Host.NewPrefab(glider));
		GameObject s = Host.NewPrefab(sled);
		s.AddComponent<Rigidbody>().isKinematic = true;
		Host.RegisterPrefab("Prefabs/equipement/luges/" + sled, s);
		GameObject b = Host.NewPrefab(booster);
		Boot.Make("fxMissile", Boot.Make("missileGFX", b), typeof(Renderer));
		Host.RegisterPrefab("Prefabs/equipement/boosts/" + booster, b);
		return new[] { glider, sled, booster };
	}

	// ---------------------------------------------------------------- builders

	static Texture2D Tex(string name) { return (Texture2D)Resources.Load("aroundRun/" + name, typeof(Texture2D)); }
	static AudioClip Clip(string name) { return (AudioClip)Resources.Load("aroundRun/" + name, typeof(AudioClip)); }

	static GameObject Button(string name, GameObject parent, float x, float y, float size = 0.1f)
	{
		GameObject b = Boot.Make(name, parent, typeof(GUITexture));
		b.transform.localPosition = new Vector3(x, y, 1);
		b.transform.localScale = new Vector3(size, size, 1);
		return b;
	}

	static GameObject Text(string name, GameObject parent) { return Boot.Make(name, parent, typeof(GUIText)); }

	// shopIG: three booster columns (title, price, description, tilde, coin icon, buy button), gold and next.
	static GameObject ShopPrefab()
	{
		GameObject p = Host.NewPrefab("shopIG");
		p.AddComponent<AudioSource>();
		shopIG s = p.AddComponent<shopIG>();
		s.tabTitle = new GameObject[3];
		s.tabPrice = new GameObject[3];
		s.tabDescr = new GameObject[3];
		s.tabTilde = new GameObject[3];
		s.tabPiece = new GameObject[3];
		s.btBuy = new GameObject[3];
		GUITexture[] images = new GUITexture[3];
		for (int i = 0; i < 3; i++)
		{
			float x = BuyAt[i].x - 0.46f;
			s.tabTitle[i] = Text("title" + i, p);
			s.tabPrice[i] = Text("price" + i, p);
			s.tabDescr[i] = Text("descr" + i, p);
			s.tabTilde[i] = Button("tilde" + i, p, x, 0.25f, 0.05f);
			s.tabTilde[i].GetComponent<GUITexture>().enabled = false;
			s.tabPiece[i] = Button("piece" + i, p, x + 0.05f, 0.2f, 0.03f);
			s.btBuy[i] = Button("acheter" + i, p, x, BuyAt[i].y - 0.495f);
			images[i] = Button("imgBooster" + i, p, x, 0.3f, 0.08f).GetComponent<GUITexture>();
		}
		s.imgBooster1 = images[0];
		s.imgBooster2 = images[1];
		s.imgBooster3 = images[2];
		s.tabBooster1 = new[] { Tex("power1"), Tex("power2"), Tex("power3") };
		s.tabBooster2 = new[] { Tex("gravity1"), Tex("gravity2"), Tex("gravity3") };
		s.tabBooster3 = new[] { Tex("fuel1"), Tex("fuel2"), Tex("fuel3") };
		s.btAchatGold = Button("achatGold", p, -0.3f, -0.295f);
		s.btNext = Button("nextShopIG", p, 0.29f, -0.295f);
		s.textTitle = Text("textTitle", p).GetComponent<GUIText>();
		s.sonBuy = Clip("buy");
		s.videoTex = Tex("video");
		return p;
	}

	// PAUSE, made at the origin: its buttons stand at their own viewport points.
	static GameObject PausePrefab()
	{
		GameObject p = Host.NewPrefab("PAUSE");
		pause s = p.AddComponent<pause>();
		s.btPlay = Button("bt_play", p, 0.5f, 0.6f);
		s.btHome = Button("bt_home", p, 0.35f, 0.4f);
		s.btReplay = Button("bt_restart", p, 0.5f, 0.4f);
		s.btHelp = Button("bt_help", p, 0.65f, 0.4f);
		s.btSound = Button("bt_son", p, 0.8f, 0.4f);
		s.soundOn = Tex("soundOn");
		s.soundOff = Tex("soundOff");
		return p;
	}

	// spin: the wheel with its 8 slots (textures by name: gold rewards, losing slots, the heart at index 2 of the
	// heart list in gold3's rank, the diamond), the won-item block, the result text.
	static GameObject SpinPrefab()
	{
		GameObject p = Host.NewPrefab("spin");
		p.AddComponent<AudioSource>();
		spin s = p.AddComponent<spin>();
		s.wheel = Boot.Make("wheel", p);
		s.listItemSpin = new GameObject[8];
		for (int i = 0; i < 8; i++)
			s.listItemSpin[i] = Boot.Make("slot" + i, s.wheel, typeof(Renderer));
		Texture2D gold = Tex("spinitem_gold"), gold2 = Tex("spinitem_gold2"), gold3 = Tex("spinitem_gold3");
		s.listGoodItem1 = new[] { gold, gold2, Tex("heart") };
		s.listGoodItem2 = new[] { gold, gold2, gold3 };
		s.listBadItem = new[] { Tex("lose0"), Tex("lose1"), Tex("lose2"), Tex("lose3"), Tex("lose4") };
		s.diamond = Tex("diamond_seul");
		s.textWin = Boot.Make("textWin", p, typeof(TextMesh)).GetComponent<TextMesh>();
		s.blocItem = Boot.Make("blocItem", p, typeof(Renderer));
		Boot.Make("itemImage", s.blocItem, typeof(Renderer));
		return p;
	}

	// scoreBoard: the five stat blocks, the targets, and the buttons it finds by name.
	static GameObject ScoreBoardPrefab()
	{
		GameObject p = Host.NewPrefab("scoreBoard");
		scoreBoard s = p.AddComponent<scoreBoard>();
		s.pingu = Boot.Make("pinguScore", p);
		s.distance = Text("distance", p).GetComponent<GUIText>();
		s.textTotal = Text("textTotal", p).GetComponent<GUIText>();
		s.txt_vitesse = Text("txt_vitesse", p).GetComponent<GUIText>();
		s.txt_altitude = Text("txt_altitude", p).GetComponent<GUIText>();
		s.txt_vol = Text("txt_vol", p).GetComponent<GUIText>();
		s.txt_destruction = Text("txt_destruction", p).GetComponent<GUIText>();
		s.total_gain = Text("total_gain", p).GetComponent<GUIText>();
		s.listCible = new GUITexture[5];
		for (int i = 0; i < 5; i++)
		{
			s.listCible[i] = Button("cible" + i, p, -0.2f + 0.1f * i, -0.3f, 0.05f).GetComponent<GUITexture>();
			Boot.Make("cibleImage", s.listCible[i].gameObject, typeof(GUITexture));
		}
		s.tildeCible = Tex("tildeCible");
		s.textureFondRecord = Tex("fondRecord");
		s.timerIncremente = 0.2f;
		s.blocTotalDistance = StatBloc("blocTotalDistance", p, 0.3f);
		s.blocTotalVitesse = StatBloc("blocTotalVitesse", p, 0.2f);
		s.blocTotalAltitude = StatBloc("blocTotalAltitude", p, 0.1f);
		s.blocTotalTime = StatBloc("blocTotalTime", p, 0f);
		s.blocTotalDestruction = StatBloc("blocTotalDestruction", p, -0.1f);

		// btHome slides up to y 0.125; the replay group to y 0.085 (bt_replay and bt_video get their x then).
		GameObject home = Button("btHome", p, 0.3f, -0.7f);
		Boot.Make("notice", home, typeof(GUITexture)).GetComponent<GUITexture>().enabled = false;
		GameObject group = Boot.Make("replayGroup", p);
		group.transform.localPosition = new Vector3(0, -0.7f, 0);
		Button("bt_replay", group, 0f, 0f);
		Button("bt_video", group, -0.5f, 0f).GetComponent<GUITexture>().enabled = false;
		Button("bt_menu", p, -0.4f, 0.35f);
		Button("btFacebook", p, 0.4f, 0.35f);
		return p;
	}

	static GameObject StatBloc(string name, GameObject parent, float y)
	{
		GameObject b = Boot.Make(name, parent);
		b.transform.localPosition = new Vector3(0, y, 0);
		Boot.Make("coin", b, typeof(GUITexture), typeof(UIcoinEffect));
		Text("valeur", b);
		Text("label", b);
		Text("gain", b);
		Boot.Make("bloc", b, typeof(GUITexture));
		Boot.Make("record", b, typeof(GUITexture), typeof(routineRecord)).GetComponent<GUITexture>().enabled = false;
		return b;
	}
}
