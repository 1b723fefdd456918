using System;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class IntroTests
{
	// The intro scene as the boot leaves it, with prefs set before intro.Start runs; then the menu settles
	// (the social panel opens by itself after 0.6 s).
	static intro Open(Action prefs = null)
	{
		IntroScene.Load();
		if (prefs != null)
			prefs();
		Host.Seconds(2f);
		return World.Script<intro>("Main Camera");
	}

	// A tap on a button, then the 0.2 s press animation of intro or popupManager.
	static void Tap(string name)
	{
		Host.Tap(GameObject.Find(name).GetComponent<GUITexture>());
		Host.Seconds(0.3f);
	}

	static GUITexture Gui(string name)
	{
		return GameObject.Find(name).GetComponent<GUITexture>();
	}

	static string PopupText(string field = "texte_popup_T")
	{
		return GameObject.Find(field).GetComponent<GUIText>().text;
	}

	static string Loca(string key)
	{
		return World.Script<localizationManager>("localizationManager").getTextLocalized(key).Replace("|", "\n");
	}

	// J2: the option panel opens, its toggles flip sound, tutorial and accelerometer, and it closes again.
	[Fact]
	public void OptionPanelTogglesSoundTutorialAndAccelerometer()
	{
		intro menu = Open(() => PlayerPrefs.SetInt("playFirstTime", 1));
		Assert.Equal(0f, Gui("btSon").transform.localScale.x);

		Tap("btOption");
		Host.Seconds(1f);
		Assert.Equal(0f, menu.uiOption.transform.position.x, 3);
		Assert.Equal(0.08f, Gui("btSon").transform.localScale.x, 3);

		Tap("btSon");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Same(menu.sonOff, Gui("btSon").texture);
		Assert.Equal(0f, AudioListener.volume);

		Tap("btTuto");
		Assert.Equal(1, PlayerPrefs.GetInt("reactiveTuto"));
		Assert.Same(menu.tutoOn, Gui("btTuto").texture);
		foreach (string flag in new[] { "tutorialShop", "firstTimeGlider", "firstTimeInRampe", "firstTimeBoost", "firstTimePuppet", "firstTimeRebond", "firstTimeInFuel" })
			Assert.True(PlayerPrefs.HasKey(flag) && PlayerPrefs.GetInt(flag) == 0, flag);

		Tap("btAccelero");
		Assert.Equal(1, PlayerPrefs.GetInt("accelero"));
		Assert.Same(menu.acceleroOff, Gui("btAccelero").texture);

		Tap("btSon");
		Tap("btTuto");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("reactiveTuto"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeInFuel"));

		Tap("btOption");
		Host.Seconds(1f);
		Assert.Equal(-0.25f, menu.uiOption.transform.position.x, 3);
		Assert.Equal(0f, Gui("btSon").transform.localScale.x);
		Assert.Empty(Host.Exceptions);
	}

	// J2: on a first launch the tutorial toggle is dimmed and ignores taps.
	[Fact]
	public void TutorialToggleIsDimmedOnFirstLaunch()
	{
		Open();
		Tap("btOption");
		Host.Seconds(1f);
		Assert.Equal(0.3f, Gui("btTuto").color.a, 3);

		Tap("btTuto");
		Assert.False(PlayerPrefs.HasKey("reactiveTuto"));
		Assert.False(PlayerPrefs.HasKey("tutorialShop"));
	}

	// J2: cheat mode on sets the balances, off keeps them; clear wipes the save, keeps sound on and reloads intro.
	[Fact]
	public void CheatSetsBalancesAndClearWipesTheSave()
	{
		intro menu = Open();
		Tap("bt_cheat");
		Assert.Equal(1, PlayerPrefs.GetInt("cheatMode"));
		Assert.Equal(100000, PlayerPrefs.GetInt("money"));
		Assert.Equal(100, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("cheat ON", menu.txtCheat.text);

		PlayerPrefs.SetInt("money", 5);
		Tap("bt_cheat");
		Assert.Equal(0, PlayerPrefs.GetInt("cheatMode"));
		Assert.Equal(5, PlayerPrefs.GetInt("money"));
		Assert.Equal("cheat OFF", menu.txtCheat.text);

		PlayerPrefs.SetInt("sound", 0);
		Tap("bt_clear");
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Count == 2, 100));
		Assert.Equal("intro", Host.SceneLoads[1]);
		Assert.False(PlayerPrefs.HasKey("cheatMode"));
		Assert.False(PlayerPrefs.HasKey("money"));
		Assert.False(PlayerPrefs.HasKey("betterItem_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Empty(Host.Exceptions);
	}

	// J2: the back key asks to quit; while asked the menu is deaf, No re-arms it, Yes quits.
	[Fact]
	public void BackKeyAsksToQuit()
	{
		Open();
		Host.Key(KeyCode.Escape);
		Host.Frame(3);
		Assert.NotNull(GameObject.Find("popup"));
		Assert.Equal(Loca("localization_482"), PopupText());

		Tap("bt_cheat");
		Assert.False(PlayerPrefs.HasKey("cheatMode"));

		Tap("btNo");
		Host.Frame(2);
		Assert.Null(GameObject.Find("popup"));
		Assert.False(Host.QuitRequested);
		Tap("bt_cheat");
		Assert.Equal(1, PlayerPrefs.GetInt("cheatMode"));

		Host.Key(KeyCode.Escape);
		Host.Frame(3);
		Tap("btYes");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Exceptions);
	}

	// J3: the first play seeds the default gear, asks for the control (Yes tilt, No joystick), then plays the story.
	[Theory]
	[InlineData("btYes", 0)]
	[InlineData("btNo", 1)]
	public void FirstPlaySeedsGearAsksControlAndPlaysStory(string answer, int accelero)
	{
		Open();
		Tap("btPlay");
		Host.Frame(2);
		Assert.Equal(",,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal(2, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal(2, PlayerPrefs.GetInt("id_bonus"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("0,0,0", PlayerPrefs.GetString("statBoost"));
		Assert.Equal(-1, PlayerPrefs.GetInt("betterItem_4"));
		Assert.Equal("default", PlayerPrefs.GetString("initMenu"));
		Assert.Equal(Loca("localization_472"), PopupText("texte_bt1"));

		Host.Seconds(1f);
		Assert.Single(Host.SceneLoads);
		Tap(answer);
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Count == 2, 100));
		Assert.Equal("Demo_FullScreen", Host.SceneLoads[1]);
		Assert.Equal(accelero, PlayerPrefs.GetInt("accelero"));
		Assert.Null(GameObject.Find("musicIntro"));
		Assert.Empty(Host.Exceptions);
	}

	// J3: gear already seeded is kept when the first-play path runs again.
	[Fact]
	public void FirstPlayKeepsGearAlreadySeeded()
	{
		Open(() => { PlayerPrefs.SetString("stuff", "1,2,3,4,5"); PlayerPrefs.SetInt("id_planeurs", 7); });
		Tap("btPlay");
		Host.Frame(2);
		Assert.Equal("1,2,3,4,5", PlayerPrefs.GetString("stuff"));
		Assert.Equal(7, PlayerPrefs.GetInt("id_planeurs"));
		Assert.NotNull(GameObject.Find("popup"));
	}

	// J3: after the first run, play goes straight to the map.
	[Fact]
	public void PlayAfterFirstRunGoesToMap()
	{
		Open(() => PlayerPrefs.SetInt("playFirstTime", 1));
		Tap("btPlay");
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Count == 2, 100));
		Assert.Equal("newMap", Host.SceneLoads[1]);
		Assert.False(PlayerPrefs.HasKey("stuff"));
		Assert.Empty(Host.Exceptions);
	}

	// Opens the voucher popup, types the code into the keyboard and confirms it.
	static void EnterVoucher(string code)
	{
		Tap("BTvoucher");
		Host.Frame(2);
		Assert.Equal(Loca("localization_415"), PopupText());
		Assert.False(Gui("btYes").enabled);
		Host.Tap(Gui("encartCode"));
		Host.TypeText(code);
		Host.Frame(2);
		Assert.Equal(code, PopupText("texte_code"));
		Tap("btYes");
		Host.Frame(3);
	}

	// J4: the voucher code typed is checked on Yes; each good code grants its gift, any other shows the error.
	[Theory]
	[InlineData("ilovesuperpingu", "bonus.super", "super", 0, "localization_416")]
	[InlineData("DarnDodo", "bonus.dodo", "dodo", 0, "localization_458")]
	[InlineData("diamondsplease", "voucherDiamond", "", 3, "localization_456")]
	[InlineData("letmein", null, "", 0, "localization_417")]
	public void VoucherCodeIsCheckedOnYes(string code, string flag, string bonus, int diamonds, string message)
	{
		Open();
		EnterVoucher(code);
		Assert.Equal(Loca(message), PopupText());
		if (flag != null)
			Assert.Equal(1, PlayerPrefs.GetInt(flag));
		Assert.Equal(bonus, PlayerPrefs.GetString("bonusBought"));
		if (bonus != "")
			Assert.Equal(bonus, PlayerPrefs.GetString("stuff").Split(',')[3]);
		Assert.Equal(diamonds, PlayerPrefs.GetInt("diamond"));
		Assert.Empty(Host.Exceptions);
	}

	// J4: a gift code pays once; entered again it says so and gives nothing more.
	[Fact]
	public void DiamondVoucherPaysOnce()
	{
		Open();
		EnterVoucher("diamondsplease");
		Tap("btYes");
		Host.Frame(2);
		Assert.Null(GameObject.Find("popup"));

		EnterVoucher("diamondsplease");
		Assert.Equal(Loca("localization_457"), PopupText());
		Assert.Equal(3, PlayerPrefs.GetInt("diamond"));
	}

	// J4: with the lottery seen, its button opens the lottery popup and Yes opens the contest page.
	[Fact]
	public void LotteryOpensContestPageOnYes()
	{
		Open(() => { PlayerPrefs.SetInt("playFirstTime", 1); PlayerPrefs.SetInt("loterieDone", 1); });
		Tap("BTloterie");
		Host.Frame(2);
		Assert.Equal(Loca("localization_448"), PopupText("texte_popup_Titre"));

		Tap("btYes");
		Host.Frame(2);
		Assert.Single(Host.OpenedUrls);
		Assert.StartsWith("http://contest.example/contest.php", Host.OpenedUrls[0]);
		Assert.Null(GameObject.Find("popup"));
		Assert.Empty(Host.Exceptions);
	}

	// J4: before the lottery is seen its button is out of the screen.
	[Fact]
	public void LotteryIsHiddenUntilSeen()
	{
		intro menu = Open(() => PlayerPrefs.SetInt("playFirstTime", 1));
		Assert.Equal(100f, menu.btLoterie.transform.position.x);
	}

	// J4 (offer): online, the promo file decides whether the voucher offer slides in.
	[Theory]
	[InlineData("1", 1f)]
	[InlineData("0", 1.5f)]
	public void VoucherOfferFollowsOnlinePromoFile(string flag, float x)
	{
		// The promo file says voucher=flag; the clock is not found.
		using (LocalHttpServer promo = new LocalHttpServer { Body = "<promo voucher=\"" + flag + "\"/>" })
		using (LocalHttpServer clock = new LocalHttpServer { Status = 404 })
		{
			intro menu = Open(() =>
			{
				Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				Host.MapHost("promo.example", promo.Port);
				Host.MapHost("time.example", clock.Port);
			});
			Assert.Equal(x, menu.voucher.transform.position.x, 3);
			Assert.Empty(Host.Exceptions);
		}
	}

	static object Private(object o, string field)
	{
		return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// J5: the heart asks for a review; the Facebook button starts the sign-in, which the stand-in refuses.
	[Fact]
	public void RateAndFacebookSignIn()
	{
		intro menu = Open();
		Tap("btCoeur");
		Assert.Equal(1, SA.CrossPlatform.UI.UM_ReviewController.requests);
		Assert.Equal(1, PlayerPrefs.GetInt("rateClicked"));

		// The board in FACEBOOK has a "btFacebook" too: the intro's is the first social button.
		Host.Tap(menu.listBtSocial[0].GetComponent<GUITexture>());
		Host.Seconds(0.3f);
		facebookAPI fb = World.Script<facebookAPI>("FACEBOOK");
		Assert.True((bool) Private(fb, "onlyConnection"));
		Assert.False(fb.checkConnected());
		Assert.DoesNotContain(Host.Log, l => l.Contains("has no receiver"));
		Tap("bt_cheat");
		Assert.Equal(1, PlayerPrefs.GetInt("cheatMode"));
		Assert.Empty(Host.Exceptions);
	}

	// J5: the like button, signed out, starts the sign-in only when the network is reachable; the menu stays live.
	[Theory]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, true)]
	[InlineData(NetworkReachability.NotReachable, false)]
	public void LikeStartsSignInWhenReachable(NetworkReachability reach, bool signIn)
	{
		Open();
		Host.Reachability = reach;
		Tap("btPouce");
		facebookAPI fb = World.Script<facebookAPI>("FACEBOOK");
		Assert.Equal(signIn ? GameObject.Find("btPouce") : null, (GameObject) Private(fb, "obToReturnConnection"));
		Assert.False(PlayerPrefs.HasKey("gainLike"));
		Tap("bt_cheat");
		Assert.Equal(1, PlayerPrefs.GetInt("cheatMode"));
		Assert.Empty(Host.Exceptions);
	}
}
