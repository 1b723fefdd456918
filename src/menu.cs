/*
 * Runs the main menu scene. Awake finds or creates the shared manager objects by name. Start then
 * waits for the parameter manager to finish loading, restores the saved balance, and may show a
 * daily gift or a first-login reward. After that it opens the starting tab and may launch the shop
 * tutorial or one-off prompts, depending on the saved play count. Update polls the mouse every
 * frame; a button fires only when both the press and the release land on it, and the hit starts
 * one of the coroutines here. The shared flags inAnimation, allDisable, inGift and inPopupTune act
 * as gates: while any is set, the main buttons ignore input. Tabs are swapped by killScreen then
 * addScreen, keyed on the categorie string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class menu : MonoBehaviour
{
	/// <summary>
	/// Resolved in Awake from the object named parameterManager. Start waits on its allLoaded flag
	/// before reading shop data, texts or gift ranges from it.
	/// </summary>
	private parameterManager paramManager;

	/// <summary>
	/// Resolved in Awake. Supplies the collect label text and the count of unclaimed achievements
	/// for the badge.
	/// </summary>
	private achievementManager achievManager;

	/// <summary>
	/// Current balance. setMoney and setMoneyNoAnimation add to it and write it to the PlayerPrefs
	/// key "money" on every change.
	/// </summary>
	public int money;

	public GameObject btPlay;

	public GameObject btClassement;

	public GameObject btAchievement;

	public GameObject btShop;

	public GameObject btShopTune;

	public GameObject btHome;

	/// <summary>
	/// Press flag for the home button. Like the other on* flags, it is set on mouse down over the
	/// button and cleared only when the release also lands on it.
	/// </summary>
	public bool onBtHome;

	public GameObject moneyText;

	private bool onPlay;

	private bool onShop;

	private bool onClassement;

	private bool onAchievement;

	private bool onShopTune;

	/// <summary>
	/// Shared gate. While true, Update ignores the main buttons and tutorial taps. Coroutines set
	/// it at their start and clear it when their motion ends.
	/// </summary>
	private bool inAnimation;

	/// <summary>
	/// While true, Update skips every main menu button.
	/// </summary>
	private bool sureToQuit;

	/// <summary>
	/// FACEBOOK object, found or created in Awake. It receives the getScore, launchFacebook and
	/// closeFacebook messages.
	/// </summary>
	private GameObject fb;

	/// <summary>
	/// Instance of the shop tab while it is open. killScreen destroys it, and the tutorial steps
	/// send it depth and reward messages.
	/// </summary>
	private GameObject shop;

	private GameObject achievement;

	private GameObject shopTune;

	/// <summary>
	/// Name of the open tab: "shop", "classement", "achievement" or "shopTune". It is empty until
	/// the first addScreen. Update refuses a press on the tab that is already open, and killScreen
	/// uses it to pick what to tear down.
	/// </summary>
	private string categorie;

	/// <summary>
	/// Tab button currently shown enlarged. buttonAnimation shrinks it back to menuSelectedSize
	/// before enlarging the next one.
	/// </summary>
	private GameObject menuSelected;

	/// <summary>
	/// Scale of menuSelected before it was enlarged, taken at the moment its tab was opened.
	/// </summary>
	private Vector3 menuSelectedSize;

	public GameObject btMoreMoney;

	private bool onBtMoreMoney;

	public GameObject obShop;

	/// <summary>
	/// Tab buttons in top-to-bottom order; index 0 is the top slot. Start rebuilds it, and
	/// menuAnimation reorders it to match the vertical layout.
	/// </summary>
	public List<GameObject> listBtMenu;

	/// <summary>
	/// Set by every tutorial so the main buttons stay inert until the tutorial finishes.
	/// </summary>
	private bool allDisable;

	private GameObject fade;

	public AudioClip soundWoosh;

	public AudioClip soundEnveloppe;

	public AudioClip playSound;

	public bool inTutorial;

	/// <summary>
	/// Index of the next shop tutorial step. tutorialShop increments it after each step, and
	/// buttonClassicAnimation compares it to the number of texts.
	/// </summary>
	private int idTutorial;

	/// <summary>
	/// Shop tutorial texts, keyed by the step number as a string ("0", "1", ...).
	/// </summary>
	private Hashtable hashTuto;

	/// <summary>
	/// Button that the current tutorial popup waits on. It is usually btTuto inside the popup; in
	/// step 2 it is the shop's btBuy.
	/// </summary>
	private GameObject btNextTuto;

	private bool onNextTuto;

	private GameObject popupTutorial;

	/// <summary>
	/// "no" while the multi-step shop tutorial (or no tutorial) is active. Otherwise it holds the
	/// name of a one-shot tutorial: "rampe", "puppet", "peche" or "fuel". buttonClassicAnimation
	/// branches on it to decide what a tap does.
	/// </summary>
	private string tutoOneShot;

	public GameObject[] listNotif;

	/// <summary>
	/// True from the moment the daily gift envelope has finished popping in until collectGift
	/// starts. While set, clicks go to the envelope or the collect button and the main buttons are
	/// blocked.
	/// </summary>
	private bool inGift;

	/// <summary>
	/// True from popTune until collectOffer finishes. It blocks the main buttons and lets Start
	/// wait for the reward to be collected.
	/// </summary>
	private bool inPopupTune;

	/// <summary>
	/// True from dailyGift until collectGift ends. Start loops on it so the later steps wait for
	/// the gift to be collected.
	/// </summary>
	private bool giftAnimation;

	private GameObject enveloppe;

	private GameObject btCollectMonDad;

	private bool onCollect;

	/// <summary>
	/// Amount rolled by getGift and credited by collectGift.
	/// </summary>
	private int randMoneyGift;

	private bool onEnveloppe;

	public Texture2D enveloppeOpened;

	private GameObject btCollectOfferTune;

	/// <summary>
	/// Amount computed by popTune and credited by collectOffer.
	/// </summary>
	private int currentMoneyGift;

	/// <summary>
	/// Set on the first envelope release so getGift starts only once, even if the player keeps
	/// tapping.
	/// </summary>
	private bool giftGetted;

	public menu()
	{
		this.categorie = string.Empty;
		// "no" selects the multi-step shop tutorial branch in buttonClassicAnimation.
		this.tutoOneShot = "no";
	}

	/// <summary>
	/// Hides the notification badges, then makes sure each shared manager object exists before any
	/// Start runs. The parameter and achievement components are cached last, after their objects
	/// are certain to exist.
	/// </summary>
	public virtual void Awake()
	{
		// Notification badges are siblings of the tab buttons under the same parent. initSize is
		// sent while each badge is still active; the badge then stays hidden until an update
		// method finds a nonzero count.
		foreach (Transform item in this.btShop.transform.parent.gameObject.transform)
		{
			if (item.name == "notification")
			{
				item.gameObject.SendMessage("initSize");
				item.gameObject.SetActive(false);
			}
		}
		foreach (Transform item in this.btAchievement.transform.parent.gameObject.transform)
		{
			if (item.name == "notification")
			{
				item.gameObject.SendMessage("initSize");
				item.gameObject.SetActive(false);
			}
		}
		// Find-or-create pattern: each shared object is looked up by name and instantiated from
		// Resources only when absent, so an existing one is reused instead of duplicated.
		// Instantiate appends "(Clone)" to the name, which is why the objects below are renamed;
		// later Find calls look them up by the plain name.
		this.fb = GameObject.Find("FACEBOOK");
		if (!this.fb)
		{
			this.fb = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		GameObject musicObject = GameObject.Find("musicIntro");
		if (!musicObject)
		{
			musicObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/musicIntro", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			musicObject.name = "musicIntro";
		}
		GameObject localizationObject = GameObject.Find("localizationManager");
		if (!localizationObject)
		{
			localizationObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			localizationObject.name = "localizationManager";
		}
		GameObject popupManagerObject = GameObject.Find("popupManager");
		if (!popupManagerObject)
		{
			popupManagerObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			popupManagerObject.name = "popupManager";
		}
		GameObject achievementObject = GameObject.Find("achievementManager");
		if (!achievementObject)
		{
			achievementObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			achievementObject.name = "achievementManager";
		}
		GameObject parameterObject = GameObject.Find("parameterManager");
		if (!parameterObject)
		{
			parameterObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			parameterObject.name = "parameterManager";
		}
		GameObject actionObject = GameObject.Find("actionManager");
		if (!actionObject)
		{
			actionObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/actionManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			actionObject.name = "actionManager";
		}
		GameObject iapObject = GameObject.Find("IAPmanager");
		if (!iapObject)
		{
			iapObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			iapObject.name = "IAPmanager";
		}
		// Switches the action manager on for this scene.
		actionObject.SendMessage("setActive", true);
		this.paramManager = (parameterManager)parameterObject.GetComponent(typeof(parameterManager));
		this.achievManager = (achievementManager)achievementObject.GetComponent(typeof(achievementManager));
	}

	/// <summary>
	/// Coroutine that sequences the menu's opening. Gift and reward popups are awaited one at a
	/// time before the starting tab is opened, and the tutorial and prompts are checked after that.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Volume is the saved integer itself. A missing key reads as 0, so the menu starts muted
		// until "sound" is written.
		int sound = PlayerPrefs.GetInt("sound");
		AudioListener.volume = sound;
		this.fade = GameObject.Find("fade");
		this.btMoreMoney = GameObject.Find("btPlus");
		this.moneyText = GameObject.Find("moneyText");
		// Polls once per frame until the parameter manager has loaded, because the steps below
		// read shop data, gift ranges and texts from it.
		while (!this.paramManager.allLoaded)
		{
			yield return null;
		}
		// Before the first finished tutorial, the Play button sits 0.4 lower.
		// buttonClassicAnimation moves it up to y 0.11533 when the shop tutorial ends.
		if (PlayerPrefs.GetInt("playFirstTime") == 0)
		{
			this.btPlay.transform.SetPositionY(this.btPlay.transform.position.y - 0.4f);
		}
		this.fb.SendMessage("getScore");
		// setMoney adds to the field rather than assigning it, so the saved balance is added to
		// whatever money already holds. init true bypasses the not-enough check.
		this.setMoney(PlayerPrefs.GetInt("money"), true);
		// The order defines the vertical layout: index 0 is the top slot, as menuAnimation
		// assumes.
		this.listBtMenu = new List<GameObject>
		{
			this.btShop,
			this.btClassement,
			this.btAchievement,
			this.btShopTune
		};
		// Blocks the main buttons until buttonAnimation opens the starting tab and clears the
		// flag.
		this.inAnimation = true;
		// Read before the key is reset to "default" below. Only this visit to the menu uses the
		// requested tab.
		string initMenu = PlayerPrefs.GetString("initMenu");
		this.updateShopNotification();
		this.updateAchievementNotification();
		// The daily gift needs a completed first play. It compares only the day of the month: a
		// saved 3 and today's 4 shows the gift and saves 4, while the same day number a month
		// later shows nothing.
		if (PlayerPrefs.GetInt("playFirstTime") > 0)
		{
			int day = DateTime.Now.Day;
			int savedDay = PlayerPrefs.GetInt("dailyGift");
			if (day != savedDay)
			{
				PlayerPrefs.SetInt("dailyGift", day);
				// Waiting on dailyGift only covers the envelope's pop-in; the giftAnimation loop
				// then holds Start until collectGift finishes.
				yield return this.StartCoroutine(this.dailyGift());
				while (this.giftAnimation)
				{
					yield return null;
				}
			}
		}
		facebookAPI fbScript = (facebookAPI)this.fb.GetComponent(typeof(facebookAPI));
		// The first-login reward appears once, because popTune writes firstTimeFacebook = 1. Start
		// waits until collectOffer clears inPopupTune.
		if (fbScript.logged && PlayerPrefs.GetInt("firstTimeFacebook") == 0)
		{
			yield return this.StartCoroutine(this.popTune("firstFacebook"));
			while (this.inPopupTune)
			{
				yield return null;
			}
		}
		// menuSelected is set before buttonAnimation runs. animate is false, so the tab is
		// enlarged instantly and the shrink step, which would use the still-zero menuSelectedSize,
		// is skipped.
		if (initMenu == "shopTune")
		{
			this.menuSelected = this.btShopTune;
			yield return this.StartCoroutine(this.buttonAnimation(this.btShopTune, false));
		}
		else if (initMenu == "achievement")
		{
			this.menuSelected = this.btAchievement;
			yield return this.StartCoroutine(this.buttonAnimation(this.btAchievement, false));
		}
		else
		{
			this.menuSelected = this.btShop;
			yield return this.StartCoroutine(this.buttonAnimation(this.btShop, false));
		}
		PlayerPrefs.SetString("initMenu", "default");
		// The texts are loaded before the tutorial starts, because tutorialShop reads hashTuto.
		// Both gates stay set until buttonClassicAnimation reaches the last step.
		if (PlayerPrefs.GetInt("tutorialShop") == 0)
		{
			this.hashTuto = this.paramManager.getShopData("tutoShop");
			this.StartCoroutine(this.tutorialShop(0));
			this.inTutorial = true;
			this.allDisable = true;
		}
		yield return new WaitForSeconds(0.5f);
		// nbPartie grows by one each time Play is pressed. The fishing tutorial shows only when
		// the count is exactly 3, and tutoPecheDone keeps it to once.
		int nbPlay = PlayerPrefs.GetInt("nbPartie");
		if (nbPlay == 3 && PlayerPrefs.GetInt("tutoPecheDone") != 1)
		{
			PlayerPrefs.SetInt("tutoPecheDone", 1);
			this.StartCoroutine(this.tutorialPeche());
		}
		int nbPopFB = PlayerPrefs.GetInt("popupFacebook");
		// The login prompt appears on those play counts, at most three times in total and only
		// while not logged in. nbPopFB counts the showings.
		if (nbPlay == 5 || nbPlay == 8 || nbPlay == 12 || nbPlay == 18 || nbPlay == 22 || nbPlay == 25)
		{
			if (PlayerPrefs.GetInt("popupFacebook") < 3 && !fbScript.logged)
			{
				nbPopFB++;
				PlayerPrefs.SetInt("popupFacebook", nbPopFB);
				this.setPopup("connectFacebook");
			}
		}
		// The rating prompt shows once, on the fifteenth play count.
		if (nbPlay == 15 && PlayerPrefs.GetInt("popupRateMe") != 1)
		{
			PlayerPrefs.SetInt("popupRateMe", 1);
			this.setPopup("rateGame");
		}
	}

	/// <summary>
	/// Jumps the shop tutorial to step 2. Step 1 moves its next button to x 1000, off screen, so it
	/// cannot be tapped and this call is the way out of that step.
	/// </summary>
	public virtual void tutoSlideDone()
	{
		this.StartCoroutine(this.tutorialShop(2));
	}

	/// <summary>
	/// Runs one shop tutorial step. It hides and destroys any previous popup, spawns a fresh one,
	/// highlights the target object for this id and shows text hashTuto[id]. After 0.8 s it
	/// advances idTutorial and releases inAnimation so the next tap is accepted.
	/// </summary>
	public virtual IEnumerator tutorialShop(int id)
	{
		PlayerPrefs.SetInt("reactiveTuto", 0);
		this.inAnimation = true;
		GameObject ob = null;
		this.popupTutorial = GameObject.Find("popupTutorial");
		if (this.popupTutorial)
		{
			foreach (Transform item in this.popupTutorial.transform)
			{
				if (item.name == "pop")
				{
					Hashtable hideArgs = iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f);
					iTween.MoveTo(item.gameObject, hideArgs);
					// Waits 0.3 s for each "pop" child while it slides down out of view, before
					// the old popup is destroyed.
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.btNextTuto = null;
		}
		this.popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		this.popupTutorial.name = "popupTutorial";
		// Destroy is deferred until the end of the frame. Waiting past the frame end ensures the
		// Find below returns the new popup's btTuto and not the old one.
		yield return new WaitForEndOfFrame();
		this.btNextTuto = GameObject.Find("btTuto");
		// In steps 1 and 2 the popup's own button is pushed off screen. Step 2 instead waits on
		// the shop's btBuy, which buttonClassicAnimation temporarily renames to btTuto during the
		// tutorial.
		if (id == 1 || id == 2)
		{
			this.btNextTuto.transform.SetPositionX(1000f);
		}
		if (id == 2)
		{
			this.btNextTuto = GameObject.Find("btBuy");
		}
		switch (id)
		{
		// Step 0: the first shop tab flashes white in a ping-pong loop and is pulled 15 forward in
		// z so it draws above the dimming layer. The bubble sits low, at y 0.2.
		case 0:
		{
			ob = GameObject.Find("onglet0");
			Hashtable colorArgs = iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "includechildren", false, "time", 0.3f);
			iTween.ColorTo(ob, colorArgs);
			this.changeDepth(ob, 15);
			foreach (Transform pop in this.popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					this.StartCoroutine(this.popupTutoAnimation(pop.gameObject, new Vector2(0.5f, 0.2f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)this.hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_02", typeof(Texture2D));
						}
					}
				}
			}
			break;
		}
		// Step 1: stops the flash, tints the tab back to half gray and undoes the +15 depth. The
		// shop items are then raised by 20.
		case 1:
		{
			ob = GameObject.Find("onglet0");
			iTween.Stop(ob);
			Hashtable colorArgs = iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "includechildren", false, "time", 0.2f);
			iTween.ColorTo(ob, colorArgs);
			this.changeDepth(ob, -15);
			foreach (Transform pop in this.popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					this.StartCoroutine(this.popupTutoAnimation(pop.gameObject, new Vector2(0.5f, 0.6f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)this.hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_12", typeof(Texture2D));
						}
					}
				}
			}
			// This +20 is undone by the -20 at the start of step 2.
			this.shop.SendMessage("changeItemDepth", 20);
			break;
		}
		// Step 2: the shop items go back down, and btBuy is raised by 20 and flashes so the player
		// taps it to continue.
		case 2:
		{
			this.shop.SendMessage("changeItemDepth", -20);
			ob = GameObject.Find("btBuy");
			foreach (Transform pop in this.popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					this.StartCoroutine(this.popupTutoAnimation(pop.gameObject, new Vector2(0.5f, 0.2f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)this.hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_09", typeof(Texture2D));
						}
					}
				}
			}
			this.changeDepth(ob, 20);
			Hashtable colorArgs = iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f);
			iTween.ColorTo(ob, colorArgs);
			break;
		}
		// Step 3: unhighlights btBuy (the -20 matches step 2's +20), gives the start pack and
		// grants 200 with no balance check.
		case 3:
		{
			ob = GameObject.Find("btBuy");
			iTween.Stop(ob);
			Hashtable colorArgs = iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f);
			iTween.ColorTo(ob, colorArgs);
			this.changeDepth(ob, -20);
			foreach (Transform pop in this.popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					this.StartCoroutine(this.popupTutoAnimation(pop.gameObject, new Vector2(0.5f, 0.2f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)this.hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = null;
						}
					}
				}
			}
			this.shop.SendMessage("offerStartPack");
			this.setMoneyNoAnimation(200);
			break;
		}
		// Step 4: dims btBuy and sets its z to an absolute 2 rather than shifting it.
		case 4:
		{
			ob = GameObject.Find("btBuy");
			iTween.Stop(ob);
			Hashtable colorArgs = iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f);
			iTween.ColorTo(ob, colorArgs);
			ob.transform.SetPositionZ(2f);
			foreach (Transform pop in this.popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					this.StartCoroutine(this.popupTutoAnimation(pop.gameObject, new Vector2(0.5f, 0.6f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)this.hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = null;
						}
					}
				}
			}
			break;
		}
		}
		yield return new WaitForSeconds(0.8f);
		// Incremented only after the step is fully shown. Example: after step 0 finishes,
		// idTutorial is 1, which is the step the next tap requests.
		this.idTutorial++;
		this.inAnimation = false;
	}

	/// <summary>
	/// Pop-in effect for a tutorial popup. It starts at double scale with the bubble flattened to
	/// zero height, jumps to viewport position v, eases back to its original scale over 0.2 s, then
	/// springs the bubble back to its original height over 0.4 s.
	/// </summary>
	public virtual IEnumerator popupTutoAnimation(GameObject o, Vector2 v)
	{
		Vector3 scaleBubble = default(Vector3);
		Vector3 initScale = o.transform.localScale;
		o.transform.localScale *= 2f;
		GameObject bubble = null;
		foreach (Transform item in o.transform)
		{
			if (item.name == "bulle")
			{
				scaleBubble = item.localScale;
				item.SetLocalScaleY(0f);
				bubble = item.gameObject;
			}
		}
		o.transform.SetPositionX(v.x);
		o.transform.SetPositionY(v.y);
		// iTween.Hash needs key/value pairs. The remaining keys are added to the returned
		// Hashtable one by one.
		Hashtable scaleArgs = iTween.Hash(new object[2]
		{
			"x",
			initScale.x
		});
		scaleArgs["y"] = initScale.y;
		scaleArgs["easeType"] = "EaseOutSine";
		scaleArgs["time"] = 0.2f;
		iTween.ScaleTo(o, scaleArgs);
		yield return new WaitForSeconds(0.2f);
		Hashtable bubbleArgs = iTween.Hash(new object[2]
		{
			"y",
			scaleBubble.y
		});
		bubbleArgs["easeType"] = "spring";
		bubbleArgs["time"] = 0.4f;
		iTween.ScaleTo(bubble, bubbleArgs);
	}

	/// <summary>
	/// One-shot tutorial: sets the shared gates and the "rampe" mode, swaps in a fresh popup and
	/// shows the paramManager text. inAnimation is cleared at once, so the closing tap is accepted
	/// as soon as the popup appears.
	/// </summary>
	public virtual IEnumerator tutorialRampe()
	{
		this.tutoOneShot = "rampe";
		this.inTutorial = true;
		this.allDisable = true;
		this.inAnimation = true;
		this.popupTutorial = GameObject.Find("popupTutorial");
		if (this.popupTutorial)
		{
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.btNextTuto = null;
		}
		this.popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		this.popupTutorial.name = "popupTutorial";
		// Waits past the frame end so the destroyed popup is gone before btTuto is looked up.
		yield return new WaitForEndOfFrame();
		this.btNextTuto = GameObject.Find("btTuto");
		foreach (Transform item in this.popupTutorial.transform)
		{
			if (item.name == "pop")
			{
				this.StartCoroutine(this.popupTutoAnimation(item.gameObject, new Vector2(0.5f, 0.6f)));
				foreach (Transform child in item)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = this.paramManager.textTutoRampe;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_05", typeof(Texture2D));
					}
				}
			}
		}
		this.inAnimation = false;
	}

	/// <summary>
	/// One-shot tutorial in "puppet" mode. It is built like tutorialRampe, with a different text,
	/// bubble image and a popup height of 0.55.
	/// </summary>
	public virtual IEnumerator tutorialPuppet()
	{
		this.tutoOneShot = "puppet";
		this.inTutorial = true;
		this.allDisable = true;
		this.inAnimation = true;
		this.popupTutorial = GameObject.Find("popupTutorial");
		if (this.popupTutorial)
		{
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.btNextTuto = null;
		}
		this.popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		this.popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		this.btNextTuto = GameObject.Find("btTuto");
		foreach (Transform item in this.popupTutorial.transform)
		{
			if (item.name == "pop")
			{
				this.StartCoroutine(this.popupTutoAnimation(item.gameObject, new Vector2(0.5f, 0.55f)));
				foreach (Transform child in item)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = this.paramManager.textTutoPuppet;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_03a", typeof(Texture2D));
					}
				}
			}
		}
		this.inAnimation = false;
	}

	/// <summary>
	/// One-shot tutorial in "peche" mode. It also pulls pingoopeche 20 forward and flashes it;
	/// buttonClassicAnimation reverses both when the popup is closed.
	/// </summary>
	public virtual IEnumerator tutorialPeche()
	{
		this.tutoOneShot = "peche";
		this.inTutorial = true;
		this.allDisable = true;
		this.inAnimation = true;
		GameObject ob = null;
		this.popupTutorial = GameObject.Find("popupTutorial");
		if (this.popupTutorial)
		{
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.btNextTuto = null;
		}
		this.popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		this.popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		this.btNextTuto = GameObject.Find("btTuto");
		ob = GameObject.Find("pingoopeche");
		this.changeDepth(ob, 20);
		Hashtable colorArgs = iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f);
		iTween.ColorTo(ob, colorArgs);
		foreach (Transform item in this.popupTutorial.transform)
		{
			if (item.name == "pop")
			{
				this.StartCoroutine(this.popupTutoAnimation(item.gameObject, new Vector2(0.5f, 0.6f)));
				foreach (Transform child in item)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = this.paramManager.textTutoPeche;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_pingupeche", typeof(Texture2D));
					}
				}
			}
		}
		this.inAnimation = false;
	}

	/// <summary>
	/// One-shot tutorial in "fuel" mode. It highlights btFuel the same way, and the "fuel" branch
	/// of buttonClassicAnimation restores it.
	/// </summary>
	public virtual IEnumerator tutorialFuel()
	{
		this.tutoOneShot = "fuel";
		this.inTutorial = true;
		this.allDisable = true;
		this.inAnimation = true;
		GameObject ob = null;
		this.popupTutorial = GameObject.Find("popupTutorial");
		if (this.popupTutorial)
		{
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.btNextTuto = null;
		}
		this.popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		this.popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		this.btNextTuto = GameObject.Find("btTuto");
		ob = GameObject.Find("btFuel");
		this.changeDepth(ob, 20);
		Hashtable colorArgs = iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f);
		iTween.ColorTo(ob, colorArgs);
		foreach (Transform item in this.popupTutorial.transform)
		{
			if (item.name == "pop")
			{
				this.StartCoroutine(this.popupTutoAnimation(item.gameObject, new Vector2(0.5f, 0.6f)));
				foreach (Transform child in item)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = this.paramManager.textTutoFuel;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_08", typeof(Texture2D));
					}
				}
			}
		}
		this.inAnimation = false;
	}

	/// <summary>
	/// Shifts the z of an object and its direct children by c; grandchildren are not moved. Raises
	/// and lowers must use matching pairs to restore the draw order, e.g. z 5 becomes 25 with c =
	/// 20 and returns to 5 with c = -20.
	/// </summary>
	public virtual void changeDepth(GameObject ob, int c)
	{
		ob.transform.SetPositionZ(ob.transform.position.z + c);
		foreach (Transform item in ob.transform)
		{
			item.transform.SetPositionZ(item.transform.position.z + c);
		}
	}

	/// <summary>
	/// Builds the social reward popup. t selects the text and base amount. Any other value leaves
	/// the text null and the amount 0, plus the bonus if owned. The amount is stored in
	/// currentMoneyGift for collectOffer, and inPopupTune stays set until collectOffer runs.
	/// </summary>
	public virtual IEnumerator popTune(string t)
	{
		int tune = 0;
		this.inPopupTune = true;
		string textePopup = null;
		if (t == "firstFacebook")
		{
			textePopup = this.paramManager.textFacebookPremiereConnection;
			tune = this.paramManager.giftConnection;
			PlayerPrefs.SetInt("firstTimeFacebook", 1);
		}
		else if (t == "share")
		{
			textePopup = this.paramManager.textFacebookPremierPartage;
			tune = this.paramManager.giftShare;
		}
		else if (t == "invite")
		{
			textePopup = this.paramManager.textFacebookInvite;
			tune = this.paramManager.giftInvite;
		}
		if (PlayerPrefs.GetInt("bonus.social") > 0)
		{
			// Owning the bonus.social item adds 50. Example: a giftShare of 100 shows "+150".
			tune += 50;
		}
		this.currentMoneyGift = tune;
		GameObject fadeUI = GameObject.Find("fadeUI");
		// Spawned far off screen, then scaled to zero and moved to the centre, so it never appears
		// at full size before the pop-in.
		GameObject obGift = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupInfoTune", typeof(GameObject)), new Vector3(100f, 100f, 45f), Quaternion.identity);
		obGift.name = "popupTuneOffer";
		foreach (Transform item in obGift.transform)
		{
			if (item.name == "vignette_collect")
			{
				foreach (Transform child in item)
				{
					child.GetComponent<GUIText>().text = this.achievManager.txtCollecter;
				}
			}
			else if (item.name == "texte_popup")
			{
				item.GetComponent<GUIText>().text = textePopup;
			}
			else if (item.name == "moneyTextGift")
			{
				// The child text of each label mirrors the parent, e.g. as a shadow copy, so both
				// are written with the same string.
				item.GetComponent<GUIText>().text = "+" + tune;
				foreach (Transform child in item)
				{
					child.GetComponent<GUIText>().text = item.GetComponent<GUIText>().text;
				}
			}
		}
		Vector3 initSize = obGift.transform.localScale;
		// Looked up after the popup exists. Update starts collectOffer only while this reference
		// is non-null.
		this.btCollectOfferTune = GameObject.Find("btCollecteOfferTune");
		obGift.transform.localScale = Vector3.zero;
		obGift.transform.position = new Vector3(0.5f, 0.5f, obGift.transform.position.z);
		Hashtable scaleArgs = iTween.Hash(new object[2]
		{
			"x",
			initSize.x
		});
		scaleArgs["y"] = initSize.y;
		scaleArgs["easeType"] = "easeOutSine";
		scaleArgs["time"] = 0.3f;
		iTween.ScaleTo(obGift, scaleArgs);
		fadeUI.SendMessage("fadeInMiddle");
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// Pops the daily gift envelope into the centre over 0.5 s behind a fade. inGift is set only
	/// after the pop-in, so taps made during the animation are ignored.
	/// </summary>
	public virtual IEnumerator dailyGift()
	{
		this.giftAnimation = true;
		GameObject fadeUI = GameObject.Find("fadeUI");
		this.enveloppe = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/enveloppe", typeof(GameObject)), new Vector3(100f, 100f, 45f), Quaternion.identity);
		Vector3 initSize = this.enveloppe.transform.localScale;
		this.enveloppe.transform.localScale = Vector3.zero;
		this.enveloppe.transform.position = new Vector3(0.5f, 0.5f, this.enveloppe.transform.position.z);
		Hashtable scaleArgs = iTween.Hash(new object[2]
		{
			"x",
			initSize.x
		});
		scaleArgs["y"] = initSize.y;
		scaleArgs["easeType"] = "easeOutSine";
		scaleArgs["time"] = 0.5f;
		iTween.ScaleTo(this.enveloppe, scaleArgs);
		fadeUI.SendMessage("fadeInMiddle");
		yield return new WaitForSeconds(0.5f);
		this.inGift = true;
	}

	/// <summary>
	/// Opens the envelope. It swaps in the opened texture, shrinks the envelope after 0.7 s, rolls
	/// the amount and bounces the gift popup up from below the screen. The envelope is destroyed
	/// after 1 s; from then on Update routes clicks to the collect button. inAnimation stays set
	/// until collectGift ends.
	/// </summary>
	public virtual IEnumerator getGift()
	{
		this.inAnimation = true;
		this.GetComponent<AudioSource>().PlayOneShot(this.soundEnveloppe);
		foreach (Transform item in this.enveloppe.transform)
		{
			item.GetComponent<GUITexture>().texture = this.enveloppeOpened;
		}
		yield return new WaitForSeconds(0.7f);
		Hashtable scaleArgs = iTween.Hash(new object[2]
		{
			"x",
			0
		});
		scaleArgs["y"] = 0;
		scaleArgs["easeType"] = "easeOutSine";
		scaleArgs["time"] = 0.5f;
		iTween.ScaleTo(this.enveloppe, scaleArgs);
		GameObject popupGift = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/monAndDad", typeof(GameObject)), new Vector3(100f, 100f, 0f), Quaternion.identity);
		popupGift.name = "popupGift";
		popupGift.transform.position = new Vector3(0.5f, -0.5f, 0f);
		// Random.Range with ints excludes the maximum: a min of 50 and a max of 100 yields 50 to
		// 99.
		this.randMoneyGift = UnityEngine.Random.Range(this.paramManager.dailygiftMin, this.paramManager.dailygiftMax);
		foreach (Transform child in popupGift.transform)
		{
			if (child.name == "moneyTextGift")
			{
				child.GetComponent<GUIText>().text = "+" + this.randMoneyGift;
				foreach (Transform label in child)
				{
					label.GetComponent<GUIText>().text = child.GetComponent<GUIText>().text;
				}
			}
			else if (child.name == "title")
			{
				child.GetComponent<GUIText>().text = this.paramManager.textGift;
			}
			else if (child.name == "vignette_collect")
			{
				foreach (Transform label in child)
				{
					label.GetComponent<GUIText>().text = this.achievManager.txtCollecter;
				}
			}
		}
		this.btCollectMonDad = GameObject.Find("btCollecteMomAndDad");
		Hashtable moveArgs = iTween.Hash("y", 0.5f, "easeType", "easeOutBounce", "time", 0.8f);
		iTween.MoveTo(popupGift, moveArgs);
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(this.enveloppe);
	}

	/// <summary>
	/// Credits the daily gift. inGift is cleared first so Update stops routing gift clicks. The
	/// collect label is hidden, coins fly to the bar and the balance rises at once. After 1.5 s the
	/// popup slides off, the fade is removed and the gates are released, which lets Start continue.
	/// </summary>
	public virtual IEnumerator collectGift()
	{
		this.inGift = false;
		GameObject fadeUI = GameObject.Find("fadeUI");
		GameObject popupGift = GameObject.Find("popupGift");
		foreach (Transform item in popupGift.transform)
		{
			if (item.name == "vignette_collect")
			{
				foreach (Transform label in item)
				{
					label.GetComponent<GUIText>().text = string.Empty;
				}
				((Behaviour)item.GetComponent<GUITexture>()).enabled = false;
			}
		}
		this.StartCoroutine(this.moneyAnimation(5, GameObject.Find("moneyTextGift")));
		this.setMoney(this.randMoneyGift, true);
		yield return new WaitForSeconds(1.5f);
		Hashtable moveArgs = iTween.Hash("y", 1.6f, "easeType", "linear", "time", 0.4f);
		iTween.MoveTo(popupGift, moveArgs);
		yield return new WaitForSeconds(0.4f);
		fadeUI.SendMessage("fadeOut");
		UnityEngine.Object.Destroy(popupGift);
		this.inAnimation = false;
		this.giftAnimation = false;
	}

	/// <summary>
	/// Credits the social reward. The reference is nulled first because Update starts this
	/// coroutine on mouse down without a press flag, and a later press could otherwise start it
	/// again.
	/// </summary>
	public virtual IEnumerator collectOffer()
	{
		this.inAnimation = true;
		this.btCollectOfferTune = null;
		GameObject fadeUI = GameObject.Find("fadeUI");
		GameObject popup = GameObject.Find("popupTuneOffer");
		foreach (Transform item in popup.transform)
		{
			if (item.name == "vignette_collect")
			{
				foreach (Transform label in item)
				{
					label.GetComponent<GUIText>().text = string.Empty;
				}
				((Behaviour)item.GetComponent<GUITexture>()).enabled = false;
			}
		}
		this.StartCoroutine(this.moneyAnimation(5, GameObject.Find("moneyTextGift")));
		this.setMoney(this.currentMoneyGift, true);
		yield return new WaitForSeconds(1.5f);
		Hashtable moveArgs = iTween.Hash("y", 1.6f, "easeType", "linear", "time", 0.4f);
		iTween.MoveTo(popup, moveArgs);
		yield return new WaitForSeconds(0.4f);
		fadeUI.SendMessage("fadeOut");
		UnityEngine.Object.Destroy(popup);
		this.inPopupTune = false;
		this.inAnimation = false;
	}

	/// <summary>
	/// Spawns nb coins 0.05 s apart at ob's position, with z 60 so they draw in front, and tells
	/// each one to fly to coinBarre. With nb = 5 the coroutine lasts 0.25 s plus a 1 s tail.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		Vector3 pos = ob.transform.position;
		pos.z = 60f;
		int i = 0;
		while (i < nb)
		{
			GameObject coin = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin.SendMessage("launch", GameObject.Find("coinBarre"));
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Without init, a cost above the balance is refused with "notEnough" and nothing changes.
	/// Gains are always added. The balance is clamped at 0 and saved to PlayerPrefs each time.
	/// </summary>
	public virtual string setMoney(int howMany, bool init)
	{
		// Example: money 30 and howMany -50. With init false, 30 < 50, so it returns "notEnough"
		// with no change; with init true the sum is -20 and is clamped to 0.
		if (!init && howMany < 0 && this.money < Mathf.Abs(howMany))
		{
			return "notEnough";
		}
		this.money += howMany;
		if (this.money < 0)
		{
			this.money = 0;
		}
		// Digits get separators from arrangeNumber, and each child text copies the main label.
		string formatted = this.arrangeNumber(string.Empty + this.money);
		this.moneyText.GetComponent<GUIText>().text = formatted;
		foreach (Transform item in this.moneyText.transform)
		{
			item.GetComponent<GUIText>().text = this.moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", this.money);
		return "done";
	}

	/// <summary>
	/// Adds the amount with no balance check and no clamp, then updates the label and PlayerPrefs
	/// the same way setMoney does. The shop tutorial uses it to grant 200.
	/// </summary>
	public virtual string setMoneyNoAnimation(int howMany)
	{
		this.money += howMany;
		string formatted = this.arrangeNumber(string.Empty + this.money);
		this.moneyText.GetComponent<GUIText>().text = formatted;
		foreach (Transform item in this.moneyText.transform)
		{
			item.GetComponent<GUIText>().text = this.moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", this.money);
		return "done";
	}

	/// <summary>
	/// Lets other objects hold or release the shared input gate.
	/// </summary>
	public virtual void setInAnimation(bool b)
	{
		this.inAnimation = b;
	}

	public virtual bool getInAnimation()
	{
		return this.inAnimation;
	}

	/// <summary>
	/// Counts the affordable shop items. With a count above zero, the badge next to the shop tab is
	/// shown with that number on its label and the label's children, and its launch animation runs;
	/// receivers are optional. With zero, the badge is hidden.
	/// </summary>
	public virtual void updateShopNotification()
	{
		int count = this.paramManager.checkAffordable("all");
		foreach (Transform item in this.btShop.transform.parent.gameObject.transform)
		{
			if (!(item.name == "notification"))
			{
				continue;
			}
			if (count > 0)
			{
				if (!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
				}
				foreach (Transform label in item)
				{
					label.GetComponent<GUIText>().text = count + string.Empty;
					foreach (Transform shadow in label)
					{
						shadow.GetComponent<GUIText>().text = count + string.Empty;
					}
				}
				item.gameObject.SendMessage("launch", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				item.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same badge logic for unclaimed achievements. It also refreshes the shop badge, so a single
	/// call updates both.
	/// </summary>
	public virtual void updateAchievementNotification()
	{
		int count = this.achievManager.checkUnclaimAchievement();
		foreach (Transform item in this.btAchievement.transform.parent.gameObject.transform)
		{
			if (!(item.name == "notification"))
			{
				continue;
			}
			if (count > 0)
			{
				if (!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
				}
				foreach (Transform label in item)
				{
					label.GetComponent<GUIText>().text = count + string.Empty;
					foreach (Transform shadow in label)
					{
						shadow.GetComponent<GUIText>().text = count + string.Empty;
					}
				}
				item.gameObject.SendMessage("launch", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				item.gameObject.SetActive(false);
			}
		}
		this.updateShopNotification();
	}

	/// <summary>
	/// Processes input each frame in a fixed order: gift popup, reward popup, tutorial button, then
	/// the main menu. The gates decide which sections act. Most controls need a press and a release
	/// on the same target.
	/// </summary>
	public virtual void Update()
	{
		// During the gift, the envelope is clickable while it exists. Once getGift destroys it,
		// the collect button takes over.
		if (this.inGift)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// Casting to UnityEngine.Object uses Unity's equality, so a destroyed envelope
				// compares as null.
				if ((UnityEngine.Object)this.enveloppe != (UnityEngine.Object)null)
				{
					foreach (Transform item in this.enveloppe.transform)
					{
						if (item.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onEnveloppe)
						{
							this.onEnveloppe = true;
						}
					}
				}
				else if ((UnityEngine.Object)this.btCollectMonDad != (UnityEngine.Object)null)
				{
					if (this.btCollectMonDad.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onCollect)
					{
						this.onCollect = true;
					}
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if ((UnityEngine.Object)this.enveloppe != (UnityEngine.Object)null)
				{
					foreach (Transform item in this.enveloppe.transform)
					{
						if (item.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onEnveloppe)
						{
							this.onEnveloppe = false;
							// giftGetted ensures getGift starts once, however many taps follow.
							if (!this.giftGetted)
							{
								this.giftGetted = true;
								this.StartCoroutine(this.getGift());
							}
						}
					}
				}
				else if ((UnityEngine.Object)this.btCollectMonDad != (UnityEngine.Object)null && this.btCollectMonDad.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onCollect)
				{
					this.onCollect = false;
					this.StartCoroutine(this.collectGift());
				}
			}
		}
		// The reward is collected on press, not on release. collectOffer clears the reference so
		// this fires once.
		if (this.inPopupTune && Input.GetMouseButtonDown(0) && (UnityEngine.Object)this.btCollectOfferTune != (UnityEngine.Object)null && this.btCollectOfferTune.GetComponent<GUITexture>().HitTest(Input.mousePosition))
		{
			this.StartCoroutine(this.collectOffer());
		}
		// Tutorial taps count only once the current step has finished animating. A
		// press-and-release on btNextTuto runs buttonClassicAnimation, which advances or closes
		// the tutorial.
		if (this.inTutorial && !this.inAnimation)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (this.btNextTuto.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onNextTuto)
				{
					this.onNextTuto = true;
				}
			}
			else if (Input.GetMouseButtonUp(0) && this.btNextTuto.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onNextTuto)
			{
				this.StartCoroutine(this.buttonClassicAnimation(this.btNextTuto));
				this.onNextTuto = false;
			}
		}
		// Main buttons react only when no gate is set and the game is not paused (timeScale above
		// 0).
		if (!this.inAnimation && !this.sureToQuit && !this.allDisable && !(Time.timeScale <= 0f) && !this.inGift && !this.inPopupTune)
		{
			// The first button hit in this order wins. A tab that is already open cannot be
			// pressed, and the money plus button is ignored while the real-money tab is open.
			if (Input.GetMouseButtonDown(0))
			{
				if (this.btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onPlay)
				{
					this.onPlay = true;
				}
				else if (this.btClassement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onClassement && this.categorie != "classement")
				{
					this.onClassement = true;
				}
				else if (this.btShop.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onShop && this.categorie != "shop")
				{
					this.onShop = true;
				}
				else if (this.btShopTune.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onShopTune && this.categorie != "shopTune")
				{
					this.onShopTune = true;
				}
				else if (this.btMoreMoney.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtMoreMoney && this.categorie != "shopTune")
				{
					this.onBtMoreMoney = true;
				}
				else if (this.btAchievement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onAchievement && this.categorie != "achievement")
				{
					this.onAchievement = true;
				}
				else if (this.btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtHome)
				{
					this.onBtHome = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// A release elsewhere leaves the press flag set, so a later release on that same
				// button still fires.
				if (this.btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onPlay)
				{
					this.GetComponent<AudioSource>().PlayOneShot(this.playSound);
					this.StartCoroutine(this.buttonAnimation(this.btPlay, true));
					this.onPlay = false;
				}
				else if (this.btClassement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onClassement)
				{
					this.GetComponent<AudioSource>().PlayOneShot(this.soundWoosh);
					this.StartCoroutine(this.buttonAnimation(this.btClassement, true));
					this.onClassement = false;
				}
				else if (this.btShop.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onShop)
				{
					this.GetComponent<AudioSource>().PlayOneShot(this.soundWoosh);
					this.StartCoroutine(this.buttonAnimation(this.btShop, true));
					this.onShop = false;
				}
				else if (this.btShopTune.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onShopTune)
				{
					this.GetComponent<AudioSource>().PlayOneShot(this.soundWoosh);
					this.StartCoroutine(this.buttonAnimation(this.btShopTune, true));
					this.onShopTune = false;
				}
				else if (this.btMoreMoney.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtMoreMoney)
				{
					// The plus button bounces its parent and opens the real-money tab through that
					// tab's own animation.
					this.btMoreMoney.transform.parent.gameObject.SendMessage("bounce");
					this.StartCoroutine(this.buttonAnimation(this.btShopTune, true));
					this.onBtMoreMoney = false;
				}
				else if (this.btAchievement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onAchievement)
				{
					this.GetComponent<AudioSource>().PlayOneShot(this.soundWoosh);
					this.StartCoroutine(this.buttonAnimation(this.btAchievement, true));
					this.onAchievement = false;
				}
				else if (this.btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtHome)
				{
					this.StartCoroutine(this.buttonAnimation(this.btHome, true));
					this.onBtHome = false;
				}
			}
		}
	}

	/// <summary>
	/// Forwards the popup key to the object named popupManager.
	/// </summary>
	public virtual void setPopup(string t)
	{
		GameObject popupManagerObject = GameObject.Find("popupManager");
		popupManagerObject.SendMessage("setPopup", t);
	}

	/// <summary>
	/// Inserts thousands separators by string length. "1234" becomes "1,234", "12345" becomes
	/// "12,345" and "123456" becomes "123,456". For seven digits, "1234567" becomes "1,234567" and
	/// then, at index 5, "1,234,567". Lengths up to 3, or above 7, are returned unchanged.
	/// </summary>
	public virtual string arrangeNumber(string str)
	{
		if (str.Length == 4)
		{
			str = str.Insert(1, ",");
		}
		else if (str.Length == 5)
		{
			str = str.Insert(2, ",");
		}
		else if (str.Length == 6)
		{
			str = str.Insert(3, ",");
		}
		else if (str.Length == 7)
		{
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
		return str;
	}

	/// <summary>
	/// Moves ob's row to the top slot. The slot index comes from the parent's y: y 0.9 gives
	/// |round(5 - 5)| = 0, already on top, so it exits; y 0.72 gives |round(4 - 5)| = 1. The row
	/// slides out, is removed from listBtMenu at that index and reinserted first. The other rows
	/// are then laid out again at 0.87 - 0.16 * j, from the bottom up, and ob slides back in at y
	/// 0.9.
	/// </summary>
	public virtual IEnumerator menuAnimation(GameObject ob)
	{
		int id = Mathf.Abs(Mathf.RoundToInt((ob.transform.parent.gameObject.transform.position.y / 0.18f) - 5f));
		if (id == 0)
		{
			yield break;
		}
		Hashtable outArgs = iTween.Hash("x", -0.15f, "easeType", "linear", "time", 0.1f);
		iTween.MoveTo(ob.transform.parent.gameObject, outArgs);
		yield return new WaitForSeconds(0.1f);
		List<GameObject> tempAr = new List<GameObject>
		{
			ob
		};
		// The index comes from the position, so listBtMenu must stay in the same order as the rows
		// on screen.
		this.listBtMenu.RemoveAt(id);
		int i = 0;
		while (i < this.listBtMenu.Count)
		{
			tempAr.Add(this.listBtMenu[i]);
			i++;
		}
		this.listBtMenu.Clear();
		this.listBtMenu = tempAr;
		int j = this.listBtMenu.Count - 1;
		// Index 0 is ob itself, placed separately below. With four rows, j = 3, 2, 1 gives y 0.39,
		// 0.55, 0.71.
		while (j > 0)
		{
			float posY = 0.87f - 0.16f * (float)j;
			GameObject o = this.listBtMenu[j];
			Hashtable moveArgs = iTween.Hash("x", -0.01f, "y", posY, "easeType", "linear", "time", 0.05f);
			iTween.MoveTo(o.transform.parent.gameObject, moveArgs);
			yield return new WaitForSeconds(0.05f);
			j--;
		}
		ob.transform.parent.gameObject.transform.SetPositionY(0.9f);
		Hashtable inArgs = iTween.Hash("x", -0.005f, "easeType", "linear", "time", 0.1f);
		iTween.MoveTo(ob.transform.parent.gameObject, inArgs);
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Pulses a button at 1.1x for 0.2 s, then restores its scale. Only a button named btTuto goes
	/// on, to advance or close the current tutorial; any other button ends here.
	/// </summary>
	public virtual IEnumerator buttonClassicAnimation(GameObject ob)
	{
		bool isNameChange = false;
		Vector3 obScale = ob.transform.localScale;
		this.inAnimation = true;
		Hashtable pulseArgs = iTween.Hash("x", (ob.transform.localScale.x * 1.1f), "y", (ob.transform.localScale.y * 1.1f), "easeType", "linear", "loopType", "pingPong", "time", 0.1f);
		iTween.ScaleTo(ob, pulseArgs);
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		// During the tutorial, the shop's btBuy stands in for btTuto. It is renamed so it passes
		// the check below, then given its name back.
		if (this.inTutorial && ob.name == "btBuy")
		{
			ob.name = "btTuto";
			isNameChange = true;
		}
		string a = ob.name;
		if (a == null || !(a == "btTuto"))
		{
			yield break;
		}
		if (isNameChange)
		{
			ob.name = "btBuy";
		}
		// Shop tutorial mode. When idTutorial has reached the number of texts (e.g. 5 when there
		// are 5 entries), the tutorial ends: the popup slides away, the gates clear, both progress
		// keys are saved, Play rises into place and the shop is told to update. Otherwise the next
		// step runs.
		if (this.tutoOneShot == "no")
		{
			if (this.idTutorial >= this.hashTuto.Count)
			{
				foreach (Transform item in this.popupTutorial.transform)
				{
					if (item.name == "pop")
					{
						Hashtable hideArgs = iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f);
						iTween.MoveTo(item.gameObject, hideArgs);
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(this.popupTutorial);
				this.inTutorial = false;
				this.inAnimation = false;
				this.allDisable = false;
				PlayerPrefs.SetInt("tutorialShop", 1);
				PlayerPrefs.SetInt("playFirstTime", 1);
				print("This is set first time");
				Hashtable playArgs = iTween.Hash(new object[2]
				{
					"y",
					0.11533f
				});
				playArgs["easeType"] = "EaseOutSine";
				playArgs["time"] = 0.4f;
				iTween.MoveTo(this.btPlay, playArgs);
				this.shop.SendMessage("setIconeStuff");
			}
			else
			{
				// After a completed first play, step 4 is skipped and the tutorial moves on to
				// index 5.
				if (PlayerPrefs.GetInt("playFirstTime") == 1 && this.idTutorial == 4)
				{
					this.idTutorial = 5;
				}
				this.StartCoroutine(this.tutorialShop(this.idTutorial));
			}
		}
		else if (this.tutoOneShot == "fuel")
		{
			foreach (Transform item in this.popupTutorial.transform)
			{
				if (item.name == "pop")
				{
					Hashtable hideArgs = iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f);
					iTween.MoveTo(item.gameObject, hideArgs);
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.inTutorial = false;
			this.inAnimation = false;
			this.allDisable = false;
			GameObject obToHighlight = GameObject.Find("btFuel");
			iTween.Stop(obToHighlight);
			Hashtable colorArgs = iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f);
			iTween.ColorTo(obToHighlight, colorArgs);
			this.changeDepth(obToHighlight, -20);
			this.tutoOneShot = "no";
		}
		else if (this.tutoOneShot == "rampe")
		{
			foreach (Transform item in this.popupTutorial.transform)
			{
				if (item.name == "pop")
				{
					Hashtable hideArgs = iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f);
					iTween.MoveTo(item.gameObject, hideArgs);
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.inTutorial = false;
			this.inAnimation = false;
			this.allDisable = false;
			this.tutoOneShot = "no";
		}
		else if (this.tutoOneShot == "peche")
		{
			foreach (Transform item in this.popupTutorial.transform)
			{
				if (item.name == "pop")
				{
					Hashtable hideArgs = iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f);
					iTween.MoveTo(item.gameObject, hideArgs);
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.inTutorial = false;
			this.inAnimation = false;
			this.allDisable = false;
			GameObject obToHighlightPeche = GameObject.Find("pingoopeche");
			iTween.Stop(obToHighlightPeche);
			Hashtable colorArgs = iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f);
			iTween.ColorTo(obToHighlightPeche, colorArgs);
			this.changeDepth(obToHighlightPeche, -20);
			this.tutoOneShot = "no";
		}
		else if (this.tutoOneShot == "puppet")
		{
			foreach (Transform item in this.popupTutorial.transform)
			{
				if (item.name == "pop")
				{
					Hashtable hideArgs = iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f);
					iTween.MoveTo(item.gameObject, hideArgs);
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(this.popupTutorial);
			this.inTutorial = false;
			this.inAnimation = false;
			this.allDisable = false;
			this.tutoOneShot = "no";
		}
	}

	/// <summary>
	/// Animates a pressed button and performs its action. With animate true, the previously
	/// selected tab shrinks back to its saved size, and the pressed button grows over 0.15 s: 1.3x
	/// by 1.2y for tabs, 1.1x for Play and Home. With animate false, it is scaled 1.3x at once with
	/// no shrink step. The switch then starts the game, goes home, or swaps the open tab.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob, bool animate)
	{
		Vector3 obScale = ob.transform.localScale;
		this.inAnimation = true;
		if (animate)
		{
			if (ob.name != "btPlay" && ob.name != "btHome")
			{
				Hashtable shrinkArgs = iTween.Hash(new object[2]
				{
					"x",
					this.menuSelectedSize.x
				});
				shrinkArgs["y"] = this.menuSelectedSize.y;
				shrinkArgs["z"] = this.menuSelectedSize.z;
				shrinkArgs["easeType"] = "linear";
				shrinkArgs["time"] = 0.15f;
				iTween.ScaleTo(this.menuSelected, shrinkArgs);
			}
			if (ob.name != "btPlay" && ob.name != "btHome")
			{
				Hashtable growArgs = iTween.Hash(new object[2]
				{
					"x",
					(ob.transform.localScale.x * 1.3f)
				});
				growArgs["y"] = (ob.transform.localScale.y * 1.2f);
				growArgs["easeType"] = "linear";
				growArgs["time"] = 0.15f;
				iTween.ScaleTo(ob, growArgs);
			}
			else
			{
				Hashtable growArgs = iTween.Hash(new object[2]
				{
					"x",
					(ob.transform.localScale.x * 1.1f)
				});
				growArgs["y"] = (ob.transform.localScale.y * 1.1f);
				growArgs["easeType"] = "linear";
				growArgs["time"] = 0.15f;
				iTween.ScaleTo(ob, growArgs);
			}
			yield return new WaitForSeconds(0.15f);
			iTween.Stop(ob);
		}
		else
		{
			ob.transform.SetLocalScaleX(ob.transform.localScale.x * 1.3f);
			ob.transform.SetLocalScaleY(ob.transform.localScale.y * 1.3f);
			ob.transform.SetLocalScaleZ(1f);
		}
		switch (ob.name)
		{
		// Play counts the game in nbPartie, destroys the intro music and fades to the "Game"
		// scene. Like Home, it leaves inAnimation set, so no further input is accepted during the
		// fade.
		case "btPlay":
			this.killScreen();
			int nbGames = PlayerPrefs.GetInt("nbPartie");
			nbGames++;
			PlayerPrefs.SetInt("nbPartie", nbGames);
			UnityEngine.Object.Destroy(GameObject.Find("musicIntro"));
			this.fade.SendMessage("fadeIn", "Game");
			break;
		case "btHome":
			this.killScreen();
			this.fade.SendMessage("fadeIn", "intro");
			break;
		case "btClassement":
			this.killScreen();
			// obScale is the size from before the grow, so the next tab change shrinks this button
			// back to its normal size.
			this.menuSelectedSize = obScale;
			this.menuSelected = ob;
			this.addScreen("classement");
			this.inAnimation = false;
			break;
		case "btShop":
			this.killScreen();
			this.menuSelectedSize = obScale;
			this.menuSelected = ob;
			this.addScreen("shop");
			this.inAnimation = false;
			break;
		case "btShopTune":
			this.killScreen();
			this.menuSelectedSize = obScale;
			this.menuSelected = ob;
			this.addScreen("shopTune");
			this.inAnimation = false;
			break;
		case "btAchievement":
			this.killScreen();
			this.menuSelectedSize = obScale;
			this.menuSelected = ob;
			this.addScreen("achievement");
			this.inAnimation = false;
			break;
		}
	}

	/// <summary>
	/// Tears down the open tab by categorie. Shop, achievement and shopTune destroy their instance;
	/// classement sends closeFacebook instead, since addScreen only sends launchFacebook for it. An
	/// empty categorie does nothing, and categorie itself is left for addScreen to overwrite.
	/// </summary>
	public virtual void killScreen()
	{
		string text = this.categorie;
		if (text != null)
		{
			if (!(text == "shop"))
			{
				if (!(text == "classement"))
				{
					if (!(text == "achievement"))
					{
						if (text == "shopTune")
						{
							UnityEngine.Object.Destroy(this.shopTune);
						}
					}
					else
					{
						UnityEngine.Object.Destroy(this.achievement);
					}
				}
				else
				{
					this.fb.SendMessage("closeFacebook");
				}
			}
			else
			{
				UnityEngine.Object.Destroy(this.shop);
			}
		}
	}

	/// <summary>
	/// Records the new tab and asks Unity to unload unused assets, then creates the tab's content.
	/// The shop comes from the obShop field, and the others are loaded from Resources. Any other
	/// name only updates categorie.
	/// </summary>
	public virtual void addScreen(string s)
	{
		this.categorie = s;
		Resources.UnloadUnusedAssets();
		switch (this.categorie)
		{
		case "shop":
			this.shop = (GameObject)UnityEngine.Object.Instantiate(obShop, Vector3.zero, Quaternion.identity);
			this.shop.name = "shop";
			break;
		case "classement":
			this.fb.SendMessage("launchFacebook", false);
			break;
		case "achievement":
			this.achievement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/achievement", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			this.achievement.name = "achievement";
			break;
		case "shopTune":
			this.shopTune = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.55f, 0.54f, 0f), Quaternion.identity);
			this.shopTune.name = "shopTune";
			break;
		}
	}

	/// <summary>
	/// Opens the real-money tab with the full button animation; any other value of t is ignored.
	/// </summary>
	public virtual void gotoScreen(string t)
	{
		if (t == "shopTune")
		{
			this.StartCoroutine(this.buttonAnimation(this.btShopTune, true));
		}
	}
}
