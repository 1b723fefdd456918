/*
 * Runs the in-game shop's item carousel and equip logic, in both the menu scene and the "newMap"
 * scene. Start loads the entry table for the current tab through parameterManager, and
 * buildItemList spawns one prefab per entry inside containerItem. Update turns drags into carousel
 * motion that snaps to the nearest slot, and press-then-release on the same button into
 * buttonAnimation, which does the buying and equipping. setFiche, setStatItem and setIconeStuff
 * redraw the detail sheet, stat bars and tab icons. Ownership, equipped items, stats, fuel and
 * rampe levels are all kept in PlayerPrefs. The inAnimation flag blocks input while any of these
 * sequences is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class shop : MonoBehaviour
{
	private menu mainMenuScript;

	private mapScript mainMapScript;

	private localizationManager locaManager;

	public float spaceBetweenItem;

	public GameObject containerItem;

	private Vector3 initPosContainerItem;

	/// <summary>
	/// Holds one spawned carousel item per visible entry; list index, entry key and horizontal slot
	/// all match.
	/// </summary>
	private List<GameObject> itemList;

	private GameObject coinBarre;

	private string typeShop;

	private int idShop;

	/// <summary>
	/// Entries for the current tab, keyed by decimal strings "0", "1" and so on. Each value is a
	/// Hashtable read for asset, price, promo, saveName, id, name, description and statItem.
	/// </summary>
	private Hashtable hashShopItem;

	/// <summary>
	/// The entry currently shown on the sheet, set by setFiche. buttonAnimation and equipeStuff act
	/// on this entry, so setFiche must run before either of them.
	/// </summary>
	private Hashtable hashCurrentItem;

	public GameObject containerRampe;

	public GameObject containerFiche;

	public GUIText btBuyText;

	public GUIText itemName;

	public GUIText categorie;

	public GUIText itemDescr;

	public GUIText itemPrice;

	public GUITexture bigItem;

	public Texture2D imgBtBuy;

	public Texture2D imgBtEquipped;

	public Texture2D imgBtDesequipped;

	public GameObject btBuy;

	private bool onBtBuy;

	public GUITexture imgCoin;

	public GUITexture imgPromo;

	public GUIText promoPrice;

	/// <summary>
	/// Index of the centred item; kept equal to Mathf.Abs(prox) once the carousel settles.
	/// </summary>
	private int selectedItem;

	private Vector3 initClicVector;

	/// <summary>
	/// Signed flick speed left over from the last drag frame; it keeps moving the carousel after
	/// release until it decays below 0.0005.
	/// </summary>
	private float magnitude;

	/// <summary>
	/// Distance the container may travel left of its start; -lengthScroll is the leftmost allowed
	/// container x.
	/// </summary>
	private float lengthScroll;

	private float startContainerPosX;

	private Vector3 scrollPositionText;

	private bool scrolling;

	private float scrollPositionTextDelta;

	private float initScrollX;

	/// <summary>
	/// Smoothed container x fed to SmoothDamp each frame, with zVelocity as its velocity state;
	/// reset to the real x after every tween so smoothing does not jump.
	/// </summary>
	private float lissage;

	private float zVelocity;

	private float oldPosX;

	/// <summary>
	/// Nearest slot as a non-positive number (0, -1, -2 …); slot k sits where container x equals k
	/// * spaceBetweenItem + 0.5.
	/// </summary>
	private int prox;

	public GameObject[] listCategorieShop;

	public GameObject[] listCategorieStuff;

	private int currentCat;

	public Texture2D ongletSelected;

	public Texture2D ongletUnselected;

	/// <summary>
	/// Index of the tab pressed on mouse down, or -1 after a release; a tab switches only if the
	/// release lands on this same tab.
	/// </summary>
	private int onBtn;

	private TextAsset shopData;

	/// <summary>
	/// While true, Update ignores all input; set by every animated sequence and cleared when it
	/// ends.
	/// </summary>
	private bool inAnimation;

	/// <summary>
	/// Pointer viewport position from the previous drag frame, used to measure the flick.
	/// </summary>
	private Vector3 posEnd;

	private int rampeLeftPrice;

	private int rampeRightPrice;

	private int baseRampeLeftPrice;

	private int baseRampeRightPrice;

	private float powerRampeLeft;

	private float powerRampeRight;

	public GameObject jaugeRampeLeft;

	public GameObject jaugeRampeRight;

	public GameObject priceRampeLeft;

	public GameObject priceRampeRight;

	public GameObject btBuyRampeLeft;

	public GameObject btBuyRampeRight;

	private bool onBtRampeLeft;

	private bool onBtRampeRight;

	public float baseFuelPrice;

	public GameObject btFuel;

	public GameObject blocPriceFuel;

	public GameObject jaugeFuel;

	private bool onBtFuel;

	private float fuelQuantity;

	private float fuelPrice;

	public GameObject containerJauge;

	/// <summary>
	/// Equipped asset per category slot: 0 planeurs, 1 puppets, 2 luges, 3 bonus, 4 boosts,
	/// matching idShop; an empty string means nothing equipped. Saved to "stuff" as a comma list.
	/// </summary>
	private List<string> arStuff;

	private List<int> arStatsPlaneur;

	private List<int> arStatsLuge;

	private List<int> arStatsPuppet;

	private List<int> arStatsBoost;

	private List<int> arStatsBonus;

	private parameterManager paramManager;

	public GameObject obItemShop;

	public AudioClip soundCash;

	public AudioClip soundEquip;

	public AudioClip soundDesequip;

	/// <summary>
	/// Allows dragging while the main script reports a tutorial; set together with inTuto by
	/// changeItemDepth.
	/// </summary>
	private bool scrollable;

	public GameObject gazFiche;

	private bool inTuto;

	public shop()
	{
		spaceBetweenItem = 0.2f;
		itemList = new List<GameObject>();
		typeShop = "planeurs";
		hashShopItem = new Hashtable();
		scrollPositionText = Vector3.zero;
		inAnimation = true;
		arStuff = new List<string>();
		arStatsPlaneur = new List<int>() { 0, 0, 0, 0 };
		arStatsLuge = new List<int>() { 0, 0 };
		arStatsPuppet = new List<int>() { 0 };
		arStatsBoost = new List<int>() { 0, 0, 0 };
		arStatsBonus = new List<int>() { 0, 0 };
	}

	public virtual void Awake()
	{
		// Resets time scale so the shop is not frozen when entered from a paused state; Update
		// also refuses input at timeScale 0.
		Time.timeScale = 1f;
		// First run only: seeds every equipped-index key with 2, the same value desequipeStuff
		// writes.
		if (!PlayerPrefs.HasKey("id_planeurs"))
		{
			PlayerPrefs.SetInt("id_planeurs", 2);
			PlayerPrefs.SetInt("id_luges", 2);
			PlayerPrefs.SetInt("id_boosts", 2);
			PlayerPrefs.SetInt("id_puppets", 2);
			PlayerPrefs.SetInt("id_bonus", 2);
		}
		string statPlaneur = PlayerPrefs.GetString("statPlaneur");
		string statLuge = PlayerPrefs.GetString("statLuge");
		string statPuppet = PlayerPrefs.GetString("statPuppet");
		string statBoost = PlayerPrefs.GetString("statBoost");
		string statBonus = PlayerPrefs.GetString("statBonus");
		// A stored planeur stat string shorter than 3 characters counts as missing, and all five
		// stat strings are rewritten with zero defaults.
		if (statPlaneur.Length < 3)
		{
			PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
			PlayerPrefs.SetString("statLuge", "0,0");
			PlayerPrefs.SetString("statPuppet", "0");
			PlayerPrefs.SetString("statBoost", "0,0,0");
			PlayerPrefs.SetString("statBonus", string.Empty);
		}
		string stuff = PlayerPrefs.GetString("stuff");
		// Anything shorter than 6 characters is replaced by four commas, which splits into five
		// empty slots. This keeps arStuff indexable by idShop 0–4.
		if (stuff.Length < 6)
		{
			stuff = ",,,,";
		}
		arStuff = stuff.Split(new char[1] { ',' }).ToList();
		// Only one of mainMapScript or mainMenuScript is assigned, depending on the scene name;
		// every later call checks the same name before choosing which one to use.
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			this.mainMapScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
		}
		else
		{
			this.mainMenuScript = (menu)Camera.main.GetComponent(typeof(menu));
		}
		// Tab notification badges start hidden; setIconeStuff shows them again when there is
		// something affordable.
		for (int i = 0; i < listCategorieShop.Length; i++)
		{
			GameObject gameObject = listCategorieShop[i];
			foreach (Transform item in gameObject.transform)
			{
				if (item.name == "notification")
				{
					item.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Order matters: paramManager must exist before setIconeStuff calls checkAffordable.
	/// getHashShop must set baseFuelPrice before setFuelSize computes the fuel price.
	/// </summary>
	public virtual void Start()
	{
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		coinBarre = GameObject.Find("coinBarre");
		fuelQuantity = PlayerPrefs.GetFloat("fuelQuantity");
		powerRampeLeft = PlayerPrefs.GetFloat("powerRampeLeft");
		powerRampeRight = PlayerPrefs.GetFloat("powerRampeRight");
		containerRampe.SetActive(false);
		// The starting container position is recorded before any build moves it; shopRampe
		// restores y from it.
		initPosContainerItem = containerItem.transform.position;
		startContainerPosX = containerItem.transform.position.x;
		lissage = startContainerPosX;
		setIconeStuff();
		getHashShop(typeShop);
		setFuelSize();
		StartCoroutine(pompeFuel(false));
	}

	/// <summary>
	/// Places the fuel pump object. It shifts the pump 5 units to the right when "betterItem_4" is
	/// -1 and hides the fuel sheet. With animate and the pump still beyond x 1, it slides the pump
	/// 5 units left over 0.6 s, then shows the sheet and, in the menu scene, starts the fuel
	/// tutorial. Otherwise it leaves the pump at its current x.
	/// </summary>
	public virtual IEnumerator pompeFuel(bool animate)
	{
		inAnimation = true;
		GameObject gameObject = GameObject.Find("POMPE");
		float initPosX = gameObject.transform.localPosition.x;
		if (PlayerPrefs.GetInt("betterItem_4") == -1)
		{
			Transform obj = gameObject.transform;
			Vector3 localPosition = gameObject.transform.localPosition;
			obj.SetLocalPositionX(localPosition.x + 5f);
			inAnimation = false;
			gazFiche.SetActive(false);
		}
		else if (animate && gameObject.transform.localPosition.x > 1f)
		{
			Hashtable args = iTween.Hash("x", initPosX - 5f, "easeType", "easeOutSine", "islocal", true, "time", 0.6f);
			iTween.MoveTo(gameObject, args);
			PlayerPrefs.SetInt("firstTimeInFuel", 1);
			yield return new WaitForSeconds(0.6f);
			gazFiche.SetActive(true);
			if (!(SceneManager.GetActiveScene().name == "newMap"))
			{
				StartCoroutine(mainMenuScript.tutorialFuel());
			}
		}
		else
		{
			gameObject.transform.SetLocalPositionX(initPosX);
			gazFiche.SetActive(true);
			inAnimation = false;
		}
	}

	/// <summary>
	/// Moves every item and its direct children d units along z. A positive d also enables tutorial
	/// mode (inTuto and scrollable); zero or negative d turns both off.
	/// </summary>
	public virtual void changeItemDepth(int d)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			GameObject gameObject = itemList[i];
			gameObject.transform.SetPositionZ(gameObject.transform.position.z + (float)d);
			foreach (Transform item in gameObject.transform)
			{
				item.SetPositionZ(item.position.z + (float)d);
			}
		}
		if (d > 0)
		{
			inTuto = true;
			scrollable = true;
		}
		else
		{
			inTuto = false;
			scrollable = false;
		}
	}

	/// <summary>
	/// Spawns the carousel for tab t and slides it to the equipped item. Item i is placed at local
	/// x = spaceBetweenItem * i. Input stays blocked until the 0.6 s slide ends.
	/// </summary>
	public virtual IEnumerator buildItemList(string t)
	{
		int cMoney = 0;
		inAnimation = true;
		// The stored equipped index is later used directly as an itemList index, so it must be
		// below the visible count.
		int idEquipedItem = PlayerPrefs.GetInt("id_" + t);
		Resources.UnloadUnusedAssets();
		this.itemList.Clear();
		int l = hashShopItem.Count;
		print("l = " + l + "  " + t);
		// Unless "bonus.omega" is at least 1, the last entry of the planeurs, luges and boosts
		// tabs is left out of the carousel.
		if (PlayerPrefs.GetInt("bonus.omega") < 1)
		{
			if (t == "planeurs" || t == "luges" || t == "boosts")
			{
				l--;
			}
		}
		int i = 0;
		while (i < l)
		{
			Hashtable itemData = (Hashtable)hashShopItem[i + string.Empty];
			Vector3 position = new Vector3(spaceBetweenItem * (float)i, 0f, 1f);
			// Spawned at (100,100,0) and only then parented and placed locally, so position is set
			// relative to the container.
			GameObject gameObject = UnityEngine.Object.Instantiate(obItemShop, new Vector3(100f, 100f, 0f), Quaternion.identity);
			foreach (Transform item in gameObject.transform)
			{
				if (item.name == "image")
				{
					item.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + t + "_" + itemData["asset"], typeof(Texture2D));
				}
			}
			gameObject.name = "item_" + i;
			gameObject.transform.parent = containerItem.transform;
			gameObject.transform.localPosition = position;
			// Each item receives its index, then its data entry. The first item is also selected,
			// though the unselect broadcast below clears that again.
			gameObject.SendMessage("init", i);
			if (i == 0)
			{
				gameObject.SendMessage("select");
			}
			gameObject.SendMessage("myData", itemData);
			this.itemList.Add(gameObject);
			i++;
		}
		containerItem.BroadcastMessage("unselect");
		cMoney = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.money : mainMapScript.money);
		// updateEtat gets current money, the equipped assets and the category index, so each item
		// can redraw its own state.
		object[] param = new object[3] { cMoney, arStuff, idShop };
		containerItem.BroadcastMessage("updateEtat", param);
		itemList[idEquipedItem].SendMessage("select");
		lissage = containerItem.transform.position.x;
		setFiche(idEquipedItem);
		// Leftmost limit. With startContainerPosX 0.5, spaceBetweenItem 0.2 and 6 items: 0.2*5 -
		// 0.5 = 0.5, so -lengthScroll = -0.5. That equals the centring x of the last item, -5*0.2
		// + 0.5.
		lengthScroll = spaceBetweenItem * (float)(l - 1) - startContainerPosX;
		// The container jumps to x 1.5 and eases to -id * spaceBetweenItem + 0.5, the x at which
		// item id is centred. For id 3 and spacing 0.2, that target is -0.1.
		containerItem.transform.SetPositionX(1.5f);
		Hashtable args = iTween.Hash("x", (float)(-idEquipedItem) * spaceBetweenItem + 0.5f, "easeType", "easeOutSine", "time", 0.6f);
		iTween.MoveTo(containerItem, args);
		yield return new WaitForSeconds(0.6f);
		// Snaps to the exact target after the tween and resyncs lissage, so snapping in Update
		// starts from rest.
		containerItem.transform.SetPositionX((float)(-idEquipedItem) * spaceBetweenItem + 0.5f);
		lissage = containerItem.transform.position.x;
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			mainMapScript.setInAnimation(b: false);
		}
		else
		{
			mainMenuScript.setInAnimation(b: false);
		}
		inAnimation = false;
	}

	/// <summary>
	/// Tweens the carousel one slot, but only when id is a direct neighbour of the selected item;
	/// any other id does nothing. It stops any drag first so Update does not fight the tween.
	/// </summary>
	public virtual IEnumerator clicMove(int id)
	{
		if (id == selectedItem + 1 || id == selectedItem - 1)
		{
			scrolling = false;
			inAnimation = true;
			Hashtable args = iTween.Hash("x", (float)(-id) * spaceBetweenItem + 0.5f, "easeType", "easeOutSine", "time", 0.2f);
			iTween.MoveTo(containerItem, args);
			yield return new WaitForSeconds(0.2f);
			containerItem.transform.SetPositionX((float)(-id) * spaceBetweenItem + 0.5f);
			lissage = containerItem.transform.position.x;
			inAnimation = false;
		}
	}

	/// <summary>
	/// Destroys all carousel items and rebuilds for typeShop. Setting x to 0.5 before reading
	/// startContainerPosX makes the drag's right-hand limit the centring x of item 0.
	/// </summary>
	public virtual void resetShop()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			UnityEngine.Object.Destroy(itemList[i]);
		}
		itemList.Clear();
		containerItem.transform.SetPositionX(0.5f);
		startContainerPosX = containerItem.transform.position.x;
		StartCoroutine(buildItemList(typeShop));
	}

	/// <summary>
	/// Maps a tab index to typeShop and idShop and reloads through getHashShop. Both shop-level and
	/// main-script animation flags are raised first; they are lowered at the end of buildItemList,
	/// or directly in getHashShop for the rampe tab.
	/// </summary>
	public virtual void switchShop(int id)
	{
		inAnimation = true;
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			mainMapScript.setInAnimation(b: true);
		}
		else
		{
			mainMenuScript.setInAnimation(b: true);
		}
		// Leaves rampe mode and clears the stat bars before the new tab is loaded.
		shopRampe(b: false);
		foreach (Transform item in containerJauge.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		switch (id)
		{
		case 0:
			typeShop = "planeurs";
			idShop = 0;
			getHashShop(typeShop);
			break;
		case 1:
			typeShop = "puppets";
			idShop = 1;
			getHashShop(typeShop);
			if (PlayerPrefs.GetInt("firstTimePuppet") == 0)
			{
				PlayerPrefs.SetInt("firstTimePuppet", 1);
				if (!(SceneManager.GetActiveScene().name == "newMap"))
				{
					StartCoroutine(mainMenuScript.tutorialPuppet());
				}
			}
			break;
		case 2:
			typeShop = "luges";
			idShop = 2;
			getHashShop(typeShop);
			break;
		case 3:
			typeShop = "rampe";
			getHashShop(typeShop);
			break;
		case 4:
			typeShop = "bonus";
			idShop = 3;
			getHashShop(typeShop);
			break;
		case 5:
		{
			typeShop = "boosts";
			idShop = 4;
			getHashShop(typeShop);
			GameObject gameObject = GameObject.Find("POMPE");
			// The fuel tutorial runs once, only after the pump has slid in (x below 1), and only
			// in the menu scene. The pref is still marked as seen when this runs in the map scene.
			if (PlayerPrefs.GetInt("firstTimeInFuel") != 0 || !(gameObject.transform.localPosition.x < 1f))
			{
				break;
			}
			PlayerPrefs.SetInt("firstTimeInFuel", 1);
			if (SceneManager.GetActiveScene().name == "newMap")
			{
				break;
			}
			StartCoroutine(mainMenuScript.tutorialFuel());
			break;
		}
		}
	}

	/// <summary>
	/// When true, it swaps the item sheet for the rampe panel, moves the carousel down to y -2 and
	/// starts the one-time rampe tutorial in the menu scene. When false, it restores the sheet and
	/// y only if the carousel was actually moved.
	/// </summary>
	public virtual void shopRampe(bool b)
	{
		if (b)
		{
			containerFiche.SetActive(false);
			containerRampe.SetActive(true);
			containerItem.transform.SetPositionY(-2f);
			if (PlayerPrefs.GetInt("firstTimeInRampe") == 0)
			{
				PlayerPrefs.SetInt("firstTimeInRampe", 1);
				if (!(SceneManager.GetActiveScene().name == "newMap"))
				{
					StartCoroutine(mainMenuScript.tutorialRampe());
				}
			}
		}
		else if (containerItem.transform.position.y != initPosContainerItem.y)
		{
			containerFiche.SetActive(true);
			containerRampe.SetActive(false);
			containerItem.transform.SetPositionY(initPosContainerItem.y);
		}
	}

	/// <summary>
	/// Handles input only when nothing is animating, the game is not paused and the main script is
	/// not animating. A press either starts a drag or records which button was pressed; a release
	/// fires a button only if the same button is still under the pointer. The rest of each frame
	/// moves the carousel.
	/// </summary>
	public virtual void Update()
	{
		bool inTutorial = false;
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			if (inAnimation || Time.timeScale == 0f || mainMapScript.inAnimation)
			{
				return;
			}
		}
		else if (inAnimation || Time.timeScale == 0f || mainMenuScript.getInAnimation())
		{
			return;
		}
		int tab = 0;
		if (Input.GetMouseButtonDown(0) && !inAnimation)
		{
			inTutorial = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.inTutorial : mainMapScript.inTutorial);
			Vector3 viewportPoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			// A press inside the lower band (viewport x 0.15–0.85, y 0–0.3) starts a drag, except
			// on the rampe tab, which has no carousel. initScrollX keeps the pointer-to-container
			// offset so the container follows without jumping.
			if (viewportPoint.x > 0.15f && viewportPoint.x < 0.85f && viewportPoint.y > 0f && viewportPoint.y < 0.3f && typeShop != "rampe")
			{
				// During a tutorial, dragging is allowed only after changeItemDepth has enabled
				// it.
				if (!scrollable && inTutorial)
				{
					return;
				}
				Vector3 pressPoint = new Vector3(viewportPoint.x, viewportPoint.y, base.transform.position.z);
				initScrollX = pressPoint.x - containerItem.transform.position.x;
				initClicVector = pressPoint;
				scrolling = true;
			}
			else
			{
				// During a tutorial, presses outside the drag band are ignored completely.
				if (inTutorial)
				{
					return;
				}
				tab = 0;
				while (tab < listCategorieShop.Length)
				{
					if (listCategorieShop[tab].GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						onBtn = tab;
					}
					tab++;
				}
				if (typeShop == "rampe")
				{
					if (btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeLeft)
					{
						onBtRampeLeft = true;
					}
					else if (btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeRight)
					{
						onBtRampeRight = true;
					}
				}
				if (btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtFuel)
				{
					onBtFuel = true;
				}
				else if (btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtBuy && btBuy.activeSelf)
				{
					onBtBuy = true;
				}
			}
		}
		else if (Input.GetMouseButtonUp(0) && !inAnimation)
		{
			// Ending a drag fires no button, even if the pointer is over one.
			if (scrolling)
			{
				scrolling = false;
			}
			else
			{
				inTutorial = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.inTutorial : mainMapScript.inTutorial);
				if (inTutorial)
				{
					return;
				}
				for (int i = 0; i < listCategorieShop.Length; i++)
				{
					// A tab switches only when pressed and released on the same tab and that tab
					// is not already current. The chosen tab gets the selected texture and z 3;
					// every other tab is reset to z 0.
					if (listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtn == i && onBtn != currentCat)
					{
						for (int j = 0; j < listCategorieShop.Length; j++)
						{
							listCategorieShop[j].transform.SetLocalPositionZ(0f);
							listCategorieShop[j].GetComponent<GUITexture>().texture = ongletUnselected;
						}
						listCategorieShop[i].GetComponent<GUITexture>().texture = ongletSelected;
						listCategorieShop[i].transform.SetLocalPositionZ(3f);
						switchShop(i);
						currentCat = onBtn;
						onBtn = -1;
					}
					else if (listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtn != i)
					{
						onBtn = -1;
					}
				}
				if (typeShop == "rampe")
				{
					if (btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeLeft)
					{
						StartCoroutine(buttonAnimation(btBuyRampeLeft));
						onBtRampeLeft = false;
					}
					else if (btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeRight)
					{
						StartCoroutine(buttonAnimation(btBuyRampeRight));
						onBtRampeRight = false;
					}
				}
				if (btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtFuel)
				{
					StartCoroutine(buttonAnimation(btFuel));
					onBtFuel = false;
				}
				else if (btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtBuy && selectedItem == Mathf.Abs(prox) && btBuy.activeSelf)
				{
					StartCoroutine(buttonAnimation(btBuy));
					onBtBuy = false;
				}
			}
		}
		if (scrolling)
		{
			// Nearest slot from container x. Example: x -0.1, spacing 0.2 gives round(-0.6/0.2) =
			// -3, which is item 3.
			prox = Mathf.RoundToInt((containerItem.transform.position.x - 0.5f) / spaceBetweenItem);
			Vector3 pointer = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			Vector3 pointerPoint = new Vector3(pointer.x, pointer.y, base.transform.position.z);
			// The container follows the pointer through SmoothDamp with a 0.1 s smoothing time,
			// clamped between -lengthScroll and startContainerPosX.
			lissage = Mathf.SmoothDamp(lissage, pointerPoint.x - initScrollX, ref zVelocity, 0.1f);
			if (lissage < (float)(-lengthScroll))
			{
				lissage = -lengthScroll;
				containerItem.transform.SetPositionX(lissage);
			}
			else if (lissage > startContainerPosX)
			{
				lissage = startContainerPosX;
				containerItem.transform.SetPositionX(lissage);
			}
			containerItem.transform.SetPositionX(lissage);
			// Per-frame pointer movement. Magnitude is 20 times its squared length, negative when
			// the pointer moved left, so the sign follows drag direction.
			Vector3 flick = new Vector3(posEnd.x, posEnd.y, base.transform.position.z) - Camera.main.ScreenToViewportPoint(Input.mousePosition);
			magnitude = ((!(flick.x > 0f)) ? (flick.sqrMagnitude * 20f) : (0f - flick.sqrMagnitude) * 20f);
			posEnd = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		}
		else
		{
			prox = Mathf.RoundToInt((containerItem.transform.position.x - 0.5f) / spaceBetweenItem);
			if (Mathf.Abs(magnitude) > 0.0005f)
			{
				// Outside the range from -lengthScroll to 0.5, the container is put back at the
				// edge and the flick is reversed and quartered as a bounce. Inside that range, the
				// flick shrinks by a factor of 1.1 each frame.
				if (!(containerItem.transform.position.x > (float)(-lengthScroll)) || !(containerItem.transform.position.x < 0.5f))
				{
					if (containerItem.transform.position.x < (float)(-lengthScroll))
					{
						containerItem.transform.SetPositionX(-lengthScroll);
					}
					else if (containerItem.transform.position.x > 0.5f)
					{
						containerItem.transform.SetPositionX(0.5f);
					}
					magnitude = magnitude / 4f * -1f;
				}
				else
				{
					magnitude /= 1.1f;
				}
				lissage = Mathf.SmoothDamp(lissage, containerItem.transform.position.x + magnitude, ref zVelocity, 0.02f);
				containerItem.transform.SetPositionX(lissage);
			}
			else
			{
				// Once the flick has died out, prox is clamped to valid slots, from 0 down to
				// -(Count-1), and the container eases onto that slot's centring x.
				if (prox > 0)
				{
					prox = 0;
				}
				else if (prox < -(hashShopItem.Count - 1))
				{
					prox = -(hashShopItem.Count - 1);
				}
				if (lissage != (float)prox * spaceBetweenItem + 0.5f)
				{
					lissage = Mathf.SmoothDamp(lissage, (float)prox * spaceBetweenItem + 0.5f, ref zVelocity, 0.1f);
					containerItem.transform.SetPositionX(lissage);
					// Selection changes as soon as the nearest slot changes, even while still
					// easing. In a tutorial, the camera is told the slide was done.
					if (selectedItem != Mathf.Abs(prox) && !inAnimation)
					{
						containerItem.BroadcastMessage("unselect");
						selectedItem = Mathf.Abs(prox);
						GameObject gameObject = itemList[selectedItem];
						gameObject.SendMessage("select");
						if (inTuto)
						{
							Camera.main.SendMessage("tutoSlideDone");
						}
						setFiche(selectedItem);
					}
				}
				else if (selectedItem != Mathf.Abs(prox) && !inAnimation)
				{
					containerItem.BroadcastMessage("unselect");
					selectedItem = Mathf.Abs(prox);
					itemList[selectedItem].SendMessage("select");
					setFiche(selectedItem);
				}
			}
		}
	}

	/// <summary>
	/// Pulses the pressed button to 110% scale for 0.2 s, restores its scale, then acts on its
	/// name. Input stays locked for the whole sequence, including the 1 s wait after a purchase. A
	/// purchase counts only when setMoney returns "done"; any other result shows the "moremoney"
	/// popup.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		int cMoney = 0;
		int cMoney2 = 0;
		int cMoney3 = 0;
		Vector3 ascale = ob.transform.localScale;
		inAnimation = true;
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			mainMapScript.setInAnimation(b: true);
		}
		else
		{
			mainMenuScript.setInAnimation(b: true);
		}
		Hashtable pulseArgs = iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f);
		iTween.ScaleTo(ob, pulseArgs);
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = ascale;
		string buyReturn = null;
		switch (ob.name)
		{
		case "btBuyRampeLeft":
			buyReturn = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.setMoney(-rampeLeftPrice, init: false) : mainMapScript.setMoney(-rampeLeftPrice, init: false));
			if (buyReturn == "done")
			{
				GetComponent<AudioSource>().PlayOneShot(soundCash);
				StartCoroutine(moneyAnimation(5, ob));
				// Each rampe purchase adds 10 power; setRampeSize caps it at 100 and recomputes
				// the next price.
				powerRampeLeft += 10f;
				setRampeSize();
				setIconeStuff();
				break;
			}
			if (SceneManager.GetActiveScene().name == "newMap")
			{
				mainMapScript.setPopup("moremoney");
				break;
			}
			mainMenuScript.setPopup("moremoney");
			break;
		case "btBuyRampeRight":
			buyReturn = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.setMoney(-rampeRightPrice, init: false) : mainMapScript.setMoney(-rampeRightPrice, init: false));
			if (buyReturn == "done")
			{
				GetComponent<AudioSource>().PlayOneShot(soundCash);
				StartCoroutine(moneyAnimation(5, ob));
				powerRampeRight += 10f;
				setRampeSize();
				setIconeStuff();
				break;
			}
			if (SceneManager.GetActiveScene().name == "newMap")
			{
				mainMapScript.setPopup("moremoney");
				break;
			}
			mainMenuScript.setPopup("moremoney");
			break;
		case "btFuel":
			// The float fuel price is negated and truncated to an int charge. After buying, items
			// redraw because money changed.
			buyReturn = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.setMoney((int)(0f - fuelPrice), init: false) : mainMapScript.setMoney((int)(0f - fuelPrice), init: false));
			if (buyReturn == "done")
			{
				GetComponent<AudioSource>().PlayOneShot(soundCash);
				StartCoroutine(moneyAnimation(5, ob));
				fuelQuantity += 10f;
				setFuelSize();
				setIconeStuff();
				cMoney = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.money : mainMapScript.money);
				object[] param = new object[3] { cMoney, arStuff, idShop };
				containerItem.BroadcastMessage("updateEtat", param);
			}
			else
			{
				if (SceneManager.GetActiveScene().name == "newMap")
				{
					mainMapScript.setPopup("moremoney");
				}
				else
				{
					mainMenuScript.setPopup("moremoney");
				}
			}
			break;
		case "btBuy":
		{
			object[] param = null;
			// A saveName pref of 0 means the item is not owned. Price after promo: 1250 with promo
			// 20 gives 1250/100 = 12 (integer), 12*20 = 240, so the charge is 1010.
			if (PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) == 0)
			{
				int promo = (int)hashCurrentItem["promo"];
				int pr = (int)hashCurrentItem["price"];
				float rabais = Mathf.Floor(pr / 100 * promo);
				pr = (int)(pr - rabais);
				buyReturn = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.setMoney(-pr, init: false) : mainMapScript.setMoney(-pr, init: false));
				if (buyReturn == "done")
				{
					StartCoroutine(moneyAnimation(5, ob));
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					yield return new WaitForSeconds(1f);
					// Ownership is written only after the coin animation's 1 s wait.
					PlayerPrefs.SetInt((string)hashCurrentItem["saveName"], 1);
					cMoney2 = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.money : mainMapScript.money);
					param = new object[3] { cMoney2, arStuff, idShop };
					int boughtId = (int)hashCurrentItem["id"];
					// "betterItem_<idShop>" keeps the highest entry id bought in that category.
					if (boughtId > PlayerPrefs.GetInt("betterItem_" + idShop))
					{
						PlayerPrefs.SetInt("betterItem_" + idShop, (int)hashCurrentItem["id"]);
					}
					// The assets "bookomega", "coffrenemo" and "social" are bought but never
					// equipped.
					if ((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
					{
						equipeStuff(typeShop);
					}
					setFiche(selectedItem);
					containerItem.BroadcastMessage("updateEtat", param);
					// Buying in category 4 (boosts) slides in the fuel pump.
					if (idShop == 4)
					{
						StartCoroutine(pompeFuel(animate: true));
					}
				}
				else if (SceneManager.GetActiveScene().name == "newMap")
				{
					mainMapScript.setPopup("moremoney");
				}
				else
				{
					mainMenuScript.setPopup("moremoney");
				}
				break;
			}
			// Owned item: pressing equips it if it is not the equipped asset for this category, or
			// unequips it if it is. The three listed assets do neither.
			if ((string)arStuff[idShop] != (string)hashCurrentItem["asset"])
			{
                if ((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEquip);
                    equipeStuff(typeShop);
                }
            }
            else if ((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
            {
                GetComponent<AudioSource>().PlayOneShot(soundDesequip);
                desequipeStuff(typeShop);
            }
            cMoney3 = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.money : mainMapScript.money);
			param = new object[3] { cMoney3, arStuff, idShop };
			containerItem.BroadcastMessage("updateEtat", param);
			setFiche(selectedItem);
			setIconeStuff();
			break;
		}
		}
        
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			mainMapScript.setInAnimation(b: false);
		}
		else
		{
			mainMenuScript.setInAnimation(b: false);
		}
		inAnimation = false;
	}

	/// <summary>
	/// Marks entry "0" of the current list and entry "0" of the puppets list as owned and equips
	/// both, writing their stats and equipped indices. The current hashShopItem must hold the
	/// planeurs list for the first half to apply to planeurs.
	/// </summary>
	public virtual void offerStartPack()
	{
		int money = 0;
		Hashtable planeur = (Hashtable)hashShopItem["0"];
		PlayerPrefs.SetInt((string)planeur["saveName"], 1);
		money = ((!(SceneManager.GetActiveScene().name == "newMap")) ? mainMenuScript.money : mainMapScript.money);
		object[] param = new object[3] { money, arStuff, 0 };
		int planeurId = (int)planeur["id"];
		if (planeurId > PlayerPrefs.GetInt("betterItem_0"))
		{
			PlayerPrefs.SetInt("betterItem_0", (int)planeur["id"]);
		}
		PlayerPrefs.SetInt("id_planeurs", 0);
		arStuff[0] = (string)planeur["asset"];
		Hashtable planeurStats = (Hashtable)planeur["statItem"];
        PlayerPrefs.SetString("type", (string)planeurStats["type"]);
        // Stat values are unboxed as float and then truncated, so the shop data must store them as
        // boxed floats.
        arStatsPlaneur[0] = (int)(float)planeurStats["poids"];
		arStatsPlaneur[1] = (int)(float)planeurStats["flottaison"];
		arStatsPlaneur[2] = (int)(float)planeurStats["vitesse"];
		arStatsPlaneur[3] = (int)(float)planeurStats["propulsion"];
		PlayerPrefs.SetString("statPlaneur", ObjectsTools.Join(arStatsPlaneur, ","));
		GetComponent<AudioSource>().PlayOneShot(soundEquip);
		containerItem.BroadcastMessage("updateEtat", param);
		Hashtable shopData = paramManager.getShopData("puppets");
		Hashtable puppet = (Hashtable)shopData["0"];
		PlayerPrefs.SetInt((string)puppet["saveName"], 1);
		int puppetId = (int)puppet["id"];
		if (puppetId > PlayerPrefs.GetInt("betterItem_1"))
		{
			PlayerPrefs.SetInt("betterItem_1", (int)puppet["id"]);
		}
		PlayerPrefs.SetInt("id_puppets", 0);
		arStuff[1] = (string)puppet["asset"];
		Hashtable puppetStats = (Hashtable)puppet["statItem"];
		arStatsPuppet[0] = (int)(float)puppetStats["explosion"];
		PlayerPrefs.SetString("statPuppet", ObjectsTools.Join(arStatsPuppet, ","));
		setIconeStuff();
	}

	/// <summary>
	/// Saves selectedItem as the equipped index for tab t and stores the current entry's asset in
	/// arStuff. It then copies that entry's stats into the category's list and saves the list as a
	/// comma string. Bonus has no stat case. Boost stats are unboxed as int, unlike the others,
	/// which are unboxed as float.
	/// </summary>
	public virtual void equipeStuff(string t)
	{
        PlayerPrefs.SetInt("id_" + t, selectedItem);
		arStuff[idShop] = (string)hashCurrentItem["asset"];
		Hashtable stats = (Hashtable)hashCurrentItem["statItem"];
		switch (t)
		{
		case "planeurs":
			PlayerPrefs.SetString("type", (string)stats["type"]);
			arStatsPlaneur[0] = (int)(float)stats["poids"];
			arStatsPlaneur[1] = (int)(float)stats["flottaison"];
			arStatsPlaneur[2] = (int)(float)stats["vitesse"];
			arStatsPlaneur[3] = (int)(float)stats["propulsion"];
			PlayerPrefs.SetString("statPlaneur", ObjectsTools.Join(arStatsPlaneur, ","));
			break;
		case "puppets":
			arStatsPuppet[0] = (int)(float)stats["explosion"];
			PlayerPrefs.SetString("statPuppet", ObjectsTools.Join(arStatsPuppet, ","));
			break;
		case "boosts":
			arStatsBoost[0] = (int)stats["multiplier"];
			arStatsBoost[1] = (int)stats["recycle"];
			arStatsBoost[2] = (int)stats["oneshot"];
			PlayerPrefs.SetString("statBoost", ObjectsTools.Join(arStatsBoost, ","));
			break;
		case "luges":
			arStatsLuge[0] = (int)(float)stats["projection"];
			arStatsLuge[1] = (int)(float)stats["rebond"];
			PlayerPrefs.SetString("statLuge", ObjectsTools.Join(arStatsLuge, ","));
			break;
		}
		setIconeStuff();
	}

	/// <summary>
	/// Writes 2 as the equipped index, clears the slot's asset and writes zero stat strings. The
	/// planeur type becomes "nothing". Bonus only has its slot cleared.
	/// </summary>
	public virtual void desequipeStuff(string t)
	{
		PlayerPrefs.SetInt("id_" + t, 2);
		arStuff[idShop] = string.Empty;
		switch (t)
		{
		case "planeurs":
			PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
			PlayerPrefs.SetString("type", "nothing");
			break;
		case "puppets":
			PlayerPrefs.SetString("statPuppet", "0");
			break;
		case "boosts":
			PlayerPrefs.SetString("statBoost", "0,0,0");
			break;
		case "luges":
			PlayerPrefs.SetString("statLuge", "0,0");
			break;
		}
	}

	/// <summary>
	/// Redraws each equipment tab: its icon comes from the equipped asset, and its badge shows the
	/// count from checkAffordable. The badge appears only once "tutorialShop" is above 0 and the
	/// count is positive; a badge that was hidden pops in with a bounce. The equipped assets are
	/// then saved to "stuff".
	/// </summary>
	public virtual void setIconeStuff()
	{
		for (int i = 0; i < listCategorieStuff.Length; i++)
		{
			GameObject gameObject = listCategorieStuff[i];
			string text = null;
			// Slot order here (planeurs, puppets, luges, bonus, boosts) must match idShop and
			// arStuff indices.
			if (i == 0)
			{
				text = "planeurs";
			}
			else if (i == 1)
			{
				text = "puppets";
			}
			else if (i == 2)
			{
				text = "luges";
			}
			else if (i == 3)
			{
				text = "bonus";
			}
			else if (i == 4)
			{
				text = "boosts";
			}
			foreach (Transform item in gameObject.transform)
			{
				if (item.name == "img")
				{
					item.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + text + "_" + (string)arStuff[i], typeof(Texture2D));
				}
				else if (item.name == "notification")
				{
					if (PlayerPrefs.GetInt("tutorialShop") > 0)
					{
						int affordable = paramManager.checkAffordable(text);
						if (affordable > 0)
						{
							if (!item.gameObject.activeSelf)
							{
								Vector3 localScale = item.localScale;
								item.gameObject.SetActive(true);
								item.localScale = Vector3.zero;
								Hashtable args = iTween.Hash("x", localScale.x, "y", localScale.y, "easeType", "EaseOutBounce", "time", 1);
								iTween.ScaleTo(item.gameObject, args);
							}
							// Every child label and each of that label's children receives the
							// same count text.
							foreach (Transform label in item)
							{
								label.GetComponent<GUIText>().text = affordable + string.Empty;
								foreach (Transform shadow in label)
								{
									shadow.GetComponent<GUIText>().text = affordable + string.Empty;
								}
							}
						}
						else
						{
							item.gameObject.SetActive(false);
						}
					}
					else
					{
						item.gameObject.SetActive(false);
					}
				}
			}
		}
		PlayerPrefs.SetString("stuff", ObjectsTools.Join(arStuff, ","));
		if (!(SceneManager.GetActiveScene().name == "newMap"))
		{
			mainMenuScript.updateShopNotification();
		}
	}

	/// <summary>
	/// Shows entry id on the detail sheet and sets the button. Not owned: buy texture, buy text and
	/// coin. Owned and equipped: unequip. Owned and not equipped: equip. The three non-equippable
	/// assets get a blank button once owned. It ends by rebuilding the stat bars.
	/// </summary>
	public virtual void setFiche(int id)
	{
		hashCurrentItem = (Hashtable)hashShopItem[id + string.Empty];
		int promo = (int)hashCurrentItem["promo"];
		int price = (int)hashCurrentItem["price"];
		// Same discount arithmetic as the purchase, so the displayed price matches the charge.
		float discount = Mathf.Floor(price / 100 * promo);
		price = (int)(price - discount);
		string text = arrangeNumber(price + string.Empty);
		if (PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) == 1)
		{
			if ((string)arStuff[idShop] == (string)hashCurrentItem["asset"])
			{
                if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
                {
                    btBuy.GetComponent<GUITexture>().texture = imgBtDesequipped;
                    btBuyText.text = paramManager.desequipText;
                }
                else
                {
                    btBuy.GetComponent<GUITexture>().texture = null;
                    btBuyText.text = string.Empty;
                }
                imgCoin.enabled = false;
			}
			else
			{
                if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
                {
                    btBuyText.text = paramManager.equipText;
                    btBuy.GetComponent<GUITexture>().texture = imgBtEquipped;
                }
                else
                {
                    btBuy.GetComponent<GUITexture>().texture = null;
                    btBuyText.text = string.Empty;
                }
                imgCoin.enabled = false;
			}
		}
		else
		{
			btBuy.GetComponent<GUITexture>().texture = imgBtBuy;
			btBuyText.text = paramManager.buyText;
			imgCoin.enabled = true;
		}
		if (typeShop == "planeurs")
		{
			categorie.text = paramManager.catPlaneur;
		}
		else if (typeShop == "puppets")
		{
			categorie.text = paramManager.catPuppet;
		}
		else if (typeShop == "luges")
		{
			categorie.text = paramManager.catLuge;
		}
		else if (typeShop == "bonus")
		{
			categorie.text = paramManager.catBonus;
		}
		else if (typeShop == "boosts")
		{
			categorie.text = paramManager.catBoost;
		}
		itemName.text = (string)hashCurrentItem["name"];
		itemDescr.text = (string)hashCurrentItem["description"];
		// The promo badge is shown only for unowned items with a positive promo.
		if (promo > 0 && PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) != 1)
		{
			imgPromo.enabled = true;
			promoPrice.text = promo + "%";
			foreach (Transform item in promoPrice.transform)
			{
				item.GetComponent<GUIText>().text = promoPrice.text;
			}
		}
		else
		{
			imgPromo.enabled = false;
			promoPrice.text = string.Empty;
			foreach (Transform item in promoPrice.transform)
			{
				item.GetComponent<GUIText>().text = promoPrice.text;
			}
		}
		// The price text is blanked whenever the coin is hidden, meaning the item is already
		// owned.
		if (!imgCoin.enabled)
		{
			text = string.Empty;
		}
		itemPrice.text = text;
		foreach (Transform item in itemPrice.transform)
		{
			item.GetComponent<GUIText>().text = itemPrice.text;
		}
		bigItem.texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + typeShop + "_" + (string)hashCurrentItem["asset"], typeof(Texture2D));
		setStatItem(id);
	}

	/// <summary>
	/// Replaces the stat bars for entry id of the current tab. Bars are stacked downward 0.04
	/// apart, and each gauge is scaled to stat/100 on x. The bonus tab gets no bars.
	/// </summary>
	public virtual void setStatItem(int id)
	{
		Hashtable itemData = null;
		Hashtable stats = null;
		float barSpacing = 0.04f;
		GameObject barPrefab = (GameObject)Resources.Load("Prefabs/UI/jaugeItem", typeof(GameObject));
		foreach (Transform item in containerJauge.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		switch (typeShop)
		{
		case "planeurs":
		{
			itemData = (Hashtable)hashShopItem[id + string.Empty];
			stats = (Hashtable)itemData["statItem"];
			float poids = (float)stats["poids"];
			GameObject poidsBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			poidsBar.transform.parent = containerJauge.transform;
			poidsBar.transform.localPosition = new Vector3(0f, 0f - 0f * barSpacing, 6f);
			foreach (Transform part in poidsBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(poids / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_01", typeof(Texture2D));
				}
			}
			float flottaison = (float)stats["flottaison"];
			GameObject flottaisonBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			flottaisonBar.transform.parent = containerJauge.transform;
			flottaisonBar.transform.localPosition = new Vector3(0f, 0f - 1f * barSpacing, 6f);
			foreach (Transform part in flottaisonBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(flottaison / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_06", typeof(Texture2D));
				}
			}
			float vitesse = (float)stats["vitesse"];
			GameObject vitesseBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			vitesseBar.transform.parent = containerJauge.transform;
			vitesseBar.transform.localPosition = new Vector3(0f, 0f - 2f * barSpacing, 6f);
			foreach (Transform part in vitesseBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(vitesse / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof(Texture2D));
				}
			}
			float propulsion = (float)stats["propulsion"];
			GameObject propulsionBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			propulsionBar.transform.parent = containerJauge.transform;
			propulsionBar.transform.localPosition = new Vector3(0f, 0f - 3f * barSpacing, 6f);
			foreach (Transform part in propulsionBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(propulsion / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_08", typeof(Texture2D));
				}
			}
			break;
		}
		case "puppets":
		{
			itemData = (Hashtable)hashShopItem[id + string.Empty];
			stats = (Hashtable)itemData["statItem"];
			float explosion = (float)stats["explosion"];
			GameObject explosionBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			explosionBar.transform.parent = containerJauge.transform;
			explosionBar.transform.localPosition = new Vector3(0f, 0f - 0f * barSpacing, 6f);
			foreach (Transform part in explosionBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(explosion / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_07", typeof(Texture2D));
				}
			}
			break;
		}
		case "luges":
		{
			itemData = (Hashtable)hashShopItem[id + string.Empty];
			stats = (Hashtable)itemData["statItem"];
			float projection = (float)stats["projection"];
			GameObject projectionBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			projectionBar.transform.parent = containerJauge.transform;
			projectionBar.transform.localPosition = new Vector3(0f, 0f - 0f * barSpacing, 6f);
			foreach (Transform part in projectionBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(projection / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof(Texture2D));
				}
			}
			float rebond = (float)stats["rebond"];
			GameObject rebondBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			rebondBar.transform.parent = containerJauge.transform;
			rebondBar.transform.localPosition = new Vector3(0f, 0f - 1f * barSpacing, 6f);
			foreach (Transform part in rebondBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(rebond / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_03", typeof(Texture2D));
				}
			}
			break;
		}
		case "boosts":
		{
			itemData = (Hashtable)hashShopItem[id + string.Empty];
			stats = (Hashtable)itemData["statItem"];
			float multiplier = (int)stats["multiplier"];
			GameObject multiplierBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			multiplierBar.transform.parent = containerJauge.transform;
			multiplierBar.transform.localPosition = new Vector3(0f, 0f - 0f * barSpacing, 6f);
			foreach (Transform part in multiplierBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(multiplier / 100f);
				}
				else if (part.name == "icon")
				{
					// The boost icon depends on oneshot: 1 and values above 1 each load their own
					// icon, while 0 or less uses the default icon.
					int oneshot = (int)stats["oneshot"];
					if (oneshot > 0)
					{
						if (oneshot == 1)
						{
							part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_09", typeof(Texture2D));
						}
						else
						{
							part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_11", typeof(Texture2D));
						}
					}
					else
					{
						part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof(Texture2D));
					}
				}
			}
			float recycle = (int)stats["recycle"];
			GameObject recycleBar = UnityEngine.Object.Instantiate(barPrefab, new Vector3(1000f, 1000f, 6f), Quaternion.identity);
			recycleBar.transform.parent = containerJauge.transform;
			recycleBar.transform.localPosition = new Vector3(0f, 0f - 1f * barSpacing, 6f);
			foreach (Transform part in recycleBar.transform)
			{
				if (part.name == "jauge")
				{
					part.SetLocalScaleX(recycle / 100f);
				}
				else if (part.name == "icon")
				{
					part.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_10", typeof(Texture2D));
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// For item tabs, it loads the entries and rebuilds the carousel. It also refreshes the fuel
	/// price: base 100, quantity 30 and divisor 50 give 100 * (30/50 + 1) = 160. For the rampe tab,
	/// it sets base prices, shows the panel and price labels, and unlocks input directly, since no
	/// carousel build follows.
	/// </summary>
	public virtual void getHashShop(string type)
	{
		if (!(type == "rampe"))
		{
			print("type shop " + type);
			hashShopItem = paramManager.getShopData(type);
			baseFuelPrice = paramManager.fuelPrice;
			fuelPrice = paramManager.fuelPrice;
			fuelPrice = baseFuelPrice * (fuelQuantity / paramManager.fuelDivisor + 1f);
			resetShop();
			return;
		}
		baseRampeLeftPrice = paramManager.rampeLeftPrice;
		baseRampeRightPrice = paramManager.rampeRightPrice;
		rampeLeftPrice = baseRampeLeftPrice;
		rampeRightPrice = baseRampeRightPrice;
		shopRampe(b: true);
		GameObject gameObject = GameObject.Find("txtRampe");
		gameObject.GetComponent<GUIText>().text = paramManager.textRampe;
		priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice + string.Empty);
		foreach (Transform item in priceRampeLeft.transform)
		{
			item.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
		}
		priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice + string.Empty);
		foreach (Transform item2 in priceRampeRight.transform)
		{
			item2.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
		}
		setRampeSize();
		if (SceneManager.GetActiveScene().name == "newMap")
		{
			mainMapScript.setInAnimation(b: false);
		}
		else
		{
			mainMenuScript.setInAnimation(b: false);
		}
		inAnimation = false;
	}

	/// <summary>
	/// Caps each rampe power at 100. A full side's buy button moves to y -10, outside the 0–1
	/// viewport range. Price becomes base * (power/rampeDivisor + 1); base 500, power 20 and
	/// divisor 40 give 750. Both powers are saved, and the gauges and labels are redrawn.
	/// </summary>
	public virtual void setRampeSize()
	{
		if (powerRampeLeft >= 100f)
		{
			powerRampeLeft = 100f;
			btBuyRampeLeft.transform.SetPositionY(-10f);
		}
		if (powerRampeRight >= 100f)
		{
			powerRampeRight = 100f;
			btBuyRampeRight.transform.SetPositionY(-10f);
		}
		rampeLeftPrice = (int)((float)baseRampeLeftPrice * (powerRampeLeft / paramManager.rampeDivisor + 1f));
		rampeRightPrice = (int)((float)baseRampeRightPrice * (powerRampeRight / paramManager.rampeDivisor + 1f));
		jaugeRampeLeft.transform.SetLocalScaleX(powerRampeLeft / 100f);
		jaugeRampeRight.transform.SetLocalScaleX(powerRampeRight / 100f);
		PlayerPrefs.SetFloat("powerRampeRight", powerRampeRight);
		PlayerPrefs.SetFloat("powerRampeLeft", powerRampeLeft);
		priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice + string.Empty);
		foreach (Transform item in priceRampeLeft.transform)
		{
			item.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
		}
		priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice + string.Empty);
		foreach (Transform item2 in priceRampeRight.transform)
		{
			item2.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
		}
	}

	/// <summary>
	/// Caps fuel at 100; a full tank moves the fuel button away and shows "FULL" instead of a
	/// price. Otherwise the price is computed as in getHashShop. The fuel gauge is scaled on y, and
	/// the quantity is saved.
	/// </summary>
	public virtual void setFuelSize()
	{
		if (fuelQuantity >= 100f)
		{
			fuelQuantity = 100f;
			btFuel.transform.SetPositionY(-10f);
		}
		fuelPrice = baseFuelPrice * (fuelQuantity / paramManager.fuelDivisor + 1f);
		if (fuelQuantity < 100f)
		{
			blocPriceFuel.GetComponent<GUIText>().text = arrangeNumber(fuelPrice + string.Empty);
		}
		else
		{
			blocPriceFuel.GetComponent<GUIText>().text = "FULL";
		}
		foreach (Transform item in blocPriceFuel.transform)
		{
			item.GetComponent<GUIText>().text = blocPriceFuel.GetComponent<GUIText>().text;
		}
		jaugeFuel.transform.SetLocalScaleY(fuelQuantity / 100f);
		PlayerPrefs.SetFloat("fuelQuantity", fuelQuantity);
	}

	/// <summary>
	/// Spawns nb coin prefabs at the coin bar position with z forced to 60, each 0.05 s apart. Each
	/// coin is told which button it belongs to through the "launch" message. A final 1 s wait
	/// follows.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		Vector3 pos = coinBarre.transform.position;
		pos.z = 60f;
		int i = 0;
		while (i < nb)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			gameObject.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
			int num = i + 1;
			i = num;
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Turns "|" separators into line breaks, with a newline after every piece: "a|b" becomes
	/// "a\nb\n".
	/// </summary>
	public virtual string textSplitter(string t)
	{
		string[] array = t.Split("|"[0]);
		string text = null;
		for (int i = 0; i < array.Length; i++)
		{
			string text2 = array[i];
			text = text + text2 + "\n";
		}
		return text;
	}

	/// <summary>
	/// Adds thousands commas to strings of 4 to 7 characters and leaves any other length untouched.
	/// "1250" becomes "1,250"; "1234567" becomes "1,234567" after the first insert, then
	/// "1,234,567".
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
}
