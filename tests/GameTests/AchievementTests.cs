using System;
using System.Collections;
using UnityEngine;
using Xunit;

// Achievements (J14), missions (J15) and the daily challenge (J16), and the rules they rest on.
public class AchievementTests
{
	const string Morning = "2024-03-01 08:00:00";

	static achievementManager Manager { get { return World.Script<achievementManager>("achievementManager"); } }

	static string Name(string codename) { return (string)((Hashtable)Manager.hashAchievement[codename])["name"]; }

	static string Loca(string key) { return World.Script<localizationManager>("localizationManager").getTextLocalized(key); }

	static void Unlock(string codename) { Manager.StartCoroutine(Manager.setAchievement(codename)); }

	// The map of a returning player at 6000 m or the given distance on path 2 (first islands and tutorials seen), with
	// the full panels (and the popups when asked), until it has read its data.
	static mapScript OpenMap(bool popups = false, int distance = 6000)
	{
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", Morning);
		foreach (string h in new[] { "hotspot_gliders", "hotspot_puppets", "hotspot_sledges", "hotspot_ramps", "firstTimeInRampe" })
			PlayerPrefs.SetInt(h, 1);
		PlayerPrefs.SetInt("cumuleOldDistance", distance);
		PlayerPrefs.SetInt("cumuleDistance", distance);
		PlayerPrefs.SetInt("currentSaveWorld", 2);
		MapScene.Register();
		AchievementScene.Register();
		if (popups)
			IntroScene.RegisterPopups();
		MapScene.Load();
		Assert.True(Host.RunUntil(() => MapScene.Map.allLoaded, 200));
		Host.Seconds(1f);
		return MapScene.Map;
	}

	// A run (with the HUD "coin" the mission coins fly to) up to the moment the player has control
	// (missionSystem has set the missions and the challenge).
	static SpriteScript StartRun()
	{
		GameScene.Equip();
		GameScene.SeenHints();
		GameScene.Register();
		AchievementScene.RegisterRunCoins();
		GameScene.Load();
		AchievementScene.HudCoin();
		Assert.True(GameScene.RunToRamp(), "the run never handed control to the player");
		return GameScene.Sprite;
	}

	static string Gui(GameObject parent, string child) { return parent.transform.Find(child).GetComponent<GUIText>().text; }

	static void TapYes() { Host.Tap(GameObject.Find("btYes").GetComponent<GUITexture>()); }

	// J14: setAchievement saves the type and slides "popupAchievement" in (name, caption) and out; one sent while
	// it shows waits and plays after it.
	[Fact]
	public void UnlockShowsThePopupAndTheNextWaitsItsTurn()
	{
		World.BootToIntro();
		Unlock("distance_1");
		Unlock("altitude_1");
		Assert.Equal(1, PlayerPrefs.GetInt("distance_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("altitude_1"));
		GameObject popup = GameObject.Find("popupAchievement");
		Assert.Equal(Name("distance_1"), Gui(popup, "title"));
		Assert.Equal(Loca("localization_266"), Gui(popup, "txt"));
		Host.Seconds(1f);
		Assert.Null(popup.transform.Find("bkgPerk"));
		Assert.Equal(0f, popup.transform.position.x, 3);

		Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("altitude_1") == 1, 300));
		Assert.True(popup == null);
		GameObject second = GameObject.Find("popupAchievement");
		Assert.Equal(Name("altitude_1"), Gui(second, "title"));
		Host.Seconds(3.5f);
		Assert.Null(GameObject.Find("popupAchievement"));
		Assert.Equal(2, PlayerPrefs.GetInt("nbAchievementDone"));
		Assert.Empty(Host.Exceptions);
	}

