/*
 * Shows one modal popup at a time, picked by a type string, pauses the game while it is open, and
 * carries out the action for whichever button the player taps. setPopup destroys any object named
 * "popup", instantiates the prefab for the requested type, finds that prefab's buttons and labels
 * by GameObject name, and fills them with localized text or shop values. OnGUI turns a press
 * followed by a release over the same button into a call to buttonAnimation. That coroutine plays
 * a short scale pulse and then, based on the button name and the stored popupType, does one of
 * several things: charges or pays currency, writes PlayerPrefs, opens a shop, URL, ad or scene, or
 * chains straight into another popup. The popupType, the button references and the press flags are
 * shared by these steps, and each new popup overwrites the references left by the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Facebook.Unity;
using UnityEngine;
using Object = UnityEngine.Object;
using SA.CrossPlatform.UI;

/// <summary>
/// Lives on a GameObject kept across scene loads. Other scripts open popups through
/// resetAndSetPopup or by starting setPopup, and the component reaches its collaborators by
/// GameObject name (localizationManager, parameterManager, shopIG, fade, unityAds and others)
/// rather than by serialized references.
/// </summary>
[Serializable]
public class popupManager : MonoBehaviour
{
	private TextAsset popupData;
	/// <summary>
	/// Created in Start only after the parameter manager has finished loading; setPopup parses
	/// shopData with it on every call.
	/// </summary>
	private XMLParser parser;
	/// <summary>
	/// Type string of the popup last opened; buttonAnimation branches on it, so the strings
	/// compared there must match the case labels in setPopup exactly.
	/// </summary>
	private string popupType;
	private GameObject popup;
	/// <summary>
	/// Set true once a popup has been built and false whenever one is destroyed through the button
	/// handlers.
	/// </summary>
	private bool popupIsActive;
	/// <summary>
	/// References to the current popup's buttons, found by name right after instantiation and
	/// overwritten by the next popup.
	/// </summary>
	private GameObject btPopupYes;
	private GameObject btPopupNo;
	private GameObject btPopupClose;
	/// <summary>
	/// Press flags: each is set on mouse-down over its button and cleared on mouse-up over it, so a
	/// tap only triggers when press and release both land on the same button.
	/// </summary>
	private bool onBtYes;
	private bool onBtNo;
	private bool onClose;
	private GameObject popupTextField;
	/// <summary>
	/// True while buttonAnimation runs; OnGUI ignores mouse presses and releases during that time,
	/// so one tap cannot start two overlapping actions.
	/// </summary>
	private bool inAnimation;
	private localizationManager locaManager;
	private parameterManager paramManager;
	/// <summary>
	/// 1 means no challenge is active, 2 means the challenge is active but not finished, and 3
	/// means it is finished. Chosen in the challenge case of setPopup and read when that popup's
	/// Yes button is handled.
	/// </summary>
	private int popupChallengeType;
	/// <summary>
	/// Cost and reward of the challenge on screen, copied from the "price" and "credit" entries of
	/// the hashtable returned by achievementManager.getChallenge.
	/// </summary>
	public int priceChallenge;
	public int gainChallenge;
	/// <summary>
	/// Holds the challenge's codeName; the PlayerPrefs int stored under that name marks the
	/// challenge as done.
	/// </summary>
	private string codeChallenge;
	/// <summary>
	/// Text typed for the voucher popup, copied from the touch keyboard on every OnGUI call while
	/// the keyboard exists.
	/// </summary>
	private string codeVoucher;
	/// <summary>
	/// Non-null only after the voucher entry box has been tapped. Its presence is also what enables
	/// the voucher popup's Yes button.
	/// </summary>
	private TouchScreenKeyboard keyboard;
	private GameObject blocVoucher;
	private GUIText textVoucher;
	/// <summary>
	/// Assigned only by the videoBooster popup, and only when the player can afford the booster.
	/// </summary>
	private GameObject btBuyInPopup;
	private bool onBtBuyInPopup;
	private GameObject btVote1;
	private GameObject btVote2;
	private bool onBtVote1;
	private bool onBtVote2;
	/// <summary>
	/// 0, 1 or 2: the booster the videoBooster popup offers. It indexes the three texture arrays,
	/// the shop price table and nameBooster, and selects the buyItem argument.
	/// </summary>
	private int idFreeItem;
	/// <summary>
	/// True when the current challenge is priced in diamonds rather than coins. It decides between
	/// setDiamond and setMoney and picks the matching currency animation.
	/// </summary>
	private bool moneyInDiamond;
	/// <summary>
	/// Mirrors a positive "voted" PlayerPrefs value; once true, OnGUI stops accepting presses on
	/// either vote button.
	/// </summary>
	private bool isVoted;
	private MainAnalytics mainAnalytics;
	/// <summary>
	/// Suffixes for the analytics event name, indexed by idFreeItem; for example idFreeItem 1 gives
	/// the event "FreeBoosterGravity".
	/// </summary>
	private string[] nameBooster;

	/// <summary>
	/// Unity runs this when it creates the component, before Awake. It sets the analytics names and
	/// starts the voucher code empty.
	/// </summary>
	public popupManager()
	{
		this.nameBooster = new string[] { "Power", "Gravity", "Fuel" };
		this.codeVoucher = string.Empty;
	}

	/// <summary>
	/// Keeps the popup host alive across scene loads. Several handlers load or fade to another
	/// scene while this component's coroutines are still running.
	/// </summary>
	public virtual void Awake()
	{
		Object.DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Resolves the localization and parameter managers by name, then polls once per frame until
	/// the parameter manager reports allLoaded. Only after that are the parser and the analytics
	/// reference set, and setPopup and the button handlers rely on both.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Any positive "voted" value (1 or 2) counts as already voted; a missing key reads as 0
		// and leaves isVoted false.
		int saveVote = PlayerPrefs.GetInt("voted");
		if (saveVote > 0)
		{
			this.isVoted = true;
		}

		GameObject obLocaManager = (GameObject)GameObject.Find("localizationManager");
		this.locaManager = (localizationManager)obLocaManager.GetComponent(typeof(localizationManager));
		GameObject obParamManager = (GameObject)GameObject.Find("parameterManager");
		this.paramManager = (parameterManager)obParamManager.GetComponent(typeof(parameterManager));

		// Yielding null resumes on the next frame, so this loop checks allLoaded once per frame
		// without blocking the game.
		while (!this.paramManager.allLoaded)
		{
			yield return null;
		}

		this.parser = new XMLParser();
		this.mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();
		yield break;
	}

	/// <summary>
	/// Runs setPopup as a coroutine. setPopup yields while the old popup is being destroyed, and an
	/// iterator method called without StartCoroutine never executes its body.
	/// </summary>
	public virtual void resetAndSetPopup(string t)
    {
        this.StartCoroutine(this.setPopup(t));
    }

	/// <summary>
	/// Builds the popup for the given type. It removes any existing object named "popup", waits
	/// until Unity has really destroyed it, then instantiates the prefab for the type and wires its
	/// buttons, labels and textures. Every popup that gets built sets Time.timeScale to 0, pausing
	/// scaled-time gameplay until buttonAnimation sets it back to 1. A null or unrecognised type
	/// only removes the old popup.
	/// </summary>
	public virtual IEnumerator setPopup(string type)
	{
		int levelChallenge = 0;
		this.popupType = type;
		string texte = null;
		// The shopData XML is parsed again on each call. Several cases read a localization key
		// from it at gameParameter>0>popup>0>popup_<type>>0>_text; for "news", for example, the
		// path becomes gameParameter>0>popup>0>popup_news>0>_text.
		XMLNode node = this.parser.Parse(this.paramManager.shopData);
		// Every popup gets renamed "popup" after instantiation, so this finds the previous popup
		// whichever case created it.
		GameObject p = GameObject.Find("popup");
		if (p)
		{
			// Object.Destroy takes effect at the end of the frame, so the old popup's buttons
			// still exist until then. The wait loop below makes sure the GameObject.Find calls for
			// the new popup cannot return the old popup's buttons with the same names.
			Object.Destroy(p);
			this.popupIsActive = false;
			this.btPopupClose = null;
		}

		// Unity's overloaded null comparison reports p as null once the destroyed object is gone,
		// so this waits until the frame after Destroy. When no popup existed, p is already null
		// and there is no wait.
		while (p != null)
		{
			yield return null;
		}

		if (type != null)
		{
			switch (type)
			{
			case "videoBooster":
				// textSplitter turns each '|' in the localized string into a line break before the
				// text reaches the GUIText.
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_422"));
				// Concat treats the trailing null as an empty string, so the resource path is
				// "Prefabs/UI/" followed by the prefab name. Every popup is spawned at (0.5, 0.5,
				// 10).
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupVideoBooster",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				// This fixed name is what the next setPopup call searches for when it clears the
				// screen.
				this.popup.name = "popup";
				shopIG boosterScript = (shopIG)GameObject.Find("shopIG").GetComponent(typeof(shopIG));
				GameObject blocBuy = GameObject.Find("blocBuy");
				// Buttons are looked up by name across the whole scene right after instantiation,
				// so each popup prefab must contain the only objects with these names at that
				// moment.
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				GameObject decor = GameObject.Find("decorPopup");
				// Yielding a GameObject only waits one frame before the decor texture is set.
				yield return decor;
				this.idFreeItem = boosterScript.randFreeItem;
				// idFreeItem picks the texture array and multiplicateur picks the level inside it.
				// For example, idFreeItem 1 with multiplicateur 3 shows tabBooster2[2]. Any other
				// idFreeItem leaves the prefab's own decor texture.
				if (this.idFreeItem == 0)
				{
					decor.GetComponent<GUITexture>().texture = boosterScript.tabBooster1[boosterScript.multiplicateur - 1];
				}
				else if (this.idFreeItem == 1)
				{
					decor.GetComponent<GUITexture>().texture = boosterScript.tabBooster2[boosterScript.multiplicateur - 1];
				}
				else if (this.idFreeItem == 2)
				{
					decor.GetComponent<GUITexture>().texture = boosterScript.tabBooster3[boosterScript.multiplicateur - 1];
				}

				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				// The buy option is shown only if the saved money covers the adjusted price. For
				// example, a price of 300 with 250 money hides blocBuy, and btBuyInPopup is not
				// looked up this time.
				int currentPrice = boosterScript.tabPriceRectified[this.idFreeItem];
				if (currentPrice <= PlayerPrefs.GetInt("money"))
				{
					GameObject c = GameObject.Find("pricePopup0");
					c.GetComponent<GUIText>().text = string.Empty + currentPrice;
					GameObject d = GameObject.Find("texte_popup_2");
					string e = this.textSplitter(this.locaManager.getTextLocalized("localization_423"));
					d.GetComponent<GUIText>().text = e;
					this.btBuyInPopup = GameObject.Find("btBuyInPopup");
				}
				else
				{
					blocBuy.SetActive(false);
				}

				this.popupIsActive = true;
				// Pauses the game while the popup is open; the first tap on any of its buttons
				// sets the time scale back to 1 in buttonAnimation.
				Time.timeScale = 0f;
				break;
			// rent and rent2 share the popupRent prefab and differ only in text and in their Yes
			// action: rent equips the rental items through rentStuff, while rent2 fades back to
			// newMap.
			case "rent":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_430"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupRent",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupNo.transform.SetPositionY(100f);
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "rent2":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_431"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupRent",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupNo.transform.SetPositionY(100f);
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// For this popup OnGUI ignores the Escape key, and the Yes button calls
			// Application.Quit.
			case "quitGame":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_482"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
			{
				"Prefabs/UI/",
				"popupQuitGame",
				(string)null
			}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Yes on this popup sets the unityAds placement to "Doublecoins" and asks it to show a
			// video.
			case "videoDoubleCoin":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_421"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupVideoDoubleCoin",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// On the first visit this sets "bonus.super" to 1 and shows the first-time text; later
			// visits show the other text. The voucher handler in buttonAnimation checks the same
			// flag before calling here, so the reward is granted only while the flag is still 0.
			case "voucherOK":
				if (PlayerPrefs.GetInt("bonus.super") < 1)
				{
					texte = this.textSplitter(this.locaManager.getTextLocalized("localization_416"));
					PlayerPrefs.SetInt("bonus.super", 1);
				}
				else
				{
					texte = this.textSplitter(this.locaManager.getTextLocalized("localization_441"));
				}

				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.btPopupNo.transform.SetPositionX(100f);
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Same first-time/repeat pattern as voucherOK, keyed on "voucherDiamond", which the
			// voucher handler checks before adding diamonds.
			case "voucherOKDiamond":
				if (PlayerPrefs.GetInt("voucherDiamond") < 1)
				{
					texte = this.textSplitter(this.locaManager.getTextLocalized("localization_456"));
					PlayerPrefs.SetInt("voucherDiamond", 1);
				}
				else
				{
					texte = this.textSplitter(this.locaManager.getTextLocalized("localization_457"));
				}

				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.btPopupNo.transform.SetPositionX(100f);
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Same first-time/repeat pattern, keyed on "bonus.dodo".
			case "voucherOKDodo":
				if (PlayerPrefs.GetInt("bonus.dodo") < 1)
				{
					texte = this.textSplitter(this.locaManager.getTextLocalized("localization_458"));
					PlayerPrefs.SetInt("bonus.dodo", 1);
				}
				else
				{
					texte = this.textSplitter(this.locaManager.getTextLocalized("localization_459"));
				}

				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.btPopupNo.transform.SetPositionX(100f);
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Shares the plain popup prefab with the voucher confirmations but uses its own text
			// and moves the Yes button instead of the No button.
			case "voucherERROR":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_417"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.btPopupYes.transform.SetPositionX(100f);
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// The Yes button starts hidden. OnGUI enables it once tapping encartCode has opened
			// the touch keyboard, and mirrors the typed text into texte_code.
			case "voucherCode":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_415"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupVoucher",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.blocVoucher = GameObject.Find("encartCode");
				this.textVoucher = GameObject.Find("texte_code").GetComponent<GUIText>();
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				// Disabling the GUITexture also blocks the Yes press in OnGUI, which checks
				// enabled before registering it.
				this.btPopupYes.GetComponent<GUITexture>().enabled = false;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Two extra localization keys supply the button captions. Yes saves accelero 0 and No
			// saves accelero 1; both notify the main camera with popControlClosed.
			case "tilt":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_470"));
				string txtBtNoGyro = this.locaManager.getTextLocalized("localization_471");
				string txtBtGyro = this.locaManager.getTextLocalized("localization_472");
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupTilt",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				GUIText txtBt1 = GameObject.Find("texte_bt1").GetComponent<GUIText>();
				GUIText txtBt2 = GameObject.Find("texte_bt2").GetComponent<GUIText>();
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				txtBt1.text = txtBtGyro;
				txtBt2.text = txtBtNoGyro;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Just opening this popup records "loterieDone" as 1; opening loterieOK records 2.
			case "loterie":
				PlayerPrefs.SetInt("loterieDone", 1);
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_449"));
				string titre = this.textSplitter(this.locaManager.getTextLocalized("localization_448"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupLoterie",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				GameObject popupTitre = GameObject.Find("texte_popup_Titre");
				popupTitre.GetComponent<GUIText>().text = titre;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "loterieOK":
				PlayerPrefs.SetInt("loterieDone", 2);
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupLoterieOK",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_452"));
				string titre2 = this.textSplitter(this.locaManager.getTextLocalized("localization_451"));
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				GameObject popupTitre2 = GameObject.Find("texte_popup_Titre");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				popupTitre2.GetComponent<GUIText>().text = titre2;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "goodies":
				// The localization key itself comes from the shop XML, and textSplitter then
				// breaks the localized text at '|'.
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup2",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_next_booster", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "WIP":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup2",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				// Yielding the found label waits one frame before its text is written.
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "noChallenge":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_407"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup2",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_right", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Sets up the two vote buttons in one of three states based on the "voted" key. A
			// value of 1 or 2 marks that button as voted, replaces its price with a localized
			// label and greys the other button to alpha 0.3. Any other value shows the vote prompt
			// and, when offline, greys both buttons. OnGUI accepts vote presses only when a
			// button's alpha is above 0.4, so greying a button also disables it.
			case "igloo":
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupIgloo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btVote1 = GameObject.Find("btVote1");
				this.btVote2 = GameObject.Find("btVote2");
				GameObject txtVote = GameObject.Find("texte_inf_vote");
				int voted = PlayerPrefs.GetInt("voted");
				if (voted == 1)
				{
					this.btVote1.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/igloo/bt_updatevoted", typeof(Texture2D));
					this.btVote2.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/igloo/greyedButton", typeof(Texture2D));
					this.btVote2.GetComponent<GUITexture>().SetColorAlpha(0.3f);
					txtVote.GetComponent<GUIText>().text = this.textSplitter(this.locaManager.getTextLocalized("localization_469"));
					// Children are matched by name. On the voted button the diamond icon is
					// hidden, the price text is replaced by a label at font size 50, and the
					// caption is tinted green.
					foreach (object ob in this.btVote1.transform)
					{
						Transform t = (Transform)ob;
						if (t.name == "diams")
						{
							t.GetComponent<GUITexture>().enabled = false;
						}
						else if (t.name == "price1")
						{
							t.GetComponent<GUIText>().text = this.locaManager.getTextLocalized("localization_465");
							t.GetComponent<GUIText>().fontSize = 50;
						}
						else if (t.name == "texte1")
						{
							t.GetComponent<GUIText>().color = new Color(0.39f, 0.53f, 0.33f, 1f);
						}
					}

					// On the other button the diamond icon and price are faded to alpha 0.3 and
					// the caption is set to white.
					foreach (object obj in this.btVote2.transform)
					{
						Transform t2 = (Transform)obj;
						if (t2.name == "diams")
						{
							t2.GetComponent<GUITexture>().SetColorAlpha(0.3f);
						}
						else if (t2.name == "price2")
						{
							t2.GetComponent<GUIText>().SetColorAlpha(0.3f);
						}
						else if (t2.name == "texte2")
						{
							t2.GetComponent<GUIText>().color = new Color(1f, 1f, 1f, 1f);
						}
					}
				}
				else if (voted == 2)
				{
					this.btVote2.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/igloo/bt_updatevoted", typeof(Texture2D));
					this.btVote1.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/igloo/greyedButton", typeof(Texture2D));
					this.btVote1.GetComponent<GUITexture>().SetColorAlpha(0.3f);
					txtVote.GetComponent<GUIText>().text = this.textSplitter(this.locaManager.getTextLocalized("localization_469"));
					foreach (Transform t3 in this.btVote2.transform)
					{
						if (t3.name == "diams")
						{
							t3.GetComponent<GUITexture>().enabled = false;
						}
						else if (t3.name == "price2")
						{
							t3.GetComponent<GUIText>().text = this.locaManager.getTextLocalized("localization_465");
							t3.GetComponent<GUIText>().fontSize = 50;
						}
						else if (t3.name == "texte2")
						{
							t3.GetComponent<GUIText>().color = new Color(0.39f, 0.53f, 0.33f, 1f);
						}
					}

					foreach (Transform t4 in this.btVote1.transform)
					{
						if (t4.name == "diams")
						{
							t4.GetComponent<GUITexture>().SetColorAlpha(0.3f);
						}
						else if (t4.name == "price1")
						{
							t4.GetComponent<GUIText>().SetColorAlpha(0.3f);
						}
						else if (t4.name == "texte1")
						{
							t4.GetComponent<GUIText>().color = new Color(1f, 1f, 1f, 1f);
						}
					}
				}
				else
				{
					txtVote.GetComponent<GUIText>().text = this.textSplitter(this.locaManager.getTextLocalized("localization_462"));
					// With no network both buttons are greyed to 0.3. This keeps them below the
					// 0.4 alpha OnGUI requires, so no vote can start while vote cannot reach its
					// server.
					if (Application.internetReachability == NetworkReachability.NotReachable)
					{
						this.btVote1.GetComponent<GUITexture>().SetColorAlpha(0.3f);
						this.btVote2.GetComponent<GUITexture>().SetColorAlpha(0.3f);
					}
				}

				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// The cumulative distance picks the challenge level: below 20000 gives 1, 20000 to
			// 99999 gives 2, and 100000 or more gives 3. For example, 50000 gives level 2.
			case "challenge":
			{
				int distanceCumul = PlayerPrefs.GetInt("cumuleDistance");
				if (distanceCumul < 20000)
				{
					levelChallenge = 1;
				}
				else if (distanceCumul >= 20000 && distanceCumul < 100000)
				{
					levelChallenge = 2;
				}
				else if (distanceCumul >= 100000)
				{
					levelChallenge = 3;
				}

				achievementManager achievManager = (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof(achievementManager));
				Hashtable challenge = achievManager.getChallenge(levelChallenge);
				// With no challenge for that level, a fresh setPopup run shows noChallenge and
				// this run ends. No popup was built here, so the new run finds nothing to destroy.
				if (challenge == null)
				{
					this.resetAndSetPopup("noChallenge");
					yield break;
				}

				// The hashtable must hold boxed ints under "price" and "credit"; an unboxing cast
				// to int throws for any other type.
				this.priceChallenge = (int)challenge["price"];
				this.gainChallenge = (int)challenge["credit"];
				// No challenge is active, so this shows the offer (type 1). Its Yes button charges
				// priceChallenge and then sets challengeActif to 1.
				if (PlayerPrefs.GetInt("challengeActif") < 1)
				{
					this.popupChallengeType = 1;
					this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
					{
						"Prefabs/UI/",
						"popupChallenge",
						(string)null
					}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
					this.popup.name = "popup";
					this.btPopupNo = GameObject.Find("btNo");
					this.btPopupYes = GameObject.Find("btYes");
					this.popupIsActive = true;
					this.codeChallenge = (string)challenge["codeName"];
					string mission1 = (string)challenge["mission1"];
					string mission2 = (string)challenge["mission2"];
					string isDiamond = (string)challenge["isDiamond"];
					// "isDiamond" is compared against the string "true"; any other value,
					// including a missing entry, means the challenge uses coins.
					if (isDiamond == "true")
					{
						this.moneyInDiamond = true;
						GameObject coin1 = GameObject.Find("coin1");
						yield return coin1;
						GameObject coin2 = GameObject.Find("coin2");
						yield return coin2;
						// Both currency icons on the offer switch to the diamond image so the
						// price and the reward read as diamonds.
						coin1.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/diamond_seul-1", typeof(Texture2D));
						coin2.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/diamond_seul-1", typeof(Texture2D));
					}
					else
					{
						this.moneyInDiamond = false;
					}

					GameObject challenge1Txt = GameObject.Find("challenge1");
					yield return challenge1Txt;
					GameObject challenge2Txt = GameObject.Find("challenge2");
					yield return challenge2Txt;
					GameObject prixChallengeTxt = GameObject.Find("prixChallenge");
					yield return prixChallengeTxt;
					GameObject gainChallengeTxt = GameObject.Find("gainChallenge");
					yield return gainChallengeTxt;
					string loca1 = (string)challenge["texte1"];
					string loca2 = (string)challenge["texte2"];
					challenge1Txt.GetComponent<GUIText>().text = loca1;
					challenge2Txt.GetComponent<GUIText>().text = loca2;
					prixChallengeTxt.GetComponent<GUIText>().text = string.Concat(new object[]
					{
						this.priceChallenge,
						string.Empty
					});
					gainChallengeTxt.GetComponent<GUIText>().text = string.Concat(new object[]
					{
						this.gainChallenge,
						string.Empty
					});
				}
				else
				{
					// An active challenge counts as done when the PlayerPrefs int stored under its
					// codeName is 1 or more. Type 2 shows it still in progress; type 3 offers the
					// reward.
					string code = (string)challenge["codeName"];
					int doneChallenge = PlayerPrefs.GetInt(code);
					if (doneChallenge < 1)
					{
						// Type 2 popups have no Yes action in buttonAnimation; only No or Escape
						// closes them.
						this.popupChallengeType = 2;
						this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
						{
							"Prefabs/UI/",
							"popupChallengeAllready",
							(string)null
						}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
						this.popup.name = "popup";
						this.btPopupNo = GameObject.Find("btNo");
						this.btPopupYes = GameObject.Find("btYes");
						string BisDiamond = (string)challenge["isDiamond"];
						if (BisDiamond == "true")
						{
							this.moneyInDiamond = true;
							GameObject Bcoin1 = GameObject.Find("coin1");
							yield return Bcoin1;
							GameObject Bcoin2 = GameObject.Find("coin2");
							yield return Bcoin2;
							Bcoin1.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/diamond_seul-1", typeof(Texture2D));
							Bcoin2.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/diamond_seul-1", typeof(Texture2D));
						}
						else
						{
							this.moneyInDiamond = false;
						}

						string Bmission1 = (string)challenge["mission1"];
						string Bmission2 = (string)challenge["mission2"];
						int Bcost = (int)challenge["price"];
						int Bcredit = (int)challenge["credit"];
						print(string.Concat(new object[]
						{
							"Bcost = ",
							Bcost,
							" Bcredit = ",
							Bcredit
						}));
						GameObject Bchallenge1Txt = GameObject.Find("challenge1");
						yield return Bchallenge1Txt;
						GameObject Bchallenge2Txt = GameObject.Find("challenge2");
						yield return Bchallenge2Txt;
						GameObject BprixChallengeTxt = GameObject.Find("prixChallenge");
						yield return BprixChallengeTxt;
						GameObject BgainChallengeTxt = GameObject.Find("gainChallenge");
						yield return BgainChallengeTxt;
						string Bloca1 = (string)challenge["texte1"];
						string Bloca2 = (string)challenge["texte2"];
						Bchallenge1Txt.GetComponent<GUIText>().text = Bloca1;
						Bchallenge2Txt.GetComponent<GUIText>().text = Bloca2;
						BprixChallengeTxt.GetComponent<GUIText>().text = string.Concat(new object[]
						{
							this.priceChallenge,
							string.Empty
						});
						BgainChallengeTxt.GetComponent<GUIText>().text = string.Concat(new object[]
						{
							this.gainChallenge,
							string.Empty
						});
					}
					else
					{
						// The finished state shows only the reward, with gainChallenge read from
						// the challenge again; its Yes button pays that amount and clears
						// challengeActif.
						this.popupChallengeType = 3;
						this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
					{
						"Prefabs/UI/",
						"popupChallengeDone",
						(string)null
					}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
						this.popup.name = "popup";
						this.btPopupNo = GameObject.Find("btNo");
						this.btPopupYes = GameObject.Find("btYes");
						string CisDiamond = (string)challenge["isDiamond"];
						if (CisDiamond == "true")
						{
							this.moneyInDiamond = true;
							GameObject Ccoin2 = GameObject.Find("coin2");
							yield return Ccoin2;
							Ccoin2.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/diamond_seul-1", typeof(Texture2D));
						}
						else
						{
							this.moneyInDiamond = false;
						}

						string Cmission1 = (string)challenge["mission1"];
						string Cmission2 = (string)challenge["mission2"];
						GameObject Cchallenge1Txt = GameObject.Find("challenge1");
						yield return Cchallenge1Txt;
						GameObject Cchallenge2Txt = GameObject.Find("challenge2");
						yield return Cchallenge2Txt;
						GameObject CgainChallengeTxt = GameObject.Find("gainChallenge");
						yield return CgainChallengeTxt;
						string Cloca1 = (string)challenge["texte1"];
						string Cloca2 = (string)challenge["texte2"];
						this.gainChallenge = (int)challenge["credit"];
						Cchallenge1Txt.GetComponent<GUIText>().text = Cloca1;
						Cchallenge2Txt.GetComponent<GUIText>().text = Cloca2;
						CgainChallengeTxt.GetComponent<GUIText>().text = string.Concat(new object[]
						{
							this.gainChallenge,
							string.Empty
						});
					}
				}

				// The challenge popup pauses the game like every other popup type.
				Time.timeScale = 0f;
				break;
			}

			// The three mini-game popups share the popup3 prefab and show priceReplayMiniGame from
			// the parameter manager. Their Yes button charges that many diamonds and fades into
			// the matching mini-game.
			case "playMemory":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup3",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				GameObject txtPriceMemo = GameObject.Find("priceMiniGame");
				yield return txtPriceMemo;
				txtPriceMemo.GetComponent<GUIText>().text = string.Empty + this.paramManager.priceReplayMiniGame;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "playCasino":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup3",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				GameObject txtPriceCasino = GameObject.Find("priceMiniGame");
				yield return txtPriceCasino;
				txtPriceCasino.GetComponent<GUIText>().text = string.Empty + this.paramManager.priceReplayMiniGame;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "playPickaxe":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup3",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				GameObject txtPricePickaxe = GameObject.Find("priceMiniGame");
				yield return txtPricePickaxe;
				txtPricePickaxe.GetComponent<GUIText>().text = string.Empty + this.paramManager.priceReplayMiniGame;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "news":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup2",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/popups/bt_next_booster", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Yes on the coin prompts (moremoney, moremoney_game, noaction) opens the coin shop
			// when the current scene is newMap. When it is Game, it stores "shopTune" in initMenu
			// and loads newMap.
			case "moremoney":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/menuUI/bt_realgold-1", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Yes on morediamant and promoShop opens the diamond shop, but only when the current
			// scene is newMap.
			case "morediamant":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/menuUI/bt_shopdiamond", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "promoShop":
				texte = this.textSplitter(this.locaManager.getTextLocalized("localization_481"));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupPromo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/menuUI/bt_shopdiamond", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Yes here always saves "shopDiamond" in initMenu and loads newMap, whatever the
			// current scene.
			case "morediamant_game":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/menuUI/bt_shopdiamond", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "moremoney_game":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				print("LA " + texte);
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/menuUI/bt_realgold-1", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "noaction":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/menuUI/bt_realgold-1", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Yes asks for the platform store review through UM_ReviewController and records
			// rateClicked as 1.
			case "rateGame":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/images_intro/bt_likevote", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Yes starts a Facebook login only if facebookAPI reports no existing connection.
			case "connectFacebook":
				texte = this.textSplitter(this.locaManager.getTextLocalized(node.GetValue("gameParameter>0>popup>0>popup_" + type + ">0>_text")));
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popup",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupNo = GameObject.Find("btNo");
				this.btPopupYes = GameObject.Find("btYes");
				this.btPopupYes.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/images_intro/bt_facebook", typeof(Texture2D));
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = texte;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			// Info popups have only a close button and take their text directly from the parameter
			// manager, without textSplitter. Only infoIAP1 moves the close button to x 1000.
			case "infoIAP1":
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupInfo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupClose = GameObject.Find("btCloseInfo");
				this.btPopupClose.transform.SetPositionX(1000f);
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = this.paramManager.textIAP1;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "infoIAP2":
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupInfo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupClose = GameObject.Find("btCloseInfo");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = this.paramManager.textIAP2;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "infoIAP3":
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupInfo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupClose = GameObject.Find("btCloseInfo");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = this.paramManager.textIAP3;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "infoIAP4":
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupInfo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupClose = GameObject.Find("btCloseInfo");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = this.paramManager.textIAP4;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			case "infoIAP5":
				this.popup = (GameObject)Object.Instantiate(Resources.Load(string.Concat(new string[]
				{
					"Prefabs/UI/",
					"popupInfo",
					(string)null
				}), typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
				this.popup.name = "popup";
				this.btPopupClose = GameObject.Find("btCloseInfo");
				this.popupTextField = GameObject.Find("texte_popup_T");
				yield return this.popupTextField;
				this.popupTextField.GetComponent<GUIText>().text = this.paramManager.textIAP5;
				this.popupIsActive = true;
				Time.timeScale = 0f;
				break;
			}
		}
	}

	/// <summary>
	/// Replaces each '|' with a newline, so "A|B|C" becomes "A\nB\nC". A string without '|' is
	/// returned unchanged. Empty pieces are kept, so "A||B" becomes "A\n\nB", with a blank line. A
	/// null argument throws at Split.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		// "|"[0] is the char '|', which selects the Split(params char[]) overload.
		string[] array = t.Split("|"[0]);
		string text = null;
		if (array.Length > 1)
		{
			for (int i = 0; i < array.Length; i++)
			{
				string tmpText = (string)array[i];
				if (i > 0)
				{
					text = text + "\n" + tmpText;
				}
				else
				{
					// text starts as null, and string concatenation treats null as empty, so the
					// first piece becomes the text as it is.
					text += tmpText;
				}
			}

			return text;
		}

		return t;
	}

	/// <summary>
	/// Handles taps in two halves. Mouse-down over a button sets its press flag; mouse-up over a
	/// button whose flag is set starts buttonAnimation for it and clears the flag. Only the first
	/// matching branch runs per event, and no press or release is accepted while inAnimation is
	/// true. Escape acts as the No button, and while the voucher keyboard is open its text is
	/// mirrored into the popup.
	/// </summary>
	public virtual void OnGUI()
	{
		if (Input.GetMouseButtonDown(0) && !this.inAnimation)
		{
			// Only the Yes button also requires its GUITexture to be enabled, which keeps the
			// hidden voucher Yes button inert until the keyboard has been opened.
			if (this.btPopupYes != null && this.btPopupYes.GetComponent<GUITexture>().enabled && this.btPopupYes.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtYes)
			{
				this.onBtYes = true;
			}
			else if (this.btPopupNo != null && this.btPopupNo.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtNo)
			{
				this.onBtNo = true;
			}
			else if (this.btBuyInPopup != null && this.btBuyInPopup.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtBuyInPopup)
			{
				this.onBtBuyInPopup = true;
			}
			else if (this.btPopupClose != null && this.btPopupClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onClose)
			{
				this.onClose = true;
			}
			else if (this.btVote1 != null && !this.isVoted && this.btVote1.GetComponent<GUITexture>().color.a > 0.4f && this.btVote1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtVote1)
			{
				// Vote buttons register a press only before any vote has been made and only while
				// their alpha is above 0.4, so buttons greyed to 0.3 never react.
				this.onBtVote1 = true;
			}
			else if (this.btVote2 != null && !this.isVoted && this.btVote2.GetComponent<GUITexture>().color.a > 0.4f && this.btVote2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onBtVote2)
			{
				this.onBtVote2 = true;
			}
		}
		else if (Input.GetMouseButtonUp(0) && !this.inAnimation)
		{
			// On release, a button acts only if its own press flag is set. A press on one button
			// followed by a release on another does nothing, and the first flag stays set until a
			// later release over its own button.
			if (this.btPopupYes != null && this.btPopupYes.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtYes)
			{
				this.StartCoroutine(this.buttonAnimation(this.btPopupYes));
				this.onBtYes = false;
			}
			else if (this.btPopupNo != null && this.btPopupNo.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtNo)
			{
				this.StartCoroutine(this.buttonAnimation(this.btPopupNo));
				this.onBtNo = false;
			}
			else if (this.btPopupClose != null && this.btPopupClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onClose)
			{
				this.StartCoroutine(this.buttonAnimation(this.btPopupClose));
				this.onClose = false;
			}
			else if (this.blocVoucher != null && this.blocVoucher.GetComponent<GUITexture>().HitTest(Input.mousePosition))
			{
				// The voucher box reacts on release alone, without a press flag. Each tap clears
				// the code and opens a fresh touch keyboard.
				this.codeVoucher = string.Empty;
				this.keyboard = TouchScreenKeyboard.Open(this.codeVoucher);
			}
			else if (this.btBuyInPopup != null && this.btBuyInPopup.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtBuyInPopup)
			{
				this.StartCoroutine(this.buttonAnimation(this.btBuyInPopup));
				this.onBtBuyInPopup = false;
			}
			else if (this.btVote1 != null && this.btVote1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtVote1)
			{
				this.StartCoroutine(this.buttonAnimation(this.btVote1));
				this.onBtVote1 = false;
			}
			else if (this.btVote2 != null && this.btVote2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onBtVote2)
			{
				this.StartCoroutine(this.buttonAnimation(this.btVote2));
				this.onBtVote2 = false;
			}
		}

		// Escape plays the No button for every popup that has one, except quitGame. It is also
		// checked while inAnimation is true.
		if (Input.GetKeyUp(KeyCode.Escape) && this.btPopupNo != null)
		{
			if (this.popupType != "quitGame")
			{
				this.StartCoroutine(this.buttonAnimation(this.btPopupNo));
			}
		}

		// Runs on every OnGUI call while the keyboard exists: the Yes button is enabled and the
		// typed text is copied into codeVoucher and the texte_code label.
		if (this.keyboard != null && this.popupType == "voucherCode")
		{
			if (!this.btPopupYes.GetComponent<GUITexture>().enabled)
			{
				this.btPopupYes.GetComponent<GUITexture>().enabled = true;
			}

			this.codeVoucher = this.keyboard.text;
			this.textVoucher.text = this.codeVoucher;
		}
	}

	/// <summary>
	/// Plays a 0.2 s pulse on the tapped button, restores its scale, then performs the action for
	/// that button name and the current popupType. inAnimation blocks further taps until the end,
	/// where it is cleared on every path.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 sizeInit = ob.transform.localScale;
		this.inAnimation = true;
		// The time scale must go back to 1 before WaitForSeconds, because WaitForSeconds counts
		// scaled time and would never finish while setPopup has the game paused at 0. The popup
		// therefore stays on screen with the game running until the action below closes it.
		Time.timeScale = 1f;
		// x and y grow to 110% and ping-pong every 0.1 s, ignoring the time scale. Stopping after
		// 0.2 s and resetting to sizeInit leaves the button exactly at its original size, whatever
		// point the tween had reached.
		iTween.ScaleTo(ob, iTween.Hash(new object[]
		{
			"x",
			ob.transform.localScale.x * 1.1f,
			"y",
			ob.transform.localScale.y * 1.1f,
			"easeType",
			"linear",
			"loopType",
			"pingPong",
			"ignoretimescale",
			true,
			"time",
			0.1f
		}));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = sizeInit;
		// Dispatch is by button name: btVote2, btVote1, btBuyInPopup and btCloseInfo each have one
		// action, while btNo and btYes branch further on popupType.
		string obName = ob.name;
		if (obName != null)
		{
			if (!(obName == "btYes"))
			{
				if (!(obName == "btNo"))
				{
					if (!(obName == "btCloseInfo"))
					{
						if (!(obName == "btBuyInPopup"))
						{
							if (!(obName == "btVote1"))
							{
								if (obName == "btVote2")
								{
									// A vote costs 10 diamonds through mapScript.setDiamond(-10,
									// false), which returns "done" when the charge succeeds.
									mapScript mapScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
									string test = mapScript.setDiamond(-10, false);
									// On success the vote is posted without waiting for the
									// server, "voted" is saved as 2, ten diamonds fly from the bar
									// to the button, and the igloo popup is rebuilt in its voted
									// state. If the charge fails, the morediamant prompt replaces
									// the popup.
									if (test == "done")
									{
										mapScript.playSound(ClipType.buy);
										this.StartCoroutine(this.vote(2));
										PlayerPrefs.SetInt("voted", 2);
										this.isVoted = true;
										// Waits for the diamond animation to finish before the
										// popup it flies towards is destroyed.
										yield return this.StartCoroutine(this.diamondAnimation2(10, ob));
										Object.Destroy(this.popup);
										this.popupIsActive = false;
										yield return new WaitForFixedUpdate();
										this.StartCoroutine(this.setPopup("igloo"));
									}
									else
									{
										Object.Destroy(this.popup);
										this.popupIsActive = false;
										yield return new WaitForFixedUpdate();
										this.StartCoroutine(this.setPopup("morediamant"));
									}
								}
							}
							else
							{
								// Same flow as btVote2, but it records vote 1.
								mapScript mapScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
								string test = mapScript.setDiamond(-10, false);
								if (test == "done")
								{
									mapScript.playSound(ClipType.buy);
									this.StartCoroutine(this.vote(1));
									PlayerPrefs.SetInt("voted", 1);
									this.isVoted = true;
									yield return this.StartCoroutine(this.diamondAnimation2(10, ob));
									Object.Destroy(this.popup);
									this.popupIsActive = false;
									yield return new WaitForFixedUpdate();
									this.StartCoroutine(this.setPopup("igloo"));
								}
								else
								{
									Object.Destroy(this.popup);
									this.popupIsActive = false;
									yield return new WaitForFixedUpdate();
									this.StartCoroutine(this.setPopup("morediamant"));
								}
							}
						}
						else
						{
							// The money purchase is delegated to shopIG's buyItem with "acheter"
							// followed by idFreeItem. After that, the choice is logged as
							// BuyForMoney and FreeBoosterA is reset to 0 and saved, as the Close
							// and Ads choices also do.
							if (this.idFreeItem == 0)
							{
								GameObject.Find("shopIG").SendMessage("buyItem", "acheter0");
							}
							else if (this.idFreeItem == 1)
							{
								GameObject.Find("shopIG").SendMessage("buyItem", "acheter1");
							}
							else if (this.idFreeItem == 2)
							{
								GameObject.Find("shopIG").SendMessage("buyItem", "acheter2");
							}

							Dictionary<string, object> parameters = new Dictionary<string, object>();
							parameters.Add("ButtonPress", "BuyForMoney");
							this.mainAnalytics.SendAnalyticsEvent("FreeBooster" + this.nameBooster[this.idFreeItem], parameters, true, true, true);
							PlayerPrefs.SetInt("FreeBoosterA", 0);
							PlayerPrefs.Save();
							Object.Destroy(this.popup);
							this.popupIsActive = false;
						}
					}
					else
					{
						// The close button of the info popups only removes the popup.
						Object.Destroy(this.popup);
						this.popupIsActive = false;
					}
				}
				else if (this.popupType == "voucherCode")
				{
					// Closing the voucher popup drops the keyboard, entry box and label
					// references, so OnGUI stops mirroring text and stops opening the keyboard.
					this.keyboard = null;
					this.blocVoucher = null;
					Object.Destroy(this.popup);
					this.popupIsActive = false;
					this.textVoucher = null;
				}
				else if (this.popupType == "tilt")
				{
					// No on the tilt popup stores accelero 1 and logs the Joystick choice; Yes
					// stores 0 and logs Gyroscope.
					PlayerPrefs.SetInt("accelero", 1);
					Camera.main.SendMessage("popControlClosed");
					Dictionary<string, object> parameters = new Dictionary<string, object>();
					parameters.Add("Control_type", "Joystick");
					this.mainAnalytics.SendAnalyticsEvent("ControlChoose", parameters, true, true, true);
					Object.Destroy(this.popup);
					this.popupIsActive = false;
				}
				else if (this.popupType == "quitGame")
				{
					// Declining the quit tells the main camera quitClosed.
					Camera.main.SendMessage("quitClosed");
					Object.Destroy(this.popup);
					this.popupIsActive = false;
				}
				else if (this.popupType == "videoBooster")
				{
					// Declining the free booster is logged as Close, with the same FreeBoosterA
					// reset as the other two choices.
					Dictionary<string, object> parameters = new Dictionary<string, object>();
					parameters.Add("ButtonPress", "Close");
					this.mainAnalytics.SendAnalyticsEvent("FreeBooster" + this.nameBooster[this.idFreeItem], parameters, true, true, true);
					PlayerPrefs.SetInt("FreeBoosterA", 0);
					PlayerPrefs.Save();
					Object.Destroy(this.popup);
					this.popupIsActive = false;
				}
				else
				{
					Object.Destroy(this.popup);
					this.popupIsActive = false;
				}
			}
			else if (this.popupType == "moremoney" || this.popupType == "moremoney_game" || this.popupType == "noaction")
			{
				// From newMap the coin shop opens in place and the animation flag is cleared
				// early. From Game, the menu to open is saved in initMenu and newMap is loaded;
				// this component survives that load because of DontDestroyOnLoad.
				if (Application.loadedLevelName == "newMap")
				{
					Object.Destroy(this.popup);
					this.popupIsActive = false;
					this.inAnimation = false;
					Camera.main.SendMessage("openShopCoin");
				}
				else if (Application.loadedLevelName == "Game")
				{
					PlayerPrefs.SetString("initMenu", "shopTune");
					Object.Destroy(this.popup);
					Application.LoadLevel("newMap");
				}
			}
			else if (this.popupType == "morediamant" || this.popupType == "promoShop")
			{
				// The diamond shop opens only when the current scene is newMap.
				if (Application.loadedLevelName == "newMap")
				{
					Object.Destroy(this.popup);
					this.popupIsActive = false;
					this.inAnimation = false;
					Camera.main.SendMessage("openShopDiamond");
				}
			}
			else if (this.popupType == "morediamant_game")
			{
				// Always returns to newMap with the diamond shop requested through initMenu.
				PlayerPrefs.SetString("initMenu", "shopDiamond");
				Object.Destroy(this.popup);
				Application.LoadLevel("newMap");
			}
			else if (this.popupType == "rateGame")
			{
                // The review prompt itself is handled by the cross-platform UI library; the popup
                // closes right away.
                UM_ReviewController.RequestReview();
                PlayerPrefs.SetInt("rateClicked", 1);
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "connectFacebook")
			{
				// The facebookAPI component is looked up on the object named FACEBOOK. It receives
				// this GameObject when a connection is started, and the popup closes either way.
				GameObject facebookOB = GameObject.Find("FACEBOOK");
				facebookAPI Fbscript = facebookOB.GetComponent<facebookAPI>();
				bool isConnected = Fbscript.checkConnected();
				if (!isConnected)
				{
					Fbscript.connectFacebook(this.gameObject);
				}

				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "news")
			{
				// Opens the news URL configured in the parameter manager.
				Application.OpenURL(this.paramManager.urlNews);
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "goodies")
			{
				Application.OpenURL(this.paramManager.urlGoodies);
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "playMemory")
			{
				// Charges priceReplayMiniGame diamonds. For example, a price of 5 calls
				// setDiamond(-5, false). On "done" the fade object starts the memory scene;
				// otherwise the popup is replaced by the morediamant prompt.
				mapScript clScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
				string test2 = clScript.setDiamond(-this.paramManager.priceReplayMiniGame, false);
				if (test2 == "done")
				{
					GameObject.Find("fade").SendMessage("fadeIn", "memory");
				}
				else
				{
					Object.Destroy(this.popup);
					this.popupIsActive = false;
					this.inAnimation = false;
					yield return new WaitForFixedUpdate();
					this.StartCoroutine(this.setPopup("morediamant"));
				}
			}
			else if (this.popupType == "playPickaxe")
			{
				mapScript clScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
				string test2 = clScript.setDiamond(-this.paramManager.priceReplayMiniGame, false);
				if (test2 == "done")
				{
					GameObject.Find("fade").SendMessage("fadeIn", "pickaxe");
				}
				else
				{
					Object.Destroy(this.popup);
					this.popupIsActive = false;
					this.inAnimation = false;
					yield return new WaitForFixedUpdate();
					this.StartCoroutine(this.setPopup("morediamant"));
				}
			}
			else if (this.popupType == "playCasino")
			{
				mapScript clScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
				string test2 = clScript.setDiamond(-this.paramManager.priceReplayMiniGame, false);
				if (test2 == "done")
				{
					GameObject.Find("fade").SendMessage("fadeIn", "jackpot");
				}
				else
				{
					Object.Destroy(this.popup);
					this.popupIsActive = false;
					this.inAnimation = false;
					yield return new WaitForFixedUpdate();
					this.StartCoroutine(this.setPopup("morediamant"));
				}
			}
			else if (this.popupType == "WIP")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "voucherOK")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "voucherOKDiamond")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "voucherOKDodo")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "challenge")
			{
				// Challenge Yes depends on popupChallengeType. Type 1 charges, type 2 does
				// nothing, and type 3 pays out the reward.
				mapScript clScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
				if (this.popupChallengeType == 1)
				{
					string test2;
					// The price is taken from diamonds or coins according to the isDiamond flag
					// read when the popup was built.
					if (this.moneyInDiamond)
					{
						test2 = clScript.setDiamond(-this.priceChallenge, false);
					}
					else
					{
						test2 = clScript.setMoney(-this.priceChallenge, false);
					}

					if (test2 == "done")
					{
						clScript.playSound(ClipType.buy);
						// Spending animates from the currency bar to the button; the reward branch
						// below animates the other way, from the button to the bar.
						if (this.moneyInDiamond)
						{
							yield return this.StartCoroutine(this.diamondAnimation2(10, ob));
						}
						else
						{
							yield return this.StartCoroutine(this.moneyAnimation(10, ob));
						}

						// Marks a challenge as running; the next challenge popup then shows type 2
						// or 3 instead of the offer.
						PlayerPrefs.SetInt("challengeActif", 1);
						Object.Destroy(this.popup);
						this.popupIsActive = false;
						this.inAnimation = false;
					}
					else
					{
						Object.Destroy(this.popup);
						this.popupIsActive = false;
						this.inAnimation = false;
						yield return new WaitForFixedUpdate();
						// A failed charge opens the prompt for the currency that was short.
						if (this.moneyInDiamond)
						{
							this.StartCoroutine(this.setPopup("morediamant"));
						}
						else
						{
							this.StartCoroutine(this.setPopup("moremoney"));
						}
					}
				}
				else if (this.popupChallengeType == 2)
				{
				}
				else if (this.popupChallengeType == 3)
				{
					if (this.moneyInDiamond)
					{
						// The reward is added before the animation starts, so the saved balance is
						// already updated while the icons fly.
						clScript.setDiamond(this.gainChallenge, false);
						yield return this.StartCoroutine(this.diamondAnimation(10, ob));
					}
					else
					{
						clScript.setMoney(this.gainChallenge, false);
						yield return this.StartCoroutine(this.moneyAnimation2(10, ob));
					}

					// Clears the running challenge and its stored to-do string, then asks every
					// component under MAP to refresh its island notification.
					PlayerPrefs.SetInt("challengeActif", 0);
					PlayerPrefs.SetString("challengeToDo", string.Empty);
					Object.Destroy(this.popup);
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					this.popupIsActive = false;
					this.inAnimation = false;
				}
			}
			else if (this.popupType == "voucherCode")
			{
				// The typed code is lowercased and compared with three fixed codes. Each code
				// grants its reward only while its PlayerPrefs flag is still 0 and then opens a
				// confirmation popup whose setPopup case sets that flag. Any other code opens
				// voucherERROR.
				this.keyboard = null;
				this.blocVoucher = null;
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
				// Object.Destroy is deferred to the end of the frame, so the label of the popup
				// just destroyed can still be read here.
				string enteredCode = this.textVoucher.text.ToLower();
				if (enteredCode == "ilovesuperpingu")
				{
					if (PlayerPrefs.GetInt("bonus.super") < 1)
					{
						// bonusBought is a comma list. A first entry shorter than 3 characters,
						// such as the single empty entry produced by a missing key, is replaced;
						// otherwise the bonus is appended. For example, "" becomes "super" and
						// "dodo" becomes "dodo,super".
						List<string> bonusBought = PlayerPrefs.GetString("bonusBought").Split(","[0]).ToList();
						if (bonusBought[0].Length < 3)
						{
							bonusBought[0] = "super";
						}
						else
						{
							bonusBought.Add("super");
						}

						PlayerPrefs.SetString("bonusBought", ObjectsTools.Join(bonusBought, ","));
						// stuff is the comma list of equipped items. A list with fewer than 3
						// entries is replaced by the five empty slots from ",,,,", after default
						// ids and empty stat strings are seeded if they are missing, and the bonus
						// name is then written to slot 3.
						List<string> stuff = PlayerPrefs.GetString("stuff").Split(","[0]).ToList();
						if (stuff.Count < 3)
						{
							// Default ids of 2 are written only when id_planeurs has never been
							// saved.
							if (!PlayerPrefs.HasKey("id_planeurs"))
							{
								PlayerPrefs.SetInt("id_planeurs", 2);
								PlayerPrefs.SetInt("id_luges", 2);
								PlayerPrefs.SetInt("id_boosts", 2);
								PlayerPrefs.SetInt("id_puppets", 2);
								PlayerPrefs.SetInt("id_bonus", 2);
							}

							// Stat strings are reset only when statPlaneur is shorter than 2
							// characters, which includes a missing key.
							if (PlayerPrefs.GetString("statPlaneur").Length < 2)
							{
								PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
								PlayerPrefs.SetString("statLuge", "0,0");
								PlayerPrefs.SetString("statPuppet", "0,0");
								PlayerPrefs.SetString("statBoost", "0,0,0");
								PlayerPrefs.SetString("statBonus", string.Empty);
							}

							stuff = ",,,,".Split(","[0]).ToList();
						}

						stuff[3] = "super";
						PlayerPrefs.SetString("stuff", ObjectsTools.Join(stuff, ","));
					}

					this.StartCoroutine(this.setPopup("voucherOK"));
				}
				else if (enteredCode == "diamondsplease")
				{
					if (PlayerPrefs.GetInt("voucherDiamond") < 1)
					{
						// Adds 3 directly to the saved "diamond" count; the confirmation popup
						// then sets voucherDiamond, so the same code adds nothing a second time.
						int diamonds = PlayerPrefs.GetInt("diamond");
						diamonds += 3;
						PlayerPrefs.SetInt("diamond", diamonds);
					}

					this.StartCoroutine(this.setPopup("voucherOKDiamond"));
				}
				else if (enteredCode == "darndodo")
				{
					if (PlayerPrefs.GetInt("bonus.dodo") < 1)
					{
						// Same bonusBought and stuff handling as the first code, with "dodo" as
						// the bonus name.
						List<string> bonusBought = PlayerPrefs.GetString("bonusBought").Split(',').ToList();
						if (bonusBought[0].Length < 3)
						{
							bonusBought[0] = "dodo";
						}
						else
						{
							bonusBought.Add("dodo");
						}

						PlayerPrefs.SetString("bonusBought", ObjectsTools.Join(bonusBought, ","));
						List<string> stuff = PlayerPrefs.GetString("stuff").Split(","[0]).ToList();
						if (stuff.Count < 3)
						{
							if (!PlayerPrefs.HasKey("id_planeurs"))
							{
								PlayerPrefs.SetInt("id_planeurs", 2);
								PlayerPrefs.SetInt("id_luges", 2);
								PlayerPrefs.SetInt("id_boosts", 2);
								PlayerPrefs.SetInt("id_puppets", 2);
								PlayerPrefs.SetInt("id_bonus", 2);
							}

							if (PlayerPrefs.GetString("statPlaneur").Length < 2)
							{
								PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
								PlayerPrefs.SetString("statLuge", "0,0");
								PlayerPrefs.SetString("statPuppet", "0,0");
								PlayerPrefs.SetString("statBoost", "0,0,0");
								PlayerPrefs.SetString("statBonus", string.Empty);
							}

							stuff = ",,,,".Split(","[0]).ToList();
						}

						stuff[3] = "dodo";
						PlayerPrefs.SetString("stuff", ObjectsTools.Join(stuff, ","));
					}

					this.StartCoroutine(this.setPopup("voucherOKDodo"));
				}
				else
				{
					// Unrecognised codes only show the error popup and write nothing.
					this.StartCoroutine(this.setPopup("voucherERROR"));
				}

				// Cleared after the code has been read, matching the cleanup done by the voucher
				// No button.
				this.textVoucher = null;
			}
			else if (this.popupType == "loterie")
			{
				// Opens the contest page in the browser, with the udid parameter left empty.
				string udid = string.Empty;
				Application.OpenURL("http://contest.example/contest.php?udid=" + udid + "&token=YOUR_CONTEST_TOKEN");
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "loterieOK")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
			}
			else if (this.popupType == "rent")
			{
				// rentStuff equips the rental items and fades into Game.
				this.rentStuff();
			}
			else if (this.popupType == "rent2")
			{
				// Fades back to newMap through the fade object.
				Object.Destroy(this.popup);
				GameObject.Find("fade").SendMessage("fadeIn", "newMap");
			}
			else if (this.popupType == "tilt")
			{
				// Yes on the tilt popup selects the gyroscope, the counterpart of the Joystick
				// choice under No.
				PlayerPrefs.SetInt("accelero", 0);
				Camera.main.SendMessage("popControlClosed");
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("Control_type", "Gyroscope");
				this.mainAnalytics.SendAnalyticsEvent("ControlChoose", parameters, true, true, true);
				Object.Destroy(this.popup);
			}
			else if (this.popupType == "videoDoubleCoin")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
				// The placement id has to be set before m_showVideo is sent, since unityAds reads
				// plID for the video it shows.
				GameObject.Find("unityAds").GetComponent<unityAds>().plID = "Doublecoins";
				GameObject.Find("unityAds").SendMessage("m_showVideo");
			}
			else if (this.popupType == "videoBooster")
			{
				Object.Destroy(this.popup);
				this.popupIsActive = false;
				this.inAnimation = false;
				// Logged as Ads with the same FreeBoosterA reset; the Freebooster placement then
				// plays.
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("ButtonPress", "Ads");
				this.mainAnalytics.SendAnalyticsEvent("FreeBooster" + this.nameBooster[this.idFreeItem], parameters, true, true, true);
				PlayerPrefs.SetInt("FreeBoosterA", 0);
				PlayerPrefs.Save();
				GameObject.Find("unityAds").GetComponent<unityAds>().plID = "Freebooster";
				GameObject.Find("unityAds").SendMessage("m_showVideo");
			}
			else if (this.popupType == "quitGame")
			{
				// Quits the application.
				Application.Quit();
			}
		}

		// Cleared on every path, including those that already cleared it earlier, so taps are
		// accepted again.
		this.inAnimation = false;
		yield break;
	}

	/// <summary>
	/// Posts the vote id as the form field "vote" to the vote server and prints the error or the
	/// response text. Callers start it without waiting, so nothing here depends on the answer.
	/// </summary>
	public virtual IEnumerator vote(int id)
	{
		WWWForm form = new WWWForm();
		form.AddField("vote", id);
		WWW download = new WWW("http://votes.example/l2f/l2f_votes.php", form);
		yield return download;
		if (download.error != null)
		{
			print("error " + download.error);
		}
		else
		{
			print("sent return = " + download.text);
		}

		yield break;
	}


	/// <summary>
	/// Overwrites slots 0, 2 and 4 of the comma-separated stuff list with the assets of planeur
	/// "12", luge "5" and boost "9" from the shop data. It saves their stats as comma lists, resets
	/// the puppet and bonus stats, and fades into Game. stuff must already hold at least 5 entries
	/// for the write to slot 4.
	/// </summary>
	public virtual void rentStuff()
	{
		// The stat arrays start as zeros and are then overwritten from statItem, so each saved
		// string has a fixed number of values. For example, poids 3, flottaison 1, vitesse 2 and
		// propulsion 0 are saved as "3,1,2,0".
		var statPlan = new object[]
		{
			0,
			0,
			0,
			0
		};

		string ex = PlayerPrefs.GetString("stuff");
		// ","[0] is the comma char, which picks the char-array Split overload.
		string[] array = ex.Split(","[0]);
		Hashtable shopData = this.paramManager.getShopData("planeurs");
		Hashtable planeur = (Hashtable)shopData["12"];
		array[0] = (string)planeur["asset"];
		Hashtable planeurStats = (Hashtable)planeur["statItem"];
		// The planeur's statItem "type" is also saved on its own under the "type" key.
		PlayerPrefs.SetString("type", (string)planeurStats["type"]);
		statPlan[0] = planeurStats["poids"];
		statPlan[1] = planeurStats["flottaison"];
		statPlan[2] = planeurStats["vitesse"];
		statPlan[3] = planeurStats["propulsion"];
		PlayerPrefs.SetString("statPlaneur", string.Join(",", ((IEnumerable<object>)statPlan).Select(v => { return v.ToString(); }).ToArray<string>()));
		object[] statLug = new object[]
		{
			0,
			0
		};
		Hashtable shopData2 = this.paramManager.getShopData("luges");
		Hashtable luge = (Hashtable)shopData2["5"];
		array[2] = (string)luge["asset"];
		Hashtable lugeStats = (Hashtable)luge["statItem"];
		statLug[0] = lugeStats["projection"];
		statLug[1] = lugeStats["rebond"];
		PlayerPrefs.SetString("statLuge", string.Join(",", ((IEnumerable<object>)statLug).Select(v => { return v.ToString(); }).ToArray<string>()));
		object[] statBoo = new object[]
		{
			0,
			0,
			0
		};
		Hashtable shopData3 = this.paramManager.getShopData("boosts");
		Hashtable boost = (Hashtable)shopData3["9"];
		array[4] = (string)boost["asset"];
		Hashtable boostStats = (Hashtable)boost["statItem"];
		statBoo[0] = boostStats["multiplier"];
		statBoo[1] = boostStats["recycle"];
		statBoo[2] = boostStats["oneshot"];
		PlayerPrefs.SetString("statBoost", string.Join(",", ((IEnumerable<object>)statBoo).Select(v => { return v.ToString(); }).ToArray<string>()));
		PlayerPrefs.SetString("statPuppet", "0,0");
		PlayerPrefs.SetString("statBonus", string.Empty);
		// Slots this method does not touch keep their previous values when the list is joined
		// back.
		string text = string.Join(",", ((IEnumerable<object>)array).Select(v => { return v.ToString(); }).ToArray<string>());
		PlayerPrefs.SetString("stuff", text);
		// The scene change goes through the fade object instead of loading the scene directly.
		GameObject.Find("fade").SendMessage("fadeIn", "Game");
	}

	/// <summary>
	/// Spawns nb diamond sprites at ob's position with z 70, 0.05 s apart, each sent "launch" with
	/// diamondBarre as its target, then waits 1 s. With nb 10 the run takes about 1.5 s of scaled
	/// time. Used when diamonds are gained.
	/// </summary>
	public virtual IEnumerator diamondAnimation(int nb, GameObject ob)
	{
		GameObject coinOB = ob;
		Vector3 pos = ob.transform.position;
		pos.z = 70f;
		for (int i = 0; i < nb; i++)
		{
			GameObject coin2Drag = (GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin2Drag.SendMessage("launch", GameObject.Find("diamondBarre"));
			yield return new WaitForSeconds(0.05f);
		}

		yield return new WaitForSeconds(1f);
		yield break;
	}

	/// <summary>
	/// The reverse of diamondAnimation: sprites start at diamondBarre and are launched at ob. Used
	/// when diamonds are spent on a vote or a challenge.
	/// </summary>
	public virtual IEnumerator diamondAnimation2(int nb, GameObject ob)
	{
		GameObject coinOB = GameObject.Find("diamondBarre");
		Vector3 pos = coinOB.transform.position;
		pos.z = 70f;
		for (int i = 0; i < nb; i++)
		{
			GameObject coin2Drag = (GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin2Drag.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
		}

		yield return new WaitForSeconds(1f);
		yield break;
	}

	/// <summary>
	/// Coin version of diamondAnimation: sprites start at ob and fly to coinBarre. Used when a
	/// challenge reward is paid in coins.
	/// </summary>
	public virtual IEnumerator moneyAnimation2(int nb, GameObject ob)
	{
		GameObject coinOB = ob;
		Vector3 pos = ob.transform.position;
		pos.z = 70f;
		for (int i = 0; i < nb; i++)
		{
			GameObject coin2Drag = (GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin2Drag.SendMessage("launch", GameObject.Find("coinBarre"));
			yield return new WaitForSeconds(0.05f);
		}

		yield return new WaitForSeconds(1f);
		yield break;
	}

	/// <summary>
	/// Coin version of diamondAnimation2: sprites start at coinBarre and fly to ob. Used when a
	/// challenge is bought with coins.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		GameObject coinOB = GameObject.Find("coinBarre");
		Vector3 pos = coinOB.transform.position;
		pos.z = 70f;
		for (int i = 0; i < nb; i++)
		{
			GameObject coin2Drag = (GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin2Drag.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
		}

		yield return new WaitForSeconds(1f);
		yield break;
	}
}
