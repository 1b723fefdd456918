/*
 * Runs a bonus wheel of eight reward slots. activate picks the good-item set, and initItem and
 * melange fill and paint the slots, with typeItem tagging each one as good with a rank or as bad.
 * winOrNot then draws the prize before the wheel moves. Update launches a spin and calls spinning
 * while goSpin holds; stopWheel eases the wheel onto the prize and checkItem pays it out.
 * inAnimation and goSpin together gate input, and each spin spends one ticket, mirrored in
 * scSprite.nbSpinCard and the spinTicket preference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

[System.Serializable]
public class spin : MonoBehaviour {

	private Sprite spriteSc;
	public GameObject wheel;
	public int selected;
	public GameObject[] listItemSpin;
	private Texture2D[] listGoodItem;
	public Texture2D[] listGoodItem1;
	public Texture2D[] listGoodItem2;
	public Texture2D[] listBadItem;
	private float wantedAngle;
	/// <summary>
	/// nbTour is the number of full laps before the wheel may stop, and speed is the degrees turned
	/// per Update, so 22.5 gives 16 frames per lap.
	/// </summary>
	private int nbTour = 10;
	private float speed = 22.5f;
	/// <summary>
	/// These are percentage thresholds compared against Random.Range(0, 100), which yields 0 to 99;
	/// Awake replaces the defaults.
	/// </summary>
	private float chanceToWinGood = 50;
	private float chanceToWinVeryGood = 80;
	private float chanceToWinFatGood = 100;
	private object[] arItemSpin = new object[0];
	private int nbGood;
	private int nbBad;
	private List<Texture2D> arItemGood = new List<Texture2D>();
	private List<Texture2D> arItemBad = new List<Texture2D>();
	private List<Texture2D> arItem = new List<Texture2D>();
	private List<int> arEndGoodItem = new List<int>();
	private List<int> arEndBadItem = new List<int>();
	private List<int> arEndRankGoodItem = new List<int>();
	private bool goSpin;
	public TextMesh textWin;
	private GameObject sprite;
	private SpriteScript scSprite;
	private bool inAnimation;
	private GameObject btSpin;
	private bool onSpin;
	private int nbSpin;
	private GameObject textNbSpin;
	private bool firstSpin = true;
	public GameObject blocItem;
	private bool manualLaunch;
	private Vector2 startDrag;
	private Vector2 endDrag;
	private parameterManager paramManager;
	private int multiplicateur = 1;
	public Texture2D diamond;

    // Initialisation des variables
    public virtual void Awake() {
		// melange and checkItem read drop rates and texts from paramManager, so it has to be set
		// here.
		GameObject gapM = GameObject.Find("parameterManager");
		paramManager = (parameterManager)gapM.GetComponent(typeof(parameterManager));
		scSprite = (SpriteScript)GameObject.Find("Sprite").GetComponent(typeof(SpriteScript));
		if (scSprite.goldenTicket) // Le spin de fin a des chances de drop differents des autres spin
		{
			chanceToWinGood = paramManager.dropRateWinTicket;
			chanceToWinVeryGood = paramManager.dropRateVeryGoodWinTicket;
			chanceToWinFatGood = paramManager.dropRateFatWinTicket;
		}
		else
		{
			chanceToWinGood = paramManager.dropRateWin;
			chanceToWinVeryGood = paramManager.dropRateVeryGoodWin;
			chanceToWinFatGood = paramManager.dropRateFatWin;
		}

	}

	public virtual void activate(string type ) {
		// Any other type leaves listGoodItem unchanged, so the first call must pass "heart" or
		// "noHeart".
		switch (type) {
			case "noHeart" :
				listGoodItem = listGoodItem2;
				break;
			case "heart" :
				listGoodItem = listGoodItem1;
				break;
		}
		nbGood = listGoodItem.Length;
		nbBad = listBadItem.Length;

		sprite = GameObject.Find("Sprite");
		scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		btSpin = GameObject.Find("bt_spin");
		textNbSpin = GameObject.Find("nbSpin");
		nbSpin = scSprite.nbSpinCard;
		textNbSpin.GetComponent<GUIText>().text = "" + nbSpin;
		initItem();
	}

	public virtual IEnumerator winOrNot() {
		// Three nested rolls pick the prize tier. With a threshold of 50, the values 0 to 49 win;
		// a threshold of 100 always passes.
		int randWin = Random.Range(0, 100);
		if (randWin < chanceToWinGood) {
			// Good slots in reward rank order, so the indexes below pick a rank, not a placement.
			int[] goodSlots = arEndGoodItem.ToArray();
			// Array.Sort reorders goodSlots by the rank keys, and because the keys are a temporary
			// copy, arEndRankGoodItem stays in slot order. For example, slots 1, 4 and 6 holding
			// gold3, gold and heart have ranks 2, 0 and 2, so slot 4 sorts first and slots 1 and 6
			// follow in either order.
			System.Array.Sort(arEndRankGoodItem.ToArray(), goodSlots);
			arEndGoodItem = new List<int>(goodSlots);
			int randVeryGood = Random.Range(0, 100);
			if (randVeryGood < chanceToWinVeryGood) {
				int randFatGood = Random.Range(0, 100);
				if (randFatGood < chanceToWinFatGood)
                {
					// The top tier is a coin flip between index 2 and index 3, and index 3 needs
					// at least four good slots.
					int randFat = Random.Range(0, 2);
					if (randFat == 0) {
						// With fewer than three good slots, the best one on the wheel.
						selected = arEndGoodItem[Mathf.Min(2, arEndGoodItem.Count - 1)];
					}
					else {
						// Check pour eviter un index out of range du a la presence ou non du diamant
						if (arEndGoodItem.Count > 3) {
							selected = arEndGoodItem[3];
						}
						else {
							selected = arEndGoodItem[Mathf.Min(2, arEndGoodItem.Count - 1)];
						}
					}
				}
				else {
					selected = arEndGoodItem[Mathf.Min(1, arEndGoodItem.Count - 1)];
				}
			}
			else {
				selected = arEndGoodItem[0];
			}
		}
		else {
			selected = arEndBadItem[Random.Range(0, arEndBadItem.Count)];
		}
		// The slots are 45 degrees apart, so slot 3 gives a target of 135.
		wantedAngle = selected * 45;
		// Check si le joueur lance le spin pour la premiere fois (demo) ou non
		if (firstSpin) {
			// On the first spin the button is only slid into view, and the wheel starts when
			// buttonAnimation handles the press.
			iTween.MoveTo(btSpin.transform.parent.gameObject, iTween.Hash("y", 0.25f, "easeType", "easeOutSine", "islocal", true, "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
		}
		else {
			// Later spins reach this point from a button press through initItem and melange, so
			// the spin starts at once. The laps and speed are reset, one ticket is spent and
			// saved, and an alpha of 0.3 marks the button as disabled for Update.
			nbTour = 10;
			speed = 22.5f;
			goSpin = true;
			nbSpin--;
			scSprite.nbSpinCard--;
			PlayerPrefs.SetInt("spinTicket", scSprite.nbSpinCard);
			textNbSpin.GetComponent<GUIText>().text = "" + nbSpin;
			btSpin.GetComponent<GUITexture>().SetColorAlpha(0.3f);
		}
		inAnimation = false;
	}

	public virtual void initItem() {
		int i = 0;
		arItem.Clear();
		arItemGood.Clear();
		arItemBad.Clear();
		arEndGoodItem.Clear();
		arEndBadItem.Clear();
		arEndRankGoodItem.Clear();
		// inAnimation stays true until winOrNot finishes, so no press can start a spin while the
		// slots are being rebuilt.
		inAnimation = true;
		Texture2D item = null;
		i = 0;
		while (i < listGoodItem.Length) {
			item = (Texture2D)listGoodItem[i];
			arItemGood.Add(item);
			i += 1;
		}
		i = 0;
		while (i < listBadItem.Length) {
			item = (Texture2D)listBadItem[i];
			arItemBad.Add(item);
			i += 1;
		}
		melange();
	}

	public virtual void melange() {
		int nb1 = 0;
		int nb2 = 0;
		int i2 = 0;
		Texture2D itemR = null;

		// ajoute d'un drop % du heart
		int randHeart = Random.Range(0, 100);
		print("randHeart = " + randHeart + " paramManager.dropRateRevive = " + paramManager.dropRateRevive);
		// The comparison uses <=, so a drop rate of 10 passes for 11 of the 100 roll values. The
		// heart is the texture at index 2 of the heart set.
		if (randHeart <= paramManager.dropRateRevive && listGoodItem == listGoodItem1) {
			itemR = arItemGood[2];
			arItem.Add(itemR);
			arItemGood.Splice(2, 1);
			typeItem(itemR.name, arItem.Count - 1);
			nb1++;
		}
		else if (listGoodItem == listGoodItem1) {
			// On a failed heart roll the listGoodItem field itself switches to listGoodItem2, so
			// later spins on this wheel never pass the heart check again.
			arItemGood.Clear();
			Texture2D item0 = null;
			listGoodItem = listGoodItem2;
			i2 = 0;
			while (i2 < listGoodItem.Length) {
				item0 = (Texture2D)listGoodItem[i2];
				arItemGood.Add(item0);
				i2 += 1;
			}
		}

		// Check pour obtenir ou non le diamant dans le spin
		int randDiamant = Random.Range(0, 100);
		print("randDiamant = " + randDiamant + " paramManager.dropRateSpinDiamond = " + paramManager.dropRateSpinDiamond);
		if (randDiamant <= paramManager.dropRateSpinDiamond) {
			itemR = diamond;
			arItem.Add(itemR);
			typeItem(itemR.name, arItem.Count - 1);
			nb1++;

		}
		// nb1 counts the filled slots: the heart and the diamond each take one, and this loop
		// fills the rest up to eight. Together the good and bad lists must supply enough textures
		// for every slot.
		for (; nb1 < 8; nb1 += 1) {
			// On a 0 the loop takes a bad item if any remain; otherwise it takes a good item if
			// any remain, and a bad one if not.
			int rand = Random.Range(0, 2);
			if (rand == 0 && arItemBad.Count > 0) {
				nb2 = (int)Random.Range(0, arItemBad.Count);
				itemR = arItemBad[nb2];
				arItem.Add(itemR);
				arItemBad.Splice(nb2, 1);
				typeItem(itemR.name, arItem.Count - 1);

			}
			else if (arItemGood.Count > 0) {
				nb2 = (int)Random.Range(0, arItemGood.Count);
				itemR = arItemGood[nb2];
				arItem.Add(itemR);
				arItemGood.Splice(nb2, 1);
				typeItem(itemR.name, arItem.Count - 1);
			}
			else {
				nb2 = (int)Random.Range(0, arItemBad.Count);
				itemR = arItemBad[nb2];
				arItem.Add(itemR);
				arItemBad.Splice(nb2, 1);
				typeItem(itemR.name, arItem.Count - 1);
			}
		}
		i2 = 0;
		// Slot i shows arItem[i], so the ids given to typeItem, and from them selected and
		// wantedAngle, all refer to the same slot.
		while (i2 < arItem.Count) {
			GameObject item = (GameObject)listItemSpin[i2];
			item.GetComponent<Renderer>().material.mainTexture = (Texture2D)arItem[i2];
			i2 += 1;
		}
		StartCoroutine(winOrNot());
	}

	public virtual void typeItem(string item, int id  ) {
		// Items are classed by texture name: gold, gold2 and gold3 rank 0 to 2, heart shares rank
		// 2, diamond_seul ranks 3, and any other name counts as a losing slot.
		switch (item) {
			case "spinitem_gold" :
				// arEndGoodItem is filled in slot order; winOrNot sorts it by these ranks.
				arEndGoodItem.Add(id);
				arEndRankGoodItem.Add(0);
				break;
			case "spinitem_gold2" :
				arEndGoodItem.Add(id);
				arEndRankGoodItem.Add(1);
				break;
			case "spinitem_gold3" :
				arEndGoodItem.Add(id);
				arEndRankGoodItem.Add(2);
				break;
			case "heart" :
				arEndGoodItem.Add(id);
				arEndRankGoodItem.Add(2);
				break;
			case "diamond_seul":
				arEndGoodItem.Add(id);
				arEndRankGoodItem.Add(3);
				break;
			default:
				arEndBadItem.Add(id);
				break;
		}
	}

	public virtual void Update() {
		RaycastHit hit;
		hit = new RaycastHit();
		if(goSpin == true) {
			spinning();
		}
		// A spin can be launched in two ways: a drag that starts on the flecheSpin collider and
		// moves more than 10 pixels before release, or a press and release that both land on
		// bt_spin. An alpha above 0.3 is the enabled test.
		if (!inAnimation && !goSpin) {
			if (Input.GetMouseButtonDown(0)) {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 100f) && hit.collider.name == "flecheSpin") {
					if (btSpin.GetComponent<GUITexture>().color.a > 0.3f) {
						startDrag = (Vector2)Input.mousePosition;
						manualLaunch = true;
					}
				}
				if (btSpin.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onSpin) {
					if (btSpin.GetComponent<GUITexture>().color.a > 0.3f) {
						onSpin = true;
					}
				}
			}
			else if (Input.GetMouseButtonUp(0)) {
				if (manualLaunch) {
					if (btSpin.GetComponent<GUITexture>().color.a > 0.3f) {
						endDrag = (Vector2)Input.mousePosition;
						float dist = Mathf.Abs(Vector2.Distance(startDrag, endDrag));
						if (dist > 10) {
							StartCoroutine(buttonAnimation(btSpin));
						}
						manualLaunch = false;
					}
				}
				if (btSpin.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSpin) {
					if (btSpin.GetComponent<GUITexture>().color.a > 0.3f) {
						StartCoroutine(buttonAnimation(btSpin));
						onSpin = false;
					}
				}
			}
		}
	}

	// Lance l animation du bouton en fonction du bouton appuye (bouton spin)
	public virtual IEnumerator buttonAnimation(GameObject ob  ) {
		// The scale is saved first because stopping the ping-pong tween leaves the button
		// mid-pulse.
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
        iTween.ScaleTo(ob, iTween.Hash(new object[] { "x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f }));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		switch (ob.name) {
			case "bt_spin" :
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().Play();
				textWin.text = "";
				// Later spins rebuild the wheel: the rotation returns to 0 so that lap counting
				// starts from a pass at zero, and initItem ends in winOrNot, which starts the
				// spin. The first spin already has its prize drawn, so it starts directly.
				if (!firstSpin) {
					hideItem();
					wheel.transform.SetEulerAngleZ(0f);
					initItem();
				}
				else {
					firstSpin = false;
					goSpin = true;
					nbSpin--;
					scSprite.nbSpinCard--;
					PlayerPrefs.SetInt("spinTicket", scSprite.nbSpinCard);
					textNbSpin.GetComponent<GUIText>().text = "" + nbSpin;
					ob.GetComponent<GUITexture>().SetColorAlpha(0.3f);
				}
				inAnimation = false;
				break;
		}
	}

	public virtual void spinning() {
		inAnimation = true;
		wheel.transform.Rotate(-Vector3.forward * speed);
		// Each time z reaches 0, one lap is counted, until nbTour reaches 0.
		if (Mathf.RoundToInt(wheel.transform.eulerAngles.z) == 0 && nbTour > 0) {
			nbTour--;
		}
		if (nbTour == 0) {
			// The wheel stops when its angle minus 135 equals wantedAngle. A target of 90 stops at
			// z = 225, and a target of 315 stops at z = 90, since 90 - 135 = -45 wraps to 315.
			// Setting speed to 0 halts the rotation and keeps stopWheel from starting twice.
			if (((float)wantedAngle == ClampAngle(Mathf.RoundToInt(wheel.transform.eulerAngles.z - 135f))) && speed > 0) {
				speed = 0f;
				StartCoroutine(stopWheel());
			}
		}
	}

	public virtual float ClampAngle(float angle  ) {
		// Adding 360 once is enough here, because the inputs come from z - 135 and so lie between
		// -135 and 225.
		if (angle < 0f) {
			angle = 360f + angle;
		}
		return angle;
	}

	public virtual IEnumerator stopWheel() {
		// The wheel eases onto wantedAngle while the sound's pitch falls to 0, both over 0.8 s to
		// match the wait below.
		iTween.RotateTo(wheel, iTween.Hash("z", wantedAngle, "easeType", "easeOutSine", "islocal", true, "time", 0.8f));
		iTween.AudioTo(gameObject, iTween.Hash("pitch", 0, "easeType", "linear", "time", 0.8f));

		// Si roulette arrivee a destination, on affiche résultat et le bouton spin
		yield return new WaitForSeconds(0.8f);
			GetComponent<AudioSource>().Stop();
			Texture2D item = (Texture2D)arItem[selected];
			StartCoroutine(checkItem(item.name));
			// inAnimation remains true after goSpin clears, so input waits until checkItem opens
			// it again.
			goSpin = false;
	}

	public virtual void hideItem() {
		blocItem.GetComponent<Renderer>().enabled = false;
		foreach (Transform item in blocItem.transform) {
			item.GetComponent<Renderer>().material.SetColorAlpha( 0f);
		}
	}

	public virtual void showItem() {
		blocItem.GetComponent<Renderer>().enabled = true;
		foreach (Transform item in blocItem.transform) {
			Texture2D itemSprite = (Texture2D)arItem[selected];
			item.GetComponent<Renderer>().material.mainTexture = itemSprite;
			item.GetComponent<Renderer>().material.SetColorAlpha( 1f);
		}
	}

	// Calcul du multiplicateur de resultat du spin en fonction de la distance parcourue
	public virtual IEnumerator checkItem(string item  ) {
		int myDist = PlayerPrefs.GetInt("cumuleDistance");
		// The cumulative distance sets the payout multiplier: 4999 gives 1, 5000 gives 2, and
		// 50000 or more gives 3, so gold2 at 60000 pays 600.
		if (myDist < 5000) {
			multiplicateur = 1;
		}
		else if (myDist >= 5000 && myDist < 50000) {
			multiplicateur = 2;
		}
		else {
			multiplicateur = 3;
		}

			switch (item) {
			case "spinitem_gold":
				showItem();
				textWin.text = paramManager.textSpinLittleGold;
				StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
				scSprite.MoneyIncrementation(100 * multiplicateur, Vector3.zero, false);
				break;
			case "spinitem_gold2":
				showItem();
				textWin.text = paramManager.textSpinMediumGold;
				StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
				scSprite.MoneyIncrementation(200 * multiplicateur, Vector3.zero, false);
				break;
			case "spinitem_gold3":
				showItem();
				textWin.text = paramManager.textSpinBigGold;
				StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
				scSprite.MoneyIncrementation(300 * multiplicateur, Vector3.zero, false);
				break;
			case "heart":
				showItem();
				textWin.text = paramManager.textSpinHeart;
				// A heart ends the bonus: hideSpin destroys this object after 0.5 s, which also
				// stops this coroutine before the wait below ends.
				yield return new WaitForSeconds(2f);
				StartCoroutine(hideSpin());
				break;
			case "diamond_seul":
				showItem();
				StartCoroutine(scSprite.diamantIncrementationPack(10, new Vector3(0.5f, 0.4f, 60f), true));
				textWin.text = paramManager.textSpinDiamond;
				break;
			default:
				textWin.text = paramManager.textSpinPerdu;
				break;
		}
		yield return new WaitForSeconds(2f);
		// With tickets left, the button returns to alpha 0.5, above the 0.3 threshold, and input
		// opens again; otherwise the screen slides away and the sprite is sent gotoScoreBoard.
		if (nbSpin > 0) {
			btSpin.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			inAnimation = false;
		}
		else {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(btSpin.transform.parent.gameObject, iTween.Hash("y", -0.28f, "easeType", "easeOutSine", "islocal", true, "time", 0.5f));
			GameObject pilier = GameObject.Find("pilierSpin");
			iTween.MoveTo(pilier, iTween.Hash("x", -0.35f, "easeType", "easeOutSine", "islocal", true, "time", 0.2f));
			yield return new WaitForSeconds(0.5f);
			pilier.SetActive(false);
			sprite.SendMessage("gotoScoreBoard");
		}
	}

	public virtual IEnumerator hideSpin() {
		// Slides the wheel, button and pillar off screen, then sends reDecollage to the sprite and
		// destroys this object.
		btSpin.GetComponent<GUITexture>().SetColorAlpha(0.5f);
        iTween.MoveTo(gameObject, iTween.Hash(new object[] { "x", -15, "easeType", "linear", "islocal", true, "time", 0.5f }));
        iTween.MoveTo(btSpin.transform.parent.gameObject, iTween.Hash("y", -0.28f, "easeType", "easeOutSine", "islocal", true, "time", 0.5f));
		GameObject pilier = GameObject.Find("pilierSpin");
		iTween.MoveTo(pilier, iTween.Hash("x", -0.35f, "easeType", "easeOutSine", "islocal", true, "time", 0.2f));
		yield return new WaitForSeconds(0.5f);
		pilier.SetActive(false);
		sprite.SendMessage("reDecollage");
		Destroy(gameObject);
	}

	public virtual IEnumerator moneyAnimation(int nb , GameObject ob ) {
		GameObject coinTotal = GameObject.Find("coinTotal");
		// Coins spawn at blocItem's viewport position with a depth of 30, one every 0.05 s, so 10
		// coins take about half a second; each one is sent launch with ob.
		Vector3 pos = Camera.main.WorldToViewportPoint(blocItem.transform.position);
		pos.z = 30f;
		int i = 0;
		while (i < nb) {
			GameObject coin2D = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin2D.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(1f);
	}
}
