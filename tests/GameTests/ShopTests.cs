using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopTests
{
	// The map with the shops' prefabs, the world booted through intro, money and diamonds set.
	static mapScript Map(int money, int diamond)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("diamond", diamond);
		return ShopScene.OpenMap();
	}

	static string PopupText()
	{
		GameObject popup = GameObject.Find("popup");
		return popup == null ? null : ShopScene.Part("popup", "texte_popup_T").GetComponent<GUIText>().text;
	}

	static string Text(string shopName, string part)
	{
		return ShopScene.Part(shopName, part).GetComponent<GUIText>().text;
	}

	// J10: the glider shop lists the table, a tap on the neighbour card selects it, btBuy buys it with coins,
	// records it and equips it; a second tap unequips it, a third equips it again.
	[Fact]
	public void EquipmentShopBuysAndEquipsTheSelectedItem()
	{
		mapScript map = Map(5000, 0);
		PlayerPrefs.SetInt("tutorialShop", 1);
		shopMap shop = ShopScene.OpenShop(map, "planeurs", "planeurs", false, "planeurs");
		Assert.Equal(14, shop.containerItem.transform.childCount); // omega stays hidden until bonus.omega
		Assert.Equal("Umbrella", shop.itemName.text); // the default id_planeurs 2

		ShopScene.TapAndWait(GameObject.Find("item_3").GetComponent<item>().carton.gameObject, 1f);
		Assert.Equal("1,000", shop.itemPrice.text);
		ShopScene.TapAndWait(ShopScene.BuyPoint);

		Assert.Equal(1, PlayerPrefs.GetInt("planeur.planeurrafistole"));
		Assert.Equal(4000, PlayerPrefs.GetInt("money"));
		Assert.Equal("planeurrafistole", PlayerPrefs.GetString("planeursBought"));
		Assert.Equal(3, PlayerPrefs.GetInt("betterItem_0"));
		Assert.Equal(3, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal("planeurrafistole,,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("planeur", PlayerPrefs.GetString("type"));
		Assert.Equal("55,25,25,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("", shop.itemPrice.text);

		ShopScene.TapAndWait(ShopScene.BuyPoint);
		Assert.Equal(2, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal("nothing", PlayerPrefs.GetString("type"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("statPlaneur"));
		ShopScene.TapAndWait(ShopScene.BuyPoint);
		Assert.Equal(3, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal(4000, PlayerPrefs.GetInt("money"));
		Assert.Equal("planeurrafistole,,,,", PlayerPrefs.GetString("stuff"));

		ShopScene.TapAndWait(ShopScene.ClosePoint);
		Assert.Null(GameObject.Find("shop"));
		Assert.Equal("", map.inscreenName);
		Assert.Empty(Host.Exceptions);
	}

	// J10, first visit: the shop tutorial walks the strip back to the first glider, points at btBuy, then
	// offers the start pack (glider 0 and puppet 0, equipped) and 200 coins, and ends marked done.
	[Fact]
	public void FirstGliderShopVisitRunsTheTutorialAndOffersTheStartPack()
	{
		mapScript map = Map(0, 0);
		shopMap shop = ShopScene.OpenShop(map, "planeurs", "planeurs", false, "planeurs");
		Assert.True(map.inTutorial);

		ShopScene.TapAndWait(GameObject.Find("btTuto"));          // step 0 -> 1: the strip becomes swipeable
		ShopScene.Swipe(new Vector2(0.3f, ShopScene.StripY), new Vector2(0.7f, ShopScene.StripY));
		Host.Seconds(2f);                                          // settles on glider 0 -> step 2 on btBuy
		ShopScene.TapAndWait(ShopScene.BuyPoint);                  // step 3: the start pack
		Assert.Equal(1, PlayerPrefs.GetInt("planeur.ailesencarton"));
		Assert.Equal(1, PlayerPrefs.GetInt("puppets.peluche"));
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		for (int i = 0; i < 3 && GameObject.Find("popupTutorial") != null; i++)
			ShopScene.TapAndWait(GameObject.Find("btTuto"));

		Assert.Equal(1, PlayerPrefs.GetInt("tutorialShop"));
		Assert.False(map.inTutorial);
		Assert.Equal("ailesencarton,peluche,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal(0, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal(0, PlayerPrefs.GetInt("id_puppets"));
		Assert.Equal("ailesencarton", PlayerPrefs.GetString("planeursBought"));
		Assert.Equal("peluche", PlayerPrefs.GetString("puppetsBought"));
		Assert.Equal("60,10,10,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		Assert.Empty(Host.Exceptions);
	}

	// J10: too few coins or diamonds opens the matching popup and buys nothing.
	[Theory]
	[InlineData("planeurs", "bt_realgold-1")]  // glider 3 costs 1000 coins: "moremoney", leading to the coin packs
	[InlineData("nemo_a", "bt_shopdiamond")]   // coral glider 0 costs 40 diamonds: "morediamant"
	public void TooPoorOpensThePopupAndBuysNothing(string table, string popupButton)
	{
		mapScript map = Map(100, 5);
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("id_planeurs", 3);
		ShopScene.OpenShop(map, table, table, false, "planeurs");
		ShopScene.TapAndWait(ShopScene.BuyPoint);

		Assert.Equal(popupButton, ShopScene.Part("popup", "btYes").GetComponent<GUITexture>().texture.name);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("", PlayerPrefs.GetString("planeursBought"));
		Assert.Empty(Host.Exceptions);
	}

	// J10: the inventory lists every owned item, short asset names ("x2", three letters or fewer) included.
	[Fact]
	public void InventoryListsEveryOwnedItem()
	{
		mapScript map = Map(0, 0);
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("firstTimeStuff", 1);
		PlayerPrefs.SetString("bonusBought", "aimant,x2");
		PlayerPrefs.SetInt("bonus.aimant", 1);
		PlayerPrefs.SetInt("bonus.x2", 1);
		shopMap shop = ShopScene.OpenShop(map, "bonus", "bonus", true, "bonus");

		Assert.Equal(2, shop.containerItem.transform.childCount);
		ShopScene.TapAndWait(GameObject.Find("item_1").GetComponent<item>().carton.gameObject, 1f);
		Assert.Equal(World.Script<localizationManager>("localizationManager").getTextLocalized("localization_104"), shop.itemName.text);
		Assert.Empty(Host.Exceptions);
	}

	// A shop waking over empty stats writes the boost stats with the three fields the run reads.
	[Fact]
	public void ShopWakingOverEmptyStatsWritesThreeBoostStats()
	{
		mapScript map = Map(0, 0);
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetString("statPlaneur", "");
		ShopScene.OpenShop(map, "boosts", "boosts", false, "boosts");

		Assert.Equal(3, PlayerPrefs.GetString("statBoost").Split(',').Length);
		Assert.Empty(Host.Exceptions);
	}

	// J11: each ramp side gains 10 power at a price growing with power; the fuel pump adds 10 fuel.
	[Fact]
	public void RampAndFuelUpgradesRaisePowerAndFuel()
	{
		mapScript map = Map(1000, 0);
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("firstTimeInRampe", 1);
		ShopScene.OpenShop(map, "rampe", "rampe", false, "rampe");
		Assert.Equal("150", Text("shop", "priceRampeLeft"));

		ShopScene.TapAndWait(ShopScene.Part("shop", "btBuyRampeLeft"));
		ShopScene.TapAndWait(ShopScene.Part("shop", "btBuyRampeLeft"));
		ShopScene.TapAndWait(ShopScene.Part("shop", "btBuyRampeRight"));
		Assert.Equal(20f, PlayerPrefs.GetFloat("powerRampeLeft"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("powerRampeRight"));
		Assert.Equal(1000 - 150 - 300 - 150, PlayerPrefs.GetInt("money"));
		Assert.Equal("450", Text("shop", "priceRampeLeft"));
		ShopScene.TapAndWait(ShopScene.ClosePoint);

		PlayerPrefs.SetInt("betterItem_4", 0); // a rocket owned: the pump shows in the rocket shop
		ShopScene.OpenShop(map, "boosts", "boosts", false, "boosts");
		Assert.Equal("100", Text("shop", "blocPriceFuel"));
		ShopScene.TapAndWait(ShopScene.Part("shop", "btFuel"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("fuelQuantity"));
		Assert.Equal(400 - 100, PlayerPrefs.GetInt("money"));
		Assert.Equal("200", Text("shop", "blocPriceFuel"));
		Assert.Empty(Host.Exceptions);
	}

	// J11: power and fuel stop at 100, where their buttons leave the screen and fuel reads FULL.
	[Fact]
	public void RampAndFuelStopAtOneHundred()
	{
		mapScript map = Map(100000, 0);
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("firstTimeInRampe", 1);
		PlayerPrefs.SetFloat("powerRampeLeft", 90f);
		PlayerPrefs.SetFloat("fuelQuantity", 90f);
		PlayerPrefs.SetInt("betterItem_4", 0);
		ShopScene.OpenShop(map, "rampe", "rampe", false, "rampe");
		ShopScene.TapAndWait(ShopScene.Part("shop", "btBuyRampeLeft"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("powerRampeLeft"));
		Assert.True(ShopScene.Part("shop", "btBuyRampeLeft").transform.position.y < 0f);
		ShopScene.TapAndWait(ShopScene.ClosePoint);

		ShopScene.OpenShop(map, "boosts", "boosts", false, "boosts");
		ShopScene.TapAndWait(ShopScene.Part("shop", "btFuel"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("fuelQuantity"));
		Assert.Equal("FULL", Text("shop", "blocPriceFuel"));
		Assert.True(ShopScene.Part("shop", "btFuel").transform.position.y < 0f);
		Assert.Equal(100000 - 1500 - 1000, PlayerPrefs.GetInt("money"));
		Assert.Empty(Host.Exceptions);
	}

	// J12: a coin pack turns diamonds into coins, the revive pack gives revive cards, btClose closes.
	[Fact]
	public void CoinPacksTurnDiamondsIntoCoinsAndReviveCards()
	{
		mapScript map = Map(0, 20);
		map.StartCoroutine(map.openShopCoin());
		Host.Frame(2);
		Assert.Equal("5", ShopScene.Part("bt1", "price").GetComponent<GUIText>().text);
		Assert.Equal("1,100", ShopScene.Part("bt2", "title").GetComponent<GUIText>().text);

		ShopScene.TapAndWait(ShopScene.PackPoint(0), 2f);
		Assert.Equal(15, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		ShopScene.TapAndWait(ShopScene.PackPoint(5), 2f);
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(3, PlayerPrefs.GetInt("revival"));
		Assert.Equal("3", Text("coinShop", "txtCardRevive"));

		ShopScene.TapAndWait(ShopScene.ClosePoint);
		Assert.Null(GameObject.Find("coinShop"));
		Assert.Equal("", map.inscreenName);
		Assert.Empty(Host.Exceptions);
	}

	// J12: too few diamonds opens "morediamant" and changes nothing.
	[Fact]
	public void CoinPackWithTooFewDiamondsOpensThePopup()
	{
		mapScript map = Map(0, 4);
		map.StartCoroutine(map.openShopCoin());
		Host.Frame(2);
		ShopScene.TapAndWait(ShopScene.PackPoint(0), 2f);

		Assert.Equal("bt_shopdiamond", ShopScene.Part("popup", "btYes").GetComponent<GUITexture>().texture.name);
		Assert.Equal(4, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.Empty(Host.Exceptions);
	}

	// J13: the diamond shop asks the store for its list and shows its prices; a pack goes to the store, which
	// answers unpaid: the progress popup, then the failure popup, and no diamonds. The rewarded video gives 3
	// diamonds and stamps videoDiamondDay with the server time.
	[Fact]
	public void DiamondShopShowsStorePricesAndSellsThroughTheStore()
	{
		mapScript map = Map(0, 0);
		string[] skus = { "diamond_pack_1", "diamond_pack_2", "diamond_pack_3", "diamond_pack_4", "diamond_pack_5" };
		foreach (string sku in skus)
			GoogleIAB.products.Add(new GoogleIAB.Product { sku = sku, price = "$" + sku.Last(), currency = "USD" });
		Advertisement.SetReady("rewardedVideo", true);
		MapScene.ServeClock("2024-03-01 10:00:00");
		map.StartCoroutine(map.openShopDiamond());
		Host.Frame(3);
		for (int i = 1; i <= 4; i++)
			Assert.Equal("$" + i, ShopScene.Part("bt" + i, "price").GetComponent<GUIText>().text);

		ShopScene.TapViewport(ShopScene.PackPoint(0));
		Host.Seconds(1f);
		Assert.Equal(new[] { "diamond_pack_1" }, GoogleIAB.purchases.ToArray());
		Assert.Equal(World.Script<parameterManager>("parameterManager").textIAP2, PopupText());
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(0, PlayerPrefs.GetInt("somethingBuy"));

		ShopScene.TapAndWait(ShopScene.Part("popup", "btCloseInfo"));
		Assert.Null(GameObject.Find("popup"));
		ShopScene.TapAndWait(ShopScene.PackPoint(4), 3f);
		Assert.Equal(3, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("2024-03-01 10:00:00", PlayerPrefs.GetString("videoDiamondDay"));
		Assert.Equal(new[] { "rewardedVideo" }, Advertisement.shown.ToArray());
		Assert.Empty(Host.Exceptions);
	}

	// J13: a paid purchase is consumed and granted (30 diamonds), and marks that something was bought.
	[Fact]
	public void PaidDiamondPackIsConsumedAndGranted()
	{
		mapScript map = Map(0, 0);
		GoogleIAB.products.Add(new GoogleIAB.Product { sku = "diamond_pack_1", price = "$1", currency = "USD" });
		GoogleIAB.paid = true;
		map.StartCoroutine(map.openShopDiamond());
		Host.Frame(3);
		ShopScene.TapViewport(ShopScene.PackPoint(0));
		Host.Seconds(1f);

		Assert.Equal(30, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(1, PlayerPrefs.GetInt("somethingBuy"));
		Assert.Empty(GoogleIAB.owned);
		Assert.Equal(World.Script<parameterManager>("parameterManager").textIAP3, PopupText());
		Assert.Empty(Host.Exceptions);
	}

	// J13: when the store has no list, no price shows and the packs stay inert.
	[Fact]
	public void DiamondShopWithoutStoreListSellsNothing()
	{
		mapScript map = Map(0, 0);
		map.StartCoroutine(map.openShopDiamond());
		Host.Frame(3);
		ShopScene.TapAndWait(ShopScene.PackPoint(0));

		Assert.Equal("", ShopScene.Part("bt1", "price").GetComponent<GUIText>().text);
		Assert.Empty(GoogleIAB.purchases);
		Assert.Null(GameObject.Find("popup"));
		Assert.Empty(Host.Exceptions);
	}

	// J13: with the network, the promo file and the server clock turn promoMode on; the diamond shop then shows
	// regular and sale prices and sells the sale packs.
	[Fact]
	public void PromoFromTheServerSwitchesTheDiamondShopToSalePacks()
	{
		mapScript map = Map(0, 0);
		foreach (string sku in new[] { "diamond_pack_1", "diamond_pack_2", "diamond_pack_3", "diamond_pack_4", "diamond_pack_5",
			"diamond_pack_sales_1", "diamond_pack_sales_2", "diamond_pack_sales_3", "diamond_pack_sales_4" })
			GoogleIAB.products.Add(new GoogleIAB.Product { sku = sku, price = sku.Contains("sales") ? "$s" + sku.Last() : "$" + sku.Last(), currency = "USD" });
		MapScene.ServeClock("2024-03-01 10:00:00");
		ShopScene.ServePromo("<promo activate=\"1\" endDate=\"2024-03-02 10:00:00\"/>");
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayerPrefs.SetInt("promoShop", 1); // the promo popup was already shown once
		IAPmanager iap = World.Script<IAPmanager>("IAPmanager");
		Host.Pause(false);
		Assert.True(Host.RunUntil(() => iap.promoMode, 300));
		Assert.True(GameObject.Find("imgPromo").GetComponent<GUITexture>().enabled);

		map.StartCoroutine(map.openShopDiamond());
		Host.Frame(3);
		Assert.Equal("$1", ShopScene.Part("bt1", "pricePromo0").GetComponent<GUIText>().text);
		Assert.Equal("$s1", ShopScene.Part("pricePromo0", "pricePromo").GetComponent<GUIText>().text);
		ShopScene.TapViewport(ShopScene.PackPoint(0));
		Host.Seconds(1f);
		Assert.Equal(new[] { "diamond_pack_sales_1" }, GoogleIAB.purchases.ToArray());
		Assert.Empty(Host.Exceptions);
	}

	// The "all" badge (menu, score board) counts what the five shop categories count.
	[Fact]
	public void AllCategoriesCountIsTheSumOfTheFiveShops()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("money", 1000);
		parameterManager param = World.Script<parameterManager>("parameterManager");
		int sum = new[] { "planeurs", "puppets", "luges", "bonus", "boosts" }.Sum(c => param.checkAffordable(c));

		Assert.True(sum > 0);
		Assert.Equal(sum, param.checkAffordable("all"));
	}
}
