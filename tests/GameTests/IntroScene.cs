using System;
using UnityEngine;

/// <summary>
/// The intro scene and the popup prefabs popupManager instantiates.
/// Buttons sit at distinct screen spots, none under the popups' buttons (centre of the screen).
/// </summary>
public static class IntroScene
{
	/// <summary>Registers the builder of scene "intro" and the popup prefabs.</summary>
	public static void Register()
	{
		RegisterPopups();
		Host.RegisterScene("intro", Build);
	}

	/// <summary>Boots as the player does, then loads the intro scene (its Start runs at the next frame).</summary>
	public static void Load()
	{
		World.BootToIntro();
		Register();
		Host.LoadScene("intro");
	}

	/// <summary>A button: GUITexture at viewport point (x, y), 0.08 of the screen wide and high.</summary>
	public static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject b = Boot.Make(name, parent, typeof(GUITexture));
		b.transform.localPosition = new Vector3(x, y, 1);
		b.transform.localScale = new Vector3(0.08f, 0.08f, 1);
		return b;
	}

	static Texture2D Tex(string name)
	{
		return (Texture2D) Resources.Load("images/UI/intro/" + name, typeof(Texture2D));
	}

	/// <summary>The scene: Main Camera with intro, fade, DECOR, the menu buttons and the two panels.</summary>
	public static void Build()
	{
		GameObject cam = Boot.MainCamera();
		Boot.Fade();
		GameObject decor = Boot.Make("DECOR", null);
		Boot.Make("record", decor, typeof(GUITexture), typeof(routineRecord));

		intro menu = cam.AddComponent<intro>();
		menu.sonOn = Tex("sonOn");
		menu.sonOff = Tex("sonOff");
		menu.tutoOn = Tex("tutoOn");
		menu.tutoOff = Tex("tutoOff");
		menu.acceleroOn = Tex("acceleroOn");
		menu.acceleroOff = Tex("acceleroOff");
		menu.soundPlay = (AudioClip) Resources.Load("sounds/play", typeof(AudioClip));

		menu.btPlay = Button("btPlay", null, 0.5f, 0.9f);
		menu.btSocial = Button("btSocial", null, 0.05f, 0.92f);
		menu.btOption = Button("btOption", null, 0.95f, 0.92f);
		menu.btClear = Button("bt_clear", null, 0.05f, 0.05f);
		menu.btCheat = Button("bt_cheat", null, 0.15f, 0.05f);
		menu.txtCheat = Boot.Make("txtCheat", menu.btCheat, typeof(GUIText)).GetComponent<GUIText>();
		menu.btRateMe = Button("btCoeur", null, 0.55f, 0.05f);
		menu.btLike = Button("btPouce", null, 0.65f, 0.05f);
		menu.btLoterie = Button("BTloterie", null, 0.85f, 0.05f);
		menu.voucher = Boot.Make("voucher", null);
		menu.voucher.transform.position = new Vector3(1.5f, 0.05f, 1);
		menu.btVoucher = Button("BTvoucher", null, 0.95f, 0.05f);

		menu.bulleLike = Boot.Make("bulleLike", null);
		menu.bulleLike.transform.position = new Vector3(0.65f, 0.15f, 1);
		menu.txtBulleLike = Boot.Make("txtBulleLike", menu.bulleLike, typeof(GUIText)).GetComponent<GUIText>();
		menu.diamondLike = Boot.Make("diamondLike", menu.bulleLike, typeof(GUITexture)).GetComponent<GUITexture>();

		// Social panel on the left, option panel on the right; intro.Start hides their buttons.
		menu.uiSocial = Boot.Make("uiSocial", null);
		Boot.Make("bg_socialbar", menu.uiSocial, typeof(GUITexture)).transform.localScale = new Vector3(0.1f, 0.6f, 1);
		menu.listBtSocial = new[]
		{
			Button("btFacebook", menu.uiSocial, 0.05f, 0.8f),
			Button("btTwitter", menu.uiSocial, 0.05f, 0.7f),
			Button("btGamecenter", menu.uiSocial, 0.05f, 0.6f),
		};
		menu.uiOption = Boot.Make("uiOption", null);
		Boot.Make("bg_option", menu.uiOption, typeof(GUITexture)).transform.localScale = new Vector3(0.1f, 0.6f, 1);
		menu.listBtOption = new[]
		{
			Button("btSon", menu.uiOption, 0.95f, 0.8f),
			Button("btTuto", menu.uiOption, 0.95f, 0.7f),
			Button("btAccelero", menu.uiOption, 0.95f, 0.6f),
		};
	}

	static void Texts(GameObject parent, params string[] names)
	{
		foreach (string n in names)
			Boot.Make(n, parent, typeof(GUIText));
	}

	/// <summary>
	/// Registers every popup prefab popupManager.setPopup instantiates (Prefabs/UI/...). Around the popup's
	/// centre (0.5, 0.5): btYes at +0.15/-0.2, btNo at -0.15/-0.2, btCloseInfo at +0.2/+0.2, encartCode at 0/+0.05,
	/// btBuyInPopup at 0/-0.1, btVote1/btVote2 at -/+0.15, -0.05.
	/// </summary>
	public static void RegisterPopups()
	{
		foreach (string name in new[] { "popup", "popup2", "popupRent", "popupQuitGame", "popupVideoDoubleCoin", "popupPromo",
			"popupVoucher", "popupTilt", "popupLoterie", "popupLoterieOK", "popupVideoBooster", "popupChallenge",
			"popupChallengeAllready", "popupChallengeDone", "popup3" })
		{
			GameObject p = Host.NewPrefab(name);
			Button("btYes", p, 0.15f, -0.2f);
			Button("btNo", p, -0.15f, -0.2f);
			if (!name.StartsWith("popupChallenge"))
				Texts(p, "texte_popup_T");
			if (name == "popupVoucher")
			{
				Button("encartCode", p, 0, 0.05f).transform.localScale = new Vector3(0.3f, 0.08f, 1);
				Texts(p, "texte_code");
			}
			if (name == "popupTilt")
				Texts(p, "texte_bt1", "texte_bt2");
			if (name.StartsWith("popupLoterie"))
				Texts(p, "texte_popup_Titre");
			if (name == "popupVideoBooster")
			{
				Boot.Make("decorPopup", p, typeof(GUITexture));
				GameObject bloc = Boot.Make("blocBuy", p);
				Texts(bloc, "pricePopup0", "texte_popup_2");
				Button("btBuyInPopup", bloc, 0, -0.1f);
			}
			if (name.StartsWith("popupChallenge"))
			{
				if (name != "popupChallengeDone")
				{
					Boot.Make("coin1", p, typeof(GUITexture));
					Texts(p, "prixChallenge");
				}
				Boot.Make("coin2", p, typeof(GUITexture));
				Texts(p, "challenge1", "challenge2", "gainChallenge");
			}
			if (name == "popup3")
				Texts(p, "priceMiniGame");
			Host.RegisterPrefab("Prefabs/UI/" + name, p);
		}

		GameObject igloo = Host.NewPrefab("popupIgloo");
		Button("btNo", igloo, -0.15f, -0.2f);
		for (int i = 1; i <= 2; i++)
		{
			GameObject vote = Button("btVote" + i, igloo, i == 1 ? -0.15f : 0.15f, -0.05f);
			Boot.Make("diams", vote, typeof(GUITexture));
			Texts(vote, "price" + i, "texte" + i);
		}
		Texts(igloo, "texte_inf_vote");
		Host.RegisterPrefab("Prefabs/UI/popupIgloo", igloo);

		GameObject info = Host.NewPrefab("popupInfo");
		Button("btCloseInfo", info, 0.2f, 0.2f);
		Texts(info, "texte_popup_T");
		Host.RegisterPrefab("Prefabs/UI/popupInfo", info);
	}
}