	// The run re-sends a type every frame while its threshold holds, so the
	// queue holds duplicates; an entry already unlocked by then must not stop the ones behind it.
	[Fact]
	public void QueueGoesOnPastAnEntryAlreadyUnlocked()
	{
		World.BootToIntro();
		Unlock("distance_1");
		Unlock("altitude_1");
		Unlock("altitude_1");
		Unlock("slide_1");
		Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("slide_1") == 1, 600), "slide_1 never played");
		Assert.Equal(Name("slide_1"), Gui(GameObject.Find("popupAchievement"), "title"));
		Host.Seconds(3.5f);
		Assert.Equal(3, PlayerPrefs.GetInt("nbAchievementDone"));
		Assert.Empty(Host.Exceptions);
	}

	// Rented equipment blocks achievements; an achievement already unlocked shows nothing again.
	[Theory]
	[InlineData(1, 0)]
	[InlineData(0, 2)]
	public void RentOrAnEarlierUnlockShowsNothing(int rent, int before)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("equipmentRent", rent);
		PlayerPrefs.SetInt("distance_1", before);
		Unlock("distance_1");
		Host.Frame(2);
		Assert.Null(GameObject.Find("popupAchievement"));
		Assert.Equal(before, PlayerPrefs.GetInt("distance_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("nbAchievementDone"));
		Assert.Empty(Host.Exceptions);
	}

	// J14 panel: the map's achievement button opens the list, claimable rows first; a claim pays coins (or
	// diamonds) through the map, marks the achievement claimed (2) and lowers the badge.
	[Fact]
	public void PanelListsClaimableFirstAndAClaimPays()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("distance_1", 1);   // 5 diamonds
		PlayerPrefs.SetInt("distance_2", 2);   // claimed before
		PlayerPrefs.SetInt("slide_1", 1);      // 100 coins
		PlayerPrefs.SetInt("diamond", 3);
		mapScript map = OpenMap();
		int coins = PlayerPrefs.GetInt("money");
		GameObject badge = map.btAchievement.transform.parent.Find("notification").gameObject;
		Assert.Equal("2", badge.GetComponentInChildren<GUIText>().text);

		Host.Tap(map.btAchievement.GetComponent<GUITexture>());
		Host.Seconds(0.6f);
		Assert.True(AchievementScene.Panel.GetComponent<achievementList>() != null);
		Transform[] rows = { AchievementScene.Row("plancheAchievement", 0), AchievementScene.Row("plancheAchievement", 1),
			AchievementScene.Row("plancheAchievement", 2), AchievementScene.Row("plancheAchievement", 3) };
		Assert.Equal(new[] { Name("slide_1"), Name("distance_1"), Name("distance_2"), Name("distance_3") },
			Array.ConvertAll(rows, r => AchievementScene.Text(r, "nom")));
		Assert.Equal(new[] { "+100", "+5", "OK", "- " }, Array.ConvertAll(rows, r => AchievementScene.Text(r, "gain")));
		Assert.Equal(Manager.txtCollecter, AchievementScene.Text(rows[0], "vignette/label"));

		AchievementScene.TapInList(rows[0].Find("claim").gameObject);
		Host.Frame(2);
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("money"));
		Assert.Equal(2, PlayerPrefs.GetInt("slide_1"));
		Assert.Equal("OK", AchievementScene.Text(rows[0], "gain"));
		Assert.Equal("", AchievementScene.Text(rows[0], "vignette/label"));
		Assert.Equal("1", badge.GetComponentInChildren<GUIText>().text);

		AchievementScene.TapInList(rows[1].Find("claim").gameObject);
		Host.Seconds(2f);
		Assert.Equal(8, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("money"));
		Assert.Equal(2, PlayerPrefs.GetInt("distance_1"));
		Assert.False(badge.activeSelf);

		// A second tap on a claimed row pays nothing.
		AchievementScene.TapInList(rows[0].Find("claim").gameObject);
		Host.Frame(2);
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("money"));
		Assert.Empty(Host.Exceptions);
	}

	// J15 HUD: the run's missionSystem keeps three unfinished missions in file order, shows their gauges; a
	// mission completed by setMissionProgress pops once, pays its credit once and is counted.
	[Fact]
	public void MissionHudShowsGaugesAndPaysACompletedMissionOnce()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("mission_bidon_1", 4);
		PlayerPrefs.SetInt("mission_piece_1", 50);
		PlayerPrefs.SetInt("money", 10);
		SpriteScript s = StartRun();
		missionSystem hud = s.missionSystemScript;
		Assert.Equal("mission_bidon_1,mission_mammouth_1,mission_carte_1", PlayerPrefs.GetString("activeMission"));
		Assert.Equal(Loca("localization_499"), Gui(hud.blocs[0], "descr"));
		Assert.Equal("+100", Gui(hud.blocs[0], "gainMission"));
		Assert.Equal(0.8f, hud.jauges[0].transform.localScale.x, 3);

		Manager.setMissionProgress("mission_bidon_1");
		Host.Frame(2);
		Assert.Equal(5, PlayerPrefs.GetInt("mission_bidon_1"));
		Assert.Equal("OK", Gui(hud.blocs[0], "gainMission"));
		Assert.Equal(1f, hud.jauges[0].transform.localScale.x, 3);
		Assert.Equal(110, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbMissionDone"));
		Assert.Equal(Loca("localization_499"), Gui(GameObject.Find("popInfo(Clone)"), "descr"));

		Manager.setMissionProgress("mission_bidon_1");
		Manager.setMissionProgress2(new object[] { "mission_mammouth_1", 2 });
		Manager.setMissionProgress("mission_albatros_1");   // not active: ignored
		Host.Seconds(3.5f);
		Assert.Equal(110, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbMissionDone"));
		Assert.Equal(2, PlayerPrefs.GetInt("mission_mammouth_1"));
		Assert.Equal(2f / 3f, hud.jauges[1].transform.localScale.x, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("mission_albatros_1"));
		Assert.Null(GameObject.Find("popInfo(Clone)"));

		// The next selection drops the finished mission and tops up from the file.
		Manager.selectMission();
		Assert.Equal("mission_mammouth_1,mission_carte_1,mission_albatros_1", PlayerPrefs.GetString("activeMission"));
		Assert.Empty(Host.Exceptions);
	}

	// With fewer than three missions left unfinished, only those are active and the HUD hides the spare slot.
	[Fact]
	public void LastMissionsLeaveTheSpareHudSlotHidden()
	{
		World.BootToIntro();
		Hashtable missions = Manager.getHashMission();
		for (int i = 0; i < missions.Count - 2; i++)
		{
			Hashtable m = (Hashtable)missions[i + ""];
			PlayerPrefs.SetInt((string)m["codeName"], (int)m["propertyValue"]);
		}
		missionSystem hud = StartRun().missionSystemScript;
		Assert.Equal("mission_slide_3,mission_looping_3", PlayerPrefs.GetString("activeMission"));
		Assert.Equal(Loca("localization_518"), Gui(hud.blocs[0], "descr"));
		Assert.True(hud.blocs[1].activeSelf);
		Assert.False(hud.blocs[2].activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	// J15 panel: from the achievement panel, "btMission" switches to the mission list: locked missions ("???"),
	// then done ones ("OK"), then those in progress with their gauge and credit.
	[Fact]
	public void MissionPanelListsLockedDoneAndInProgress()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("mission_piece_1", 50);
		PlayerPrefs.SetInt("mission_bidon_1", 2);
		OpenMap();
		Host.Tap(MapScene.Map.btAchievement.GetComponent<GUITexture>());
		Host.Seconds(0.6f);
		Host.Tap(AchievementScene.Panel.GetComponent<achievementList>().btMission);
		Host.Seconds(0.5f);
		Assert.True(AchievementScene.Panel.GetComponent<missionList>() != null);

		Transform locked = AchievementScene.Row("plancheMission", 0);
		Transform done = AchievementScene.Row("plancheMission", 17);
		Transform bidon = AchievementScene.Row("plancheMission", 18);
		Transform carte = AchievementScene.Row("plancheMission", 20);
		Assert.Equal(new[] { "???", "-" }, new[] { AchievementScene.Text(locked, "nom"), AchievementScene.Text(locked, "gain") });
		Assert.Equal(new[] { Loca("localization_500"), "OK" }, new[] { AchievementScene.Text(done, "nom"), AchievementScene.Text(done, "gain") });
		Assert.Equal(new[] { Loca("localization_499"), "+100" }, new[] { AchievementScene.Text(bidon, "nom"), AchievementScene.Text(bidon, "gain") });
		Assert.Equal(0.4f, bidon.Find("jauge").localScale.x, 3);
		Assert.Equal(Loca("localization_502"), AchievementScene.Text(carte, "nom"));
		Assert.Empty(Host.Exceptions);
	}

	// A tap on the challenge island (its tutorial seen).
	static void TapChallengeIsland()
	{
		ile island = MapScene.Island("challenge");
		Assert.False(island.locked);
		MapScene.LookAt(island.transform.position);
		MapScene.TapWorld(island.transform.position);
		Host.Frame(5);
	}

	// J16: a level-1 player (below 20000 m) taps the challenge island and is offered a level-1 challenge; Yes takes
	// its price and makes it active; once the run has validated it, the popup shows it done and Yes pays the gain
	// and clears it.
	[Fact]
	public void ChallengeOfferChargesAndTheDoneChallengePays()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("tutoChallenge", 1);
		mapScript map = OpenMap(popups: true, distance: 14500);
		int coins = PlayerPrefs.GetInt("money") + 500;
		map.setMoney(500, false);
		TapChallengeIsland();
		string code = PlayerPrefs.GetString("challengeToDo");
		Assert.StartsWith("challenge_1_", code);
		GameObject popup = GameObject.Find("popup");
		Assert.Equal("100", Gui(popup, "prixChallenge"));
		Assert.Equal("300", Gui(popup, "gainChallenge"));
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));

		TapYes();
		Host.Seconds(2f);
		Assert.Null(GameObject.Find("popup"));
		Assert.Equal(coins - 100, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal(code, PlayerPrefs.GetString("challengeToDo"));

		PlayerPrefs.SetInt(code, 1);   // what the run's end writes for a challenge done (SpriteScript.EndOfRun.cs:456-458)
		TapChallengeIsland();
		TapYes();
		Host.Seconds(2f);
		Assert.Null(GameObject.Find("popup"));
		Assert.Equal(coins + 200, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal("", PlayerPrefs.GetString("challengeToDo"));
		Assert.Empty(Host.Exceptions);
	}

	// The offer's level follows the total distance (below 20000: 1, below 100000: 2, then 3); level 3 is priced in
	// diamonds; a price the player cannot pay leaves the challenge inactive and opens the matching shop prompt.
	[Theory]
	[InlineData(20000, 20, "challenge_2_", 300, 0, 1, null)]
	[InlineData(100000, 20, "challenge_3_", 0, 5, 1, null)]
	[InlineData(100000, 2, "challenge_3_", 0, 0, 0, "bt_shopdiamond")]
	public void OfferLevelAndCurrencyFollowTheTotalDistance(int distance, int diamonds, string level, int paidCoins, int paidDiamonds,
		int actif, string prompt)
	{
		World.BootToIntro();
		mapScript map = OpenMap(popups: true);
		map.setMoney(500, false);
		map.setDiamond(diamonds - PlayerPrefs.GetInt("diamond"), true);
		int coins = PlayerPrefs.GetInt("money");
		PlayerPrefs.SetInt("cumuleDistance", distance);
		map.setPopup("challenge");
		Host.Frame(5);
		Assert.StartsWith(level, PlayerPrefs.GetString("challengeToDo"));
		TapYes();
		Host.Seconds(2f);
		Assert.Equal(coins - paidCoins, PlayerPrefs.GetInt("money"));
		Assert.Equal(diamonds - paidDiamonds, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(actif, PlayerPrefs.GetInt("challengeActif"));
		GameObject yes = GameObject.Find("btYes");
		Assert.Equal(prompt, yes != null ? yes.GetComponent<GUITexture>().texture.name : null);
		Assert.Empty(Host.Exceptions);
	}

	// An unfinished challenge taken today stays in progress (Yes does nothing); one from another day is dropped
	// and a new offer is made (Yes charges it).
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 100)]
	public void UnfinishedChallengeFromAnotherDayIsDropped(bool otherDay, int charged)
	{
		World.BootToIntro();
		int today = DateTime.Now.Day;
		PlayerPrefs.SetString("challengeToDo", "challenge_1_1");
		PlayerPrefs.SetInt("challengeActif", 1);
		PlayerPrefs.SetInt("challengeDay", otherDay ? today % 28 + 1 : today);
		mapScript map = OpenMap(popups: true);
		map.setMoney(500, false);
		int coins = PlayerPrefs.GetInt("money");
		map.setPopup("challenge");
		Host.Frame(5);
		Assert.Equal(today, PlayerPrefs.GetInt("challengeDay"));
		TapYes();
		Host.Seconds(2f);
		Assert.Equal(coins - charged, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("challengeActif"));
		Assert.Empty(Host.Exceptions);
	}

	// In flight the run reports its speed to an active speed challenge, which must
	// take it as an int and fill the gauge once the speed reaches the goal.
	[Fact]
	public void SpeedChallengeProgressesDuringTheRun()
	{
		World.BootToIntro();
		PlayerPrefs.SetString("challengeToDo", "challenge_1_5");
		PlayerPrefs.SetInt("challengeActif", 1);
		SpriteScript s = StartRun();
		missionSystem hud = s.missionSystemScript;
		Assert.Equal(Loca("localization_158"), Gui(hud.blocBarreChallenge[0], "descr"));
		Assert.True(GameScene.Launch(), "the penguin never took off");
		Assert.True(Host.RunUntil(() => hud.jaugesChallenge[0].transform.localScale.x == 1f, 300), "the speed part never completed");
		Assert.Empty(Host.Exceptions);
	}
}
