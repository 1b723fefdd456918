using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A returning player: tutorials seen, today's gift already taken, some coins.
	static void ReturningPlayer(int money)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("dailyGift", DateTime.Now.Day);
		PlayerPrefs.SetInt("money", money);
	}

	// Press, hold still a few frames (no fling), release.
	static void Tap(float x, float y)
	{
		Vector2 p = MenuScene.Px(x, y);
		Host.Press(p);
		Host.Frame(1);
		Host.Hold(p);
		Host.Frame(3);
		Host.Release(p);
		Host.Frame(1);
	}

	static void TapAndWait(float x, float y, float seconds)
	{
		Tap(x, y);
		Host.Seconds(seconds);
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }

	static string Loc(string key) { return World.Script<localizationManager>("localizationManager").getTextLocalized(key); }

	static void ShopTab(int i) { TapAndWait(MenuScene.ShopTabsRow.x + 0.1f * i, MenuScene.ShopTabsRow.y, 1f); }

	// J30: the menu starts, gives the daily gift (envelope, then collect), opens the shop, switches tabs and plays.
	[Fact]
	public void MenuGivesTheDailyGiftOpensTheShopAndLeadsToTheGame()
	{
		ReturningPlayer(1000);
		PlayerPrefs.SetInt("dailyGift", DateTime.Now.Day % 28 + 1 == DateTime.Now.Day ? 30 : DateTime.Now.Day % 28 + 1);
		MenuScene.Register();
		Host.LoadScene("menu");
		menu m = Camera.main.GetComponent<menu>();
		Host.Frame(1);
		Assert.Equal("1,000", Text("moneyText"));

		Host.Seconds(0.6f);
		Assert.NotNull(GameObject.Find("enveloppe(Clone)"));
		TapAndWait(0.5f, 0.5f, 2f);
		Assert.Null(GameObject.Find("enveloppe(Clone)"));
		string shown = Text("moneyTextGift");
		int gift = int.Parse(shown.Substring(1));
		Assert.InRange(gift, 50, 149);
		TapAndWait(0.5f, 0.3f, 3f);
		Assert.Null(GameObject.Find("popupGift"));
		Assert.Equal(1000 + gift, m.money);
		Assert.Equal(1000 + gift, PlayerPrefs.GetInt("money"));
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("dailyGift"));

		Host.Seconds(1f);
		Assert.NotNull(GameObject.Find("shop"));
		Assert.Equal("default", PlayerPrefs.GetString("initMenu"));
		// The shop badge counts the affordable items.
		Transform badge = GameObject.Find("tabShop").transform.Find("notification");
		int affordable = World.Script<parameterManager>("parameterManager").checkAffordable("all");
		Assert.True(affordable > 0);
		Assert.True(badge.gameObject.activeSelf);
		Assert.Equal(affordable.ToString(), badge.GetChild(0).GetComponent<GUIText>().text);
		TapAndWait(MenuScene.TabAchievement.x, MenuScene.TabAchievement.y, 0.5f);
		Assert.NotNull(GameObject.Find("achievement"));
		Assert.Null(GameObject.Find("shop"));
		TapAndWait(MenuScene.TabShop.x, MenuScene.TabShop.y, 1.5f);
		Assert.NotNull(GameObject.Find("shop"));
		Assert.Null(GameObject.Find("achievement"));

		TapAndWait(0.85f, 0.1f, 1f);
		Assert.Equal(1, PlayerPrefs.GetInt("nbPartie"));
		Assert.Equal(new[] { "intro", "Game" }, Host.SceneLoads.ToArray());
		Assert.Empty(Host.Exceptions);
	}

	// J30: initMenu picks the first tab; Home leads back to the intro.
	[Fact]
	public void InitMenuOpensItsTabAndHomeLeadsToIntro()
	{
		ReturningPlayer(0);
		PlayerPrefs.SetString("initMenu", "achievement");
		menu m = MenuScene.Open();
		Assert.NotNull(GameObject.Find("achievement"));
		Assert.Null(GameObject.Find("shop"));
		Assert.Equal("default", PlayerPrefs.GetString("initMenu"));
		TapAndWait(0.95f, 0.95f, 1f);
		Assert.Equal(new[] { "intro", "intro" }, Host.SceneLoads.ToArray());
		Assert.Empty(Host.Exceptions);
	}

	// J31: select a neighbour card, buy it with coins (equipped at once), unequip it, then buy ramp power.
	[Fact]
	public void ShopBuysEquipsUnequipsAndUpgradesTheRamp()
	{
		ReturningPlayer(5000);
		menu m = MenuScene.Open();
		// A fresh save gets the stat strings the run reads: statBoost has its three fields.
		Assert.Equal(3, PlayerPrefs.GetString("statBoost").Split(',').Length);
		Assert.Equal(Loc("localization_12"), Text("itemName"));

		// The equipped default is card 2, centred at x 0.5; card 3 is the next one to the right.
		TapAndWait(0.7f, 0.15f, 1f);
		Assert.Equal(Loc("localization_14"), Text("itemName"));
		Assert.Equal("1,000", Text("itemPrice"));

		TapAndWait(0.8f, 0.45f, 1.5f);
		Assert.Equal(4000, m.money);
		Assert.Equal(4000, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("planeur.planeurrafistole"));
		Assert.Equal(3, PlayerPrefs.GetInt("betterItem_0"));
		Assert.Equal(3, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal("55,25,25,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("planeur", PlayerPrefs.GetString("type"));
		Assert.StartsWith("planeurrafistole,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("", Text("itemPrice"));

		TapAndWait(0.8f, 0.45f, 0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("nothing", PlayerPrefs.GetString("type"));
		Assert.Equal(4000, m.money);

		PlayerPrefs.SetInt("firstTimeInRampe", 1);
		ShopTab(3);
		Assert.NotNull(GameObject.Find("containerRampe"));
		Assert.Equal(Loc("localization_156"), Text("txtRampe"));
		TapAndWait(0.3f, 0.5f, 0.5f);
		Assert.Equal(3850, m.money);
		Assert.Equal(10f, PlayerPrefs.GetFloat("powerRampeLeft"));
		Assert.Equal("300", Text("priceRampeLeft"));
		Assert.Empty(Host.Exceptions);
	}

	// J31 and the shop.cs unboxing slip: the boosts tab builds its stat bars from int stats, a boost is bought and
	// equipped with its three stats, the fuel pump comes in, and the tank is refilled.
	[Fact]
	public void BoostsTabSellsABoostThatBringsInTheFuelPump()
	{
		ReturningPlayer(5000);
		menu m = MenuScene.Open();
		Assert.False(GameObject.Find("gazFiche"));
		ShopTab(5);
		Assert.Equal(Loc("localization_136"), Text("itemName"));
		Assert.Equal(2, GameObject.Find("containerJauge").transform.childCount);
		Assert.False(m.getInAnimation());

		TapAndWait(0.8f, 0.45f, 2f);
		Assert.Equal(4200, m.money);
		Assert.Equal("20,15,0", PlayerPrefs.GetString("statBoost"));
		Assert.Equal(2, PlayerPrefs.GetInt("betterItem_4"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeInFuel"));
		Assert.NotNull(GameObject.Find("gazFiche"));
		Assert.Equal(0f, GameObject.Find("POMPE").transform.localPosition.x, 3);

		// The fuel tutorial opened with the pump: close it, then refill.
		Assert.True(m.inTutorial);
		TapAndWait(0.5f, 0.35f, 1f);
		Assert.False(m.inTutorial);
		TapAndWait(0.6f, 0.45f, 0.5f);
		Assert.Equal(4100, m.money);
		Assert.Equal(10f, PlayerPrefs.GetFloat("fuelQuantity"));
		Assert.Empty(Host.Exceptions);
	}

	// shop.cs bonus slip: the bonus items carry no stats, so the tab shows none instead of throwing and locking the menu.
	[Fact]
	public void BonusTabOpensWithoutStats()
	{
		ReturningPlayer(5000);
		menu m = MenuScene.Open();
		ShopTab(4);
		Assert.Equal(Loc("localization_104"), Text("itemName"));
		Assert.Equal(0, GameObject.Find("containerJauge").transform.childCount);
		Assert.False(m.getInAnimation());
		Assert.Empty(Host.Exceptions);
	}

	// shop.cs:665: a press on one tab released on another cancels it, so a later release on the first tab
	// (after pressing elsewhere) does not switch category.
	[Fact]
	public void ATabSwitchesOnlyOnAPressAndReleaseOnIt()
	{
		ReturningPlayer(0);
		PlayerPrefs.SetInt("firstTimePuppet", 1);
		MenuScene.Open();
		ShopTab(1);
		string puppets = World.Script<parameterManager>("parameterManager").catPuppet;
		Assert.Equal(puppets, Text("categorie"));

		Vector2 tab0 = MenuScene.Px(MenuScene.ShopTabsRow.x, MenuScene.ShopTabsRow.y);
		Vector2 tab2 = MenuScene.Px(MenuScene.ShopTabsRow.x + 0.2f, MenuScene.ShopTabsRow.y);
		Host.Press(tab0);
		Host.Frame(1);
		Host.Release(tab2);
		Host.Frame(2);
		Assert.Equal(puppets, Text("categorie"));
		Host.Press(MenuScene.Px(0.8f, 0.45f));
		Host.Frame(1);
		Host.Release(tab0);
		Host.Seconds(1f);
		Assert.Equal(puppets, Text("categorie"));
		Assert.Empty(Host.Exceptions);
	}

	// A purchase above the balance is refused: nothing is charged or owned, and the "more money" popup opens.
	[Fact]
	public void BuyingBeyondTheBalanceOffersMoreMoney()
	{
		ReturningPlayer(50);
		menu m = MenuScene.Open();
		TapAndWait(0.8f, 0.45f, 0.5f);
		Assert.Equal(50, m.money);
		Assert.Equal(50, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("planeur.parapluie"));
		Assert.NotNull(GameObject.Find("popup"));
		Assert.Empty(Host.Exceptions);
	}

	// J31: the first visit runs the shop tutorial, whose step 3 gives the starter pack and 200 coins.
	[Fact]
	public void ShopTutorialGivesTheStarterPack()
	{
		World.BootToIntro();
		menu m = MenuScene.Open();
		Assert.True(m.inTutorial);
		Assert.True(m.btPlay.transform.position.y < 0f);
		Host.Seconds(1f);
		TapAndWait(0.5f, 0.35f, 1.5f);  // step 0 -> 1: the list becomes swipeable
		// Swipe one card to the left, slowly.
		Host.Press(MenuScene.Px(0.5f, 0.15f));
		Host.Frame(1);
		for (int i = 1; i <= 10; i++)
		{
			Host.Hold(MenuScene.Px(0.5f - 0.02f * i, 0.15f));
			Host.Frame(1);
		}
		Host.Frame(10);
		Host.Release(MenuScene.Px(0.3f, 0.15f));
		Host.Seconds(2f);                 // step 2 highlights Buy, which acts as "next"
		TapAndWait(0.8f, 0.45f, 1.5f);    // step 3: starter pack and 200 coins
		Assert.Equal(200, m.money);
		Assert.Equal(1, PlayerPrefs.GetInt("planeur.ailesencarton"));
		Assert.Equal(1, PlayerPrefs.GetInt("puppets.peluche"));
		Assert.Equal(0, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal(0, PlayerPrefs.GetInt("id_puppets"));
		Assert.Equal("60,10,10,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("15", PlayerPrefs.GetString("statPuppet"));
		Assert.StartsWith("ailesencarton,peluche,", PlayerPrefs.GetString("stuff"));
		TapAndWait(0.5f, 0.35f, 1.5f);    // step 4
		TapAndWait(0.5f, 0.35f, 1.5f);    // end
		Assert.False(m.inTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialShop"));
		Assert.Equal(1, PlayerPrefs.GetInt("playFirstTime"));
		Assert.Equal(0.11533f, m.btPlay.transform.position.y, 3);
		Assert.Null(GameObject.Find("popupTutorial"));
		Assert.Empty(Host.Exceptions);
	}

	// J32: the penguin bites, a tap on btPeche catches coins or a chest paid with menu.setMoney (a gain is kept even
	// above the balance); a bite left alone gets away.
	[Fact]
	public void FishingPenguinCatchesCoinsOnATapAndLosesTheBiteWithout()
	{
		ReturningPlayer(0);
		Host.Seed(7);
		// Every cast catches something (the data's rate is 30%).
		World.Script<parameterManager>("parameterManager").dropratePeche = 100f;
		menu m = MenuScene.Open();
		GUITexture mark = GameObject.Find("exlamation").GetComponent<GUITexture>();
		Assert.True(Host.RunUntil(() => mark.enabled, 1000));
		TapAndWait(0.9f, 0.3f, 1.5f);
		Assert.InRange(m.money, 1, 99);
		Assert.Equal(m.money, PlayerPrefs.GetInt("money"));
		Assert.Equal(m.money.ToString(), Text("moneyText"));

		int caught = m.money;
		Assert.True(Host.RunUntil(() => !mark.enabled, 200));
		Assert.True(Host.RunUntil(() => mark.enabled, 1000));
		Assert.True(Host.RunUntil(() => !mark.enabled, 200));
		Host.Seconds(1f);
		Assert.Equal(caught, m.money);
		Assert.Empty(Host.Exceptions);
	}

	// J33: the old map walks the marker to the current distance, pays each milestone passed once, draws the
	// finished segments at full length, places a friend's balloon, and its buttons open the coin popup and the menu.
	[Fact]
	public void OldMapPaysMilestonesAndLeadsToTheMenu()
	{
		ReturningPlayer(50);
		PlayerPrefs.SetInt("cumuleDistance", 6000);
		PlayerPrefs.SetInt("cumuleOldDistance", 0);
		GameObject fb = GameObject.Find("FACEBOOK");
		if (fb == null)
			fb = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)));
		facebookAPI api = fb.GetComponent<facebookAPI>();
		api.listPublicFacebook["0"] = new[] { 3000, 0 };
		api.arrayPictureFacebook.Add((Texture2D) Resources.Load("test/friend", typeof(Texture2D)));
		MenuScene.Register();
		Host.LoadScene("oldMap");
		Host.Seconds(3f);

		Assert.Equal(650, PlayerPrefs.GetInt("money"));
		Assert.Equal("650", Text("moneyText"));
		Assert.Equal(6000, PlayerPrefs.GetInt("cumuleOldDistance"));
		Assert.Equal("OK", GameObject.Find("plot1").transform.Find("pText").GetComponent<TextMesh>().text);
		Assert.Equal("OK", GameObject.Find("plot2").transform.Find("pText").GetComponent<TextMesh>().text);
		Assert.Equal("+1,000", GameObject.Find("plot3").transform.Find("pText").GetComponent<TextMesh>().text);
		Assert.Equal(1.5f, GameObject.Find("linkDone1").transform.localScale.y, 3);
		Assert.Equal(0.15f, GameObject.Find("linkDone2").transform.localScale.y, 3);
		GameObject ballon = GameObject.Find("ballonFB(Clone)");
		Assert.NotNull(ballon);
		Assert.Equal(1.5f, ballon.transform.position.x, 2);

		TapAndWait(0.6f, 0.95f, 0.5f);
		Assert.NotNull(GameObject.Find("popup"));
		Assert.Equal(0f, Time.timeScale);
		TapAndWait(0.4f, 0.3f, 1f);      // "No" closes the popup
		Assert.Null(GameObject.Find("popup"));
		Assert.Equal(1f, Time.timeScale);
		TapAndWait(0.1f, 0.9f, 1f);
		Assert.Equal(new[] { "intro", "menu" }, Host.SceneLoads.ToArray());
		Assert.Empty(Host.Exceptions);
	}
}
