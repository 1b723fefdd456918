using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The run, scene "Game": set-up and launch (J17), flight (J18), pickups and encounters (J19),
// landing, water, endings and death (J20), and the rules they rest on.
public class RunTests
{
	// After World.BootToIntro() (and the test's own prefs): a run with the given gear, up to the moment the player
	// has control on the ramp.
	static SpriteScript StartRun(string type = "planeur", string glider = GameScene.Glider, string booster = GameScene.Booster,
		string item = "", string statPuppet = "0")
	{
		GameScene.Equip(type, glider, GameScene.Sled, booster, item, statPuppet: statPuppet);
		GameScene.SeenHints();
		GameScene.Register();
		GameScene.Load();
		Assert.True(GameScene.RunToRamp(), "the run never handed control to the player");
		return GameScene.Sprite;
	}

	// Launched and flying at x 15, where the ground scrolls instead of the penguin.
	static SpriteScript StartFlight(string type = "planeur", string glider = GameScene.Glider, string booster = GameScene.Booster,
		string item = "", string statPuppet = "0")
	{
		SpriteScript s = StartRun(type, glider, booster, item, statPuppet);
		Assert.True(GameScene.Launch(), "the penguin never took off");
		Assert.True(Host.RunUntil(() => s.transform.position.x >= 15f, 200));
		return s;
	}

	// A trigger named as the game's pickups are, placed on the penguin (under a parent when the game broadcasts to it).
	static GameObject Pickup(string name, bool withParent = false)
	{
		GameObject parent = withParent ? new GameObject(name + "Holder") : null;
		GameObject p = Boot.Make(name, parent, typeof(BoxCollider));
		p.GetComponent<BoxCollider>().isTrigger = true;
		p.transform.position = GameScene.Sprite.transform.position;
		return p;
	}

	// J17: the equipment prefs place the gear and set the stats; each tap on the ramp adds speed (the
	// run-cycle rate follows it); "endRampe" gives the impulse and the penguin flies.
	[Fact]
	public void SetUpPlacesTheGearAndTapsLaunchThePenguin()
	{
		World.BootToIntro();
		PlayerPrefs.SetFloat("powerRampeRight", 40);
		PlayerPrefs.SetInt("money", 120);
		SpriteScript s = StartRun();

		Assert.Equal("Plane", s.plane.name);
		Assert.Same(s.spritePivot.transform, s.plane.transform.parent);
		Assert.Same(s.spritePivot.transform, s.slider.transform.parent);
		Assert.Same(s.spritePivot.transform, s.boosterObject.transform.parent);
		Assert.True(s.withBooster);
		Assert.Equal(1.4f, GameObject.Find("tremplin").transform.localScale.y, 3);
		Assert.Equal(0.1f, s.jaugeBooster.transform.localScale.x, 3);
		Assert.Equal("120", GameObject.Find("moneyText").GetComponent<GUIText>().text);
		Assert.Equal(World.Script<parameterManager>("parameterManager").textTapote, s.txtTapote.GetComponent<GUIText>().text);
		Assert.Equal("scrambleCamera", Camera.main.transform.parent.name);

		// A physics step every 0.03 s, so some frames (0.02 s) run none: every tap must still count.
		Time.fixedDeltaTime = 0.03f;
		for (int i = 0; i < 5; i++)
			Host.TapAt(GameScene.Elsewhere);
		Host.Frame();
		Assert.Equal(1.75f, s.speed, 3);
		Time.fixedDeltaTime = 0.02f;
		Assert.Null(s.finger);
		Host.Seconds(2f);
		Assert.True(s.transform.position.x < -15f);
		Assert.Equal(10 + Mathf.FloorToInt(s.speed * 4), s.pingu.GetComponent<pinguAnimator>().fps);

		Assert.True(GameScene.Launch());
		Assert.True(GameScene.Body.velocity.x > 5f);
		Assert.Null(s.slider.transform.parent);
		Host.Seconds(1.2f);
		Assert.True(s.slider == null);
		Assert.Empty(Host.Exceptions);
	}

