using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene "Game" as the run needs it: the "Sprite" with
/// SpriteScript, its ramp, the ground, the sky spawners, the camera, the HUD, and the prefabs the run loads.
/// Use: World.BootToIntro(); GameScene.Equip(...); GameScene.Register(); GameScene.Load(); GameScene.RunToRamp().
/// Not registered here (around the run): Prefabs/UI/scoreBoard, spin, PAUSE, shopIG.
/// </summary>
public static class GameScene
{
	// Gear prefab names Equip writes into "stuff" and Register registers.
	public const string Glider = "glider", Sled = "sled", Booster = "booster";
	// The ramp: its top is at RampTop, from x -40 to -8; the launch trigger "endRampe" stands at x EndRampeX.
	public const float RampTop = 5f, EndRampeX = -10f;

	public static SpriteScript Sprite { get { return World.Script<SpriteScript>("Sprite"); } }
	public static ground Ground { get { return Sprite.groundElement; } }
	public static Rigidbody Body { get { return Sprite.GetComponent<Rigidbody>(); } }

	/// <summary>Equipment prefs as the shops write them: type, the "stuff" fields, the four stat strings.</summary>
	public static void Equip(string type = "planeur", string glider = Glider, string sled = Sled, string booster = Booster,
		string item = "", string statPlaneur = "50,50,50,50", string statPuppet = "0", string statLuge = "0,0", string statBoost = "50,0,0")
	{
		PlayerPrefs.SetString("type", type);
		PlayerPrefs.SetString("stuff", glider + ",," + sled + "," + item + "," + booster);
		PlayerPrefs.SetString("statPlaneur", statPlaneur);
		PlayerPrefs.SetString("statPuppet", statPuppet);
		PlayerPrefs.SetString("statLuge", statLuge);
		PlayerPrefs.SetString("statBoost", statBoost);
	}

	/// <summary>Marks the run's tutorial hints as seen, so startAnimation hands control over at once.</summary>
	public static void SeenHints()
	{
		foreach (string k in new[] { "firstTimeGlider", "firstTimeBoost", "firstTimeRebond", "firstTimeHeat" })
			PlayerPrefs.SetInt(k, 1);
	}

	/// <summary>Registers the run's prefabs and the builder of scene "Game".</summary>
	public static void Register()
	{
		string[] pingus = { "pingu", "pinguPanda", "pinguTroll", "pinguPig", "pinguSuper", "pinguDodo", "pinguSushi" };
		foreach (string p in pingus)
			Host.RegisterPrefab("Prefabs/pinguGame/" + p, PinguPrefab(p));
		Host.RegisterPrefab("Prefabs/equipement/planeurs/" + Glider, Host.NewPrefab(Glider));
		GameObject sled = Host.NewPrefab(Sled);
		sled.AddComponent<Rigidbody>().isKinematic = true;
		Host.RegisterPrefab("Prefabs/equipement/luges/" + Sled, sled);
		GameObject booster = Host.NewPrefab(Booster);
		GameObject gfx = Boot.Make("missileGFX", booster);
		Boot.Make("fxMissile", gfx, typeof(Renderer));
		Host.RegisterPrefab("Prefabs/equipement/boosts/" + Booster, booster);

		GameObject help = Host.NewPrefab("helpPopup");
		help.AddComponent<GUITexture>();
		Boot.Make("text", help, typeof(GUIText));
		Boot.Make("bulle", help, typeof(GUITexture));
		GameObject close = Boot.Make("btClose", help, typeof(GUITexture));
		close.transform.localPosition = new Vector3(0.2f, 0.2f, 1);
		close.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Host.RegisterPrefab("Prefabs/UI/helpPopup", help);

		GameObject boosterIG = Host.NewPrefab("boosterIG");
		boosterIG.AddComponent<GUITexture>();
		Host.RegisterPrefab("Prefabs/UI/boosterIG", boosterIG);

		// The endings: each story plays for its time, then destroys itself (die waits for it).
		for (int i = 1; i <= 4; i++)
		{
			GameObject end = Host.NewPrefab("end" + i);
			end.SetActive(false);
			newStory story = end.AddComponent<newStory>();
			story.image1 = Boot.Make("image1", end);
			story.mat1 = Boot.Make("mat1", end, typeof(Renderer));
			story.time = 1f;
			end.SetActive(true);
			Host.RegisterPrefab("Prefabs/END/end" + i, end);
		}
		Host.RegisterScene("Game", Build);
	}

