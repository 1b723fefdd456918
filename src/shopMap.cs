/*
 * Runs a shop panel with two modes: a catalogue of one item type, or an inventory of items already
 * bought. Awake loads equipped items, stats and bought lists from PlayerPrefs, and initShop fills
 * the item table and starts buildItemList, which lays out a horizontal row of item prefabs. Update
 * turns presses into drag scrolling with inertia and snapping, and into button presses that act on
 * release over the same button. buttonAnimation then buys, equips, upgrades or closes, and
 * setFiche with setStatItem redraws the detail card. The inAnimation flag, mirrored to the map or
 * menu camera script through setInAnimation, blocks input while coroutines run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Public fields are serialized scene references and tuning values. Private fields hold the current
/// row, the drag state, and copies of values that are read from PlayerPrefs and written back to it.
/// </summary>
[System.Serializable]
public class shopMap : MonoBehaviour 
{
	/// <summary>
	/// Awake sets mainMapScript when the active scene is "newMap" and mainMenuScript otherwise. The
	/// money, popup and animation-lock calls below branch on the scene name in the same way to pick
	/// the assigned one.
	/// </summary>
	private menu mainMenuScript;
	private mapScript mainMapScript;
	private localizationManager locaManager;
	public GUITexture icon;
	public GUIText titleText;
	public GUIText titleOmbreText;
	public GUIText descrText;
	/// <summary>
	/// This is the horizontal step between neighbouring items. It is used for layout, for the
	/// scroll bound and for snapping, so changing it changes all three together.
	/// </summary>
	public float spaceBetweenItem = 0.2f;
	public GameObject obAlpha;
	public GameObject containerItem;
	public GameObject btClose;
	/// <summary>
	/// Like the other on* flags, this records that a press began on the button. Update runs the
	/// action only when the release also hits that button while the flag is set.
	/// </summary>
	private bool onClose;
	/// <summary>
	/// initShop captures the row's starting position. shopRampe later restores the row's y from it
	/// after moving the row aside.
	/// </summary>
	private Vector3 initPosContainerItem;
	/// <summary>
	/// Entry i is the prefab built from table key i, so selectedItem indexes both this list and
	/// hashShopItem.
	/// </summary>
	private List<GameObject> itemList = new List<GameObject>();
	private GameObject coinBarre;
	/// <summary>
	/// This is the shop category. switchShop sets it from a tab index, and buildItemList reads
	/// "id_"+typeShop to find the equipped item.
	/// </summary>
	private string typeShop = "planeurs";
	/// <summary>
	/// setIconeStuff sets this from shopContent: planeurs 0, puppets 1, luges 2, bonus 3, boosts 4.
	/// It indexes arStuff and forms the "betterItem_" key.
	/// </summary>
	private int idShop;
	
	/// <summary>
	/// Item table keyed by the strings "0", "1" and upward. Each value is a Hashtable read here for
	/// asset, saveName, price, promo, diamond, id, name, description and statItem.
	/// </summary>
	private Hashtable hashShopItem = new Hashtable();
	/// <summary>
	/// setFiche sets this to the entry for the card being shown. The buy, equip and unequip actions
	/// in buttonAnimation and equipeStuff act on it.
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
	public Texture2D texDiamond;
	public Texture2D texCoin;
	public GUIText promoPrice;
	/// <summary>
	/// Row index of the item currently marked as selected. Update changes it whenever the snapped
	/// slot, |prox|, differs from it.
	/// </summary>
	private int selectedItem = 0;

	private Vector3 initClicVector = Vector3.zero;
	/// <summary>
	/// Signed fling speed taken from the last drag frame. After release it is added to the row's x,
	/// then divided down each frame until it falls under 0.0005.
	/// </summary>
	private float magnitude = 0.0f;
	/// <summary>
	/// Furthest left the row may go is -lengthScroll; buildItemList computes it from the number of
	/// built items.
	/// </summary>
	private float lengthScroll = 0.0f;
	/// <summary>
	/// Rightmost allowed row x while dragging. resetShop sets it after placing the row at x 0.5.
	/// </summary>
	private float startContainerPosX = 0.0f;
	private Vector3 scrollPositionText = Vector3.zero; 
	private bool scrolling;
	private float scrollPositionTextDelta = 0.0f;
	private float initScrollX;
	/// <summary>
	/// This is the smoothed row x fed to Mathf.SmoothDamp each frame. It must be resynced to the
	/// real position after every tween, or the next frame would pull the row back to a stale value.
	/// </summary>
	private float lissage = 0.0f;
	/// <summary>
	/// SmoothDamp velocity, shared by the drag, fling and snap phases so the motion carries over
	/// between them.
	/// </summary>
	private float zVelocity = 0.0f;
	private float oldPosX = 0.0f;
	/// <summary>
	/// Nearest slot, as zero or a negative number; the item index is its absolute value. With step
	/// 0.2, row x -0.1 gives round(-3.0) = -3, which is item 3.
	/// </summary>
	private int prox;
	public GameObject[] listCategorieShop;
	public GameObject[] listCategorieStuff;
	public GameObject iconCategory;
	private int currentCat = 0;
	public Texture2D ongletSelected;
	public Texture2D ongletUnselected;
	private int onBtn =  -1;
	private TextAsset shopData;
	/// <summary>
	/// Starts true so Update ignores input until buildItemList or getHashShop has finished building
	/// and clears it.
	/// </summary>
	private bool inAnimation = true;
	
	/// <summary>
	/// Pointer position in viewport coordinates on the previous drag frame, used to measure
	/// per-frame pointer travel for the fling.
	/// </summary>
	private Vector3 posEnd = Vector3.zero;

	/// <summary>
	/// Current upgrade prices. setRampeSize recomputes them from the base prices and the power
	/// levels.
	/// </summary>
	private int rampeLeftPrice;
	private int rampeRightPrice;
	private int baseRampeLeftPrice;
	private int baseRampeRightPrice;
	/// <summary>
	/// Upgrade level from 0 to 100 in steps of 10. Each purchase adds 10, and setRampeSize caps it
	/// and saves it to PlayerPrefs.
	/// </summary>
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
	
	/// <summary>
	/// Fuel level from 0 to 100. Each purchase adds 10, and fuelPrice grows with it.
	/// </summary>
	private float fuelQuantity;
	private float fuelPrice;
	public GameObject containerJauge;
	
	/// <summary>
	/// Equipped asset name per idShop slot, with an empty string for nothing equipped.
	/// setIconeStuff saves it as the comma-joined "stuff" preference.
	/// </summary>
	private List<string> arStuff = new List<string>();
	/// <summary>
	/// Stat values of the equipped item per category. They are written back as comma-joined strings
	/// under statPlaneur, statLuge, statPuppet and statBoost.
	/// </summary>
	private List<int> arStatsPlaneur = new List<int>(){0,0,0,0};
	private List<int> arStatsLuge = new List<int>(){0,0};
	private List<int> arStatsPuppet = new List<int>(){0};
	private List<int> arStatsBoost = new List<int>(){0,0,0};
	private List<int> arStatsBonus = new List<int>(){0,0};
	
	private parameterManager paramManager;
	public GameObject obItemShop;

	public AudioClip soundCash;
	public AudioClip soundEquip;
	public AudioClip soundDesequip;
	/// <summary>
	/// changeItemDepth sets both of these. While a tutorial is running, drag scrolling is allowed
	/// only when scrollable is true.
	/// </summary>
	private bool scrollable = false;
	public GameObject gazFiche;
	private bool inTuto = false;
	/// <summary>
	/// Asset names bought in each category, in purchase order. They are persisted comma-joined, and
	/// buildHashMyObject builds the inventory row from them.
	/// </summary>
	private List<string> listPlaneursBought = new List<string>();
	private List<string> listLugesBought = new List<string>();
	private List<string> listPuppetsBought = new List<string>();
	private List<string> listBoostsBought = new List<string>();
	private List<string> listBonusBought = new List<string>();
	/// <summary>
	/// True for the inventory view of owned items; false for a catalogue of one type.
	/// </summary>
	private bool isMyStuff = false;
	/// <summary>
	/// Item category used for asset paths, analytics and idShop. initShop takes it from the caller
	/// separately from typeShop.
	/// </summary>
	private string shopContent;
	public GameObject lien1;
	public GameObject lien2;
	public GUITexture imgLien1;
	public GUITexture imgLien2;
	private bool onLien1 = false;
	private bool onLien2 = false;
	/// <summary>
	/// Shop to open when a link button is pressed in the inventory view. It stays empty when the
	/// matching hotspot preference is not positive.
	/// </summary>
	private string activeLien1 = string.Empty;
	private string activeLien2 = string.Empty;
	/// <summary>
	/// Content type passed to openShop together with the matching activeLien value.
	/// </summary>
	private string typeLien1 = string.Empty;
	private string typeLien2 = string.Empty;
	public GameObject notif1;
	public GameObject notif2;
	public GUIText notifText1;
	public GUIText notifTextOmbre1;
	public GUIText notifText2;
	public GUIText notifTextOmbre2;	
	public GameObject pompeObject;
	private MainAnalytics mainAnalytics;

	void Awake(){

		// Looks up the analytics component by GameObject name. A missing object would fail here
		// before the shop state is loaded.
		mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();

		// Update returns early while timeScale is 0, and WaitForSeconds runs on scaled time, so
		// both the input handling and the tween waits need it reset.
		Time.timeScale = 1.0f;	

		// On first run each category's equipped index is seeded with 2, the same value
		// desequipeStuff writes when an item is unequipped.
		if (!PlayerPrefs.HasKey("id_planeurs"))
		{
			PlayerPrefs.SetInt("id_planeurs", 2);
			PlayerPrefs.SetInt("id_luges", 2);
			PlayerPrefs.SetInt("id_boosts", 2);
			PlayerPrefs.SetInt("id_puppets", 2);
			PlayerPrefs.SetInt("id_bonus", 2);
		}
		// A statPlaneur value shorter than three characters, such as an empty one on first run,
		// resets every category's stats to zeros.
		if(PlayerPrefs.GetString("statPlaneur").Length <3){
			PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
			PlayerPrefs.SetString("statLuge", "0,0");
			PlayerPrefs.SetString("statPuppet", "0");
			PlayerPrefs.SetString("statBoost", "0,0,0");
			PlayerPrefs.SetString("statBonus", string.Empty);
		}
		// A stored value shorter than six characters is replaced by four commas. Split turns that
		// into five empty slots, one for each idShop from 0 to 4.
		if(PlayerPrefs.GetString("stuff").Length < 6){
			PlayerPrefs.SetString("stuff", ",,,,");
		}
		// ","[0] is the char ',' that Split expects. ToList is needed because arStuff is later
		// changed by index and joined back.
		arStuff = PlayerPrefs.GetString("stuff").Split(","[0]).ToList();
		if(SceneManager.GetActiveScene().name == "newMap"){
			mainMapScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
		}else{
			mainMenuScript = (menu)Camera.main.GetComponent(typeof(menu));
		}
		// Hides every notification badge under the category tabs; setIconeStuff shows them again
		// when something is affordable.
		for(int i = 0; i < listCategorieShop.Length; i++){
			GameObject ob = listCategorieShop[i];
			foreach (Transform child in ob.transform)
			{
			    if(child.name == "notification"){
					child.gameObject.SetActive(false);
				}
			}
		}
		// The length checks matter because splitting an empty string would give a list holding one
		// empty name. buildHashMyObject skips empty names anyway.
		if(PlayerPrefs.GetString("planeursBought").Length >= 1){
			listPlaneursBought = PlayerPrefs.GetString("planeursBought").Split(","[0]).ToList();
		}
		if(PlayerPrefs.GetString("lugesBought").Length >= 1){
			listLugesBought = PlayerPrefs.GetString("lugesBought").Split(","[0]).ToList();
		}
		if(PlayerPrefs.GetString("puppetsBought").Length >= 1){
			listPuppetsBought = PlayerPrefs.GetString("puppetsBought").Split(","[0]).ToList();
		}
		if(PlayerPrefs.GetString("bonusBought").Length >= 1){
			listBonusBought = PlayerPrefs.GetString("bonusBought").Split(","[0]).ToList();
		}
		if(PlayerPrefs.GetString("boostsBought").Length >= 1){
			listBoostsBought = PlayerPrefs.GetString("boostsBought").Split(","[0]).ToList();
		}
	}

	/// <summary>
	/// Shows how many items are affordable on each link badge, using paramManager.checkAffordable.
	/// A null argument or one of three characters or fewer, such as the default empty string,
	/// leaves that badge unchanged.
	/// </summary>
	public void updateNotification(string t1, string t2){
		int temp = 0;
		if(t1 != null && t1.Length >3){
			temp = paramManager.checkAffordable(t1);
			if(temp > 0){
				notif1.SetActive(true);
				notifText1.text = string.Empty+temp;
				notifTextOmbre1.text = string.Empty+temp;
			}else{
				notif1.SetActive(false);
			}
		}
		
		if(t2 != null && t2.Length >3){
			temp = paramManager.checkAffordable(t2);
			if(temp > 0){
				notif2.SetActive(true);
				notifText2.text = string.Empty+temp;
				notifTextOmbre2.text = string.Empty+temp;
			}else{
				notif2.SetActive(false);
			}
		}
	}
	/// <summary>
	/// ar must hold the selected asset or type (string), typeShop (string), isMyStuff (bool) and
	/// shopContent (string), in that order; each cast throws if the type differs.
	/// </summary>
	public void initShop(object[] ar){
		int id = 0;
		string assetSekected = (string)ar[0];
		typeShop = (string)ar[1];
		isMyStuff = (bool)ar[2];
		shopContent = (string)ar[3];
		GameObject lM = GameObject.Find("localizationManager");
		// The localization and parameter managers are found by GameObject name on every call.
		// paramManager must be set before setIconeStuff, which uses it.
		locaManager = (localizationManager)lM.GetComponent(typeof(localizationManager)); 
		GameObject pm = GameObject.Find("parameterManager");
		paramManager = (parameterManager)pm.GetComponent(typeof(parameterManager)); 
		coinBarre = GameObject.Find("coinBarre");
		fuelQuantity = PlayerPrefs.GetFloat("fuelQuantity"); 
		
		powerRampeLeft = PlayerPrefs.GetFloat("powerRampeLeft"); 
		powerRampeRight = PlayerPrefs.GetFloat("powerRampeRight"); 
		containerRampe.SetActive(false);
		// Captures the row's resting position before anything moves it, so shopRampe can put it
		// back later.
		initPosContainerItem = containerItem.transform.position;
		startContainerPosX = (containerItem.transform.position.x);
		lissage = startContainerPosX;
		Texture2D t = null;
		// Runs first because it sets idShop from shopContent, and buildItemList and setFiche index
		// arStuff with it.
		setIconeStuff();
		if(!isMyStuff){
			// The catalogue branch reads its title and description from mainMapScript.hashMap, so
			// it relies on the map scene's script.
			Hashtable h =  (Hashtable)mainMapScript.hashMap[typeShop];
			titleText.text = (string)h["title"]+string.Empty;
			titleOmbreText.text = titleText.text;
			descrText.text = (string)h["descr"]+string.Empty;
			t = (Texture2D)Resources.Load("map/iconsShop/icon_"+typeShop, typeof(Texture2D));
			if(t != null) 
		        icon.texture = t; 
			else 
		        icon.texture = null;
			
			// Loads the table for the chosen type and starts the row rebuild. For "rampe" it shows
			// the upgrade panel instead.
			getHashShop(assetSekected);

			// The shop tutorial starts only for the planeurs catalogue while tutorialShop is 0,
			// and it marks the map script as in tutorial with its controls disabled.
			if(PlayerPrefs.GetInt("tutorialShop") == 0){
				if(typeShop == "planeurs"){
					StartCoroutine(mainMapScript.tutorialShop(0));
					mainMapScript.inTutorial = true;
					mainMapScript.allDisable = true;
				}
			}
			// The first-time puppet tutorial runs once, because the flag is saved as 1 straight
			// after starting it.
			if(PlayerPrefs.GetInt("firstTimePuppet") == 0){
				if(typeShop == "puppets"){
					StartCoroutine(mainMapScript.tutorialPuppet());
					PlayerPrefs.SetInt("firstTimePuppet",1);
				}
			}
		}else{
			if(PlayerPrefs.GetInt("firstTimeStuff") == 0){
				StartCoroutine(mainMapScript.tutorialMyStuff());
				PlayerPrefs.SetInt("firstTimeStuff",1);
			}
			t = (Texture2D)Resources.Load("map/iconsShop/icon_myinventory", typeof(Texture2D));
			if(t != null) 
		        icon.texture = t; 
			else 
		        icon.texture = null;
			// Each inventory type gets its localized title and description, passed through
			// textSplitter. It can also get up to two link buttons, each enabled by its own
			// hotspot preference being positive.
			if(typeShop == "planeurs"){
				titleText.text = textSplitter(locaManager.getTextLocalized("localization_332"));
				descrText.text = textSplitter(locaManager.getTextLocalized("localization_337"));
				titleOmbreText.text = titleText.text;
				if(PlayerPrefs.GetInt("hotspot_gliders") > 0){
					imgLien1.texture = (Texture2D)Resources.Load("map/iconsShop/icon_planeurs", typeof(Texture2D));
					lien1.transform.SetLocalPositionY(0.208f);
					activeLien1 = "planeurs";
					typeLien1 = "planeurs";
				}
				if(PlayerPrefs.GetInt("hotspot_nemo3") > 0){
					imgLien2.texture = (Texture2D)Resources.Load("map/iconsShop/icon_nemo_a", typeof(Texture2D));
					lien2.transform.SetLocalPositionY(0.208f);
					activeLien2 = "nemo_a";
					typeLien2 = "planeurs";
				}
			}
			else if(typeShop == "luges"){
				titleText.text = textSplitter(locaManager.getTextLocalized("localization_334"));
				descrText.text = textSplitter(locaManager.getTextLocalized("localization_339"));
				titleOmbreText.text = titleText.text;
				if(PlayerPrefs.GetInt("hotspot_sledges") > 0){
					imgLien1.texture = (Texture2D)Resources.Load("map/iconsShop/icon_luges", typeof(Texture2D));
					lien1.transform.SetLocalPositionY(0.208f);
					activeLien1 = "luges";
					typeLien1 = "luges";
				}
				if(PlayerPrefs.GetInt("hotspot_nemo2") > 0){
					imgLien2.texture = (Texture2D)Resources.Load("map/iconsShop/icon_nemo_b", typeof(Texture2D));
					lien2.transform.SetLocalPositionY(0.208f);
					activeLien2 = "nemo_b";
					typeLien2 = "luges";
				}
			}
			else if(typeShop == "puppets"){
				titleText.text = textSplitter(locaManager.getTextLocalized("localization_333"));
				descrText.text = textSplitter(locaManager.getTextLocalized("localization_338"));
				titleOmbreText.text = titleText.text;
				if(PlayerPrefs.GetInt("hotspot_puppets") > 0){
					imgLien1.texture = (Texture2D)Resources.Load("map/iconsShop/icon_puppets", typeof(Texture2D));
					lien1.transform.SetLocalPositionY(0.208f);
					activeLien1 = "puppets";
					typeLien1 = "puppets";
				}
			}
			else if(typeShop == "bonus"){
				titleText.text = textSplitter(locaManager.getTextLocalized("localization_335"));
				descrText.text = textSplitter(locaManager.getTextLocalized("localization_340"));
				titleOmbreText.text = titleText.text;
				if(PlayerPrefs.GetInt("hotspot_bonus") > 0){
					imgLien1.texture = (Texture2D)Resources.Load("map/iconsShop/icon_bonus", typeof(Texture2D));
					lien1.transform.SetLocalPositionY(0.208f);
					activeLien1 = "bonus";
					typeLien1 = "bonus";
				}
				if(PlayerPrefs.GetInt("hotspot_costume") > 0){
					imgLien2.texture = (Texture2D)Resources.Load("map/iconsShop/icon_costumes", typeof(Texture2D));
					lien2.transform.SetLocalPositionY(0.208f);
					activeLien2 = "costumes";
					typeLien2 = "bonus";
				}
			}
			else if(typeShop == "boosts"){
				titleText.text = textSplitter(locaManager.getTextLocalized("localization_336"));
				descrText.text = textSplitter(locaManager.getTextLocalized("localization_341"));		
				titleOmbreText.text = titleText.text;
				if(PlayerPrefs.GetInt("hotspot_rockets") > 0){
					imgLien1.texture = (Texture2D)Resources.Load("map/iconsShop/icon_boosts", typeof(Texture2D));
					lien1.transform.SetLocalPositionY(0.208f);
					activeLien1 = "boosts";
					typeLien1 = "boosts";
				}
				if(PlayerPrefs.GetInt("hotspot_nemo1") > 0){
					imgLien2.texture = (Texture2D)Resources.Load("map/iconsShop/icon_nemo_c", typeof(Texture2D));
					lien2.transform.SetLocalPositionY(0.208f);
					activeLien2 = "nemo_c";
					typeLien2 = "boosts";
				}
			}
			// Builds the inventory row from the bought lists. If nothing of this type is owned, no
			// rebuild is started.
			buildHashMyObject(assetSekected);
		}
		// setFuelSize prices and shows the fuel gauge, and pompeFuel(false) decides without
		// animation whether the pump panel shows.
		setFuelSize();
		
		pompeFuel(false);
		// Runs after the link branches above, so only links that were activated get a badge count.
		updateNotification(activeLien1, activeLien2);
		// Fades the backdrop to half alpha over 0.3 seconds.
		iTween.FadeTo(obAlpha, iTween.Hash("alpha",0.5f,"easeType","linear","time",0.3f));
	}
	/// <summary>
	/// Hides the pump panel, by shifting it 5 units right and hiding gazFiche, when betterItem_4 is
	/// -1, in the inventory view, or for the listed contents. Otherwise it shows it, sliding in 5
	/// units left when animate is true and x is above 1. In that slide branch inAnimation stays
	/// true; buttonAnimation, the caller, clears it afterwards.
	/// </summary>
	public void pompeFuel(bool animate){
		inAnimation = true;
		GameObject ob = pompeObject;
		float posX = ob.transform.localPosition.x;
		if(PlayerPrefs.GetInt("betterItem_4") == -1 || isMyStuff || (shopContent == "rampe" ||  shopContent == "planeurs" ||  shopContent == "luges" ||  shopContent == "bonus" || shopContent == "puppets")){
			ob.transform.SetLocalPositionX(ob.transform.localPosition.x + 5f);
			inAnimation = false;
			gazFiche.SetActive(false);
		}else{
			if(animate && ob.transform.localPosition.x > 1f){
				// The slide takes 0.6 seconds, marks firstTimeInFuel and starts the fuel tutorial
				// on the map script.
				iTween.MoveTo(ob, iTween.Hash("x",posX-5f,"easeType","easeOutSine","islocal",true, "time",0.6f));
				PlayerPrefs.SetInt("firstTimeInFuel",1);
				gazFiche.SetActive(true);
				StartCoroutine(mainMapScript.tutorialFuel());
			}else{
				// Both branches here give the same result: the panel stays where it is, gazFiche
				// shows and input is released.
				if(!animate && isMyStuff){
					ob.transform.SetLocalPositionX(posX);
					gazFiche.SetActive(true);
					inAnimation = false;
				}else{
					ob.transform.SetLocalPositionX(posX);
					gazFiche.SetActive(true);
					inAnimation = false;
				}
			}
		}
	}
	/// <summary>
	/// Moves every row item and its direct children along z by d. A positive d puts the shop in
	/// tutorial mode with drag scrolling allowed; zero or a negative d leaves it. For example, +10
	/// and then -10 restores the original depths.
	/// </summary>
	public void changeItemDepth(int d){
		for(int i = 0; i < itemList.Count; i++){
			GameObject item = itemList[i];
			item.transform.SetPositionZ(item.transform.position.z + d);
			foreach (Transform child in item.transform)
			{
				child.SetPositionZ(child.position.z + d);
			}
		}
		if(d > 0){
			inTuto = true;
			scrollable = true;
		}else{
			inTuto = false;	
			scrollable = false;
		}
	}
	/// <summary>
	/// Coroutine that creates one prefab per shown item, marks the equipped one, and tweens the row
	/// into place over 0.6 seconds before releasing the input locks. hashShopItem must hold at
	/// least one entry, keyed "0" to count-1.
	/// </summary>
	public IEnumerator buildItemList(string t){
		int cMoney = 0;
		inAnimation = true;
		// Reads the saved equipped index for this category. The inventory view starts at item 0,
		// because its row is ordered by purchase rather than by catalogue position.
		int idEquipedItem = PlayerPrefs.GetInt("id_"+t);
		if(isMyStuff){
			idEquipedItem = 0;
		}
		Resources.UnloadUnusedAssets();
		itemList.Clear();
		// l is the number of items to build, trimmed from the table size. In the catalogue view a
		// trailing "omega" is left out of planeurs, luges and boosts until bonus.omega is at least
		// 1, and a trailing "dodo" drops the last two entries.
		int l = hashShopItem.Count;
		Hashtable lastItemHash = (Hashtable)hashShopItem[(l-1)+string.Empty];
		string nameLastObject = (string)lastItemHash["asset"];
		if(PlayerPrefs.GetInt("bonus.omega") < 1 && nameLastObject == "omega"){
			if(shopContent == "planeurs" || shopContent == "luges" || shopContent == "boosts"){
				if(!isMyStuff){
					l--;
				}
			}
		}
		if(nameLastObject == "dodo" && !isMyStuff){
			l-=2;
		}
		for(int i = 0; i < l; i++){
			Hashtable itemHash = (Hashtable)hashShopItem[i+string.Empty];
			string o = (string)itemHash["asset"];
			// Slot x is spaceBetweenItem*i - 0.1 in the container's local space; with the default
			// 0.2, item 3 sits at 0.5.
			Vector3 pos = new Vector3((spaceBetweenItem*i) - 0.1f,0f,1f); 
			// Each item is created away from the row and only then parented and positioned. Its
			// child named "image" gets the HD picture for shopContent and its asset.
			GameObject temp = (GameObject)Instantiate(obItemShop, new Vector3(100,100,0), Quaternion.identity);
			foreach (Transform child in temp.transform)
			{
				if(child.name == "image"){
					child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_"+shopContent+"_"+itemHash["asset"], typeof(Texture2D));
				}
				
			}
		    temp.name = "item_"+i;
		    temp.transform.parent = containerItem.transform;
		    temp.transform.localPosition = pos;
		    // The item prefab receives its index, the first item is marked selected, and then it
		    // receives its data table.
		    temp.SendMessage("init", i);
		    if(i == 0){
		    	temp.SendMessage("select");
		    }
		    temp.SendMessage("myData", itemHash);
		    itemList.Add(temp);
		}
		// Clears every selection, then sends each item the money, the equipped list and idShop so
		// it can update its own state.
		containerItem.BroadcastMessage("unselect");
		if(SceneManager.GetActiveScene().name == "newMap"){
			cMoney = mainMapScript.money;
		}else{
			cMoney = mainMenuScript.money;
		}
		object[] arTemp = new object[3]{cMoney, arStuff, idShop};
		containerItem.BroadcastMessage("updateEtat", arTemp);
		// The equipped index must be below the number built, or this indexing throws.
		GameObject toSelect = itemList[idEquipedItem];
		toSelect.SendMessage("select");
		lissage = containerItem.transform.position.x;
		setFiche(idEquipedItem);
		// Sets the leftmost bound. With step 0.2, 8 items and startContainerPosX 0.5: 0.2*7 - 0.5
		// = 0.9, so the row stops at -0.9, which is also the snap target of item 7.
		lengthScroll = (spaceBetweenItem*(l-1)) - startContainerPosX;
		// Starts the row at x 1.5 and slides it to -id*step + 0.5, the same target the snapping
		// logic in Update uses for that item.
		containerItem.transform.SetPositionX(1.5f);
		iTween.MoveTo(containerItem, iTween.Hash("x",-idEquipedItem*spaceBetweenItem + 0.5f,"easeType","easeOutSine","time",0.6f));
		yield return new WaitForSeconds(0.6f);
		// Sets the exact end position after the wait, then syncs lissage so Update's smoothing
		// starts from where the tween stopped.
		containerItem.transform.SetPositionX(-idEquipedItem*spaceBetweenItem + 0.5f);
		lissage = containerItem.transform.position.x;
		if(SceneManager.GetActiveScene().name == "newMap"){
			mainMapScript.setInAnimation(false);
		}else{
			mainMenuScript.setInAnimation(false);
		}
		inAnimation = false;
	}

	/// <summary>
	/// Tweens the row over 0.2 seconds to an item one step left or right of the selection; any
	/// other id is ignored. It also ends a drag, so the fling logic does not fight the tween.
	/// </summary>
	public IEnumerator clicMove(int id){
		if(id == selectedItem+1 || id == selectedItem-1){
			scrolling = false;
			inAnimation = true;
			iTween.MoveTo(containerItem, iTween.Hash("x",-id*spaceBetweenItem + 0.5f,"easeType","easeOutSine","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			containerItem.transform.SetPositionX(-id*spaceBetweenItem + 0.5f);
			lissage = containerItem.transform.position.x;
			inAnimation = false;
		}
	}
	/// <summary>
	/// Destroys the current row and resets the row and its right-hand bound to x 0.5 before
	/// rebuilding for typeShop. Destroy takes effect at the end of the frame, while itemList is
	/// emptied at once.
	/// </summary>
	public void resetShop(){
		for(int i=0; i < itemList.Count; i++){
			Destroy(itemList[i]);
		}
		itemList.Clear();
		containerItem.transform.SetPositionX(0.5f);
		startContainerPosX = (containerItem.transform.position.x);
		StartCoroutine(buildItemList(typeShop));
	}
	/// <summary>
	/// Locks input, leaves the rampe view, clears the stat gauges and sets typeShop from the tab
	/// index 0 to 5; any other id leaves typeShop unchanged. It loads no items itself, and the
	/// locks it sets stay on after it returns.
	/// </summary>
	public void switchShop(int id){
		
		inAnimation = true;
		if(SceneManager.GetActiveScene().name == "newMap"){
			mainMapScript.setInAnimation(true);
		}else{
			mainMenuScript.setInAnimation(true);
		}
		shopRampe(false);
		foreach (Transform child in containerJauge.transform)
		{
		    Destroy(child.gameObject);	
		}
		switch (id)
		{
			case 0:
				typeShop = "planeurs";
				break;
			case 1:
				typeShop = "puppets";
				if(PlayerPrefs.GetInt("firstTimePuppet") == 0){
					StartCoroutine(mainMapScript.tutorialPuppet());
				}
				break;
			case 2:
				typeShop = "luges";
				break;
			case 3:
				typeShop = "rampe";
				break;
			case 4:
				typeShop = "bonus";
				break;
			case 5:
				typeShop = "boosts";
				break;
			
		}
	}
	/// <summary>
	/// true swaps the detail card for the rampe panel, moves the row to y -2 and runs the rampe
	/// tutorial once. false restores the card and the row only when the row has been moved, so
	/// repeated calls do nothing.
	/// </summary>
	public void shopRampe(bool b){
		
		if(b){
			containerFiche.SetActive(false);
			containerRampe.SetActive(true);
			containerItem.transform.SetPositionY(-2f);
			if(PlayerPrefs.GetInt("firstTimeInRampe") == 0){
				PlayerPrefs.SetInt("firstTimeInRampe",1);
				StartCoroutine(mainMapScript.tutorialRampe());
			}
		}else{
			if(containerItem.transform.position.y != initPosContainerItem.y){
				containerFiche.SetActive(true);
				containerRampe.SetActive(false);
				containerItem.transform.SetPositionY(initPosContainerItem.y);
			}
		}
		
	}
	/// <summary>
	/// Each frame this reads mouse input to start or end drags and button presses, then, outside
	/// the rampe view, drags, flings or snaps the row and updates the selection to match.
	/// </summary>
	void Update(){
		bool inTutorial = false;
   		if(SceneManager.GetActiveScene().name == "newMap"){
			// Nothing is processed while this script or the camera script is animating, or while
			// time is paused.
			if(inAnimation || Time.timeScale == 0 || mainMapScript.inAnimation){
		    	return;
			}
		}else{
			if(inAnimation || Time.timeScale == 0 || mainMenuScript.getInAnimation()){
				return;
			}
		}
		if (Input.GetMouseButtonDown(0) && !inAnimation) {
			if(SceneManager.GetActiveScene().name == "newMap"){
				inTutorial = mainMapScript.inTutorial;
			}else{
				inTutorial = mainMenuScript.inTutorial;
			}
			if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClose && !inTutorial){
				onClose = true;
			}
			// Converts the pointer to viewport coordinates. A press in the bottom 30% of the
			// screen starts a drag, except in the rampe view; a press anywhere else is tested
			// against the buttons.
			Vector3 ms = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if(ms.y > 0 && ms.y < 0.3f && typeShop !=  "rampe"){
				// During a tutorial, dragging works only after changeItemDepth has made the row
				// scrollable.
				if(!scrollable && inTutorial)
					return;
				Vector3 env = new Vector3(ms.x,ms.y,transform.position.z);

				// Stores the offset between the pointer and the row so the row keeps its grab
				// point. Press at 0.6 with the row at 0.5 gives 0.1; dragging to 0.3 then targets
				// 0.2.
				initScrollX = env.x-containerItem.transform.position.x;
				initClicVector = env;
				scrolling = true;
			}else{
				if(inTutorial)
					return;
				// Records which category tab was pressed.
				for(int i = 0; i < listCategorieShop.Length; i++){
					if(listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition)){
						onBtn = i;
					}
				}
				if(typeShop == "rampe"){
					if(btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeLeft){
						onBtRampeLeft = true;
					}else if(btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeRight){
						onBtRampeRight = true;
					}	
				}

				if(btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtFuel){
					onBtFuel = true;
				}else if(btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtBuy && btBuy.activeSelf){
					onBtBuy = true;
				}
				if(isMyStuff){
					if(lien1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLien1){
						onLien1 = true;
					}else if(lien2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLien2){
						onLien2 = true;
					}
				}
			}
		}else if(Input.GetMouseButtonUp(0) && !inAnimation){
			// When a drag ends, inTutorial is not read and keeps its default false, so the release
			// checks below still run.
			if(scrolling){
				scrolling = false;
			}else{
				if(SceneManager.GetActiveScene().name == "newMap"){
					inTutorial = mainMapScript.inTutorial;
				}else{
					inTutorial = mainMenuScript.inTutorial;
				}
			}
			if(inTutorial)
				return;

			// Each action runs only when the release is over the same button whose press flag is
			// set. The flag is then cleared, so one press gives one action.
			if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose){
				StartCoroutine(buttonAnimation(btClose));
				onClose = false;
				return;
			}
			if(typeShop == "rampe"){
				if(btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeLeft ){
					StartCoroutine(buttonAnimation(btBuyRampeLeft));
					onBtRampeLeft = false;
				}else if(btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeRight ){
					StartCoroutine(buttonAnimation(btBuyRampeRight));
					onBtRampeRight = false;
				}	
			}

			if(btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtFuel ){
				StartCoroutine(buttonAnimation(btFuel));
				onBtFuel = false;
			}else if(btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtBuy  && selectedItem == Mathf.Abs(prox) && btBuy.activeSelf){
				StartCoroutine(buttonAnimation(btBuy));
				onBtBuy = false;
			}
			if(isMyStuff){
				if(lien1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLien1){
					StartCoroutine(buttonAnimation(lien1));
					onLien1 = false;
				}else if(lien2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLien2){
					StartCoroutine(buttonAnimation(lien2));
					onLien2 = false;
				}	
			}
		}
		// Escape runs the close action. On frames without a click, inTutorial is still its default
		// false at this point.
		if(Input.GetKeyDown(KeyCode.Escape) && !inTutorial){
			
			StartCoroutine(buttonAnimation(btClose));
		}
		
		
    	if(typeShop == "rampe")
			return;
		if(scrolling){
			
			// Snap index from the row position: (x - 0.5) / step, rounded. With step 0.2, x 0.1
			// gives -2, which is item 2.
			prox = Mathf.RoundToInt((containerItem.transform.position.x-0.5f)/spaceBetweenItem);
			Vector3 ms = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			Vector3 env = new Vector3(ms.x,ms.y,transform.position.z);
			
			// Eases the row toward the pointer minus the grab offset over about 0.1 seconds,
			// rather than jumping to it.
			lissage =  Mathf.SmoothDamp(lissage, env.x-initScrollX, ref zVelocity, 0.1f);
			
			// Keeps the smoothed position within [-lengthScroll, startContainerPosX], so a drag
			// cannot pull the row past either end.
			if(lissage < -lengthScroll){
				
				lissage = -lengthScroll;
				containerItem.transform.SetPositionX(lissage);
			}else if(lissage > startContainerPosX){
				lissage = startContainerPosX;
				containerItem.transform.SetPositionX(lissage);
				
			}
			
			containerItem.transform.SetPositionX(lissage);
			// dt is the previous pointer position minus the current one. The speed is the squared
			// travel times 20, signed by direction: moving 0.05 to the right gives +0.0025*20 =
			// +0.05.
			Vector3 dt = new Vector3(posEnd.x,posEnd.y,transform.position.z)-Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if(dt.x > 0.0f){
				magnitude = -dt.sqrMagnitude * 20.0f;
			}else{
				magnitude = dt.sqrMagnitude * 20.0f;
			}
			posEnd = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		}else{
			prox = Mathf.RoundToInt((containerItem.transform.position.x-0.5f)/spaceBetweenItem);
			// Fling phase while |magnitude| is above 0.0005. Inside the bounds the speed divides
			// by 1.1 each frame. Past a bound, the row is clamped and the speed reversed at a
			// quarter of its size, so 0.05 becomes -0.0125 as a bounce.
			if(Mathf.Abs(magnitude) > 0.0005f){
				
				if(containerItem.transform.position.x > -lengthScroll && containerItem.transform.position.x <  0.5f){
					magnitude = magnitude / 1.1f;
				}else{
					if(containerItem.transform.position.x < -lengthScroll){
						containerItem.transform.SetPositionX(-lengthScroll);
					}else if(containerItem.transform.position.x > 0.5f ){
						containerItem.transform.SetPositionX(0.5f);
					}
					
					magnitude = (magnitude/4) * -1;
				}
				// A short 0.02-second smoothing time so the row follows the fling closely.
				lissage =  Mathf.SmoothDamp(lissage, containerItem.transform.position.x+magnitude, ref zVelocity, 0.02f);
				containerItem.transform.SetPositionX(lissage);
				
				
			}else{
				// Snap phase. prox is kept between -(hashShopItem.Count-1) and 0, and the row
				// eases to prox*step + 0.5.
				if(prox > 0){
					prox = 0;
				}else if(prox < -(hashShopItem.Count-1)){
					prox = -(hashShopItem.Count-1);
				}
				if(lissage != ((prox*spaceBetweenItem)+0.5f)){
					lissage =  Mathf.SmoothDamp(lissage, ((prox*spaceBetweenItem)+0.5f), ref zVelocity, 0.1f);
					containerItem.transform.SetPositionX(lissage);
					// When the snapped slot changes, every item is unselected, the new one is
					// selected and the card is redrawn. In tutorial mode, reaching item 0 tells
					// the camera script the slide step is done.
					if(selectedItem != Mathf.Abs(prox) && !inAnimation){
						containerItem.BroadcastMessage("unselect");
						selectedItem = Mathf.Abs(prox);
						GameObject toSelect = itemList[selectedItem];
						toSelect.SendMessage("select");
						if(inTuto && selectedItem == 0){
							Camera.main.SendMessage("tutoSlideDone");
						}
						setFiche(selectedItem);
					}
				}else{
					// Same selection update for the frame where the row already sits exactly on
					// its target.
					if(selectedItem != Mathf.Abs(prox) && !inAnimation){
						containerItem.BroadcastMessage("unselect");
						selectedItem = Mathf.Abs(prox);
						GameObject toSelect = itemList[selectedItem];
						toSelect.SendMessage("select");
						if(inTuto && selectedItem == 0){
							Camera.main.SendMessage("tutoSlideDone");
						}
						setFiche(selectedItem);
					}
				}
				
			}
		}
		
	}

	/// <summary>
	/// Pulses the button 10% larger, ping-pong, for 0.2 seconds and restores its scale. It then
	/// runs the action chosen by the GameObject's name. Input stays locked, here and in the camera
	/// script, until the end, including the extra second a successful purchase waits.
	/// </summary>
	public IEnumerator buttonAnimation(GameObject ob){
		int cMoney = 0;
		int cMoney2 = 0;
		int cMoney3 = 0;
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		if(SceneManager.GetActiveScene().name == "newMap"){
			mainMapScript.setInAnimation(true);
		}else{
			mainMenuScript.setInAnimation(true);
		}
		iTween.ScaleTo(ob, iTween.Hash("x",ob.transform.localScale.x*1.1f,"y",ob.transform.localScale.y*1.1f,"easeType","linear","loopType","pingPong","time",0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		string buyReturn = null;
		switch (ob.name) {
			
           case "btClose":
			    // Closing is left to whatever handles "closeShop" on the main camera.
			    Camera.main.SendMessage("closeShop");
			    break;
			case "lien1":
				// Opens another shop from the inventory view through the map script, as a
				// catalogue for activeLien1. The analytics event name comes from the switch below;
				// an unknown value logs plain "OpenShop".
				mainMapScript.selectStuff(0,true);
			    StartCoroutine(mainMapScript.openShop(activeLien1,activeLien1,false, typeLien1));
				string nameEvent = string.Empty;
				switch (activeLien1)
				{
					case "planeurs":
						nameEvent = "Gliders";
						break;
					case "luges":
						nameEvent = "Sledges";
						break;
					case "puppets":
						nameEvent = "Puppets";
						break;
					case "bonus":
						nameEvent = "BonusAccessories";
						break;
					case "boosts":
						nameEvent = "Rockets";
						break;
				}
				Dictionary<string,object> openShopData = new Dictionary<string,object>(){
					{"OpenFrom", "Menu"}
				};
				mainAnalytics.SendAnalyticsEvent("OpenShop"+nameEvent,openShopData, true, true, true);
			    break;
			case "lien2":
				mainMapScript.selectStuff(0,true);
			    StartCoroutine(mainMapScript.openShop(activeLien2,activeLien2,false, typeLien2));
				// Only the "costumes" link sends an analytics event.
				if(activeLien2 == "costumes"){
					Dictionary<string,object> openFashionData = new Dictionary<string,object>(){
						{"OpenFrom", "Menu"}
					};
					mainAnalytics.SendAnalyticsEvent("OpenShopFasion",openFashionData, true, true, true);
				}
			    break;
			case "btBuyRampeLeft":
				// Money is read before spending so the analytics event reports the balance before
				// the purchase.
				int moneyA = PlayerPrefs.GetInt("money");
				
				if(SceneManager.GetActiveScene().name == "newMap"){
					// setMoney receives the negative price. Only the return value "done" counts as
					// success; anything else shows the "moremoney" popup.
					buyReturn = mainMapScript.setMoney(-rampeLeftPrice, false);
				}else{
					buyReturn = mainMenuScript.setMoney(-rampeLeftPrice, false);
				}
				if(buyReturn == "done"){
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					StartCoroutine(moneyAnimation(5, ob));
					// Adds one level of 10. setRampeSize then caps it at 100, reprices and saves
					// it. The event reports power/10, so power 30 is level 3.
					powerRampeLeft = powerRampeLeft+10;
					setRampeSize();
					setIconeStuff();
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					Dictionary<string,object> eventData = new Dictionary<string,object>(){
						{"UpgradeToLevel", (int)(powerRampeLeft/10)},
						{"Money", moneyA},
						{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")}
					};
					mainAnalytics.SendAnalyticsEvent("RampUpgradeHeight",eventData, true, true, true);
				}else{
					if(SceneManager.GetActiveScene().name == "newMap"){
						mainMapScript.setPopup("moremoney");		
					}else{
						mainMenuScript.setPopup("moremoney");		
					}
				}
			    break;
			case "btBuyRampeRight":
				int moneyB = PlayerPrefs.GetInt("money");
				
				if(SceneManager.GetActiveScene().name == "newMap"){
					buyReturn = mainMapScript.setMoney(-rampeRightPrice, false);
				}else{
					buyReturn = mainMenuScript.setMoney(-rampeRightPrice, false);
				}
				if(buyReturn == "done"){
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					StartCoroutine(moneyAnimation(5, ob));
					powerRampeRight = powerRampeRight+10;
					setRampeSize();
					setIconeStuff();
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					Dictionary<string,object> eventData = new Dictionary<string,object>(){
						{"UpgradeToLevel", (int)(powerRampeRight/10)},
						{"Money", moneyB},
						{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")}
					};
					mainAnalytics.SendAnalyticsEvent("RampUpgradeAngle",eventData, true, true, true);
				}else{
					if(SceneManager.GetActiveScene().name == "newMap"){
						mainMapScript.setPopup("moremoney");		
					}else{
						mainMenuScript.setPopup("moremoney");		
					}
				}
			    break;
			case "btFuel":
				if(SceneManager.GetActiveScene().name == "newMap"){
					// The fuel price is truncated to an int before it is charged.
					buyReturn = mainMapScript.setMoney(-(int)fuelPrice, false);
				}else{
					buyReturn = mainMenuScript.setMoney(-(int)fuelPrice, false);
				}
				if(buyReturn == "done"){
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					StartCoroutine(moneyAnimation(5, ob));
					// After filling fuel, the money changed, so every item is sent updateEtat
					// again to refresh its state.
					fuelQuantity = fuelQuantity+10;
					setFuelSize();
					setIconeStuff();
					if(SceneManager.GetActiveScene().name == "newMap"){
						cMoney = mainMapScript.money;
					}else{
						cMoney = mainMenuScript.money;
					}
					object[] arTemp = new object[3]{cMoney, arStuff, idShop};
					containerItem.BroadcastMessage("updateEtat", arTemp);
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
				}else{
					if(SceneManager.GetActiveScene().name == "newMap"){
						mainMapScript.setPopup("moremoney");		
					}else{
						mainMenuScript.setPopup("moremoney");		
					}
				}
			    break;
			case "btBuy":
				object[] arTemp1 = null;
				int curMoney = PlayerPrefs.GetInt("money");
				int curDimond = PlayerPrefs.GetInt("diamond");
				// A saveName preference of 0 means the item is not owned, so this branch buys it;
				// otherwise the branch below toggles equip.
				if(PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) == 0){
					int promo = (int)hashCurrentItem["promo"];
					int price = (int)hashCurrentItem["price"];
					string isDiamond = (string)hashCurrentItem["diamond"];
					// Integer division runs before the percentage: price 250 with promo 20 gives
					// 250/100 = 2, times 20 = 40 off, so 210 is charged. setFiche uses the same
					// formula.
					float rabais = Mathf.Floor((price/100)*promo);
					int prix = (int)(price-rabais);
					
					// Diamond prices are charged in diamonds only in the "newMap" scene; the menu
					// branch always charges money.
					if(SceneManager.GetActiveScene().name == "newMap"){
						if(isDiamond == "true"){
							buyReturn = mainMapScript.setDiamond(-prix, false);
						}else{
							buyReturn = mainMapScript.setMoney(-prix, false);
						}
					}else{
						buyReturn = mainMenuScript.setMoney(-prix, false);
					}
					if(buyReturn == "done"){
						if(isDiamond == "true"){
							StartCoroutine(diamondAnimation(5, ob));
						}else{
							StartCoroutine(moneyAnimation(5, ob));
						}
						GetComponent<AudioSource>().PlayOneShot(soundCash);
						// Waits one second while the coin or diamond animation plays, before
						// saving ownership.
						yield return new WaitForSeconds(1f);
						// Marks the item owned, appends it to its category's bought list, saves
						// that list comma-joined and logs the purchase.
						PlayerPrefs.SetInt((string)hashCurrentItem["saveName"],1);
						if(shopContent == "planeurs"){
							listPlaneursBought.Add((string)hashCurrentItem["asset"]);
							PlayerPrefs.SetString("planeursBought",string.Join(",", listPlaneursBought.ToArray()));
							Dictionary<string,object> eventData = new Dictionary<string,object>(){
								{"Item", (string)hashCurrentItem["asset"]},
								{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")},
								{"Money", curMoney},
								{"Dimond", curDimond}
							};
							mainAnalytics.SendAnalyticsEvent("BuyGlider",eventData, true, true, true);
						}else if(shopContent == "luges"){
							listLugesBought.Add((string)hashCurrentItem["asset"]);
							PlayerPrefs.SetString("lugesBought",string.Join(",", listLugesBought.ToArray()));
							Dictionary<string,object> eventData = new Dictionary<string,object>(){
								{"Item", (string)hashCurrentItem["asset"]},
								{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")},
								{"Money", curMoney},
								{"Dimond", curDimond}
							};
							mainAnalytics.SendAnalyticsEvent("BuySledge",eventData, true, true, true);
						}else if(shopContent == "puppets"){
							listPuppetsBought.Add((string)hashCurrentItem["asset"]);
							PlayerPrefs.SetString("puppetsBought",string.Join(",", listPuppetsBought.ToArray()));
							Dictionary<string,object> eventData = new Dictionary<string,object>(){
								{"Item", (string)hashCurrentItem["asset"]},
								{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")},
								{"Money", curMoney},
								{"Dimond", curDimond}
							};
							mainAnalytics.SendAnalyticsEvent("BuyPuppet",eventData, true, true, true);
						}else if(shopContent == "bonus"){
							listBonusBought.Add((string)hashCurrentItem["asset"]);
							PlayerPrefs.SetString("bonusBought",string.Join(",", listBonusBought.ToArray()));
							Dictionary<string,object> eventData = new Dictionary<string,object>(){
								{"Item", (string)hashCurrentItem["asset"]},
								{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")},
								{"Money", curMoney},
								{"Dimond", curDimond}
							};
							mainAnalytics.SendAnalyticsEvent("BuyAccessorise",eventData, true, true, true);
						}else if(shopContent == "boosts"){
							listBoostsBought.Add((string)hashCurrentItem["asset"]);
							PlayerPrefs.SetString("boostsBought",string.Join(",", listBoostsBought.ToArray()));
							Dictionary<string,object> eventData = new Dictionary<string,object>(){
								{"Item", (string)hashCurrentItem["asset"]},
								{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")},
								{"Money", curMoney},
								{"Dimond", curDimond}
							};
							mainAnalytics.SendAnalyticsEvent("BuyRocket",eventData, true, true, true);
						}
						if(SceneManager.GetActiveScene().name == "newMap"){
							cMoney2 = mainMapScript.money;
						}else{
							cMoney2 = mainMenuScript.money;
						}
						arTemp1 = new object[3]{cMoney2, arStuff, idShop};
						int idItem = (int)hashCurrentItem["id"];
						// betterItem_ with idShop keeps the highest item id owned in this
						// category.
						if(idItem > PlayerPrefs.GetInt("betterItem_"+idShop)){
							PlayerPrefs.SetInt("betterItem_"+idShop, (int)hashCurrentItem["id"]);
						}
						// bookomega, coffrenemo and social are never equipped, whether bought here
						// or toggled below; setFiche shows no button text for them once owned.
						if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social"){
							equipeStuff(shopContent);
						}
						setFiche(selectedItem);
						containerItem.BroadcastMessage("updateEtat", arTemp1);
						GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
						if((string)hashCurrentItem["asset"] == "bookomega"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_livre_omega");	                                                 	
						}else if((string)hashCurrentItem["asset"] == "ticketor"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_ticket_or");	                                                 	
						}else if((string)hashCurrentItem["asset"] == "social"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_champion_social");	                                                 	
						}else if((string)hashCurrentItem["asset"] == "x2"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_ticket_cresus");	                                                 	
						}else if((string)hashCurrentItem["asset"] == "panda"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_costume_panda");	                                                 	
						}else if((string)hashCurrentItem["asset"] == "troll"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_costume_troll");	                                                 	
						}else if((string)hashCurrentItem["asset"] == "pig"){
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_costume_pig");	                                                 	
						}
						if((string)hashCurrentItem["asset"] == "pig" || (string)hashCurrentItem["asset"] == "panda" || (string)hashCurrentItem["asset"] == "troll" || (string)hashCurrentItem["asset"] == "sushi"){
							Dictionary<string,object> eventData = new Dictionary<string,object>(){
								{"Item", (string)hashCurrentItem["asset"]},
								{"Sum_distance", PlayerPrefs.GetInt("cumuleDistance")},
								{"Money", curMoney},
								{"Dimond", curDimond}
							};
							mainAnalytics.SendAnalyticsEvent("BuyFasion",eventData, true, true, true);
						}
						// Shop 4 is boosts; buying there may slide in the pump panel.
						if(idShop == 4){
							pompeFuel(true);
						}
					}else{
						if(SceneManager.GetActiveScene().name == "newMap"){
							if(isDiamond == "true"){
								mainMapScript.setPopup("morediamant");
							}else{
								mainMapScript.setPopup("moremoney");
							}		
						}else{
							mainMenuScript.setPopup("moremoney");		
						}
					}
				}else{
					// For an owned item, the button toggles: it equips the item when a different
					// one sits in this slot and unequips it when this one is already equipped.
					if(arStuff[idShop] != (string)hashCurrentItem["asset"]){
						if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social"){
							GetComponent<AudioSource>().PlayOneShot(soundEquip);
							equipeStuff(shopContent);
						}
					}else{
						if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social"){
							GetComponent<AudioSource>().PlayOneShot(soundDesequip);
							desequipeStuff(shopContent);
						}
					}

					if(SceneManager.GetActiveScene().name == "newMap"){
						cMoney3 = mainMapScript.money;
					}else{
						cMoney3 = mainMenuScript.money;
					}
					arTemp1 = new object[3]{cMoney3, arStuff, idShop};
					containerItem.BroadcastMessage("updateEtat", arTemp1);
					setFiche(selectedItem);
					setIconeStuff();
					Camera.main.SendMessage("updateStuffBar");
				}
			    break;
		}
		if(SceneManager.GetActiveScene().name == "newMap"){
			mainMapScript.setInAnimation(false);
		}else{
			mainMenuScript.setInAnimation(false);
		}
		inAnimation = false;
	}
	/// <summary>
	/// Grants the item under key "0" of the current table as the owned, equipped glider in slot 0.
	/// It also grants key "0" of the puppets data as the owned, equipped puppet in slot 1, writing
	/// both stat strings and bought lists.
	/// </summary>
	public void offerStartPack(){
		int moneyA = 0;	
		Hashtable planeurHash = (Hashtable)hashShopItem["0"];
		PlayerPrefs.SetInt((string)planeurHash["saveName"],1);
		if(SceneManager.GetActiveScene().name == "newMap"){
			moneyA = mainMapScript.money;
		}else{
			moneyA = mainMenuScript.money;
		}
		object[] arPlaneur = new object[3]{moneyA, arStuff, 0};
		int idItem = (int)planeurHash["id"];
		if(idItem > PlayerPrefs.GetInt("betterItem_0")){
			PlayerPrefs.SetInt("betterItem_0", (int)planeurHash["id"]);
		}
		PlayerPrefs.SetInt("id_planeurs", 0);
		arStuff[0] = (string)planeurHash["asset"];
		Hashtable stageshopHash = (Hashtable)planeurHash["statItem"];
		PlayerPrefs.SetString("type", (string)stageshopHash["type"]);
		// The stat values are boxed floats, and C# unboxing needs the exact type, so each is
		// unboxed as float before the int cast.
		arStatsPlaneur[0] = (int)(float)stageshopHash["poids"];
		arStatsPlaneur[1] = (int)(float)stageshopHash["flottaison"];
		arStatsPlaneur[2] = (int)(float)stageshopHash["vitesse"];
		arStatsPlaneur[3] = (int)(float)stageshopHash["propulsion"];
		PlayerPrefs.SetString("statPlaneur", string.Join (",",System.Array.ConvertAll(arStatsPlaneur.ToArray(), x => x.ToString())));
		GetComponent<AudioSource>().PlayOneShot(soundEquip);
		
		listPlaneursBought.Add((string)planeurHash["asset"]);
		PlayerPrefs.SetString("planeursBought",string.Join(",", listPlaneursBought.ToArray()));
		// Sends the items idShop 0 so they update their state against the glider slot.
		containerItem.BroadcastMessage("updateEtat", arPlaneur);

		Hashtable puppetsData = paramManager.getShopData("puppets");
		Hashtable basePuppetHash = (Hashtable)puppetsData["0"];
		PlayerPrefs.SetInt((string)basePuppetHash["saveName"],1);
		int bp = (int)basePuppetHash["id"];
		if(bp > PlayerPrefs.GetInt("betterItem_1")){
			PlayerPrefs.SetInt("betterItem_1", (int)basePuppetHash["id"]);
		}
		PlayerPrefs.SetInt("id_puppets", 0);
		arStuff[1] = (string)basePuppetHash["asset"];
		Hashtable stageshopHash2 = (Hashtable)basePuppetHash["statItem"];
		arStatsPuppet[0] = (int)(float)stageshopHash2["explosion"];
		PlayerPrefs.SetString("statPuppet", string.Join (",",System.Array.ConvertAll(arStatsPuppet.ToArray(), x => x.ToString())));
		
		listPuppetsBought.Add((string)basePuppetHash["asset"]);
		PlayerPrefs.SetString("puppetsBought",string.Join(",", listPuppetsBought.ToArray()));

		
		setIconeStuff();
		GetComponent<AudioSource>().PlayOneShot(soundCash);
		setFiche(0);
		Camera.main.SendMessage("updateStuffBar");

	}
	/// <summary>
	/// Saves the selected row index as the equipped index, which buildItemList later uses to
	/// preselect. It also puts the asset in this shop's slot and copies the stats for the type.
	/// </summary>
	public void equipeStuff(string t){
		PlayerPrefs.SetInt("id_"+t, selectedItem);
		arStuff[idShop] = (string)hashCurrentItem["asset"];
		Hashtable stageshopHash = (Hashtable)hashCurrentItem["statItem"];
		switch (t)
		{
			case "planeurs":
				PlayerPrefs.SetString("type", (string)stageshopHash["type"]);
				arStatsPlaneur[0] = (int)(float)stageshopHash["poids"];
				arStatsPlaneur[1] = (int)(float)stageshopHash["flottaison"];
				arStatsPlaneur[2] = (int)(float)stageshopHash["vitesse"];
				arStatsPlaneur[3] = (int)(float)stageshopHash["propulsion"];
				PlayerPrefs.SetString("statPlaneur", string.Join (",",System.Array.ConvertAll(arStatsPlaneur.ToArray(), x => x.ToString())));
				break;
			case "puppets":
				arStatsPuppet[0] = (int)(float)stageshopHash["explosion"];
				PlayerPrefs.SetString("statPuppet", string.Join (",",System.Array.ConvertAll(arStatsPuppet.ToArray(), x => x.ToString())));
				break;
			case "boosts":
				// Boost stats are stored as boxed ints, so they are cast directly, unlike the
				// float-based stats above.
				arStatsBoost[0] = (int)stageshopHash["multiplier"];
				arStatsBoost[1] = (int)stageshopHash["recycle"];
				arStatsBoost[2] = (int)stageshopHash["oneshot"];
				PlayerPrefs.SetString("statBoost", string.Join (",",System.Array.ConvertAll(arStatsBoost.ToArray(), x => x.ToString())));
				break;
			case "luges":
				arStatsLuge[0] = (int)(float)stageshopHash["projection"];
				arStatsLuge[1] = (int)(float)stageshopHash["rebond"];
				PlayerPrefs.SetString("statLuge", string.Join (",",System.Array.ConvertAll(arStatsLuge.ToArray(), x => x.ToString())));
				break;
			case "bonus":
				
				break;
		}
		// setIconeStuff also saves the changed "stuff" list to PlayerPrefs.
		setIconeStuff();
		Camera.main.SendMessage("updateStuffBar");
	}
	/// <summary>
	/// Restores the first-run defaults for this category: index 2, an empty slot and zeroed stats.
	/// The cleared slot reaches PlayerPrefs only when setIconeStuff next runs, which
	/// buttonAnimation does after calling this.
	/// </summary>
	public void desequipeStuff(string t){
		PlayerPrefs.SetInt("id_"+t, 2);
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
			case "bonus":
				
				break;
		}
	}
	/// <summary>
	/// Maps shopContent to idShop and shows the equipped item's picture on the first stuff tab,
	/// with an affordable-count badge. For "rampe" it sets a fixed icon and returns early without
	/// saving. An unlisted shopContent leaves idShop as it was and reads slot 0.
	/// </summary>
	public void setIconeStuff(){
		int tempIdShop = 0;
		GameObject temp = listCategorieStuff[0];
		switch (shopContent)
		{
			case "planeurs":
				tempIdShop = 0;
				idShop = 0;
				break;
			case "puppets":
				tempIdShop = 1;
				idShop = 1;
				break;
			case "luges":
				tempIdShop = 2;
				idShop = 2;
				break;
			case "bonus":
				tempIdShop = 3;
				idShop = 3;
				break;
			case "boosts":
				tempIdShop = 4;
				idShop = 4;
			break;
			case "rampe":
				foreach (Transform child in temp.transform)
				{
				    if(child.name == "img"){
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/images_shop/ico_ongletrampe", typeof(Texture2D));	
					}
				}
				return;
		}
		foreach (Transform child in temp.transform)
		{
		    if(child.name == "img"){
				// An empty slot produces a path ending in "_". Resources.Load returns null when
				// nothing is found there, which leaves the tab without a texture.
				child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_"+shopContent+"_"+arStuff[tempIdShop], typeof(Texture2D));	
			}else if(child.name == "notification"){
				// The badge appears only after tutorialShop is above 0. When newly shown it grows
				// from zero scale with a bounce, and the count is copied to its children and
				// grandchildren.
				if(PlayerPrefs.GetInt("tutorialShop") > 0){
					int temp1 = paramManager.checkAffordable(shopContent);
					if(temp1 > 0){
						if(!child.gameObject.activeSelf){
							Vector3 tempScale = child.localScale;
							child.gameObject.SetActive(true);
							child.localScale = Vector3.zero;
							iTween.ScaleTo(child.gameObject, iTween.Hash("x",tempScale.x,"y",tempScale.y,"easeType","EaseOutBounce","time",1));
						}
						foreach (Transform child1 in child)
					    {
					    	child1.GetComponent<GUIText>().text = string.Empty+temp1;
							foreach (Transform child2 in child1)
							{
								child2.GetComponent<GUIText>().text = string.Empty+temp1;
							}
						}
					}else{
						child.gameObject.SetActive(false);
					}
				}else{
					child.gameObject.SetActive(false);
				}
				
				
			}
		}
		// Saves the equipped slots; Awake splits this string back into arStuff.
		PlayerPrefs.SetString("stuff",string.Join(",", arStuff.ToArray()));
		if(SceneManager.GetActiveScene().name == "newMap"){
		}else{
			// Only the menu scene's script is asked to refresh its shop notification.
			mainMenuScript.updateShopNotification();
		}
		
	}
	
	/// <summary>
	/// Fills the detail card for row index id. It also sets hashCurrentItem, so the buy or equip
	/// button always acts on the last item shown here.
	/// </summary>
	public void setFiche(int id){
		
		hashCurrentItem = (Hashtable)hashShopItem[id+string.Empty];
		int promo = (int)hashCurrentItem["promo"];
		int price = (int)hashCurrentItem["price"];
		float rabais = Mathf.Floor((price/100)*promo);
		int result = (int)(price-rabais);
		string r = arrangeNumber(result+string.Empty);
		// An owned item shows an unequip button if it is equipped in this slot and an equip button
		// if not. For bookomega, coffrenemo and social the button is left blank. In each owned
		// case the coin icon is hidden.
		if(PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) == 1){
			if(arStuff[idShop] == (string)hashCurrentItem["asset"]){
				if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social"){
					btBuy.GetComponent<GUITexture>().texture = imgBtDesequipped;
					btBuyText.text = paramManager.desequipText;
				}else{
					btBuy.GetComponent<GUITexture>().texture = null;
					btBuyText.text = string.Empty;
				}
				
				imgCoin.enabled = false;
			}else{
				if((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social"){
					btBuyText.text = paramManager.equipText;
					btBuy.GetComponent<GUITexture>().texture = imgBtEquipped;
				}else{
					btBuy.GetComponent<GUITexture>().texture = null;
					btBuyText.text = string.Empty;
				}
				imgCoin.enabled = false;
			}
		}else{
			// An unowned item shows the buy button and a diamond or coin icon, depending on its
			// "diamond" string.
			btBuy.GetComponent<GUITexture>().texture = imgBtBuy;
			btBuyText.text = paramManager.buyText;
			string isDiamond = (string)hashCurrentItem["diamond"];
			if(isDiamond == "true"){
				imgCoin.texture = texDiamond;
			}else{
				imgCoin.texture = texCoin;
			}
			imgCoin.enabled = true;
		}
		if(shopContent == "planeurs"){
			categorie.text = paramManager.catPlaneur;
		}else if(shopContent == "puppets"){
			categorie.text = paramManager.catPuppet;
		}else if(shopContent == "luges"){
			categorie.text = paramManager.catLuge;
		}else if(shopContent == "bonus"){
			categorie.text = paramManager.catBonus;
		}else if(shopContent == "boosts"){
			categorie.text = paramManager.catBoost;
		}
		itemName.text = (string)hashCurrentItem["name"];
		itemDescr.text = (string)hashCurrentItem["description"];
		
		// The promo percentage shows only for unowned items with a positive promo. It is copied
		// into the text's children, as is the price below.
		if(promo>0 && PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) != 1){

			imgPromo.enabled = true;
			promoPrice.text = promo+"%";
			foreach (Transform child1 in promoPrice.transform)
			{
				child1.GetComponent<GUIText>().text = promoPrice.text;
			}
		}else{
			imgPromo.enabled = false;
			promoPrice.text = string.Empty;
			foreach (Transform child1 in promoPrice.transform)
			{
				child1.GetComponent<GUIText>().text = promoPrice.text;
			}
		}

		// The price text is blank whenever the coin icon is hidden, which is the case for owned
		// items.
		if(!imgCoin.enabled)
			r = string.Empty;
		
		itemPrice.text = r;
		foreach (Transform child in itemPrice.transform)
		{
			child.GetComponent<GUIText>().text = itemPrice.text;
		}
		bigItem.texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_"+shopContent+"_"+hashCurrentItem["asset"], typeof(Texture2D));
		setStatItem(id);
	}
	/// <summary>
	/// Rebuilds the stat gauges for row index id. Each stat gets a jaugeItem prefab stacked 0.04
	/// lower, with its bar scaled to value/100, so 75 gives 0.75. Old gauges are destroyed at the
	/// end of the frame, and bonus items get none.
	/// </summary>
	public void setStatItem(int id){
		int typeItem = 0;

		Hashtable h = null;
		Hashtable sh = null;
		float tempSpace = 0.04f;
		
		GameObject jaugeItem = (GameObject)Resources.Load("Prefabs/UI/jaugeItem", typeof(GameObject));
		foreach (Transform child in containerJauge.transform) {
		    	Destroy(child.gameObject);
		}
		switch (shopContent)
		{
			case "planeurs":
				h = (Hashtable)hashShopItem[id+string.Empty];
				sh = (Hashtable)h["statItem"];
				
				float s1 = (float)sh["poids"];
				GameObject j1 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j1.transform.parent = containerJauge.transform;
				j1.transform.localPosition = new Vector3(0f,-0f*tempSpace,6);
				foreach (Transform child in j1.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s1/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_01", typeof(Texture2D));
					}
				}

				float s2 = (float)sh["flottaison"];
				GameObject j2 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j2.transform.parent = containerJauge.transform;
				j2.transform.localPosition = new Vector3(0f,-1f*tempSpace,6);
				foreach (Transform child in j2.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s2/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_06", typeof(Texture2D));
					}
				}
				
				float s3 = (float)sh["vitesse"];
				GameObject j3 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j3.transform.parent = containerJauge.transform;
				j3.transform.localPosition = new Vector3(0f,-2f*tempSpace,6);
				foreach (Transform child in j3.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s3/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof(Texture2D));
					}
				}

				float s4 = (float)sh["propulsion"];
				GameObject j4 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j4.transform.parent = containerJauge.transform;
				j4.transform.localPosition = new Vector3(0f,-3f*tempSpace,6);
				foreach (Transform child in j4.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s4/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_08", typeof(Texture2D));
					}
				}
				break;
			case "puppets":
				h = (Hashtable)hashShopItem[id+string.Empty];
				sh = (Hashtable)h["statItem"];
				
				float s5 = (float)sh["explosion"];
				GameObject j5 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j5.transform.parent = containerJauge.transform;
				j5.transform.localPosition = new Vector3(0f,-0f*tempSpace,6);
				foreach (Transform child in j5.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s5/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_07", typeof(Texture2D));
					}
				}
				break;
			case "luges":
				h = (Hashtable)hashShopItem[id+string.Empty];
				sh = (Hashtable)h["statItem"];
				
				float s6 = (float)sh["projection"];
				GameObject j6 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j6.transform.parent = containerJauge.transform;
				j6.transform.localPosition = new Vector3(0f,-0f*tempSpace,6);
				foreach (Transform child in j6.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s6/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof(Texture2D));
					}
				}

				float s7 = (float)sh["rebond"];
				GameObject j7 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j7.transform.parent = containerJauge.transform;
				j7.transform.localPosition = new Vector3(0f,-1f*tempSpace,6);
				foreach (Transform child in j7.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s7/100f);
				    }else if(child.name == "icon"){
		    			child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_03", typeof(Texture2D));
					}
				}
				break;
			case "bonus":
								
				break;
			
			case "boosts":
				h = (Hashtable)hashShopItem[id+string.Empty];
				sh = (Hashtable)h["statItem"];
				
				// The multiplier is unboxed as int and then widened to float for the bar scale.
				float s8 = (int)sh["multiplier"];
				GameObject j8 = (GameObject)Instantiate(jaugeItem, new Vector3(1000,1000,6), Quaternion.identity);
				j8.transform.parent = containerJauge.transform;
				j8.transform.localPosition = new Vector3(0f,-0f*tempSpace,6);
				foreach (Transform child in j8.transform) {
				    if(child.name == "jauge"){
				    	child.SetLocalScaleX(s8/100f);
				    }else if(child.name == "icon"){
				    	// The boost icon depends on oneshot: 1 gives one icon, values above 1
				    	// another, and zero or less a third.
				    	int tempB = (int)sh["oneshot"];
				    	if(tempB > 0){
							if(tempB == 1){
								child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_09", typeof(Texture2D));
							}else{
								child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_11", typeof(Texture2D));
							}
						}else{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof(Texture2D));
						}
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Builds the inventory table from the names of bought items, keyed "0" upward in purchase
	/// order. Empty entries are skipped. If nothing is owned, the previous table is kept and no
	/// rebuild happens.
	/// </summary>
	public void buildHashMyObject(string type){
    	int i = 0;
    	// Bought names are looked up by asset name in the full category data. A name repeated in
    	// the bought list gives a repeated row.
    	Hashtable shopDataTemp = paramManager.getAllObjectFromCategory(type);
    	int noInArray = 0;
      	string temp = null; 

    	Hashtable myHash = new Hashtable();
      	if(type == "planeurs"){
      		i = 0;
			for(; i < listPlaneursBought.Count; i++){ 
				temp = listPlaneursBought[i]; 
				if(temp != null && temp.Length >0){
					
					print("item : "+temp);
					myHash.Add(string.Empty+noInArray, shopDataTemp[temp]);
					noInArray++;
				}
			} 
      	}else if(type == "luges"){
      		i = 0;
			for(; i < listLugesBought.Count; i++){ 
				temp = listLugesBought[i]; 
				if(temp != null && temp.Length >0){ 
					myHash.Add(string.Empty+noInArray, shopDataTemp[temp]);
					print("item : "+temp);
					noInArray++;
				}
			} 
      	}else if(type == "puppets"){
      		i = 0;
			for(; i < listPuppetsBought.Count; i++){ 
				temp = listPuppetsBought[i]; 
				if(temp != null && temp.Length >0){ 
					myHash.Add(string.Empty+noInArray, shopDataTemp[temp]);
					noInArray++;
				}
			} 
      	}else if(type == "bonus"){
      		i = 0;
			for(; i < listBonusBought.Count; i++){ 
				temp = listBonusBought[i]; 
				if(temp != null && temp.Length >0){
					myHash.Add(string.Empty+noInArray, shopDataTemp[temp]);
					noInArray++;
				}
			} 
      	}else if(type == "boosts"){
      		i = 0;
			for(; i < listBoostsBought.Count; i++){ 
				temp = listBoostsBought[i]; 
				if(temp != null && temp.Length >0){ 
					myHash.Add(string.Empty+noInArray, shopDataTemp[temp]);
					noInArray++;
				}
			} 
      	}
		if(myHash.Count < 1){
			return;
		}
		hashShopItem = myHash;
		baseFuelPrice = paramManager.fuelPrice;
		fuelPrice = paramManager.fuelPrice;
		// Fuel price grows with the current level: base 100, fuelQuantity 30 and fuelDivisor 50
		// give 100 * (0.6 + 1) = 160.
		fuelPrice = baseFuelPrice * ((fuelQuantity/paramManager.fuelDivisor) + 1);
		resetShop();
	}
	/// <summary>
	/// A normal type loads its catalogue table, prices fuel and starts the row rebuild, which
	/// releases the locks when done. "rampe" shows the upgrade panel and releases the locks at
	/// once, since no coroutine runs.
	/// </summary>
	public void getHashShop(string type){
		if(type != "rampe"){
			hashShopItem = paramManager.getShopData(type);
			baseFuelPrice = paramManager.fuelPrice;
			fuelPrice = paramManager.fuelPrice;
			fuelPrice = baseFuelPrice * ((fuelQuantity/paramManager.fuelDivisor) + 1);
			resetShop();
		}else{
			baseRampeLeftPrice = paramManager.rampeLeftPrice;
			baseRampeRightPrice = paramManager.rampeRightPrice;
			// Starts from the base prices; setRampeSize then scales them by the saved power
			// levels.
			rampeLeftPrice = baseRampeLeftPrice;
			rampeRightPrice = baseRampeRightPrice;
			
			shopRampe(true);
			GameObject t = GameObject.Find("txtRampe");
			t.GetComponent<GUIText>().text = paramManager.textRampe;
			priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice+string.Empty);
			foreach (Transform child in priceRampeLeft.transform)
			{
				child.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
			}
			priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice+string.Empty);
			foreach (Transform child in priceRampeRight.transform)
			{
				child.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
			}
			setRampeSize();
			if(SceneManager.GetActiveScene().name == "newMap"){
				mainMapScript.setInAnimation(false);
			}else{
				mainMenuScript.setInAnimation(false);
			}
			inAnimation = false;
		}
	}

	public void setRampeSize(){
		// Caps each power at 100 and moves that buy button to y -10, so no further upgrade can be
		// pressed.
		if(powerRampeLeft >= 100){
			powerRampeLeft = 100;
			btBuyRampeLeft.transform.SetPositionY(-10f);
		}
		if(powerRampeRight >= 100){
			powerRampeRight = 100;
			btBuyRampeRight.transform.SetPositionY(-10f);
		}
		// Price grows with level: base 200, power 30 and rampeDivisor 20 give 200 * (1.5 + 1) =
		// 500, truncated to int.
		rampeLeftPrice = (int)(baseRampeLeftPrice * ((powerRampeLeft/paramManager.rampeDivisor) + 1));
		rampeRightPrice = (int)(baseRampeRightPrice * ((powerRampeRight/paramManager.rampeDivisor) + 1));
		// The bars scale to power/100, and both levels are saved so initShop reloads them.
		jaugeRampeLeft.transform.SetLocalScaleX(powerRampeLeft/100f);
		jaugeRampeRight.transform.SetLocalScaleX(powerRampeRight/100f);
		PlayerPrefs.SetFloat("powerRampeRight",powerRampeRight); 
		PlayerPrefs.SetFloat("powerRampeLeft",powerRampeLeft); 
		priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice+string.Empty);
		foreach (Transform child in priceRampeLeft.transform)
		{
			child.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
		}
		priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice+string.Empty);
		foreach (Transform child in priceRampeRight.transform)
		{
			child.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
		}
	}
	public void setFuelSize(){
		// Caps the fuel at 100, moves the fuel button to y -10 and shows "FULL" instead of a
		// price.
		if(fuelQuantity >= 100){
			fuelQuantity = 100;
			btFuel.transform.SetPositionY(-10f);
		}
		fuelPrice = baseFuelPrice * ((fuelQuantity/paramManager.fuelDivisor) + 1);
		if(fuelQuantity < 100){
			blocPriceFuel.GetComponent<GUIText>().text = arrangeNumber(fuelPrice+string.Empty);
		}else{
			blocPriceFuel.GetComponent<GUIText>().text = "FULL";
			
		}
		foreach (Transform child in blocPriceFuel.transform)
		{
			child.GetComponent<GUIText>().text = blocPriceFuel.GetComponent<GUIText>().text;
		}
		// The gauge scales vertically to fuelQuantity/100, and the level is saved for initShop to
		// reload.
		jaugeFuel.transform.SetLocalScaleY(fuelQuantity/100f);
		PlayerPrefs.SetFloat("fuelQuantity",fuelQuantity); 
		
	}
	/// <summary>
	/// Spawns nb coin prefabs at the coin bar's x and y with z set to 60, one every 0.05 seconds,
	/// each told to "launch" toward the pressed button. The final one-second wait only lengthens
	/// the coroutine.
	/// </summary>
	public IEnumerator moneyAnimation(int nb, GameObject ob){

		
		Vector3 pos = coinBarre.transform.position;
		pos.z = 60;
		for(int i = 0; i<nb;i++){
			GameObject temp = (GameObject)Instantiate ((GameObject)Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)),pos, Quaternion.identity);
			temp.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1f);
	}
	/// <summary>
	/// Same as moneyAnimation but with diamond prefabs, starting from "diamondBarre", which is
	/// looked up by name on every call.
	/// </summary>
	public IEnumerator diamondAnimation(int nb, GameObject ob){	
		Vector3 pos = GameObject.Find("diamondBarre").transform.position;
		pos.z = 60;
		for(int i = 0; i<nb;i++){
			GameObject temp = (GameObject)Instantiate ((GameObject)Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)),pos, Quaternion.identity);
			temp.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Turns each "|" into a line break: "a|b|c" becomes "a\nb\nc". A string without "|" comes back
	/// unchanged. str starts null, and concatenating null in C# yields the other string.
	/// </summary>
	public string textSplitter(string t){
		string[] strs = t.Split("|"[0]);
		string str = null;
		if(strs.Length > 1){
			for(int i = 0; i < strs.Length;i++){
				string dt = (string)strs[i];
				if(i > 0){
					str = str+"\n"+dt;
				}else{
					str += dt;
				}
			}
			return str;
		}
		return t;
	}
	/// <summary>
	/// Adds thousands commas by string length for four to seven characters: "1500" becomes "1,500",
	/// "25000" becomes "25,000", and "1250000" becomes "1,250000" and then "1,250,000". Other
	/// lengths are returned unchanged.
	/// </summary>
	public string arrangeNumber(string str){
		if(str.Length == 4){
			str = str.Insert(1, ",");
		}else if(str.Length == 5){
			str = str.Insert(2, ",");
		}else if(str.Length == 6){
			str = str.Insert(3, ",");
		}else if(str.Length == 7){
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
		return str;
	}
}