	// J18: the ground scrolls by speed and counts the distance, the HUD shows it, the sky spawns coins, the
	// altitude warning rises near the ground; the booster burns fuel for speed; tilting turns the nose.
	[Fact]
	public void FlightScrollsCountsAndBoosts()
	{
		World.BootToIntro();
		SpriteScript s = StartFlight();
		Assert.True(GameObject.Find("warningAltitude") != null, "no altitude warning");
		Host.Seconds(0.3f);
		Assert.True(GameScene.Ground.distanceTravelled > 0f);
		Assert.Equal(Mathf.RoundToInt(GameScene.Ground.distanceTravelled) + " M", s.distText.text);
		Assert.EndsWith(" km/h", s.speedText.text);
		Assert.True(GameObject.Find("moneyGenerator").transform.childCount > 0, "no coins spawned");

		float speed = s.speed;
		Host.Press(Host.ScreenPointOf(s.btBoost.GetComponent<GUITexture>()));
		Host.Frame(20);
		Host.Release(Host.ScreenPointOf(s.btBoost.GetComponent<GUITexture>()));
		Host.Frame();
		Assert.True(s.speed > speed + 2f);
		Assert.Equal(0f, s.fuelQuantity);
		Assert.Equal(0f, s.jaugeBooster.transform.localScale.x);

		float z = s.transform.eulerAngles.z;
		Host.SetAcceleration(new Vector3(-1, 0, 0));
		Host.Frame(5);
		Host.SetAcceleration(Vector3.zero);
		Assert.InRange(s.transform.eulerAngles.z, 5f, 90f);
		Assert.Empty(Host.Exceptions);
	}

	// J19: coin, fuel can, card and diamond triggers change money, fuel, spin cards and diamonds and advance
	// the active missions.
	[Fact]
	public void PickupsPayMoneyFuelCardsAndDiamonds()
	{
		World.BootToIntro();
		SpriteScript s = StartFlight();
		int money = s.money, diamonds = s.diamond, cards = s.nbSpinCard;
		GameObject coin = Pickup("coin"), can = Pickup("bidon");
		Pickup("colliderCarte", true);
		Pickup("colliderDiamant", true);
		Host.Frame(10);

		Assert.Equal(money + 1, PlayerPrefs.GetInt("money"));
		Assert.Equal(20f, s.fuelQuantity);
		Assert.Equal(cards + 1, s.nbSpinCard);
		Assert.Equal(diamonds + 2, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_piece_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_bidon_1"));
		Assert.True(coin == null && can == null);
		Assert.Empty(Host.Exceptions);
	}

	// J19: an obstacle ahead is smashed when the puppet is strong and fast enough (destruction achievement,
	// the slot never respawns), and kills otherwise.
	[Theory]
	[InlineData("30", true)]
	[InlineData("0", false)]
	public void ObstacleAheadIsSmashedOrKills(string statPuppet, bool smashed)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 1);
		SpriteScript s = StartFlight(statPuppet: statPuppet);
		s.speed = 40f;
		Vector3 p = s.transform.position;
		GameObject obstacle = (GameObject)UnityEngine.Object.Instantiate(GameScene.Obstacle("petiteMontagne"), new Vector3(p.x + 2f, p.y - 5f, 1f), Quaternion.identity);
		obstacle.name = "petiteMontagne";   // as ground names the obstacles it places
		Host.Frame(2);