	/// <summary>Loads scene "Game" (the builder runs at once; Start runs at the next frame).</summary>
	public static void Load()
	{
		Host.SetScreen(960, 640);
		Host.Seed(7);
		Host.LoadScene("Game");
	}

	/// <summary>Runs the intro (missionSystem, then startAnimation) until the launch bar shows: the player has control.</summary>
	public static bool RunToRamp()
	{
		return Host.RunUntil(() => Sprite.barLaunch != null && Sprite.barLaunch.transform.localPosition.y == 1f, 600);
	}

	/// <summary>A screen point on no button, for launch taps and "elsewhere" releases.</summary>
	public static Vector2 Elsewhere { get { return new Vector2(480, 260); } }

	/// <summary>Taps the ramp until the speed reaches 5, then runs until the penguin flies.</summary>
	public static bool Launch()
	{
		for (int i = 0; i < 20 && Sprite.speed < 5f; i++)
			Host.TapAt(Elsewhere);
		return Host.RunUntil(() => Sprite.fly, 600);
	}

	// ---------------------------------------------------------------- the scene

	static GameObject Make(string name, GameObject parent, params Type[] components) { return Boot.Make(name, parent, components); }

	// An object whose scripts need their fields before Awake: built inactive, activated at the end of Build.
	static readonly List<GameObject> pending = new List<GameObject>();
	static GameObject Later(string name, GameObject parent = null)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		pending.Add(go);
		return go;
	}

	static Texture2D Tex(string name) { return (Texture2D)Resources.Load("game/" + name, typeof(Texture2D)); }
	static AudioClip Clip(string name) { return (AudioClip)Resources.Load("game/" + name, typeof(AudioClip)); }
	static Texture2D[] Texs(string name, int n)
	{
		Texture2D[] t = new Texture2D[n];
		for (int i = 0; i < n; i++) t[i] = Tex(name + i);
		return t;
	}

	// A GUI button: a GUITexture at a viewport point, a tenth of the screen wide.
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject b = Make(name, parent, typeof(GUITexture));
		b.transform.position = new Vector3(x, y, 1);
		b.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		return b;
	}

	static GameObject Text(string name, GameObject parent = null) { return Make(name, parent, typeof(GUIText)); }

	static GameObject PinguPrefab(string name)
	{
		GameObject p = Host.NewPrefab(name);
		p.AddComponent<Renderer>();
		pinguAnimator a = p.AddComponent<pinguAnimator>();
		a.listImage = Texs("run", 13);
		a.listImageFixe = Texs("fixe", 1);
		a.play = true;
		return p;
	}

	static void Build()
	{
		pending.Clear();
		Stage();
		GameObject sprite = SpriteObject();
		BuildGround(sprite);
		BuildSky(sprite);
		BuildCamera(sprite);
		SpriteFields(sprite.GetComponent<SpriteScript>());
		foreach (GameObject go in pending) go.SetActive(true);
		pending.Clear();
	}

	// Scene objects found by name: music, ground collider, HUD pieces, FX.
	static void Stage()
	{
		GameObject music = Later("MusicPlayer");
		music.AddComponent<AudioListener>();
		musicPlayer mp = music.AddComponent<musicPlayer>();
		mp.music1 = mp.music2 = mp.music3 = mp.music4 = mp.music5 = mp.music6 = mp.music7 =
			new[] { Clip("slow"), Clip("fast"), Clip("faster") };
		mp.speedCrossFade = 0.5f;

		Make("scrambleCamera", null);
		Make("CameraUI", null);
		Make("bonusIG", null).transform.position = new Vector3(0.4f, 0.9f, 2);
		Make("cloud0", null).transform.position = new Vector3(0, 20, 5);
		Make("cloud2", null).transform.position = new Vector3(0, 25, 6);
		Make("ombre", null, typeof(ombre));
		Make("jaugeHeat", null, typeof(GUITexture));
		Make("aiguilleUI", null, typeof(GUITexture));
		Make("blocUI", null).transform.localPosition = new Vector3(-9, 0, 0);
		Make("altimetre", null);
		Make("warningAltitude", null, typeof(GUITexture), typeof(AudioSource), typeof(warningAltitude));

		GameObject money = Text("moneyText");
		money.transform.position = new Vector3(0.07f, 0.95f, 1);
		Text("moneyShadow", money);

		GameObject fx = Make("speedEffect", null, typeof(Renderer));
		speedEffect se = fx.AddComponent<speedEffect>();
		se.parentObject = Make("speedEffectParent", null).transform;
		se.listImage = Texs("speed", 2);
		se.totalCells = 2;

		// The level's own ground: "solCollider" with the slide sound (its Rigidbody field is set in SpriteObject).
		GameObject sol = Make("solCollider", null, typeof(BoxCollider), typeof(AudioSource), typeof(sliding));
		sol.transform.position = new Vector3(0, -0.5f, 0);
		sol.GetComponent<BoxCollider>().size = new Vector3(400, 1, 10);
	}


	// "Sprite" (SpriteScript, Rigidbody, ConstantForce, a collider, AudioSource) half a unit above the ramp, and the ramp.
	static GameObject SpriteObject()
	{
		GameObject sprite = Make("Sprite", null, typeof(Rigidbody), typeof(ConstantForce), typeof(BoxCollider), typeof(AudioSource));
		sprite.transform.position = new Vector3(-25, RampTop + 0.5f, 0);
		sprite.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
		Rigidbody rb = sprite.GetComponent<Rigidbody>();
		rb.useGravity = false;   // the code applies gravity itself, through ConstantForce.force.y
		rb.drag = 0.5f;          // the only braking of a slide on the plain physics (no friction)
		Make("SpritePivot", sprite, typeof(troughtThing));
		sprite.AddComponent<SpriteScript>();
		GameObject.Find("solCollider").GetComponent<sliding>().sprite = rb;

		// The raycast 1 unit down must hit the ramp; the pivot goes to the hit point and the sprite to spriteFixation.
		GameObject ramp = Make("rampe", null, typeof(BoxCollider), typeof(rampe));
		ramp.transform.position = new Vector3(-24, RampTop - 5, 0);
		ramp.GetComponent<BoxCollider>().size = new Vector3(32, 10, 4);
		GameObject end = Make("endRampe", null, typeof(BoxCollider));
		end.transform.position = new Vector3(EndRampeX, RampTop + 1, 0);
		end.GetComponent<BoxCollider>().size = new Vector3(1, 4, 4);
		end.GetComponent<BoxCollider>().isTrigger = true;
		return sprite;
	}

	// "ground": tiles, fuel cans, obstacles, flags, the obstacle pointer.
	static void BuildGround(GameObject sprite)
	{
		GameObject g = Make("ground", null);
		ground gr = g.AddComponent<ground>();
		gr.sprite = sprite.GetComponent<SpriteScript>();
		gr.obSprite = sprite;
		gr.bloc = new[] { Host.NewPrefab("bloc0"), Host.NewPrefab("bloc1") };
		gr.background = new[] { Host.NewPrefab("bkg0"), Host.NewPrefab("bkg1") };
		gr.backgroundM = new[] { Host.NewPrefab("bkgM0"), Host.NewPrefab("bkgM1") };
		gr.backgroundN = new[] { Host.NewPrefab("bkgN0"), Host.NewPrefab("bkgN1") };
		gr.blocWidth = gr.bkgWidth = gr.bkgWidthM = gr.bkgWidthN = 60;
		gr.obstacles = new[] { Obstacle("petiteMontagne"), SnowmanPrefab(), Obstacle("grandeMontagne"), Obstacle("petitIceberg"), Obstacle("grandIceberg") };
		gr.distObstacles = new[] { 1000, 2000, 3000, 4000, 5000 };
		gr.cibleObstacles = Texs("cible", 5);
		gr.cibleOb = Make("cibleOb", null, typeof(Renderer));
		GameObject can = Host.NewPrefab("bidon");
		can.AddComponent<bidon>();
		can.AddComponent<BoxCollider>().isTrigger = true;
		gr.bidonFuel = can;
		gr.flag = Make("flag", null);
		gr.flagFlotte = Make("flagFlotte", null);
		gr.sol = GameObject.Find("solCollider");
		gr.ombre = GameObject.Find("ombre").transform;
		Make("objectDistance", null, typeof(GUITexture));
		Make("cibleur", null);
		Make("distancerText", null, typeof(TextMesh));
	}

	/// <summary>An obstacle prefab: a parent named by kind (petiteMontagne, grandeMontagne, petitIceberg, grandIceberg)
	/// and its child collider "obstacle" with SimpleFracture, standing 10 high on the ground.</summary>
	public static GameObject Obstacle(string kind)
	{
		GameObject o = Host.NewPrefab(kind);
		GameObject c = Make("obstacle", o, typeof(BoxCollider), typeof(Renderer), typeof(SimpleFracture));
		c.transform.localPosition = new Vector3(0, 5, 0);
		c.GetComponent<BoxCollider>().size = new Vector3(3, 10, 4);
		return o;
	}

	static GameObject SnowmanPrefab()
	{
		GameObject o = Host.NewPrefab("snowmanObstacle");
		o.AddComponent<AudioSource>();
		snowman s = o.AddComponent<snowman>();
		s.children = Make("snowman", o, typeof(BoxCollider), typeof(Renderer));
		s.children.GetComponent<BoxCollider>().isTrigger = true;
		s.children.transform.localPosition = new Vector3(0, 1, 0);
		s.brokenImage = Tex("snowmanBroken");
		s.soundSplash = Clip("splash");
		return o;
	}

	// "decor" and its spawners (they start on isFlying): coins, clouds, albatross, mammoth, snow.
	static void BuildSky(GameObject sprite)
	{
		GameObject decor = Make("decor", null);

		GameObject coin = Host.NewPrefab("coin");
		coin.AddComponent<objectMover>();
		coin.AddComponent<BoxCollider>().isTrigger = true;
		Make("moneyGenerator", decor, typeof(moneyGenerator)).GetComponent<moneyGenerator>().coin = coin;

		GameObject cloud = Host.NewPrefab("cloud");
		cloud.AddComponent<Renderer>();
		cloud.AddComponent<cloudMover>();
		Make("cloudGenerator", decor, typeof(cloudGenerator)).GetComponent<cloudGenerator>().cloud = new[] { cloud };

		albatrossGenerator ag = Make("albatrossGenerator", decor, typeof(albatrossGenerator)).GetComponent<albatrossGenerator>();
		ag.obAlbatross = Albatross("albatross", "colliderAlbatross", "colliderCarte");
		ag.obAlbatrossDiamant = Albatross("albatrossDiamant", "colliderAlbatrossDiamant", "colliderDiamant");

		GameObject mammoth = Host.NewPrefab("mammouth");
		mammoth.AddComponent<AudioSource>();
		mammoth.AddComponent<mammouthMover>().soundMammuth = Clip("mammuth");
		Trigger("colliderMammouth", mammoth);
		Trigger("colliderBallon", mammoth);
		GameObject mg = Later("mammouthGenerator", decor);
		mammouthGenerator m = mg.AddComponent<mammouthGenerator>();
		m.obMammouth = mammoth;
		m.cibleur = Make("cibleurMammouth", null);
		Make("target", m.cibleur, typeof(GUITexture));

		GameObject snowGo = Make("snow", decor, typeof(ParticleSystem));
		snowGo.AddComponent<snow>().sprite = sprite;
	}

	static GameObject Albatross(string name, string bird, string card)
	{
		GameObject a = Host.NewPrefab(name);
		albatrossMover mover = a.AddComponent<albatrossMover>();
		mover.albatrossMaterial = Make("gfx", a, typeof(Renderer));
		mover.colliderMouette = Trigger(bird, a).GetComponent<Collider>();
		mover.colliderCarte = Trigger(card, a).GetComponent<Collider>();
		return a;
	}

	// A trigger collider with a flip-book (changeAnimation is broadcast to it on a hit).
	static GameObject Trigger(string name, GameObject parent)
	{
		GameObject t = Make(name, parent, typeof(BoxCollider), typeof(Renderer));
		t.GetComponent<BoxCollider>().isTrigger = true;
		t.GetComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		animator a = t.AddComponent<animator>();
		a.listImage = Texs(name, 2);
		a.listImage2 = Texs(name + "Hit", 2);
		a.totalCells = 2;
		return t;
	}

	// The Main Camera under "scrambleCamera" once the run starts, with SmoothFollow on the Sprite.
	static void BuildCamera(GameObject sprite)
	{
		GameObject cam = Later("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(-25, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		SmoothFollow follow = cam.AddComponent<SmoothFollow>();
		follow.target = sprite.transform;
		follow.speedFX = Make("speedFX", null);
		follow.fx1 = Make("fx1", follow.speedFX, typeof(Spine.Unity.SkeletonAnimation), typeof(alphaSp));
		follow.fx2 = Make("fx2", follow.speedFX, typeof(Spine.Unity.SkeletonAnimation), typeof(alphaSp));
		follow.fx3 = Make("fx3", follow.speedFX, typeof(Spine.Unity.SkeletonAnimation), typeof(alphaSp));
		follow.overSpeedEffect = Make("overSpeedEffect", null);
		follow.snowParticleSystem = Make("snowFollow", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
	}

	// The missionSystem HUD: its Start shows the tip, sets missions and challenge, then starts startAnimation.
	static missionSystem MissionHud(SpriteScript main)
	{
		GameObject holder = Make("missionHolder", null);
		holder.transform.position = new Vector3(1f, 0.5f, 0);
		GameObject go = Later("missionSystem", holder);
		missionSystem ms = go.AddComponent<missionSystem>();
		ms.main = main;
		ms.btOpen = Button("btMission", null, 0.95f, 0.6f);
		ms.btOpenChallenge = Button("btChallenge", null, 0.95f, 0.45f);
		ms.txChallengeDone = Tex("challengeDone");
		ms.blocMissions = Make("blocMissions", go);
		ms.blocChallenge = Make("blocChallenge", go);
		ms.imgOpen = Tex("open");
		ms.imgClose = Tex("close");
		ms.blocs = new GameObject[3];
		ms.jauges = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			ms.blocs[i] = Make("bloc" + i, ms.blocMissions);
			Text("descr", ms.blocs[i]);
			Make("p", ms.blocs[i], typeof(GUITexture));
			Text("gainMission", ms.blocs[i]);
			ms.jauges[i] = Make("jauge" + i, ms.blocs[i]);
		}
		ms.blocBarreChallenge = new GameObject[2];
		ms.jaugesChallenge = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			ms.blocBarreChallenge[i] = Make("barreChallenge" + i, ms.blocChallenge);
			Text("descr", ms.blocBarreChallenge[i]);
			ms.jaugesChallenge[i] = Make("jaugeChallenge" + i, ms.blocChallenge);
		}
		ms.imgNotDone = Tex("notDone");
		ms.imgDone = Tex("done");
		ms.blocScale = Make("blocScale", go);
		ms.blocCentered = Make("blocCentered", go);
		GameObject pop = Host.NewPrefab("popInfo");
		Make("descr", pop, typeof(GUIText));
		ms.popInfo = pop;
		ms.fadeIG = Make("fadeIG", null, typeof(GUITexture));
		ms.bulleChallenge = Make("bulleChallenge", go, typeof(bulleChallenge));
		ms.texBulle = Tex("bulle");
		ms.texteBulle = Text("texteBulle", ms.bulleChallenge).GetComponent<GUIText>();
		ms.bulle = Make("bulle", ms.bulleChallenge, typeof(GUITexture)).GetComponent<GUITexture>();
		return ms;
	}

	// Every SpriteScript inspector field the run dereferences.
	static void SpriteFields(SpriteScript s)
	{
		GameObject stick = Make("joystick", null, typeof(GUITexture));
		stick.transform.position = new Vector3(0.12f, 0.2f, 1);
		stick.transform.localScale = new Vector3(0.2f, 0.3f, 1);
		s.obJoystick = stick;
		s.joy = stick.AddComponent<Joystick>();

		s.HEART = Button("heartRevive", null, 0.5f, 0.6f);
		s.HEART.GetComponent<GUITexture>().enabled = false;
		s.missionSystemScript = MissionHud(s);
		s.missionSystem = s.missionSystemScript.gameObject;
		s.btMission = s.missionSystemScript.btOpen;
		s.btPause = Button("bt_pause", Make("pauseGroup", null), 0.05f, 0.9f);
		s.btJump = Button("bt_jump", null, 0.85f, 0.4f);
		s.btJump.GetComponent<GUITexture>().enabled = false;
		s.FXJump = Button("FXJump", null, 0.85f, 0.4f);
		s.FXJump.GetComponent<GUITexture>().enabled = false;
		s.btBoost = Button("btBoost", null, 0.9f, 0.15f);
		s.btBoostUnpressed = Tex("boostUp");
		s.btBoostPressed = Tex("boostDown");
		s.btPlus = Button("btPlus", null, 0.2f, 0.95f);
		s.btPlusDiamond = Button("btPlusDiamond", null, 0.3f, 0.95f);
		s.gfxPlusMoney = s.btPlus.GetComponent<GUITexture>();
		s.gfxPlusDiamond = s.btPlusDiamond.GetComponent<GUITexture>();

		s.blocDistance = Make("blocDistance", null);
		s.objectCibleur = GameObject.Find("objectDistance");
		s.blocPropeller = Make("blocPropeller", null);
		s.blocBoost = Make("blocBoost", null);
		s.barLaunch = Make("barLaunch", Make("launchHolder", null));
		s.barPower = Make("barPower", s.barLaunch);
		s.maxPower = Make("maxPower", s.barLaunch, typeof(Renderer));
		s.maxPower.GetComponent<Renderer>().enabled = false;
		s.blocHeat = Make("blocHeat", null);
		s.aiguilleHeat = Make("aiguilleHeat", s.blocHeat);
		s.materialFondHeat = Make("fondHeat", s.blocHeat, typeof(Renderer));
		s.finger = Make("finger", null, typeof(GUITexture));
		s.txtTapote = Text("txtTapote");

		s.decor = GameObject.Find("decor");
		s.groundElement = World.Script<ground>("ground");
		s.spritePivot = s.transform.Find("SpritePivot").gameObject;
		s.rampe = GameObject.Find("rampe");
		s.pivot = Make("pivot", null).transform;
		s.spriteFixation = Make("spriteFixation", s.pivot.gameObject).transform;
		s.spriteFixation.localPosition = new Vector3(0, 0.5f, 0);

		s.jaugeBooster = Make("jaugeBooster", s.blocBoost);
		s.propellerText = Make("propellerText", s.blocPropeller, typeof(TextMesh)).GetComponent<TextMesh>();
		s.speedFX = GameObject.Find("speedFX").transform;
		s.diamondText = Text("diamondText");
		Text("diamondShadow", s.diamondText);
		s.altText = Text("altText").GetComponent<GUIText>();
		s.speedText = Text("speedText").GetComponent<GUIText>();
		s.distText = Text("distText").GetComponent<GUIText>();
		s.leftPillar = Make("leftPillar", null);
		s.rightPillar = Make("rightPillar", null);
		s.tremplin = Make("tremplin", null);
		s.gfxPuppet = Make("gfxPuppet", s.spritePivot, typeof(Renderer));
		GameObject frottement = Host.NewPrefab("frottement");
		Make("frottementGfx", frottement, typeof(Renderer));
		s.frottement = frottement;
		s.pilierSpin = Make("pilierSpin", Make("spinHolder", null));
		s.pilierSpin.SetActive(false);
		s.textureBoosterIG = Texs("boosterIG", 3);
		s.soundTab = new AudioClip[20];
		for (int i = 0; i < s.soundTab.Length; i++) s.soundTab[i] = Clip("sound" + i);

		s.popupRevive = RevivePopup("popupRevive", "btYesRevive", "btNoRevive");
		s.btYesRevive = s.popupRevive.transform.Find("btYesRevive").gameObject;
		s.btNoRevive = s.popupRevive.transform.Find("btNoRevive").gameObject;
		s.reviveNb = Text("reviveNb", s.popupRevive).GetComponent<GUIText>();
		s.popupReviveNoHeart = RevivePopup("popupReviveNoHeart", "btYesReviveNoHeart", "btNoReviveNoHeart");
		s.btYesReviveNoHeart = s.popupReviveNoHeart.transform.Find("btYesReviveNoHeart").gameObject;
		s.btNoReviveNoHeart = s.popupReviveNoHeart.transform.Find("btNoReviveNoHeart").gameObject;
		s.priceRevive = Text("priceRevive", s.popupReviveNoHeart).GetComponent<GUIText>();
		s.popupReviveIAP = RevivePopup("popupReviveIAP", "btYesReviveIAP", "btNoReviveIAP");
		s.btYesReviveIAP = s.popupReviveIAP.transform.Find("btYesReviveIAP").gameObject;
		s.btNoReviveIAP = s.popupReviveIAP.transform.Find("btNoReviveIAP").gameObject;
		s.priceReviveIAP = Text("priceReviveIAP", s.popupReviveIAP).GetComponent<GUIText>();
	}

	// A revive popup off screen (x -10; the game moves it to x 0.5 to show it), its Yes and No buttons as children.
	static GameObject RevivePopup(string name, string yes, string no)
	{
		GameObject p = Make(name, null, typeof(GUITexture));
		p.transform.position = new Vector3(-10, 0.5f, 1);
		GameObject y = Make(yes, p, typeof(GUITexture));
		y.transform.localPosition = new Vector3(-0.1f, -0.1f, 1);
		y.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		GameObject n = Make(no, p, typeof(GUITexture));
		n.transform.localPosition = new Vector3(0.1f, -0.1f, 1);
		n.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		return p;
	}
}
