using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Around the run, scene "Game": the booster shop before a run (J21), pause (J22), revive (J23),
// spin wheel (J24), score board and the rented gear (J25), and the rules they rest on.
public class AroundRunTests
{
	// J21: the booster shop opens once the ads answer; a buy spends the tier price and marks the booster owned,
	// too poor opens "moremoney"; nextShopIG closes it and the run starts with the booster's icon.
	[Fact]
	public void BoosterShopSellsBoostersThenTheRunStarts()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("money", 250);
		AroundRunScene.Start();
		Assert.True(AroundRunScene.WaitShopOpen(), "the booster shop never opened");
		shopIG shop = AroundRunScene.Shop;
		Assert.Equal("100", shop.tabPrice[0].GetComponent<GUIText>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("nbLaunch"));

		AroundRunScene.Tap("acheter0");
		Host.Seconds(1.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("haveBooster0"));
		Assert.Equal(150, AroundRunScene.Money);
		Assert.False(shop.btBuy[0].GetComponent<GUITexture>().enabled);
		Assert.True(shop.tabTilde[0].GetComponent<GUITexture>().enabled);

		AroundRunScene.Tap("acheter2");
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") != null, 50), "no moremoney popup");
		Assert.Equal(0, PlayerPrefs.GetInt("haveBooster2"));
		Assert.Equal(150, AroundRunScene.Money);
		AroundRunScene.Tap("btNo");
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") == null, 50), "the popup stayed");

