using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mini-game scenes ("jackpot", "memory", "pickaxe") and the card-memory object, with the objects, inspector
/// fields and prefabs their scripts look up.
/// </summary>
public static class MiniGameScenes
{
	/// <summary>Face names of the jackpot reels, set before the scene loads (8 faces: one every 45 degrees).</summary>
	public static string[] JackpotFaces = { "piece", "bourse", "coffre", "piece", "bourse", "coffre", "piece", "bourse" };

	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		return Boot.Make(name, parent, components);
	}

	static Texture2D Tex(string name)
	{
		return (Texture2D) Resources.Load("minigames/" + name, typeof(Texture2D));
	}

	static AudioClip[] Sounds(int n)
	{
		AudioClip[] clips = new AudioClip[n];
		for (int i = 0; i < n; i++)
			clips[i] = (AudioClip) Resources.Load("sounds/minigame" + i, typeof(AudioClip));
		return clips;
	}

	static GUIText Text(string name, GameObject parent)
	{
		return Make(name, parent, typeof(GUIText)).GetComponent<GUIText>();
	}

	// A balance label with a shadow child, as the scripts mirror the text into the children.
	static GUIText Balance(string name)
	{
		GUIText t = Text(name, null);
		Text(name + "Ombre", t.gameObject);
		return t;
	}

	// A GUITexture at a viewport point, with a size (fraction of the screen) so that it can be hit.
	static GameObject Button(string name, GameObject parent, Vector3 local)
	{
		GameObject b = Make(name, parent, typeof(GUITexture));
		b.transform.localPosition = local;
		b.transform.localScale = new Vector3(0.2f, 0.1f, 1f);
		return b;
	}

	// The prefabs every mini-game shares: the flying coins, the mini-game music.
	static void SharedPrefabs()
	{
		foreach (string path in new[] { "Prefabs/UI/coin2DShop", "Prefabs/UI/coin2DJackpot" }) {
			GameObject coin = Host.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
			coin.AddComponent<GUITexture>();
			coin.AddComponent<AudioSource>();
			coin.AddComponent<goToMoneyShop>().soundMoney = (AudioClip) Resources.Load("sounds/coin", typeof(AudioClip));
			coin.transform.localScale = new Vector3(0.05f, 0.05f, 1f);
			Host.RegisterPrefab(path, coin);
		}
		GameObject music = Host.NewPrefab("musicMinigame");
		music.AddComponent<AudioSource>();
		Host.RegisterPrefab("Prefabs/musicMinigame", music);
	}

	// The scene objects every mini-game shares: the fade and the coin bar.
	static void SharedObjects()
	{
		Boot.Fade();
		GameObject bar = Make("coinBarre", null, typeof(GUITexture), typeof(UIcoinEffect));
		bar.transform.position = new Vector3(0.1f, 0.9f, 5f);
		bar.transform.localScale = new Vector3(0.05f, 0.05f, 1f);
	}

	// Root of a result popup: the home button is named "btYes" (the popups fade to the map only for that name).
	static GameObject PopupRoot(string name, out GameObject btHome)
	{
		GameObject root = Host.NewPrefab(name);
		btHome = Button("btYes", root, new Vector3(0f, -0.3f, 0f));
		btHome.GetComponent<GUITexture>().enabled = false;
		return root;
	}

	// ---------- jackpot ----------

	/// <summary>Registers the "jackpot" scene and the prefabs it loads.</summary>
	public static void RegisterJackpot()
	{
		SharedPrefabs();
		GameObject btHome;
		GameObject popup = PopupRoot("popup_jackpot", out btHome);
		popupJackpot pj = popup.AddComponent<popupJackpot>();
		pj.btHome = btHome;
		pj.titre = Text("titre", popup);
		pj.moneyText = Text("moneyText", popup);
		pj.moneyOmbreText = Text("moneyOmbreText", popup);
		pj.blocDiamond = Make("blocDiamond", popup);
		pj.diamondText = Text("diamondText", pj.blocDiamond);
		pj.diamondOmbreText = Text("diamondOmbreText", pj.blocDiamond);
		pj.blocTune = Make("blocTune", popup);
		pj.slot0 = Make("slot0", popup, typeof(GUITexture)).GetComponent<GUITexture>();
		pj.slot1 = Make("slot1", popup, typeof(GUITexture)).GetComponent<GUITexture>();
		pj.slot2 = Make("slot2", popup, typeof(GUITexture)).GetComponent<GUITexture>();
		pj.tasPiece = Tex("tasPiece");
		pj.bourse = Tex("bourse");
		pj.coffre = Tex("coffre");
		pj.gfxPiece = Make("gfxPiece", popup, typeof(GUITexture));
		Host.RegisterPrefab("prefabs/UI/popup_jackpot", popup);
		Host.RegisterScene("jackpot", JackpotScene);
	}

	/// <summary>Reel radius: the faces sit on a circle around the reel's x axis.</summary>
	public const float ReelRadius = 1f;

	static void JackpotScene()
	{
		GameObject cam = Boot.MainCamera();
		SharedObjects();

		GameObject tir = Make("tirette", null, typeof(BoxCollider));
		tir.transform.position = new Vector3(4f, 0f, 0f);
		tir.transform.localScale = new Vector3(1f, 2f, 1f);
		tir.SetActive(false);
		tir.AddComponent<tirette>().skel = tir.AddComponent<Spine.Unity.SkeletonAnimation>();
		tir.SetActive(true);

		GameObject go = new GameObject("jackpot");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		jackpotScript js = go.AddComponent<jackpotScript>();
		js.myCam = cam.GetComponent<Camera>();
		js.doigt = Make("doigt", go, typeof(Renderer));
		js.doigt.GetComponent<Renderer>().enabled = false;
		js.tabItem = (string[]) JackpotFaces.Clone();
		js.speed0 = 300f;
		js.speed1 = 400f;
		js.speed2 = 500f;
		js.tabSound = Sounds(3);
		js.moneyText = Balance("moneyText");
		js.diamondText = Balance("diamondText");
		js.txtPieceInfo = Make("txtPieceInfo", null, typeof(TextMesh)).GetComponent<TextMesh>();
		js.txtBourseInfo = Make("txtBourseInfo", null, typeof(TextMesh)).GetComponent<TextMesh>();
		js.txtCoffreInfo = Make("txtCoffreInfo", null, typeof(TextMesh)).GetComponent<TextMesh>();
		js.txtDiamondInfo = Make("txtDiamondInfo", null, typeof(TextMesh)).GetComponent<TextMesh>();

		// Three reels; face n is a small box turned n*45 degrees about the reel's x axis. A collider at the front
		// of each reel (a still body, so that it gets OnCollisionStay) reads the face resting against it.
		js.jackpot = new GameObject[3];
		colliderJack[] cols = new colliderJack[3];
		int faces = js.tabItem.Length;
		for (int r = 0; r < 3; r++) {
			GameObject reel = Make("reel" + r, null);
			reel.transform.position = new Vector3(-2f + 2f * r, 0f, 0f);
			for (int n = 0; n < faces; n++) {
				float a = n * 2f * Mathf.PI / faces;
				GameObject face = Make("" + n, reel, typeof(BoxCollider));
				face.transform.localPosition = new Vector3(0f, Mathf.Sin(a) * ReelRadius, -Mathf.Cos(a) * ReelRadius);
				face.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			}
			js.jackpot[r] = reel;
			GameObject col = Make("col" + (r + 1), null, typeof(BoxCollider));
			col.transform.position = new Vector3(-2f + 2f * r, 0f, -ReelRadius);
			col.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Rigidbody rb = col.AddComponent<Rigidbody>();
			rb.useGravity = false;
			rb.constraints = RigidbodyConstraints.FreezeAll;
			cols[r] = col.AddComponent<colliderJack>();
		}
		js.col1 = cols[0];
		js.col2 = cols[1];
		js.col3 = cols[2];
		go.SetActive(true);
	}

	// ---------- memory (shovel memory) ----------

	/// <summary>Registers the "memory" scene and the prefabs it loads.</summary>
	public static void RegisterMemory()
	{
		SharedPrefabs();
		foreach (string item in new[] { "chaussure", "coffre", "tasPiece", "ticket", "piece" }) {
			GameObject tas = Host.NewPrefab(item);
			tas.AddComponent<Renderer>();
			Host.RegisterPrefab("prefabs/MEMORY/" + item, tas);
		}
		GameObject btHome;
		GameObject popup = PopupRoot("popup_memory", out btHome);
		popupMemory pm = popup.AddComponent<popupMemory>();
		pm.btHome = btHome;
		pm.posObject = new[] { "0", "-0.1,0.1", "-0.2,0,0.2", "-0.3,-0.1,0.1,0.3" };
		pm.titre = Text("titre", popup);
		pm.blocMoney = Make("blocMoney", popup);
		pm.moneyText = Text("moneyText", pm.blocMoney);
		pm.moneyOmbreText = Text("moneyOmbreText", pm.blocMoney);
		pm.gfxPiece = Make("gfxPiece", pm.blocMoney, typeof(GUITexture));
		pm.blocTicket = Make("blocTicket", popup);
		pm.ticketText = Text("ticketText", pm.blocTicket);
		pm.ticketOmbreText = Text("ticketOmbreText", pm.blocTicket);
		// The found items wait off-screen until the popup places them.
		pm.coffre = Make("coffre", popup, typeof(GUITexture));
		pm.piece = Make("piece", popup, typeof(GUITexture));
		pm.tasPiece = Make("tasPiece", popup, typeof(GUITexture));
		pm.carte = Make("carte", popup, typeof(GUITexture));
		foreach (GameObject g in new[] { pm.coffre, pm.piece, pm.tasPiece, pm.carte })
			g.transform.localPosition = new Vector3(0f, 10f, 0f);
		Host.RegisterPrefab("prefabs/UI/popup_memory", popup);
		Host.RegisterScene("memory", MemoryScene);
	}

	/// <summary>World position of the memory slot n ("0".."8"), a 3 by 3 grid.</summary>
	public static Vector3 MemorySlot(int n)
	{
		return new Vector3(-2f + 2f * (n % 3), 2f - 2f * (n / 3), 5f);
	}

	static void MemoryScene()
	{
		SharedObjects();
		for (int n = 0; n < 9; n++) {
			GameObject slot = Make("" + n, null, typeof(Renderer), typeof(BoxCollider));
			slot.transform.position = MemorySlot(n);
			slot.transform.localScale = new Vector3(1.5f, 1.5f, 0.2f);
		}
		GameObject cam = Boot.MainCamera();
		cam.SetActive(false);
		memoryScript ms = cam.AddComponent<memoryScript>();
		ms.listPelle = new GameObject[3];
		for (int i = 0; i < 3; i++)
			ms.listPelle[i] = Button("pelle" + i, null, new Vector3(0.7f + 0.1f * i, 0.9f, 5f));
		ms.texturePellePleine = Tex("pellePleine");
		ms.texturePelleVide = Tex("pelleVide");
		ms.moneyText = Balance("moneyText");
		ms.diamondText = Balance("diamondText");
		ms.animPelle = Host.NewPrefab("animPelle");
		ms.animPelle.AddComponent<Renderer>();
		ms.pelleDie = Button("pelleDie", null, new Vector3(0.5f, 0.5f, 6f));
		ms.imgPelleNormal = Tex("pelleNormal");
		ms.imgPelleCasse = Tex("pelleCasse");
		ms.tabSound = Sounds(5);
		cam.SetActive(true);
	}

	// ---------- pickaxe ----------

	/// <summary>The items a broken block can hold (prefabs/PICKAXE/...).</summary>
	public static readonly string[] PickaxeItems = { "piece", "coffre", "ticket", "thermo", "plume", "seche" };

	/// <summary>Registers the "pickaxe" scene and the prefabs it loads.</summary>
	public static void RegisterPickaxe()
	{
		SharedPrefabs();
		foreach (string item in PickaxeItems) {
			GameObject loot = Host.NewPrefab(item);
			loot.AddComponent<Renderer>();
			Host.RegisterPrefab("prefabs/PICKAXE/" + item, loot);
		}
		GameObject btHome;
		GameObject popup = PopupRoot("popup_pickaxe", out btHome);
		popupPickaxe pp = popup.AddComponent<popupPickaxe>();
		pp.btHome = btHome;
		pp.titre = Text("titre", popup);
		pp.blocMoney = Make("blocMoney", popup);
		pp.moneyText = Text("moneyText", pp.blocMoney);
		pp.moneyOmbreText = Text("moneyOmbreText", pp.blocMoney);
		pp.coffre = Make("coffre", popup, typeof(GUITexture));
		pp.piece = Make("piece", popup, typeof(GUITexture));
		pp.carte = Make("carte", popup, typeof(GUITexture));
		pp.thermo = Make("thermo", popup, typeof(GUITexture));
		pp.plume = Make("plume", popup, typeof(GUITexture));
		pp.seche = Make("seche", popup, typeof(GUITexture));
		foreach (GameObject g in new[] { pp.coffre, pp.piece, pp.carte, pp.thermo, pp.plume, pp.seche })
			g.transform.localPosition = new Vector3(0f, 10f, 0f);
		pp.gfxPiece = Make("gfxPiece", pp.piece, typeof(GUITexture));
		pp.gfxPieceCoffre = Make("gfxPieceCoffre", pp.coffre, typeof(GUITexture));
		pp.txtPiece = Text("txtPiece", pp.piece);
		pp.txtOmbrePiece = Text("txtOmbrePiece", pp.piece);
		pp.txtCoffre = Text("txtCoffre", pp.coffre);
		pp.txtOmbreCoffre = Text("txtOmbreCoffre", pp.coffre);
		Host.RegisterPrefab("prefabs/UI/popup_pickaxe", popup);
		Host.RegisterScene("pickaxe", PickaxeScene);
	}

	static void PickaxeScene()
	{
		SharedObjects();
		GameObject bloc = Make("BLOC", null, typeof(Renderer), typeof(BoxCollider));
		bloc.transform.localScale = new Vector3(3f, 3f, 3f);
		GameObject cam = Boot.MainCamera();
		cam.SetActive(false);
		pickaxeScript ps = cam.AddComponent<pickaxeScript>();
		ps.BLOC = bloc;
		ps.ombreCube = Make("ombreCube", null, typeof(Renderer));
		ps.objectPlacement = Make("objectPlacement", null);
		ps.objectPlacement.transform.position = new Vector3(0f, 0f, 2f);
		ps.cubeExplode = Host.NewPrefab("cubeExplode");
		ps.etatCube = new Texture2D[] { Tex("cube0"), Tex("cube1"), Tex("cube2") };
		ps.timerText = Text("timerText", null);
		ps.timerOmbreText = Text("timerOmbreText", null);
		ps.moneyText = Balance("moneyText");
		ps.diamondText = Balance("diamondText");
		ps.tabSound = Sounds(7);
		cam.SetActive(true);
	}

	// ---------- card memory (memory.cs; no scene named) ----------

	/// <summary>
	/// The card-pairs game in the current scene: the object carrying memory (also the main camera, looking at
	/// the cards laid out in the viewport square), "camera3D", the card model and the end screen. Two card faces
	/// per column and line: cols x lines cards, half as many face textures.
	/// </summary>
	public static memory CardMemory(int cols, int lines)
	{
		GameObject cam3D = Make("camera3D", null, typeof(Camera));
		cam3D.GetComponent<Camera>().enabled = false;

		GameObject model = Host.NewPrefab("carte");
		model.AddComponent<BoxCollider>();
		model.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		GameObject pivot = Make("pivot", model);
		pivot.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		Renderer face = Make("face", pivot, typeof(Renderer)).GetComponent<Renderer>();
		face.materials = new Material[] { new Material(), new Material() };
		Make("dos", pivot, typeof(Renderer));

		GameObject end = Host.NewPrefab("screenEnd");
		end.AddComponent<GUITexture>();
		screenEnd endScript = end.AddComponent<screenEnd>();
		endScript.scoreText = Text("scoreText", end);
		endScript.text1 = Text("text1", end);
		endScript.text2 = Text("text2", end);

		GameObject go = Make("memoryGame", null, typeof(Camera), typeof(AudioSource));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0.5f, 0.5f, -10f);
		go.GetComponent<Camera>().orthographicSize = 0.5f;
		go.SetActive(false);
		memory m = go.AddComponent<memory>();
		m.modelCarte = model;
		m.nb_colums = cols;
		m.nb_lines = lines;
		m.textures_char1 = new Texture[cols * lines / 2];
		for (int i = 0; i < m.textures_char1.Length; i++)
			m.textures_char1[i] = Tex("card" + i);
		m.textures_char2 = new Texture[0];
		m.textures_char3 = new Texture[0];
		m.textures_char4 = new Texture[0];
		m.textures_char5 = new Texture[0];
		m.textures_dos = Tex("cardBack");
		m.score_txt = Text("score", null);
		m.screenEnd = end;
		m.mesSons = Sounds(5);
		go.SetActive(true);
		return m;
	}
}
