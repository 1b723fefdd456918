/*
 * Builds bare game objects in a fresh world, attaches one decor or effect script to each, sends it
 * the message it waits for, then steps frames through Host and checks positions, scales, colours,
 * textures and audio over time. Track is the shared sampler: it steps one frame at a time over a
 * span of seconds, counting each frame as 0.02 s, and records a value after each frame. Near and
 * AssertPasses then check that some sample came within a tolerance of an expected point. Frames
 * makes named empty textures so flip-book checks can tell frames apart, and every test ends by
 * asserting Host recorded no exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

// J44: decor and effects, each started by the message the engine or another script sends it.
public class DecorTests
{
	/// <summary>
	/// Returns n new Texture2D objects named by index, so Frames(3, "shot") gives shot0, shot1 and
	/// shot2, and checks such as StartsWith("fire") can tell which list a texture came from.
	/// </summary>
	static Texture[] Frames(int n, string name)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++)
			t[i] = new Texture2D { name = name + i };
		return t;
	}

	// Runs the frames of that many seconds, recording a value after each one.
	static List<T> Track<T>(Func<T> value, float seconds)
	{
		List<T> seen = new List<T>();
		// The frame count is seconds / 0.02 rounded up, with 1e-4 taken off first so float error
		// cannot add a frame: 0.3 s gives 15 frames and 4.1 s gives 205.
		for (int i = 0; i < (int)Math.Ceiling(seconds / 0.02f - 1e-4f); i++)
		{
			// The value is read after each frame, so the state before the first frame is never in
			// the list.
			Host.Frame(1);
			seen.Add(value());
		}
		return seen;
	}

	/// <summary>
	/// Straight-line distance over all three axes, strictly below tol.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b, float tol = 0.01f) { return Vector3.Distance(a, b) < tol; }

	static void AssertPasses(List<Vector3> seen, Vector3 v, float tol = 0.01f)
	{
		// A single close sample is enough, so this checks that a path goes through a point, not
		// when it does or for how long.
		Assert.True(seen.Exists(p => Near(p, v, tol)), "never near " + v);
	}

	// The coin and diamond flights land on their counter and make it flash (UIcoinEffect), then are destroyed.
	[Theory]
	[InlineData("goToMoneyShop", "coinBarre")]
	[InlineData("goToMoney", "coin")]
	[InlineData("goToDiamant", "diamondBarre")]
	public void CoinFlightsLandOnTheirCounterAndFlashIt(string flight, string counter)
	{
		World.Fresh();
		// The counter gets a set scale and a dark colour so that its flash and the colour it ends
		// with can be measured; only goToMoneyShop is handed this object, through launch.
		GameObject bar = new GameObject(counter);
		bar.transform.position = new Vector3(0.9f, 0.9f, 0f);
		bar.transform.localScale = new Vector3(0.2f, 0.1f, 1f);
		GUITexture gt = bar.AddComponent<GUITexture>();
		gt.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
		bar.AddComponent<UIcoinEffect>();
		// One frame runs before any coin exists, so the counter's scripts are already running when
		// a coin arrives.
		Host.Frame(1);

		GameObject coin = new GameObject("coin2D");
		coin.transform.position = new Vector3(0.3f, 0.3f, 0f);
		coin.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		// goToMoneyShop also needs an AudioSource and waits for launch with its target, while the
		// other two flights start moving with no message.
		if (flight == "goToMoneyShop")
		{
			coin.AddComponent<AudioSource>();
			coin.AddComponent<goToMoneyShop>();
			coin.SendMessage("launch", bar);
		}
		else if (flight == "goToMoney")
			coin.AddComponent<goToMoney>();
		else
			coin.AddComponent<goToDiamant>();
		Vector3 last = coin.transform.position;
		// Up to 100 frames (2 s) while the coin still exists; last keeps the position from the
		// frame before the coin was destroyed, which is where it landed.
		for (int i = 0; i < 100 && coin; i++)
		{
			last = coin.transform.position;
			Host.Frame(1);
		}
		// The peak x scale of the counter over the next 0.3 s must pass 0.25 from its 0.2 rest,
		// and after that span the scale must be exactly (0.2, 0.1, 1) again.
		float flash = Track(() => bar.transform.localScale.x, 0.3f).Max();

		Assert.False(coin, "the flying coin is destroyed");
		Assert.True(Near(new Vector3(0.9f, 0.9f, 0f), last, 0.02f), "landed at " + last);
		Assert.True(flash > 0.25f, "the counter grew to " + flash);
		Assert.Equal(new Vector3(0.2f, 0.1f, 1f), bar.transform.localScale);
		// After the flash the colour is 0.5 grey, with the alpha kept at 0.8.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.8f), gt.color);
		Assert.Empty(Host.Exceptions);
	}

	// bounceMoneyBar bounces 10 % and restores; notificationAnimation pulses 4 s, rests 8-16 s, and pulses again.
	[Fact]
	public void MoneyBarBouncesAndNotificationPulsesAgain()
	{
		World.Fresh();
		GameObject bar = new GameObject("moneyBar");
		bar.transform.localScale = new Vector3(1f, 0.5f, 1f);
		bar.AddComponent<bounceMoneyBar>();
		// With a start of (1, 0.5, 1), the 10 % bounce peaks at (1.1, 0.55, 1) and must be back at
		// exactly (1, 0.5, 1) after 0.3 s.
		bar.SendMessage("bounce");
		List<Vector3> bounce = Track(() => bar.transform.localScale, 0.3f);
		AssertPasses(bounce, new Vector3(1.1f, 0.55f, 1f));
		Assert.Equal(new Vector3(1f, 0.5f, 1f), bar.transform.localScale);

		GameObject badge = new GameObject("notification");
		badge.transform.localScale = new Vector3(2f, 2f, 1f);
		badge.AddComponent<notificationAnimation>();
		// The scale is zeroed after AddComponent, so initSize must restore the (2, 2, 1) the badge
		// had when the script was added, not its current scale.
		badge.transform.localScale = Vector3.zero;
		badge.SendMessage("initSize");
		Assert.Equal(new Vector3(2f, 2f, 1f), badge.transform.localScale);
		badge.SendMessage("launch");
		// 4.1 s covers the 4 s pulse, which must reach 2.2 on x and y and end at exactly 2.
		AssertPasses(Track(() => badge.transform.localScale, 4.1f), new Vector3(2.2f, 2.2f, 1f));
		Assert.Equal(new Vector3(2f, 2f, 1f), badge.transform.localScale);
		// 7.5 s stays under the shortest 8 s rest, so no sample may leave the rest scale; the next
		// 8.6 s takes the time since the pulse past 16 s, so a second pulse must appear.
		List<Vector3> rest = Track(() => badge.transform.localScale, 7.5f);
		Assert.All(rest, s => Assert.Equal(new Vector3(2f, 2f, 1f), s));
		AssertPasses(Track(() => badge.transform.localScale, 8.6f), new Vector3(2.2f, 2.2f, 1f));
		Assert.Empty(Host.Exceptions);
	}

	// Flip-books: animator (one-shot destroys itself), chainImage (switches at random, "boss" back to 2), boatAnimation.
	[Fact]
	public void FlipBooksShowTheirFramesByTime()
	{
		World.Fresh();
		// Seeds the random source so the random switches of chainImage repeat from run to run.
		Host.Seed(3);
		GameObject fx = new GameObject("fx");
		// Each object is built inactive and activated only after its fields are set, so the
		// script's start-up code already sees the frame lists.
		fx.SetActive(false);
		Renderer fxRenderer = fx.AddComponent<Renderer>();
		animator once = fx.AddComponent<animator>();
		Texture[] shot = Frames(3, "shot");
		once.listImage = Array.ConvertAll(shot, t => (Texture2D)t);
		// Three cells with looping off: when the animation would wrap back to frame 0, the object
		// destroys itself.
		once.totalCells = 3;
		once.loop = false;
		fx.SetActive(true);

		GameObject volcano = new GameObject("volcano");
		GameObject boss = new GameObject("boss");
		foreach (GameObject g in new[] { volcano, boss })
		{
			g.SetActive(false);
			g.AddComponent<GUITexture>();
			chainImage c = g.AddComponent<chainImage>();
			c.animation1 = Frames(2, "idle");
			c.animation2 = Frames(1, "calm");
			c.animation4 = Frames(2, "fire");
			c.animation5 = Frames(2, "smoke");
			g.SetActive(true);
		}

		GameObject boat = new GameObject("boat");
		boat.SetActive(false);
		Renderer boatRenderer = boat.AddComponent<Renderer>();
		boatAnimation b = boat.AddComponent<boatAnimation>();
		b.animation1 = Frames(3, "sail");
		// Animations 2 to 9 are empty arrays rather than null, so only animation1 and animation10
		// have frames.
		b.animation2 = b.animation3 = b.animation4 = b.animation5 = b.animation6 = b.animation7 = b.animation8 = b.animation9 = new Texture[0];
		b.animation10 = Frames(2, "dock");
		b.loopMode = false;
		boat.SetActive(true);
		// Right after activation the boat shows the first dock frame, so animation10 is its
		// starting animation.
		Assert.Same(b.animation10[0], boatRenderer.material.mainTexture);

		// At 0.16 s the one-shot shows shot1, and by 0.46 s it has wrapped and destroyed itself.
		Host.Seconds(0.16f);
		Assert.Same(shot[1], fxRenderer.material.mainTexture);
		Host.Seconds(0.3f);
		Assert.False(fx, "the one-shot is destroyed when it wraps to frame 0");
		// At 0.46 s the volcano may show fire or smoke, while the object named boss must show
		// calm; only the object's name differs between the two.
		string vName = volcano.GetComponent<GUITexture>().texture.name;
		Assert.True(vName.StartsWith("fire") || vName.StartsWith("smoke"), vName);
		Assert.StartsWith("calm", boss.GetComponent<GUITexture>().texture.name);
		// With loopMode off, the dock animation is on its second frame at 0.46 s.
		Assert.Same(b.animation10[1], boatRenderer.material.mainTexture);

		// setAnimation 0 switches to animation1 and shows its first frame at once, and setInvert
		// false leaves the boat mirrored at x scale -1.
		boat.SendMessage("setAnimation", (object)0);
		boat.SendMessage("setInvert", false);
		Assert.Same(b.animation1[0], boatRenderer.material.mainTexture);
		Assert.Equal(-1f, boat.transform.localScale.x);
		// After 1 s the sail animation shows its third frame, sail2.
		Host.Seconds(1f);
		Assert.Same(b.animation1[2], boatRenderer.material.mainTexture);
		Assert.Empty(Host.Exceptions);
	}

	// One-shot entrances: DECOR's animFromTo (intro broadcasts "launch"), the intro penguin, zoomInElastic.
	[Fact]
	public void EntrancesFlyInAndSettle()
	{
		World.Fresh();
		GameObject decor = new GameObject("DECOR");
		// The iceberg is a child of DECOR, so the BroadcastMessage sent to DECOR below reaches its
		// animFromTo.
		GameObject iceberg = new GameObject("iceberg");
		iceberg.transform.parent = decor.transform;
		animFromTo a = iceberg.AddComponent<animFromTo>();
		// The move goes from (0, 0, 5) to (1, 2, 5), starts after 0.2 s and lasts 0.4 s; endLoop
		// then loops with loopX 0.5 and loopY 0.25 over 0.3 s. The path must pass (0.5, 1.75, 5),
		// which is `to` minus those two offsets, and z stays at 5 throughout.
		a.from = new Vector3(0f, 0f, 5f);
		a.to = new Vector3(1f, 2f, 5f);
		a.startAt = 0.2f;
		a.animationLength = 0.4f;
		a.endLoop = true;
		a.loopX = 0.5f;
		a.loopY = 0.25f;
		a.loopLength = 0.3f;
		GameObject pingu = new GameObject("pingu");
		pingu.AddComponent<animPinguIntro>();
		GameObject popup = new GameObject("popup");
		popup.transform.localScale = new Vector3(2f, 3f, 4f);
		popup.AddComponent<zoomInElastic>();
		// zoomInElastic shrinks the popup to 0.01 on every axis as soon as it is added, and by the
		// end of the track it is back at (2, 3, 4).
		Assert.Equal(new Vector3(0.01f, 0.01f, 0.01f), popup.transform.localScale);

		GameObject.Find("DECOR").BroadcastMessage("launch");
		// launch puts the iceberg at `from` at once, before any frame runs.
		Assert.Equal(a.from, iceberg.transform.position);
		Host.Frame(1);
		// After one frame the intro penguin is at (0.34, -0.38, 1) whatever its transform was
		// before, and 1.6 s later it has settled at (0.71, 0.54, 1).
		Assert.Equal(new Vector3(0.34f, -0.38f, 1f), pingu.transform.position);
		// 1.6 s covers the 0.2 s delay, the 0.4 s move and several 0.3 s loops.
		List<Vector3> path = Track(() => iceberg.transform.position, 1.6f);

		AssertPasses(path, new Vector3(1f, 2f, 5f));
		AssertPasses(path, new Vector3(0.5f, 1.75f, 5f));
		Assert.All(path, p => Assert.Equal(5f, p.z));
		Assert.Equal(new Vector3(0.71f, 0.54f, 1f), pingu.transform.position);
		Assert.Equal(new Vector3(2f, 3f, 4f), popup.transform.localScale);
		Assert.Empty(Host.Exceptions);
	}

	// Endless loops from Start: pulses (animationYoyo, Timed), bobs (arrow, ballon), ocean tilt, spin.
	[Fact]
	public void EndlessLoopsPulseBobTiltAndSpin()
	{
		World.Fresh();
		GameObject yoyo = new GameObject("yoyo");
		yoyo.AddComponent<animationYoyo>();
		GameObject timed = new GameObject("timed");
		timed.AddComponent<animationYoyoTimed>().timed = 0.3f;
		GameObject arrow = new GameObject("arrow");
		arrow.transform.localPosition = new Vector3(0f, 1f, 0f);
		arrow.AddComponent<arrowAnimation>().amplitude = 0.5f;
		GameObject ballon = new GameObject("ballon");
		ballon.transform.localPosition = new Vector3(0f, 1f, 0f);
		ballon.AddComponent<ballonAnimation>().amplitude = 0.5f;
		GameObject ocean = new GameObject("ocean");
		ocean.transform.localEulerAngles = new Vector3(30f, 0f, 0f);
		ocean.AddComponent<yoyoOcean>();
		GameObject shiny = new GameObject("shiny");
		shiny.AddComponent<shinyRotate>().speed = 90f;

		// Each sample holds five vectors in a fixed order: yoyo scale, timed scale, arrow
		// position, ballon position and ocean angles; the index k below picks one of them.
		List<Vector3[]> seen = Track(() => new Vector3[] { yoyo.transform.localScale, timed.transform.localScale,
			arrow.transform.localPosition, ballon.transform.localPosition, ocean.transform.localEulerAngles }, 10.2f);

		Vector3 big = new Vector3(1.1f, 1.1f, 1f);
		for (int k = 0; k < 2; k++)
		{
			List<Vector3> s = seen.ConvertAll(v => v[k]);
			AssertPasses(s, big);
			// The last sample near rest must come after the first sample near the peak, so the
			// pulse went back down instead of stopping at 1.1.
			Assert.True(s.FindLastIndex(v => Near(v, Vector3.one)) > s.FindIndex(v => Near(v, big)), "pulses back");
		}
		List<Vector3> arrowPath = seen.ConvertAll(v => v[2]);
		// The arrow, with amplitude 0.5, must go down from y 1 to 0.5 and later come back to 1.
		AssertPasses(arrowPath, new Vector3(0f, 0.5f, 0f));
		Assert.True(arrowPath.FindLastIndex(v => Near(v, new Vector3(0f, 1f, 0f))) > arrowPath.FindIndex(v => Near(v, new Vector3(0f, 0.5f, 0f))));
		// ballon, with the same amplitude, must pass z 1.5 while x and y stay at their start.
		AssertPasses(seen.ConvertAll(v => v[3]), new Vector3(0f, 1f, 1.5f));
		List<Vector3> tilt = seen.ConvertAll(v => v[4]);
		// The ocean tilt must come down from 30 to 15 degrees on x and be back within 0.5 of 30 at
		// the last sample, 10.2 s in.
		AssertPasses(tilt, new Vector3(15f, 0f, 0f), 0.05f);
		Assert.True(Near(tilt[tilt.Count - 1], new Vector3(30f, 0f, 0f), 0.5f), "tilted back: " + tilt[tilt.Count - 1]);
		// At 90 degrees a second, 10.2 s is 918 degrees, which is 198 after wrapping; DeltaAngle
		// compares across the wrap with a 2 degree margin.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(shiny.transform.eulerAngles.z, 10.2f * 90f)) < 2f, "spun to " + shiny.transform.eulerAngles.z);
		Assert.Empty(Host.Exceptions);
	}

	// Visibility: shinySea shimmers then goes opaque; nuage sways then gets its scale back; nuageLeave exits and resets.
	[Fact]
	public void SeaAndCloudsAnswerVisibility()
	{
		World.Fresh();
		Host.Seed(5);
		GameObject sea = new GameObject("sea");
		Renderer seaRenderer = sea.AddComponent<Renderer>();
		sea.AddComponent<shinySea>();
		// The visibility callbacks are sent by hand with SendMessage, in place of the engine's
		// renderer events.
		sea.SendMessage("OnBecameVisible");
		List<float> alpha = Track(() => seaRenderer.material.color.a, 3f);
		Assert.True(alpha.Exists(x => x < 0.9f), "shimmers");
		// Once invisible, the sea must be at an alpha of exactly 1 two frames later and have no
		// iTween component left.
		sea.SendMessage("OnBecameInvisible");
		Host.Frame(2);
		Assert.Equal(1f, seaRenderer.material.color.a);
		Assert.Null(sea.GetComponent<iTween>());

		GameObject cloud = new GameObject("cloud");
		cloud.AddComponent<Renderer>();
		cloud.transform.localScale = new Vector3(2f, 2f, 1f);
		cloud.AddComponent<nuage>();
		cloud.SendMessage("OnBecameVisible");
		Host.Seconds(1.5f);
		// After 1.5 s visible the cloud's scale has changed; when it turns invisible the exact
		// scale comes back, but the x position it drifted to is kept.
		Assert.NotEqual(new Vector3(2f, 2f, 1f), cloud.transform.localScale);
		cloud.SendMessage("OnBecameInvisible");
		Host.Frame(1);
		Assert.Equal(new Vector3(2f, 2f, 1f), cloud.transform.localScale);
		Assert.True(cloud.transform.position.x > 0f, "keeps its drift");

		GameObject leaving = new GameObject("leaving");
		leaving.AddComponent<Renderer>();
		leaving.transform.localPosition = new Vector3(1f, 1f, 0f);
		leaving.transform.localScale = new Vector3(2f, 2f, 1f);
		leaving.AddComponent<nuage>();
		// nuageLeave sits next to a nuage on the same object, and after the exit the object must
		// still hold exactly one nuage.
		nuageLeave leave = leaving.AddComponent<nuageLeave>();
		// The exit moves by xx 3 and yy 1 from (1, 1, 0), so the path must pass (4, 2, 0) within
		// the 0.8 s track. After that, position and scale must be back at their start values.
		leave.xx = 3f;
		leave.yy = 1f;
		leave.time = 0.5f;
		leaving.SendMessage("OnBecameVisible");
		Host.Seconds(1.5f);
		leaving.SendMessage("initLeave");
		List<Vector3> exit = Track(() => leaving.transform.localPosition, 0.8f);
		AssertPasses(exit, new Vector3(4f, 2f, 0f));
		Assert.Equal(new Vector3(1f, 1f, 0f), leaving.transform.localPosition);
		Assert.Equal(new Vector3(2f, 2f, 1f), leaving.transform.localScale);
		Assert.Single(leaving.GetComponents<nuage>());
		Assert.Empty(Host.Exceptions);
	}

	// routineRecord shows the record banner at half alpha for 3 s; requin swims off and comes back to its start.
	[Fact]
	public void RecordBannerFadesAndSharkReturns()
	{
		World.Fresh();
		GameObject record = new GameObject("record");
		GUITexture banner = record.AddComponent<GUITexture>();
		record.AddComponent<routineRecord>();
		// One frame runs before launch so routineRecord has started; 0.4 s after launch the alpha
		// is 0.5, and 3 s later it is 0.
		Host.Frame(1);
		record.SendMessage("launch");
		Host.Seconds(0.4f);
		Assert.Equal(0.5f, banner.color.a);
		Host.Seconds(3f);
		Assert.Equal(0f, banner.color.a);

		GameObject shark = new GameObject("requin");
		shark.transform.position = new Vector3(5f, -1f, 0f);
		shark.AddComponent<requin>();
		// 13.2 s covers the swim out to (4, -0.5, 0), one left and half up from the start, and the
		// return to (5, -1, 0); the return is searched only from the index where the shark was
		// away.
		List<Vector3> swim = Track(() => shark.transform.position, 13.2f);
		int away = swim.FindIndex(p => Near(p, new Vector3(4f, -0.5f, 0f)));
		Assert.True(away >= 0, "swims to x - 1, y + 0.5");
		Assert.True(swim.FindIndex(away, p => Near(p, new Vector3(5f, -1f, 0f))) > away, "back at its start");
		Assert.Empty(Host.Exceptions);
	}

	// Story cards fade a picture in, hold it `time` seconds, send it off darkened, then destroy themselves.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void StoryCardShowsItsPictureThenGoes(bool threeD)
	{
		World.Fresh();
		GameObject image = new GameObject("image1");
		GameObject mat = new GameObject("mat1");
		Renderer r = mat.AddComponent<Renderer>();
		GameObject card = new GameObject("end1");
		card.SetActive(false);
		// story3D and newStory get the same fields and must give the same result.
		if (threeD)
		{
			story3D s = card.AddComponent<story3D>();
			s.image1 = image;
			s.mat1 = mat;
			s.time = 1.5f;
		}
		else
		{
			newStory s = card.AddComponent<newStory>();
			s.image1 = image;
			s.mat1 = mat;
			s.time = 1.5f;
		}
		// Activated only after image1, mat1 and time are set; one frame later the material is
		// almost fully transparent, with an alpha under 0.05.
		card.SetActive(true);
		Host.Frame(1);
		Assert.True(r.material.color.a < 0.05f);

		// At 1.2 s the picture has faded in and arrived at (0.3, 0.7, 19.5), turned to 359
		// degrees, in full white.
		Host.Seconds(1.2f);
		Assert.Equal(new Vector3(0.3f, 0.7f, 19.5f), image.transform.position);
		Assert.True(Mathf.Abs(image.transform.eulerAngles.z - 359f) < 0.01f);
		Assert.Equal(new Color(1f, 1f, 1f, 1f), r.material.color);
		Assert.True(card, "held for time seconds");

		// 1.6 s more goes past the 1.5 s hold: the picture has gone to (-2.1, 1.1, 20.5), turned
		// to 345 degrees, and darkened to 0.3 grey with alpha 0, and the card object is destroyed.
		Host.Seconds(1.6f);
		Assert.False(card, "the card destroys itself");
		Assert.Equal(new Vector3(-2.1f, 1.1f, 20.5f), image.transform.position);
		Assert.True(Mathf.Abs(image.transform.eulerAngles.z - 345f) < 0.01f);
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 0f), r.material.color);
		Assert.Empty(Host.Exceptions);
	}

	// Spine: alphaSp.fade (SmoothFollow's message), skeletonManager.playAnimation (ile's), tirette.play.
	[Fact]
	public void SpineDecorAnswersItsMessages()
	{
		World.Fresh();
		GameObject fx = new GameObject("fx1");
		SkeletonAnimation fxSkel = fx.AddComponent<SkeletonAnimation>();
		fx.AddComponent<alphaSp>();
		// fade sets the skeleton's alpha to the value sent, here 0.2.
		fx.SendMessage("fade", 0.2f);
		Assert.Equal(0.2f, fxSkel.skeleton.A);

		GameObject ile = new GameObject("ile");
		SkeletonAnimation ileSkel = ile.AddComponent<SkeletonAnimation>();
		GameObject cover = new GameObject("ob_ile_anonymous");
		cover.SetActive(false);
		// The cover object's skeletonManager points at ile: playAnimation true puts the animation
		// named animation on track 0 of that skeleton, and false leaves the track empty.
		cover.AddComponent<skeletonManager>().ile = ile;
		cover.SetActive(true);
		cover.SendMessage("playAnimation", true);
		Assert.Equal("animation", ileSkel.state.GetCurrent(0).Animation.Name);
		cover.SendMessage("playAnimation", false);
		Assert.Null(ileSkel.state.GetCurrent(0));

		GameObject lever = new GameObject("tirette");
		SkeletonAnimation leverSkel = lever.AddComponent<SkeletonAnimation>();
		// timeScale starts at 0 so that play's change to 1 can be seen; play also turns looping
		// off.
		leverSkel.timeScale = 0f;
		lever.AddComponent<tirette>().skel = leverSkel;
		lever.SendMessage("play");
		Assert.Equal("animation", leverSkel.state.GetCurrent(0).Animation.Name);
		Assert.False(leverSkel.state.GetCurrent(0).Loop);
		Assert.Equal(1f, leverSkel.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	// musicPlayer plays every track of one set, the first one heard, and cross-fades on changeMusic; soundBubbleBoat plays a clip.
	[Fact]
	public void MusicCrossFadesAndBubblesPlay()
	{
		World.Fresh();
		// A SpriteScript on an object named Sprite exists before the player starts, and it is
		// disabled so its own updates do not run.
		GameObject sprite = new GameObject("Sprite");
		sprite.AddComponent<SpriteScript>().enabled = false;
		GameObject music = new GameObject("MusicPlayer");
		musicPlayer mp = music.AddComponent<musicPlayer>();
		// Seven sets of three named clips, one set per music field, so the chosen set can be told
		// apart by its clips.
		AudioClip[][] sets = new AudioClip[7][];
		for (int i = 0; i < 7; i++)
			sets[i] = new AudioClip[] { new AudioClip { name = "set" + i + "a" }, new AudioClip { name = "set" + i + "b" }, new AudioClip { name = "set" + i + "c" } };
		mp.music1 = sets[0]; mp.music2 = sets[1]; mp.music3 = sets[2]; mp.music4 = sets[3];
		mp.music5 = sets[4]; mp.music6 = sets[5]; mp.music7 = sets[6];
		mp.speedCrossFade = 0.5f;
		Host.Frame(1);

		// One frame in, the player has made three child AudioSources holding the three clips of
		// one set in order, all looping and playing.
		AudioSource[] src = music.GetComponentsInChildren<AudioSource>();
		Assert.Equal(3, src.Length);
		Assert.Contains(sets, s => s[0] == src[0].clip && s[1] == src[1].clip && s[2] == src[2].clip);
		Assert.All(src, s => Assert.True(s.isPlaying && s.loop));
		Assert.Equal(new[] { 0.6f, 0f, 0f }, Array.ConvertAll(src, s => s.volume));

		// changeMusic 2 moves the 0.6 volume from the first source to the third; with
		// speedCrossFade 0.5, after 0.6 s the volumes are exactly 0, 0 and 0.6.
		music.SendMessage("changeMusic", 2);
		Host.Seconds(0.6f);
		Assert.Equal(new[] { 0f, 0f, 0.6f }, Array.ConvertAll(src, s => s.volume));

		GameObject boat = new GameObject("boat");
		AudioSource bubble = boat.AddComponent<AudioSource>();
		soundBubbleBoat sb = boat.AddComponent<soundBubbleBoat>();
		sb.sonsBulle = new AudioClip[] { new AudioClip(), new AudioClip() };
		// playSound takes an index into sonsBulle and plays that clip on the object's own
		// AudioSource.
		sb.playSound(1);
		Assert.Same(sb.sonsBulle[1], bubble.clip);
		Assert.True(bubble.isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	// Screen fitting on a 1920 x 1080 screen (aspect 16:9): GUI widths, object widths, joystick insets, camera viewports.
	[Fact]
	public void ScreenFittingFollowsTheAspect()
	{
		World.Fresh();
		// 1920 by 1080 gives a height-to-width ratio of 0.5625, and most expected values below are
		// built from it.
		Host.SetScreen(1920, 1080);
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();

		GameObject title = new GameObject("title");
		title.transform.localScale = new Vector3(0.5f, 0.2f, 1f);
		title.AddComponent<GUITexture>().texture = new Texture2D(128, 64);
		title.AddComponent<guiAutoSize>();
		// The expected x scale is 0.2 × 0.5625 × 2 = 0.225, where 2 matches the 128 by 64 texture.
		Assert.Equal(0.2f * 0.5625f * 2f, title.transform.localScale.x, 4);

		GameObject hill = new GameObject("hill");
		hill.AddComponent<GameObjectSize>();
		GameObject mirrored = new GameObject("hillMirror");
		// The mirrored hill stays inactive until mirror is set, so the script sees the flag on its
		// first run.
		mirrored.SetActive(false);
		mirrored.AddComponent<GameObjectSize>().mirror = true;
		mirrored.SetActive(true);
		// 100 / 1.5 × 16/9 ≈ 118.52; minus 100 that is 18.52, which as a fraction is 0.1852, so
		// the width is about 0.8148, and the mirrored hill gets the same value negated.
		float width = 1f - (100f / 1.5f * (16f / 9f) - 100f) / 100f;
		Assert.Equal(width, hill.transform.localScale.x, 4);
		Assert.Equal(-width, mirrored.transform.localScale.x, 4);

		GameObject stick = new GameObject("joystick");
		GUITexture stickTex = stick.AddComponent<GUITexture>();
		stick.AddComponent<joystickSize>();
		GameObject ring = new GameObject("joystickCircle");
		GUITexture ringTex = ring.AddComponent<GUITexture>();
		ring.AddComponent<joystickSize>().isCercle = true;

		GameObject[] cams = new GameObject[2];
		Camera[] others = new Camera[2], fulls = new Camera[2];
		for (int i = 0; i < 2; i++)
		{
			// Each UI camera starts inactive so its helper cameras can be set first, and right
			// after activation its viewport is (0, 0, 0.5625, 0.7).
			cams[i] = new GameObject("cameraUI" + i);
			cams[i].SetActive(false);
			cams[i].AddComponent<Camera>();
			others[i] = new GameObject("other" + i).AddComponent<Camera>();
			fulls[i] = new GameObject("full" + i).AddComponent<Camera>();
			others[i].enabled = fulls[i].enabled = false;
			if (i == 0)
			{
				cameraSize c = cams[i].AddComponent<cameraSize>();
				c.otherCamera = others[i];
				c.fullCamera = fulls[i];
			}
			else
			{
				cameraSizeAchievement c = cams[i].AddComponent<cameraSizeAchievement>();
				c.otherCamera = others[i];
				c.fullCamera = fulls[i];
				// Only the achievement variant gets sizeOtherCam, here 0.3.
				c.sizeOtherCam = 0.3f;
			}
			cams[i].SetActive(true);
			Assert.Equal(new Rect(0f, 0f, 0.5625f, 0.7f), cams[i].GetComponent<Camera>().rect);
			// The first forceSize turns both helper cameras on; a second one on cameraSize, at the
			// end, turns them off again.
			cams[i].SendMessage("forceSize");
			Assert.True(others[i].enabled && fulls[i].enabled);
		}
		Host.Frame(1);

		// The stick's inset is 154 pixels square and centred, 77 on each side; the ring's width is
		// 1080 / 3.5 ≈ 308.57 pixels.
		Assert.Equal(new Rect(-77f, -77f, 154f, 154f), stickTex.pixelInset);
		Assert.Equal(1080f / 3.5f, ringTex.pixelInset.width, 3);
		// After one frame, cameraSize's width is 0.5625 − 0.06 = 0.5025 and
		// cameraSizeAchievement's is 0.5625 / 1.1 ≈ 0.5114. Each rect is centred on x 0.445, so
		// the first starts at 0.445 − 0.5025 / 2 = 0.19375.
		float w0 = 0.5625f - 0.06f, w1 = 0.5625f / 1.1f;
		AssertRect(new Rect(0.445f - w0 / 2f, 0f, w0, 0.7f), cams[0].GetComponent<Camera>().rect);
		// The helper cameras keep their UI camera's x, with heights of 1 and 1.1; cameraSize's
		// full camera is 1.5 times as wide.
		AssertRect(new Rect(0.445f - w0 / 2f, 0f, w0, 1f), others[0].rect);
		AssertRect(new Rect(0.445f - w0 / 2f, 0f, w0 * 1.5f, 1f), fulls[0].rect);
		AssertRect(new Rect(0.445f - w1 / 2f, 0f, w1, 0.7f), cams[1].GetComponent<Camera>().rect);
		AssertRect(new Rect(0.445f - w1 / 2f, 0f, w1, 1.1f), others[1].rect);
		cams[0].SendMessage("forceSize");
		Assert.False(others[0].enabled || fulls[0].enabled);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Compares each of the four fields within 1e-4, because float sums such as 0.445 − w0 / 2 need
	/// not match exactly.
	/// </summary>
	static void AssertRect(Rect expected, Rect actual)
	{
		Assert.True(Mathf.Abs(expected.x - actual.x) < 1e-4f && Mathf.Abs(expected.y - actual.y) < 1e-4f
			&& Mathf.Abs(expected.width - actual.width) < 1e-4f && Mathf.Abs(expected.height - actual.height) < 1e-4f,
			"expected " + expected + ", got " + actual);
	}

	// Localized labels: the GUIText and TextMesh get their key's text once the manager has loaded, '|' made a line break.
	[Fact]
	public void LabelsShowTheirLocalizedText()
	{
		// BootToIntro loads the localization manager that the labels read from.
		World.BootToIntro();
		GameObject label = new GameObject("label");
		GUIText text = label.AddComponent<GUIText>();
		label.AddComponent<getLocalizedText>().id = 410;
		GameObject label3D = new GameObject("label3D");
		TextMesh mesh = label3D.AddComponent<TextMesh>();
		label3D.AddComponent<getLocalizedText3D>().id = 5;
		// Two frames let both label scripts read the manager; keys 410 and 5 come from the texts
		// loaded at boot.
		Host.Frame(2);

		Assert.Equal("Like our page\nand earn 3 diamonds!", text.text);
		Assert.Equal("Thanks for connecting!\nHere is a gift:", mesh.text);
		Assert.Empty(Host.Exceptions);
	}
}