		AroundRunScene.Tap("nextShopIG");
		Assert.True(GameScene.RunToRamp(), "the run never started after the shop");
		Assert.Null(GameObject.Find("shopIG"));
		Assert.Equal(1, GameObject.Find("bonusIG").transform.childCount);
		Assert.Empty(Host.Exceptions);
	}

	// The free booster: at the third launch (nbLaunch 2) with a video ready, one booster not owned is offered for a
	// video, and watching it grants the booster; otherwise the launch counter goes on and nothing is offered.
	[Theory]
	[InlineData(2, true, true)]
	[InlineData(1, true, false)]
	[InlineData(2, false, false)]
	public void FreeBoosterAtTheThirdLaunchWithAVideo(int nbLaunch, bool ready, bool offered)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("nbLaunch", nbLaunch);
		PlayerPrefs.SetInt("haveBooster1", 1);
		Advertisement.SetReady("rewardedVideo", ready);
		Advertisement.SetReady("Freebooster", ready);
		AroundRunScene.Start();
		Assert.True(AroundRunScene.WaitShopOpen(), "the booster shop never opened");
		shopIG shop = AroundRunScene.Shop;
		Assert.Equal(offered ? 0 : nbLaunch + 1, PlayerPrefs.GetInt("nbLaunch"));
		if (!offered)
		{
			Assert.Equal(-1, shop.randFreeItem);
			return;
		}
		int free = shop.randFreeItem;
		Assert.Contains(free, new[] { 0, 2 });
		Assert.Same(shop.videoTex, shop.btBuy[free].GetComponent<GUITexture>().texture);

		AroundRunScene.Tap("acheter" + free);
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") != null, 50), "no video popup");
		AroundRunScene.Tap("btYes");
		Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("haveBooster" + free) == 1, 50), "the video did not grant the booster");
		Assert.Equal(new[] { "Freebooster" }, Advertisement.shown.ToArray());
		Assert.Equal(0, AroundRunScene.Money);
		Assert.False(shop.btBuy[free].GetComponent<GUITexture>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	// One flag served the three buy buttons, so a press on one released on another bought the second.
	[Fact]
	public void BuyPressReleasedOnAnotherButtonBuysNothing()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("money", 500);
		AroundRunScene.Start();
		Assert.True(AroundRunScene.WaitShopOpen(), "the booster shop never opened");
		Host.Press(Host.ScreenPointOf(AroundRunScene.Gui("acheter0")));
		Host.Frame();
		Host.Release(Host.ScreenPointOf(AroundRunScene.Gui("acheter1")));
		Host.Seconds(1.3f);
		Assert.Equal(0, PlayerPrefs.GetInt("haveBooster0"));
		Assert.Equal(0, PlayerPrefs.GetInt("haveBooster1"));
		Assert.Equal(500, AroundRunScene.Money);

		AroundRunScene.Tap("acheter1");
		Host.Seconds(1.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("haveBooster1"));
		Assert.Equal(350, AroundRunScene.Money);
	}

	// J22: bt_pause opens PAUSE and stops time; bt_son flips the sound; bt_play resumes and closes it.
	[Fact]
	public void PauseStopsTimeFlipsSoundAndResumes()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("sound", 1);
		AroundRunScene.Start();
		Assert.True(AroundRunScene.PassShop(), "the run never started");
		SpriteScript s = GameScene.Sprite;
		Host.Tap(s.btPause.GetComponent<GUITexture>());
		Assert.NotNull(AroundRunScene.Pause);
		Assert.Equal(0f, Time.timeScale);
		Host.Frame();

		AroundRunScene.Tap("bt_son");
		Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("sound") == 0, 30), "bt_son did not flip the sound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(AroundRunScene.Pause.soundOff, AroundRunScene.Gui("bt_son").texture);
		Host.Frame();

		AroundRunScene.Tap("bt_play");
		Assert.True(Host.RunUntil(() => AroundRunScene.Pause == null, 30), "bt_play did not close the pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(s.inPause);
		Assert.Empty(Host.Exceptions);
	}

	// J22: the back key opens the pause too; bt_home leaves for the map, bt_restart replays.
	[Theory]
	[InlineData("bt_home", "newMap")]
	[InlineData("bt_restart", "Game")]
	public void PauseLeavesForTheMapOrReplays(string button, string scene)
	{
		World.BootToIntro();
		AroundRunScene.Start();
		Assert.True(GameScene.RunToRamp(), "the run never started");
		Host.Key(KeyCode.Escape);
		Assert.True(Host.RunUntil(() => AroundRunScene.Pause != null, 5), "the back key did not pause");
		Assert.Equal(0f, Time.timeScale);
		Host.Frame();
		AroundRunScene.Tap(button);
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Contains(scene), 60), "no scene asked");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	// A run up to the ramp, then playFirstTime 1 (the continue offer and the score board's buttons need it),
	// a flight and a deadly obstacle.
	static SpriteScript RunAndCrash(bool firstTimeDone = true, float flight = 0f)
	{
		AroundRunScene.Start();
		Assert.True(GameScene.RunToRamp(), "the run never started");
		if (firstTimeDone)
			PlayerPrefs.SetInt("playFirstTime", 1);
		AroundRunScene.FlyAndCrash(flight);
		return GameScene.Sprite;
	}

	static GUITexture Heart(SpriteScript s)
	{
		GUITexture heart = s.HEART.GetComponent<GUITexture>();
		Assert.True(Host.RunUntil(() => heart.enabled, 100), "no heart offer");
		return heart;
	}

	// J23: the heart offer after a death; with a revive card its Yes spends the card, without one the Yes pays
	// priceReviveInGame diamonds; either way the penguin is relaunched.
	[Theory]
	[InlineData(1, 0, "btYesRevive", 0, 0)]
	[InlineData(0, 12, "btYesReviveNoHeart", 0, 7)]
	public void ReviveSpendsACardOrDiamondsAndRelaunches(int cards, int diamonds, string yes, int cardsAfter, int diamondsAfter)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("revival", cards);
		PlayerPrefs.SetInt("diamond", diamonds);
		SpriteScript s = RunAndCrash();
		Host.Tap(Heart(s));
		GameObject popup = GameObject.Find(yes).transform.parent.gameObject;
		Assert.Equal(0.5f, popup.transform.position.x);
		AroundRunScene.Tap(yes);
		Assert.True(Host.RunUntil(() => s.fly && !s.dead, 300), "no relaunch");
		Assert.Equal(cardsAfter, PlayerPrefs.GetInt("revival"));
		Assert.Equal(diamondsAfter, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(-10f, popup.transform.position.x);
		Assert.Null(AroundRunScene.Board);
		Assert.Empty(Host.Exceptions);
	}

	// J23: without card or diamonds the heart opens the store offer; the store answers unpaid, so nothing is
	// bought and the penguin stays dead; No goes on to the score board.
	[Fact]
	public void ReviveStoreOfferUnpaidThenNoEndsTheRun()
	{
		World.BootToIntro();
		SpriteScript s = RunAndCrash();
		Host.Tap(Heart(s));
		Assert.Equal(0.5f, s.popupReviveIAP.transform.position.x);
		AroundRunScene.Tap("btYesReviveIAP");
		Assert.True(Host.RunUntil(() => GameObject.Find("btCloseInfo") != null && AroundRunScene.Gui("btCloseInfo").transform.position.x < 1f, 50), "no store answer");
		Assert.Equal(new[] { "diamond_pack_5" }, GoogleIAB.purchases.ToArray());
		AroundRunScene.Tap("btCloseInfo");
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") == null, 50), "the store answer stayed");
		Assert.True(s.dead);
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(0.5f, s.popupReviveIAP.transform.position.x);

		AroundRunScene.Tap("btNoReviveIAP");
		Assert.True(Host.RunUntil(() => AroundRunScene.Board != null, 100), "no score board");
		Assert.Equal(-10f, s.popupReviveIAP.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	// One spin: taps bt_spin, waits for the result; returns the won slot's texture name and the money and
	// diamonds it paid.
	static string SpinOnce(out int paid, out int diamonds)
	{
		spin wheel = AroundRunScene.Wheel;
		GameObject panel = GameObject.Find("spinPanel");
		Assert.True(Host.RunUntil(() => panel.transform.position.y == 0.25f, 100), "the spin button never came up");
		int money = AroundRunScene.Money, diamond = PlayerPrefs.GetInt("diamond");
		AroundRunScene.Tap("bt_spin");
		Assert.True(Host.RunUntil(() => string.IsNullOrEmpty(wheel.textWin.text), 30), "bt_spin did not start a spin");
		Assert.True(Host.RunUntil(() => !string.IsNullOrEmpty(wheel.textWin.text), 600), "the wheel never stopped");
		Host.Seconds(0.5f);
		paid = AroundRunScene.Money - money;
		diamonds = PlayerPrefs.GetInt("diamond") - diamond;
		return wheel.listItemSpin[wheel.selected].GetComponent<Renderer>().material.mainTexture.name;
	}

	static int Reward(string item)
	{
		switch (item)
		{
			case "spinitem_gold": return 100;
			case "spinitem_gold2": return 200;
			case "spinitem_gold3": return 300;
			default: return 0;
		}
	}

	// J24: with spin cards the wheel opens after the death; each spin spends a card and pays what its slot
	// holds; out of cards the wheel leaves and the score board comes.
	[Fact]
	public void SpinWheelSpendsCardsPaysItsSlotThenScoreBoard()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 2);
		SpriteScript s = RunAndCrash(false);
		Assert.True(Host.RunUntil(() => AroundRunScene.Wheel != null, 100), "no spin wheel");
		Assert.True(s.pilierSpin.activeSelf);
		Assert.Equal("2", GameObject.Find("nbSpin").GetComponent<GUIText>().text);
		for (int card = 1; card >= 0; card--)
		{
			int paid, diamonds;
			string item = SpinOnce(out paid, out diamonds);
			Assert.Equal(Reward(item), paid);
			Assert.Equal(item == "diamond_seul" ? 10 : 0, diamonds);
			Assert.Equal(card, PlayerPrefs.GetInt("spinTicket"));
			Assert.Equal(card, s.nbSpinCard);
			Host.Seconds(2f);
		}
		Assert.True(Host.RunUntil(() => AroundRunScene.Board != null, 100), "no score board after the last card");
		Assert.False(s.pilierSpin.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	// J24: after a crash the wheel may hold the heart (dropRateRevive), a top-tier win; landing on it takes the
	// wheel away and relaunches the penguin.
	[Fact]
	public void SpinHeartRelaunchesThePenguin()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 1);
		AroundRunScene.Start();
		Assert.True(GameScene.RunToRamp(), "the run never started");
		parameterManager rates = World.Script<parameterManager>("parameterManager");
		rates.dropRateRevive = 100;
		rates.dropRateWin = 100;
		rates.dropRateVeryGoodWin = 100;
		rates.dropRateFatWin = 100;
		SpriteScript s = GameScene.Sprite;
		Assert.True(GameScene.Launch(), "the penguin never took off");
		Assert.True(Host.RunUntil(() => s.dead, 1500), "the slide never ended in a crash");
		Assert.True(Host.RunUntil(() => AroundRunScene.Wheel != null, 100), "no spin wheel");
		int paid, diamonds;
		Assert.Equal("heart", SpinOnce(out paid, out diamonds));
		Assert.True(Host.RunUntil(() => s.fly && !s.dead, 300), "no relaunch");
		Assert.Null(AroundRunScene.Wheel);
		Assert.False(s.pilierSpin.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("spinTicket"));
		Assert.Null(AroundRunScene.Board);
		Assert.Empty(Host.Exceptions);
	}

	// initItem did not clear the slots of the last layout (arEndGoodItem, arEndBadItem, arEndRankGoodItem),
	// so the later spins of one wheel landed on the first layout's good slots, whatever they now held.
	[Fact]
	public void EverySpinOfOneWheelLandsOnAGoodSlotWhenItWins()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 4);
		AroundRunScene.Start();
		Assert.True(GameScene.RunToRamp(), "the run never started");
		parameterManager rates = World.Script<parameterManager>("parameterManager");
		rates.dropRateWin = 100;
		rates.dropRateVeryGoodWin = 0;
		rates.dropRateSpinDiamond = -1;
		AroundRunScene.FlyAndCrash();
		Assert.True(Host.RunUntil(() => AroundRunScene.Wheel != null, 100), "no spin wheel");
		for (int i = 0; i < 4; i++)
		{
			int paid, diamonds;
			string item = SpinOnce(out paid, out diamonds);
			Assert.StartsWith("spinitem_gold", item);
			Assert.Equal(Reward(item), paid);
			Host.Seconds(2f);
		}
	}

	// A winning tier pays by reward rank, whatever order the golds were placed in: the second tier the middle
	// gold; on a wheel with two golds only, the top tier the better one.
	[Theory]
	[InlineData(3, 0)]
	[InlineData(2, 100)]
	public void WinningTierPaysByRank(int golds, int fat)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 1);
		AroundRunScene.Start();
		spin wheel = ((GameObject)Resources.Load("Prefabs/UI/spin", typeof(GameObject))).GetComponent<spin>();
		wheel.listGoodItem2 = wheel.listGoodItem2.Take(golds).ToArray();
		wheel.listBadItem = Enumerable.Range(0, 8 - golds).Select(i => wheel.listBadItem[i % 5]).ToArray();
		Assert.True(GameScene.RunToRamp(), "the run never started");
		parameterManager rates = World.Script<parameterManager>("parameterManager");
		rates.dropRateWin = 100;
		rates.dropRateVeryGoodWin = 100;
		rates.dropRateFatWin = fat;
		rates.dropRateSpinDiamond = -1;
		AroundRunScene.FlyAndCrash();
		Assert.True(Host.RunUntil(() => AroundRunScene.Wheel != null, 100), "no spin wheel");
		int paid, diamonds;
		Assert.Equal("spinitem_gold2", SpinOnce(out paid, out diamonds));
		Assert.Equal(Reward("spinitem_gold2"), paid);
		Assert.Empty(Host.Exceptions);
	}

	// Runs to the score board: the heart offer is dismissed by a tap elsewhere.
	static scoreBoard ToScoreBoard(SpriteScript s)
	{
		Heart(s);
		Host.TapAt(GameScene.Elsewhere);
		Assert.True(Host.RunUntil(() => AroundRunScene.Board != null, 30), "no score board");
		return AroundRunScene.Board;
	}

	// J25: the score board counts the launch, keeps the local high score, marks the distance record and pays the
	// run's total; the double-coin video pays the total again; btHome leaves for the map.
	[Fact]
	public void ScoreBoardPaysTheRunAndTheVideoDoublesIt()
	{
		World.BootToIntro();
		Advertisement.SetReady("rewardedVideo", true);
		Advertisement.SetReady("Doublecoins", true);
		SpriteScript s = RunAndCrash(flight: 1f);
		scoreBoard board = ToScoreBoard(s);
		int before = AroundRunScene.Money;
		GUITexture video = AroundRunScene.Gui("bt_video");
		Assert.True(Host.RunUntil(() => video.enabled, 1500), "no double-coin offer");
		Host.Seconds(1.2f);
		int total = int.Parse(board.total_gain.text.TrimStart('+'));
		Assert.True(total > 0);
		Assert.Equal(before + total, AroundRunScene.Money);
		int dist = Mathf.RoundToInt(GameScene.Ground.distanceTravelled);
		Assert.True(dist > 0);
		Assert.Equal(dist, PlayerPrefs.GetInt("localHighScore"));
		Assert.Equal(dist, PlayerPrefs.GetInt("cumuleDistance"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbLaunchPingu"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbLaunchPinguTotal"));
		Assert.Equal(1, PlayerPrefs.GetInt("playedSession"));
		Assert.Equal(0, PlayerPrefs.GetInt("haveBooster0"));
		Assert.Same(board.textureFondRecord, board.blocTotalDistance.transform.Find("bloc").GetComponent<GUITexture>().texture);
		Assert.Equal(0.57f, AroundRunScene.Gui("bt_replay").transform.position.x, 3);

		Host.Tap(video);
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") != null, 50), "no video popup");
		AroundRunScene.Tap("btYes");
		Assert.True(Host.RunUntil(() => AroundRunScene.Money == before + 2 * total, 50), "the video did not pay again");
		Assert.Equal(new[] { "Doublecoins" }, Advertisement.shown.ToArray());
		Assert.False(video.enabled);

		AroundRunScene.Tap("btHome");
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Contains("newMap"), 60), "btHome did not leave for the map");
		Assert.Empty(Host.Exceptions);
	}

	// J25: bt_replay starts another run, bt_menu goes back to the intro.
	[Theory]
	[InlineData("bt_replay", "Game")]
	[InlineData("bt_menu", "intro")]
	public void ScoreBoardReplaysOrGoesToTheMenu(string button, string scene)
	{
		World.BootToIntro();
		SpriteScript s = RunAndCrash();
		ToScoreBoard(s);
		GameObject replayGroup = GameObject.Find("replayGroup");
		Assert.True(Host.RunUntil(() => Mathf.Abs(replayGroup.transform.position.y - 0.085f) < 0.001f, 1500), "the buttons never came in");
		Host.SceneLoads.Clear();
		AroundRunScene.Tap(button);
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Contains(scene), 60), "no scene asked");
		Assert.Empty(Host.Exceptions);
	}

	// J25, the fifth session: no score board; the gear is saved and "rent" lends the shop's gear for one run (its
	// Yes replays); at the end of that run the saved gear comes back and "rent2" leads to the map.
	[Fact]
	public void FifthSessionRentsGearForOneRunThenGivesItBack()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playedSession", 5);
		string[] rented = AroundRunScene.RegisterRentedGear();
		RunAndCrash(false);
		string own = PlayerPrefs.GetString("stuff");
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") != null, 100), "no rent popup");
		Assert.Null(AroundRunScene.Board);
		Assert.Equal(1, PlayerPrefs.GetInt("equipmentRent"));
		Assert.Equal(own, PlayerPrefs.GetString("saved_stuff"));
		Assert.Equal(5, PlayerPrefs.GetInt("playedSession"));
		AroundRunScene.Tap("btYes");
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Contains("Game"), 60), "Yes did not replay");
		string[] stuff = PlayerPrefs.GetString("stuff").Split(',');
		Assert.Equal(rented, new[] { stuff[0], stuff[2], stuff[4] });

		// The next run, with the rented gear.
		AroundRunScene.Load();
		Assert.True(GameScene.RunToRamp(), "the rented run never started");
		Assert.NotNull(GameScene.Sprite.plane);
		AroundRunScene.FlyAndCrash();
		Assert.True(Host.RunUntil(() => GameObject.Find("popup") != null, 100), "no rent2 popup");
		Assert.Equal(2, PlayerPrefs.GetInt("equipmentRent"));
		Assert.Equal(6, PlayerPrefs.GetInt("playedSession"));
		Assert.Equal(own, PlayerPrefs.GetString("stuff"));
		AroundRunScene.Tap("btYes");
		Assert.True(Host.RunUntil(() => Host.SceneLoads.Contains("newMap"), 60), "rent2 did not lead to the map");
		Assert.Empty(Host.Exceptions);
	}
}