		Assert.Equal("deadObstacle", obstacle.name);
		Assert.Equal(smashed, !obstacle.transform.Find("obstacle").GetComponent<Renderer>().enabled);
		Assert.Equal(smashed ? 1 : 0, PlayerPrefs.GetInt("destruction2"));
		Assert.Equal(!smashed, s.dead);
		Assert.Empty(Host.Exceptions);
	}

	// J20: the landing stops the flight forces, the slide slows down to a crash, and the death offers the
	// heart; unanswered, the run goes on to the spin wheel and the records are kept.
	[Fact]
	public void LandingSlidesToACrashThenTheHeartOffer()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("revival", 1);
		PlayerPrefs.SetInt("spinTicket", 1);
		SpriteScript s = StartFlight();
		PlayerPrefs.SetInt("playFirstTime", 1);
		Assert.True(Host.RunUntil(() => s.flyType == "none", 300), "never landed");
		Assert.Equal(Vector3.zero, s.GetComponent<ConstantForce>().force);
		Assert.True(s.fly && !s.dead);

		Assert.True(Host.RunUntil(() => s.dead, 1000), "the slide never ended");
		GUITexture heart = s.HEART.GetComponent<GUITexture>();
		Assert.True(Host.RunUntil(() => heart.enabled, 100), "no heart offer");
		Assert.True(Host.RunUntil(() => GameObject.Find("spin(Clone)") != null, 300), "no spin wheel");
		Assert.False(heart.enabled);
		Assert.True(s.pilierSpin.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	// J20: with no ground under it the penguin falls in the water, floats, is paid its swimming coins and drowns.
	[Fact]
	public void WaterFloatsPaysSwimmingAndDrowns()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 1);
		SpriteScript s = StartFlight(item: "swimming");
		GameObject.Find("solCollider").transform.position = new Vector3(-200, -0.5f, 0);   // scrolled away, as past 3450 m
		Assert.True(Host.RunUntil(() => s.flyType == "flotte", 300), "never reached the water");
		int money = PlayerPrefs.GetInt("money");
		Assert.True(Host.RunUntil(() => s.dead, 1000), "never drowned");
		Host.Seconds(1f);
		Assert.True(PlayerPrefs.GetInt("money") > money, "no swimming money");
		Assert.Equal(1f, s.transform.position.y, 3);
		Assert.NotNull(GameObject.Find("spin(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	// J20: past 8500 m the distance ending is kept (endDistance), its END prefab plays, and the run ends after it.
	[Fact]
	public void DistanceEndingPlaysAndEndsTheRun()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("spinTicket", 1);
		SpriteScript s = StartFlight();
		GameScene.Ground.distanceTravelled = 8600f;
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("endDistance"));
		Assert.NotNull(GameObject.Find("end4(Clone)"));
		Assert.True(s.dead);
		Assert.True(Host.RunUntil(() => GameObject.Find("spin(Clone)") != null, 300), "the run did not end after the story");
		Assert.Null(GameObject.Find("end4(Clone)"));
		Assert.False(s.HEART.GetComponent<GUITexture>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	// A frame that jumps past a distance step still counts it: the achievement and the analytics milestones.
	[Fact]
	public void DistanceStepPassedWithinAFrameCounts()
	{
		World.BootToIntro();
		StartFlight();
		GameScene.Ground.distanceTravelled = 1200.6f;
		Host.Frame(5);
		Assert.Equal(1, PlayerPrefs.GetInt("distance_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("dist500"));
		Assert.Equal(1, PlayerPrefs.GetInt("dist1000"));
		Assert.Empty(Host.Exceptions);
	}

	// A fuel can that brings the tank to exactly 100 used to add nothing.
	[Theory]
	[InlineData(80f, 90f)]
	[InlineData(90f, 100f)]
	[InlineData(95f, 100f)]
	public void FuelCanFillsUpToTheCap(float fuel, float expected)
	{
		World.BootToIntro();
		SpriteScript s = StartFlight();
		s.fuelQuantity = fuel;
		Pickup("bidon");
		Host.Frame(2);
		Assert.Equal(expected, s.fuelQuantity);
	}

	// The overheat threw when a booster was equipped without a glider; now it drops the booster.
	// (A "nothing" flight is too short to reach heat 145 frame by frame: the booster step runs 150 times here.)
	[Fact]
	public void OverheatWithoutGliderDropsTheBooster()
	{
		World.BootToIntro();
		PlayerPrefs.SetFloat("fuelQuantity", 150);   // the best tank: 0.1 fuel a step
		SpriteScript s = StartFlight(type: "", glider: "");
		Assert.Null(s.plane);
		s.fuelQuantity = 100f;
		Host.Press(Host.ScreenPointOf(s.btBoost.GetComponent<GUITexture>()));
		Host.Frame();
		for (int i = 0; i < 150 && s.withBooster; i++)
			s.boosterControl();
		Assert.False(s.withBooster);
		Assert.Null(s.boosterObject.transform.parent);
		Assert.Equal(0f, s.fuelQuantity);
		Assert.Empty(Host.Exceptions);
	}

	// After a revive, falling in the water drops the gear (dropAll); it threw with a glider but no booster.
	[Fact]
	public void WaterAfterAReviveDropsTheGliderWithoutBooster()
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("revival", 1);
		SpriteScript s = StartFlight(booster: "");
		PlayerPrefs.SetInt("playFirstTime", 1);
		GUITexture heart = s.HEART.GetComponent<GUITexture>();
		Assert.True(Host.RunUntil(() => heart.enabled, 1500), "no heart offer");
		Host.Tap(heart);
		Host.Tap(s.btYesRevive.GetComponent<GUITexture>());
		Assert.True(Host.RunUntil(() => s.fly && !s.dead, 300), "no relaunch");
		Assert.Equal(0, PlayerPrefs.GetInt("revival"));

		GameObject plane = s.plane;
		GameObject.Find("solCollider").transform.position = new Vector3(-200, -0.5f, 0);
		Assert.True(Host.RunUntil(() => s.flyType == "flotte", 1000), "never reached the water");
		Host.Seconds(1.2f);
		Assert.True(plane == null);
		Assert.Empty(Host.Exceptions);
	}

	// The flag marks the record, and past the floating distance (3450 m) the floating flag does.
	[Theory]
	[InlineData(100, "flag")]
	[InlineData(4000, "flagFlotte")]
	public void FlagMarksTheRecord(int maxDistance, string marker)
	{
		World.BootToIntro();
		PlayerPrefs.SetInt("maxDistance", maxDistance);
		StartRun();
		Assert.Equal(maxDistance + 7f, GameObject.Find(marker).transform.position.x, 1);
	}
}
