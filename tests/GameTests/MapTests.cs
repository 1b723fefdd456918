using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	const string Morning = "2024-03-01 08:00:00";

	// A returning player (the map seen before, the first islands revealed), then the map opened.
	static mapScript OpenMap(int oldDistance, int distance, int savedWorld)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", Morning);
		PlayerPrefs.SetInt("hotspot_gliders", 1);
		PlayerPrefs.SetInt("hotspot_puppets", 1);
		PlayerPrefs.SetInt("cumuleOldDistance", oldDistance);
		PlayerPrefs.SetInt("cumuleDistance", distance);
		PlayerPrefs.SetInt("currentSaveWorld", savedWorld);
		return MapScene.Open();
	}

	static float Alpha(GameObject button) { return button.GetComponent<GUITexture>().color.a; }

	// J6: the marker walks from the old total to the new one; the count dims Play; islands and checkpoints
	// passed on the way unlock and pay; the shortcut pins follow the total.
	[Fact]
	public void MapEntryWalksTheMarkerAndUnlocksWhatItPasses()
	{
		mapScript map = OpenMap(800, 3000, 0);
		Host.Frame(5);
		Assert.Equal(1, PlayerPrefs.GetInt("currentSaveWorld"));
		Assert.Equal(3000, PlayerPrefs.GetInt("cumuleOldDistance"));
		Assert.Equal(0.3f, Alpha(map.btPlay), 3);
		Assert.NotEqual("3,000 M", map.txtDistance.text);

		Assert.True(Host.RunUntil(() => map.txtDistance.text == "3,000 M", 400));
		Host.Seconds(2f);
		Assert.Equal(0.5f, Alpha(map.btPlay), 3);
		Assert.Equal(1, map.currentLevel);
		Assert.Equal(2000f / 4000f, map.percentMove, 2);
		// luges (path 1 at 0.3, i.e. 2200 m) was passed; rampe (path 1 at 0.8, 4200 m) was not.
		Assert.False(MapScene.Island("luges").locked);
		Assert.Equal(1, PlayerPrefs.GetInt("hotspot_sledges"));
		Assert.True(MapScene.Island("luges").obNew.GetComponent<Renderer>().enabled);
		Assert.True(MapScene.Island("rampe").locked);
		Assert.Equal(0, PlayerPrefs.GetInt("hotspot_ramps"));
		// Checkpoint 1 (1000 m) pays once; checkpoint 2 is ahead.
		Assert.Equal(1, PlayerPrefs.GetInt("ileTune1"));
		Assert.Equal(0, PlayerPrefs.GetInt("ileTune2"));
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal(new[] { 0.5f, 0.5f, 0f, 0f }, new[] { map.pin0, map.pin1, map.pin2, map.pin3 }.Select(Alpha).ToArray());
		Assert.Empty(Host.Exceptions);
	}

	// A checkpoint already paid is not paid again on the next visit.
	[Fact]
	public void CheckpointPaysOnlyOnce()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("ileTune1", 1);
		PlayerPrefs.SetInt("money", 40);
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", Morning);
		PlayerPrefs.SetInt("cumuleOldDistance", 1200);
		PlayerPrefs.SetInt("cumuleDistance", 1200);
		PlayerPrefs.SetInt("currentSaveWorld", 1);
		MapScene.Open();
		Host.Seconds(2f);
		Assert.False(MapScene.Island("ile1").locked);
		Assert.Equal(40, PlayerPrefs.GetInt("money"));
		Assert.Empty(Host.Exceptions);
	}

	// A visit whose total crosses the end of path 8 must finish its count and free Play.
	[Fact]
	public void CatchUpPastTheLastPathFinishes()
	{
		mapScript map = OpenMap(1490000, 1510000, 8);
		Assert.True(Host.RunUntil(() => map.txtDistance.text == "1,510,000 M", 600), "the count stuck at " + map.txtDistance.text);
		Assert.Equal(0.5f, Alpha(map.btPlay), 3);
		Assert.Equal(8, map.currentLevel);
		Assert.Equal(1f, map.percentMove);
	}

	// The pins follow the uncorrected total: none below 1000, two from 1000, three from 10 000, four from 100 000.
	[Theory]
	[InlineData(999, 0, 0)]
	[InlineData(1000, 2, 1)]
	[InlineData(10000, 3, 2)]
	[InlineData(100000, 4, 3)]
	public void ShortcutPinsShowByTotal(int total, int shown, int savedWorld)
	{
		mapScript map = OpenMap(total, total, savedWorld);
		Host.Frame(2);
		GameObject[] pins = { map.pin0, map.pin1, map.pin2, map.pin3 };
		Assert.Equal(shown, pins.Count(p => Alpha(p) > 0f));
		Assert.Empty(Host.Exceptions);
	}

	// J7: an island tap opens its shop and the shop's close button closes it; the achievement panel opens and
	// closes; the coin and diamond shops open; a drag moves the map within its bounds; the back key goes home.
	[Fact]
	public void MapNavigationOpensAndClosesPanels()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", Morning);
		foreach (string h in new[] { "hotspot_gliders", "hotspot_puppets", "hotspot_sledges", "hotspot_ramps", "firstTimeInRampe" })
			PlayerPrefs.SetInt(h, 1);
		PlayerPrefs.SetInt("cumuleOldDistance", 6000);
		PlayerPrefs.SetInt("cumuleDistance", 6000);
		PlayerPrefs.SetInt("currentSaveWorld", 2);
		mapScript map = MapScene.Open();
		Host.Seconds(1f);

		// The ramp island: a ray from the camera on its collider opens the ramp shop.
		ile rampe = MapScene.Island("rampe");
		Assert.False(rampe.locked);
		MapScene.LookAt(rampe.transform.position);
		MapScene.TapWorld(rampe.transform.position);
		Host.Seconds(0.5f);
		GameObject shop = GameObject.Find("shop");
		Assert.NotNull(shop);
		Assert.Equal("shop", map.inscreenName);
		Host.Tap(shop.GetComponent<shopMap>().btClose.GetComponent<GUITexture>());
		Host.Seconds(0.5f);
		Assert.Null(GameObject.Find("shop"));
		Assert.Equal("", map.inscreenName);

		Host.Tap(map.btAchievement.GetComponent<GUITexture>());
		Host.Seconds(0.6f);
		Assert.NotNull(GameObject.Find("achievement"));
		Assert.Equal("achievement", map.inscreenName);
		Host.Tap(map.btClose.GetComponent<GUITexture>());
		Host.Seconds(0.6f);
		Assert.Null(GameObject.Find("achievement"));
		Assert.Equal("", map.inscreenName);

		Host.Tap(map.btPlusMoney.GetComponent<GUITexture>());
		Host.Seconds(0.5f);
		Assert.NotNull(GameObject.Find("coinShop"));
		Assert.Equal("coinShop", map.inscreenName);
		Camera.main.SendMessage("closeShopCoin");
		Host.Seconds(0.5f);
		Host.Tap(map.btPlusDiamond.GetComponent<GUITexture>());
		Host.Seconds(0.5f);
		Assert.Null(GameObject.Find("coinShop"));
		Assert.NotNull(GameObject.Find("diamondShop"));
		Camera.main.SendMessage("closeShopDiamond");
		Host.Seconds(0.5f);
		Assert.Equal("", map.inscreenName);

		// A drag to the right (after a tap on the score button) moves the map left, down to its bound at x = -1.
		Host.Tap(map.btClassement.GetComponent<GUITexture>());
		Host.Seconds(0.5f);
		MapScene.LookAt(new Vector3(4f, 0f, 5f));
		Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Host.Press(from);
		Host.Frame();
		for (int i = 1; i <= 20; i++)
		{
			Host.Hold(from + new Vector2(35f * i, 0f));
			Host.Frame();
		}
		Host.Release(from + new Vector2(700f, 0f));
		Host.Seconds(1f);
		Assert.Equal(-1f, map.transform.localPosition.x, 3);
		Assert.Equal(5f, map.transform.localPosition.y, 1);

		int homes = Host.SceneLoads.Count(s => s == "intro");
		Host.Key(KeyCode.Escape);
		Host.Seconds(1f);
		Assert.Equal(homes + 1, Host.SceneLoads.Count(s => s == "intro"));
		Assert.Empty(Host.Exceptions);
	}

	// Play leaves for the run, Home for the intro.
	[Theory]
	[InlineData("btPlay", "Game")]
	[InlineData("btHome", "intro")]
	public void PlayAndHomeLeaveTheMap(string button, string scene)
	{
		mapScript map = OpenMap(2000, 2000, 1);
		Host.Seconds(0.5f);
		int before = Host.SceneLoads.Count;
		Host.Tap(GameObject.Find(button).GetComponent<GUITexture>());
		Host.Seconds(1f);
		Assert.Equal(scene, Host.SceneLoads.Skip(before).Single());
	}

	// An inventory slot with nothing bought opens no shop, and leaves the map as it was (the back key
	// still goes home).
	[Fact]
	public void EmptyInventorySlotLeavesTheMapUsable()
	{
		mapScript map = OpenMap(2000, 2000, 1);
		Host.Seconds(0.5f);
		Host.Tap(map.listCategorieStuff[0].GetComponent<GUITexture>());
		Host.Seconds(0.5f);
		Assert.Null(GameObject.Find("shop"));
		Assert.False(map.shopOpen);
		Assert.Equal("", map.inscreenName);
		int before = Host.SceneLoads.Count;
		Host.Key(KeyCode.Escape);
		Host.Seconds(1f);
		Assert.Equal("intro", Host.SceneLoads.Skip(before).Single());
		Assert.Empty(Host.Exceptions);
	}

	// J8: the gift is due (12 hours since the last one by the server clock); the envelope is tapped, the reward
	// (× 2 at 12 000 m) collected into `money`, the date stamped and the reminder scheduled.
	[Fact]
	public void DailyGiftIsOpenedCollectedAndReminded()
	{
		World.BootToIntro();
		MapScene.ServeClock("2024-03-01 21:00:00");
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", Morning);
		PlayerPrefs.SetInt("cumuleOldDistance", 12000);
		PlayerPrefs.SetInt("cumuleDistance", 12000);
		PlayerPrefs.SetInt("currentSaveWorld", 2);
		mapScript map = MapScene.Open();
		Assert.True(Host.RunUntil(() => GameObject.Find("enveloppe(Clone)") != null, 50));
		Host.Seconds(0.6f);
		GameObject envelope = GameObject.Find("enveloppe(Clone)");
		Host.Tap(envelope.transform.GetChild(0).GetComponent<GUITexture>());
		Host.Seconds(2f);
		Assert.Null(GameObject.Find("enveloppe(Clone)"));
		string amount = GameObject.Find("moneyTextGift").GetComponent<GUIText>().text;
		int reward = int.Parse(amount.Substring(1));
		Assert.Equal(0, reward % 2);
		Assert.InRange(reward / 2, 50, 149);

		int money = PlayerPrefs.GetInt("money");
		Host.Tap(GameObject.Find("btCollecteMomAndDad").GetComponent<GUITexture>());
		Host.Seconds(2.5f);
		Assert.Null(GameObject.Find("popupGift"));
		Assert.Equal(money + reward, PlayerPrefs.GetInt("money"));
		Assert.Equal("2024-03-01 21:00:00", PlayerPrefs.GetString("dailyGift"));
		Prime31.androidLocalNotif.Notification note = Prime31.androidLocalNotif.scheduled.Single();
		Assert.Equal(12 * 3600, note.secondsFromNow);
		Assert.Equal(World.Script<localizationManager>("localizationManager").getTextLocalized("localization_427"), note.text);

		// Back from the background 12 hours later, in the same scene: the next envelope opens too.
		MapScene.ServeClock("2024-03-02 09:00:00");
		Host.Pause(true);
		Host.Pause(false);
		Assert.True(Host.RunUntil(() => GameObject.Find("enveloppe(Clone)") != null, 50));
		Host.Seconds(0.6f);
		Host.Tap(GameObject.Find("enveloppe(Clone)").transform.GetChild(0).GetComponent<GUITexture>());
		Host.Seconds(2f);
		Assert.Null(GameObject.Find("enveloppe(Clone)"));
		Assert.NotNull(GameObject.Find("popupGift"));
		Assert.Empty(Host.Exceptions);
	}

	// The gift is due when no date is stored, or when the server says 12 hours have passed; never while
	// the server time is unknown.
	[Theory]
	[InlineData("", "ERROR", true)]
	[InlineData(Morning, "2024-03-01 20:00:00", true)]
	[InlineData(Morning, "2024-03-01 19:59:00", false)]
	[InlineData(Morning, "ERROR", false)]
	public void DailyGiftIsDueByTheServerClock(string stored, string serverNow, bool due)
	{
		World.BootToIntro();
		MapScene.ServeClock(serverNow);
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", stored);
		PlayerPrefs.SetInt("cumuleOldDistance", 2000);
		PlayerPrefs.SetInt("cumuleDistance", 2000);
		PlayerPrefs.SetInt("currentSaveWorld", 1);
		MapScene.Open();
		Host.Seconds(1f);
		Assert.Equal(due, GameObject.Find("enveloppe(Clone)") != null);
		Assert.Empty(Host.Exceptions);
	}

	// J9: the video badge (a video ready, its cooldown passed), the promo image and popup (once), the
	// achievement badge (unclaimed count).
	[Fact]
	public void BadgesShowVideoPromoAndUnclaimedAchievements()
	{
		World.BootToIntro();
		MapScene.ServeClock("2024-03-01 13:00:00");
		UnityEngine.Advertisements.Advertisement.SetReady("rewardedVideo", true);
		World.Script<IAPmanager>("IAPmanager").promoMode = true;
		PlayerPrefs.SetString("videoDiamondDay", Morning);
		PlayerPrefs.SetInt("tutoDiamond", 1);
		PlayerPrefs.SetInt("distance_2", 1);
		PlayerPrefs.SetInt("slide_1", 1);
		mapScript map = MapScene.Open();
		Host.Seconds(1f);
		Assert.True(map.notifVideo.activeSelf);
		Assert.Equal("!", map.txtNotifVideo.text);
		Assert.True(GameObject.Find("imgPromo").GetComponent<GUITexture>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("promoShop"));
		GameObject badge = map.btAchievement.transform.parent.Find("notification").gameObject;
		Assert.True(badge.activeSelf);
		Assert.Equal("2", badge.GetComponentInChildren<GUIText>().text);
		Assert.Empty(Host.Exceptions);
	}

	// The video badge needs a ready video and either 4 hours since the last video, or no video date yet
	// and the diamond tutorial started.
	[Theory]
	[InlineData(true, Morning, "2024-03-01 12:00:00", 1, true)]
	[InlineData(true, Morning, "2024-03-01 11:59:00", 1, false)]
	[InlineData(false, Morning, "2024-03-01 12:00:00", 1, false)]
	[InlineData(true, "", "ERROR", 1, true)]
	[InlineData(true, "", "ERROR", 0, false)]
	public void VideoBadgeFollowsReadinessAndCooldown(bool ready, string lastVideo, string serverNow, int tutoDiamond, bool shown)
	{
		World.BootToIntro();
		MapScene.ServeClock(serverNow);
		UnityEngine.Advertisements.Advertisement.SetReady("rewardedVideo", ready);
		PlayerPrefs.SetString("videoDiamondDay", lastVideo);
		PlayerPrefs.SetInt("tutoDiamond", tutoDiamond);
		mapScript map = MapScene.Open();
		Host.Seconds(0.5f);
		Assert.Equal(shown, map.notifVideo.activeSelf);
	}

	// Logged-in friends (facebookAPI keeps int[]{distance, flag}) get a balloon each, except the
	// flagged ones.
	[Fact]
	public void FriendBalloonsArePlacedFromFacebookScores()
	{
		mapScript map = OpenMap(2000, 2000, 1);
		Host.Frame(2);
		facebookAPI fb = World.Script<facebookAPI>("FACEBOOK");
		fb.logged = true;
		fb.arrayPictureFacebook.Add(new Texture2D { name = "friend0" });
		fb.arrayPictureFacebook.Add(new Texture2D { name = "friend1" });
		fb.listPublicFacebook["0"] = new[] { 2500, 0 };
		fb.listPublicFacebook["1"] = new[] { 3000, 1 };
		Camera.main.SendMessage("addBallon");
		Host.Frame(2);
		clickOnBallon[] balloons = Object.FindObjectsOfType<clickOnBallon>();
		Assert.Single(balloons);
		Renderer photo = balloons[0].transform.Find("contentBallon/photo").GetComponent<Renderer>();
		Assert.Equal("friend0", photo.material.mainTexture.name);
		Assert.Empty(Host.Exceptions);
	}
}
