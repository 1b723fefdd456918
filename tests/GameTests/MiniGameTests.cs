/*
 * Drives four mini games (the jackpot reels, the shovel memory board, the pickaxe block and the
 * card memory) through simulated taps, frames and seconds, then checks what each pays into
 * PlayerPrefs, what its result popup shows and, for three of them, that the home button loads
 * "newMap". Each Start helper boots to the intro, fixes the seed, prepares and loads the game's
 * scene and lets it start. Only after that can the Play, Dig, Strike or Flip helpers find their
 * scene objects. Those helpers turn world positions into screen points and tap there. Every test
 * also asserts that Host.Exceptions stayed empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	// ---------- J26: jackpot ----------

	static void StartJackpot(string[] faces)
	{
		World.BootToIntro();
		// The outcomes asserted below rest on this fixed seed; the mixed-faces test fails its own
		// guard if the seed ever stops on three equal faces.
		Host.Seed(26);
		// The faces are assigned before the scene is registered and loaded, and two frames then
		// let its start-up run.
		MiniGameScenes.JackpotFaces = faces;
		MiniGameScenes.RegisterJackpot();
		Host.LoadScene("jackpot");
		Host.Frame(2);
	}

	// Pulls the lever down, lets the reels spin, stops them with three taps and waits for the result popup.
	static popupJackpot PlayJackpot()
	{
		// The press at the lever and the release 60 pixels lower, one frame apart, form a downward
		// drag on the lever.
		Vector2 lever = Host.ScreenPointOf(GameObject.Find("tirette").transform.position);
		Host.Press(lever);
		Host.Frame(1);
		Host.Release(lever - new Vector2(0f, 60f));
		Host.Frame(1);
		// Half a second passes before each of the three taps, so each stop lands on reels already
		// spinning; the tap point itself is fixed.
		for (int i = 0; i < 3; i++) {
			Host.Seconds(0.5f);
			Host.TapAt(new Vector2(100f, 100f));
		}
		// The wait is capped at 200 frames, and two more seconds pass before the popup's fields
		// are read.
		Assert.True(Host.RunUntil(() => GameObject.Find("popup_jackpot(Clone)") != null, 200), "no result popup");
		Host.Seconds(2f);
		return World.Script<popupJackpot>("popup_jackpot(Clone)");
	}

	[Fact]
	public void JackpotThreeEqualFacesPayCoinsAndDiamondsAndHomeGoesToMap()
	{
		// All eight faces are the same, so whatever rests on the three colliders matches.
		StartJackpot(new[] { "bourse", "bourse", "bourse", "bourse", "bourse", "bourse", "bourse", "bourse" });
		PlayerPrefs.SetInt("cumuleDistance", 20000);   // tier x2

		popupJackpot popup = PlayJackpot();

		Assert.Equal(1, PlayerPrefs.GetInt("casinoDayPlayed"));
		// Worked example: 3 faces × 300 for "bourse" × tier 2 = 1800, the same value the popup
		// shows as "+1800".
		Assert.Equal(3 * 300 * 2, PlayerPrefs.GetInt("money"));
		// Three equal faces also pay 5 diamonds; the diamond text carries no plus sign, unlike the
		// money text.
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("5", popup.diamondText.text);
		Assert.Equal("+1800", popup.moneyText.text);
		Assert.Empty(Host.Exceptions);

		Host.Tap(popup.btHome.GetComponent<GUITexture>());
		Host.Seconds(1f);
		Assert.Contains("newMap", Host.SceneLoads);
	}

	// The result is read from the faces resting against col1..3; mixed faces pay each face's gain and no diamond.
	[Fact]
	public void JackpotMixedFacesPayEachFaceFromTheColliders()
	{
		string[] faces = { "piece", "bourse", "coffre", "piece", "bourse", "coffre", "piece", "bourse" };
		StartJackpot(faces);
		Dictionary<string, int> gain = new Dictionary<string, int> { { "piece", 100 }, { "bourse", 300 }, { "coffre", 1000 } };

		popupJackpot popup = PlayJackpot();

		string[] got = new string[3];
		int expected = 0;
		for (int i = 0; i < 3; i++) {
			// Each collider stores the index of the face resting on it as a string. For example,
			// nameCol "2" gives faces[2] = "coffre", worth 1000 in the expected total.
			string name = World.Script<colliderJack>("col" + (i + 1)).nameCol;
			got[i] = faces[int.Parse(name)];
			expected += gain[got[i]];
		}
		Assert.False(got[0] == got[1] && got[1] == got[2], "this seed stops on three equal faces");
		Assert.Equal(expected, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		// With no diamond won, the diamond block sits at local x 1000.
		Assert.Equal(1000f, popup.blocDiamond.transform.localPosition.x);
		Assert.Empty(Host.Exceptions);
	}

	// ---------- J27: shovel memory ----------

	static void StartMemory()
	{
		World.BootToIntro();
		Host.Seed(27);
		MiniGameScenes.RegisterMemory();
		Host.LoadScene("memory");
		Host.Frame(2);
	}

	// What lies under each slot: the item dealt onto it (its clone sits at the slot's x, y).
	static string[] MemoryBoard()
	{
		// There are nine slots, indexed as MemorySlot takes them; a slot with no clone at exactly
		// its x and y stays null, and z is ignored.
		string[] board = new string[9];
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>()) {
			if (!r.name.EndsWith("(Clone)")) continue;
			for (int n = 0; n < 9; n++) {
				Vector3 p = MiniGameScenes.MemorySlot(n);
				// Exact float equality is required, so a clone moved even slightly off its slot is
				// not matched.
				if (r.transform.position.x == p.x && r.transform.position.y == p.y)
					board[n] = r.name.Replace("(Clone)", "");
			}
		}
		return board;
	}

	static void Dig(int slot, float wait)
	{
		Host.TapAt(Host.ScreenPointOf(MiniGameScenes.MemorySlot(slot)));
		Host.Seconds(wait);
	}

	[Fact]
	public void MemoryFourPairsPayCoinsAndTicketAndHomeGoesToMap()
	{
		StartMemory();
		// A physics step every 0.03 s, so some frames (0.02 s) run none: a tap then must still count.
		Time.fixedDeltaTime = 0.03f;
		string[] board = MemoryBoard();
		// xUnit's Single with a value checks that exactly one slot holds the shoe, which leaves
		// eight slots for the four pairs dug below.
		Assert.Single(board, "chaussure");

		foreach (string item in new[] { "coffre", "tasPiece", "ticket", "piece" }) {
			// IndexOf and LastIndexOf return the two slots of a pair; an item dealt only once
			// would give the same slot twice.
			int first = Array.IndexOf(board, item), second = Array.LastIndexOf(board, item);
			// The longer wait after the second dig lets the match resolve before the next pair is
			// dug.
			Dig(first, 0.6f);
			Dig(second, 1.6f);
			// Slot piles are named by their index, so Find("" + first) returns the pile, and a
			// disabled renderer means it was dug.
			Assert.False(GameObject.Find("" + first).GetComponent<Renderer>().enabled);
			Assert.False(GameObject.Find("" + second).GetComponent<Renderer>().enabled);
		}
		Assert.True(Host.RunUntil(() => GameObject.Find("popup_memory(Clone)") != null, 100), "no result popup");
		Host.Seconds(4f);
		popupMemory popup = World.Script<popupMemory>("popup_memory(Clone)");

		Assert.Equal(1, PlayerPrefs.GetInt("memoryDayPlayed"));
		// The three money pairs add up to 500 + 150 + 50 = 700, and the ticket pair adds one spin
		// ticket.
		Assert.Equal(500 + 150 + 50, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("spinTicket"));
		Assert.Equal("700", popup.moneyText.text);
		Assert.Equal("+1", popup.ticketText.text);
		Assert.Equal("+1", popup.ticketOmbreText.text);
		Assert.Equal(-0.24f, popup.blocTicket.transform.localPosition.y);
		Assert.True(popup.btHome.GetComponent<GUITexture>().enabled);
		Assert.Empty(Host.Exceptions);

		Host.Tap(popup.btHome.GetComponent<GUITexture>());
		Host.Seconds(1f);
		Assert.Contains("newMap", Host.SceneLoads);
	}

	// A mismatch puts both piles back and costs a shovel, so does the shoe; with the third shovel lost the game
	// ends with nothing found, nothing paid.
	[Fact]
	public void MemoryMismatchAndShoeCostShovelsAndThirdLossEndsWithNothing()
	{
		StartMemory();
		string[] board = MemoryBoard();
		// listPelle holds the shovel icons; as checked below, they empty from index 2 down to 0.
		memoryScript main = Camera.main.GetComponent<memoryScript>();
		int coffre = Array.IndexOf(board, "coffre"), ticket = Array.IndexOf(board, "ticket"), shoe = Array.IndexOf(board, "chaussure");

		Dig(coffre, 0.6f);
		// Three seconds after the mismatch let both piles return to view before the next dig.
		Dig(ticket, 3f);
		Assert.True(GameObject.Find("" + coffre).GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("" + ticket).GetComponent<Renderer>().enabled);
		Assert.Same(main.texturePelleVide, main.listPelle[2].GetComponent<GUITexture>().texture);
		Assert.NotSame(main.texturePelleVide, main.listPelle[1].GetComponent<GUITexture>().texture);

		Dig(shoe, 3f);
		Assert.True(GameObject.Find("" + shoe).GetComponent<Renderer>().enabled);
		Assert.Same(main.texturePelleVide, main.listPelle[1].GetComponent<GUITexture>().texture);
		Assert.Null(GameObject.Find("popup_memory(Clone)"));

		// Digging the shoe again costs the last shovel, which opens the popup with the lose title.
		Dig(shoe, 3f);
		Assert.Same(main.texturePelleVide, main.listPelle[0].GetComponent<GUITexture>().texture);
		popupMemory popup = World.Script<popupMemory>("popup_memory(Clone)");
		Host.Seconds(1f);
		Assert.Equal(main.hashMemory["textLose"] + "", popup.titre.text);
		// On a loss the money block sits at local y 10.
		Assert.Equal(10f, popup.blocMoney.transform.localPosition.y);
		Assert.Equal(1, PlayerPrefs.GetInt("memoryDayPlayed"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("spinTicket"));
		Assert.True(popup.btHome.GetComponent<GUITexture>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	// ---------- J28: pickaxe ----------

	// Loads the pickaxe scene with the drop table set so that the block holds item (100 %).
	static pickaxeScript StartPickaxe(string item)
	{
		World.BootToIntro();
		Host.Seed(28);
		// The drop weights are edited before the scene loads. Keys are "drop" plus the name with
		// its first letter upper-cased, so "plume" gives "dropPlume". The chosen item gets 100 and
		// every other item gets 0.
		Hashtable drops = World.Script<parameterManager>("parameterManager").hashPickaxe;
		foreach (string name in MiniGameScenes.PickaxeItems)
			drops["drop" + char.ToUpper(name[0]) + name.Substring(1)] = name == item ? 100f : 0f;
		MiniGameScenes.RegisterPickaxe();
		Host.LoadScene("pickaxe");
		Host.Frame(2);
		// The first tap anywhere starts the count-down message, then "Go!".
		Host.TapAt(new Vector2(50f, 50f));
		// The 2.6 s wait lets the count-down run before any strike is made.
		Host.Seconds(2.6f);
		return Camera.main.GetComponent<pickaxeScript>();
	}

	static void Strike(int times)
	{
		// The block's screen point is read once, and every strike taps that same point.
		Vector2 bloc = Host.ScreenPointOf(GameObject.Find("BLOC").transform.position);
		for (int i = 0; i < times; i++)
			Host.TapAt(bloc);
	}

	[Theory]
	[InlineData("piece", "money", 200)]
	[InlineData("coffre", "money", 1000)]
	[InlineData("ticket", "spinTicket", 1)]
	[InlineData("plume", "haveBooster1", 1)]
	[InlineData("seche", "haveBooster0", 1)]
	[InlineData("thermo", "haveBooster2", 1)]
	public void PickaxeBreakingTheBlockPaysItsItem(string item, string key, int value)
	{
		pickaxeScript main = StartPickaxe(item);
		Assert.NotNull(GameObject.Find(item + "(Clone)"));

		// Forty-seven strikes break the block for each item in the data, while the ten strikes in
		// the time-out test only crack it.
		Strike(47);
		Assert.False(main.BLOC.GetComponent<Renderer>().enabled);
		Assert.True(Host.RunUntil(() => GameObject.Find("popup_pickaxe(Clone)") != null, 100), "no result popup");
		Host.Seconds(2f);
		popupPickaxe popup = World.Script<popupPickaxe>("popup_pickaxe(Clone)");

		Assert.Equal(1, PlayerPrefs.GetInt("mammuthDayPlayed"));
		Assert.Equal(value, PlayerPrefs.GetInt(key));
		Assert.Equal(main.hashPickaxe["textWin"] + "", popup.titre.text);
		Assert.True(popup.btHome.GetComponent<GUITexture>().enabled);
		Assert.Empty(Host.Exceptions);

		Host.Tap(popup.btHome.GetComponent<GUITexture>());
		Host.Seconds(1f);
		Assert.Contains("newMap", Host.SceneLoads);
	}

	// Too few strikes crack the block but the count-down ends the game with nothing won.
	[Fact]
	public void PickaxeTimeOutCracksButPaysNothing()
	{
		pickaxeScript main = StartPickaxe("coffre");

		Strike(10);
		// After ten strikes the block shows the first texture of etatCube.
		Assert.Same(main.etatCube[0], main.BLOC.GetComponent<Renderer>().material.mainTexture);
		// The cap of 1000 frames leaves room for the whole count-down to run out.
		Assert.True(Host.RunUntil(() => GameObject.Find("popup_pickaxe(Clone)") != null, 1000), "no result popup");
		Host.Seconds(1f);
		popupPickaxe popup = World.Script<popupPickaxe>("popup_pickaxe(Clone)");

		Assert.Equal("0s", main.timerText.text);
		Assert.Equal(main.hashPickaxe["textLose"] + "", popup.titre.text);
		Assert.Equal(1, PlayerPrefs.GetInt("mammuthDayPlayed"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.True(main.BLOC.GetComponent<Renderer>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	// ---------- J29: card memory ----------

	static memory StartCards()
	{
		World.BootToIntro();
		Host.Seed(29);
		Host.LoadScene("cards");
		// A 2 × 2 board deals four cards, which is two pairs, as the deck count below confirms;
		// 1.5 s lets the deal finish.
		memory game = MiniGameScenes.CardMemory(2, 2);
		Host.Seconds(1.5f);
		return game;
	}

	// The dealt cards by face texture name.
	static Dictionary<string, List<GameObject>> Deck()
	{
		Dictionary<string, List<GameObject>> deck = new Dictionary<string, List<GameObject>>();
		foreach (BoxCollider c in UnityEngine.Object.FindObjectsOfType<BoxCollider>()) {
			if (c.name != "cards") continue;
			// Cards are grouped by the name of their face texture, so each list holds the two
			// cards of one pair.
			string tex = c.transform.Find("pivot").Find("face").GetComponent<Renderer>().material.GetTexture("_MainTex").name;
			if (!deck.ContainsKey(tex)) deck[tex] = new List<GameObject>();
			deck[tex].Add(c.gameObject);
		}
		return deck;
	}

	static void Flip(GameObject card, float wait)
	{
		Host.TapAt(Host.ScreenPointOf(card.transform.position));
		Host.Seconds(wait);
	}

	static float PivotY(GameObject card)
	{
		// The asserts read a pivot y of 0 as face up and 180 as face down, to one decimal place.
		return card.transform.Find("pivot").rotation.eulerAngles.y;
	}

	[Fact]
	public void CardMemoryAllPairsFoundShowsTheEndScreen()
	{
		memory game = StartCards();
		Dictionary<string, List<GameObject>> deck = Deck();
		Assert.Equal(2, deck.Count);

		foreach (List<GameObject> pair in deck.Values) {
			Flip(pair[0], 0.7f);
			Flip(pair[1], 1.5f);
			Assert.Equal(0f, PivotY(pair[0]), 1);
			Assert.Equal(0f, PivotY(pair[1]), 1);
		}
		Host.Seconds(2f);

		// Two pairs found with no miss score two tries, and the end screen repeats that count.
		Assert.Equal("Nombre de Coups 2", game.score_txt.text);
		screenEnd end = GameObject.Find("screenEnd(Clone)").GetComponent<screenEnd>();
		Assert.Equal("2 tentatives", end.transform.Find("scoreText").GetComponent<GUIText>().text);
		Assert.Equal("Bravo ! tu as réussi à finir\nce memory en :", end.transform.Find("text1").GetComponent<GUIText>().text);
		Assert.Equal("Capable de faire mieux ?", end.transform.Find("text2").GetComponent<GUIText>().text);
		// A time scale of 0 shows that the end screen has paused the game.
		Assert.Equal(0f, Time.timeScale);
		// Unity logs "has no receiver" when a SendMessage finds no method, so this checks that
		// every message sent during the game was handled.
		Assert.DoesNotContain(Host.Log, l => l.Contains("has no receiver"));
		Assert.Empty(Host.Exceptions);
	}

	// Two different cards score a try, shake and turn back face down; the same cards can then be turned again.
	[Fact]
	public void CardMemoryMissFlipsBothBack()
	{
		memory game = StartCards();
		List<List<GameObject>> pairs = new List<List<GameObject>>(Deck().Values);

		Flip(pairs[0][0], 0.7f);
		Flip(pairs[1][0], 0.7f);
		// The try is counted as soon as the second card turns, before the two cards flip back.
		Assert.Equal("Nombre de Coups 1", game.score_txt.text);
		Host.Seconds(1.5f);
		Assert.Equal(180f, PivotY(pairs[0][0]), 1);
		Assert.Equal(180f, PivotY(pairs[1][0]), 1);

		// Turning the first card again shows that a missed card stays playable.
		Flip(pairs[0][0], 0.7f);
		Assert.Equal(0f, PivotY(pairs[0][0]), 1);
		Assert.Null(GameObject.Find("screenEnd(Clone)"));
		Assert.Empty(Host.Exceptions);
	}
}
