/*
 * Loads the game's tuning data and on-screen texts from one XML document and keeps them in fields
 * and Hashtables for other scripts to read. Start picks the XML source (the online copy if enabled
 * and reachable, otherwise the bundled resource), stores it in strData, then calls parseShopData
 * once per section in a fixed order and sets allLoaded at the end. Every text passes through the
 * localization manager found in Start, so that lookup must come before any parsing.
 * checkAffordable and the getters read the tables filled by parsing, and together with PlayerPrefs
 * they work out how many shop items the player could buy.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class parameterManager : MonoBehaviour{

	/// <summary>
	/// Set in Start from the scene object named "localizationManager"; parseShopData calls it for
	/// every displayed string, so parsing before Start runs would dereference null.
	/// </summary>
	private localizationManager locaManager;
	
	/// <summary>
	/// Holds the raw XML text; Start overwrites any value set in the inspector with the online or
	/// bundled copy.
	/// </summary>
	public string shopData;
	/// <summary>
	/// Copy of shopData that every parseShopData call reparses and that getParameter returns.
	/// </summary>
	private string strData;
	
	//shop category
	private Hashtable hashShopItem = new Hashtable();
	
	//content
	private Hashtable hashPlaneurs = new Hashtable();
	/// <summary>
	/// Like hashPlaneurs above, these per-category tables are keyed by the item's position as a
	/// string ("0", "1", ...), which is the key scheme checkAffordable walks with i+"" up to Count.
	/// </summary>
	private Hashtable hashPuppets = new Hashtable();
	private Hashtable hashLuges = new Hashtable();
	private Hashtable hashBonus = new Hashtable();
	private Hashtable hashBoosts = new Hashtable();
	private Hashtable hashHelps = new Hashtable();
	/// <summary>
	/// The three nemo sets are parsed like planeurs, luges and boosts; their items also go into the
	/// matching all-category tables, so asset names must not repeat across the paired sets.
	/// </summary>
	private Hashtable hashNemoA = new Hashtable();
	private Hashtable hashNemoB = new Hashtable();
	private Hashtable hashNemoC = new Hashtable();
	private Hashtable hashCostumes = new Hashtable();
	/// <summary>
	/// IAP product ids read from the IAP section, keyed "0", "1", ... in document order.
	/// </summary>
	public Hashtable hashIAP = new Hashtable();
	/// <summary>
	/// Upsell packs keyed by their iapID attribute; each value is a Hashtable with texte, id,
	/// asset, item and an int money.
	/// </summary>
	public Hashtable hashUpsell = new Hashtable();
	/// <summary>
	/// Tutorial shop texts keyed "0", "1", ...; getShopData hands this out under the name
	/// "tutoShop", not "tutorial_shop".
	/// </summary>
	private Hashtable hashTutoShop = new Hashtable();
	/// <summary>
	/// Tip texts keyed "0", "1", ..., with '|' already turned into line breaks by textSplitter.
	/// </summary>
	private Hashtable hashTips = new Hashtable();
	public string ituneID;
	//parameter
	public bool getDataOnline;
	/// <summary>
	/// Read from shop_fuel inside the shop-item loop, so it is set by whichever shop category with
	/// at least one item is parsed first.
	/// </summary>
	public float fuelPrice;
	/// <summary>
	/// Left and right ramp prices, parsed from the shop_rampe section.
	/// </summary>
	public int rampeLeftPrice;
	public int rampeRightPrice;
	/// <summary>
	/// rampeDivisor and fuelDivisor are both read from the same shop_fuel
	/// priceMultiplicatorPerLevel attribute.
	/// </summary>
	public int rampeDivisor;
	public int fuelDivisor;
	/// <summary>
	/// Scoreboard gain ratios, parsed as floats from the scoreboard section.
	/// </summary>
	public float ratioGainDistance;
	public float ratioGainVitesse;
	public float ratioGainAltitude;
	public float ratioGainTime;
	public float ratioGainDestruction;
	public float dropratePeche;
	public float dropRateWithBonus;
	/// <summary>
	/// gamespeed, revive price and mini-game price are root attributes of gameParameter, reread on
	/// every shop-category parse.
	/// </summary>
	public int gamespeed;
	public int priceReviveInGame;
	public int priceReplayMiniGame;
	
	public string textFacebook1;
	public string textFacebook2;
	public string inviteMessage;
	public string textFacebookPremiereConnection;
	public string textFacebookPremierPartage;
	public string textFacebookInvite;
	/// <summary>
	/// Facebook reward amounts parsed as ints from the textFacebook element's giftConnection,
	/// giftInvite and giftShare attributes.
	/// </summary>
	public int giftConnection;
	public int giftInvite;
	public int giftShare;
	
	public string buyText;
	public string equipText;
	public string desequipText;
	
	public string textTapote;
	public string textTutoFuel;
	public string textTutoRampe;
	public string textTutoPuppet;
	public string textTutoPeche;
	public string textGift;
	
	/// <summary>
	/// Set to true only after the last section (timer) has been parsed; anything that reads the
	/// tables should wait for it.
	/// </summary>
	public bool allLoaded;
	
	/// <summary>
	/// Spin-wheel rates parsed as floats from the spin section; dropRateRevive and
	/// dropRateSpinDiamond below come from the same section but as ints.
	/// </summary>
	public float dropRateWin;
	public float dropRateVeryGoodWin;
	public float dropRateFatWin;
	public float dropRateWinTicket;
	public float dropRateVeryGoodWinTicket;
	public float dropRateFatWinTicket;
	
	/// <summary>
	/// Multipliers for the three in-game booster offers, read from shopBoosterIG.
	/// </summary>
	public float multiplicateurBooster1;
	public float multiplicateurBooster2;
	public float multiplicateurBooster3;
	
	/// <summary>
	/// True only when the chartboost active attribute is exactly "true"; any other value, including
	/// different casing, leaves it false.
	/// </summary>
	public bool chartboostOn;
	/// <summary>
	/// Number of counted calls to showPub after which currentTries wraps back to 0.
	/// </summary>
	public int chartboostNbTries;
	/// <summary>
	/// Counter advanced by showPub; it starts at 0 and is never saved.
	/// </summary>
	private int currentTries;
	
	/// <summary>
	/// Bounds read from the dailyGift minRand and maxRand attributes; how they are used happens
	/// outside this class.
	/// </summary>
	public int dailygiftMin;
	public int dailygiftMax;
	
	/// <summary>
	/// IAP status messages; each passes through textSplitter, so '|' in the XML becomes a line
	/// break.
	/// </summary>
	public string textIAP1;
	public string textIAP2;
	public string textIAP3;
	public string textIAP4;
	public string textIAP5; //annulation
	
	public string textRateMe;
	public string titleRateMe;
	

	public string urlNews;
	public string urlGoodies;
	
	/// <summary>
	/// Localized shop category titles from categorie_shop.
	/// </summary>
	public string catPlaneur;
	public string catLuge;
	public string catPuppet;
	public string catBonus;
	public string catBoost;
	
	/// <summary>
	/// Localized scoreboard labels; textRampe is filled from the rampe section instead.
	/// </summary>
	public string textDistance;
	public string textVitesseMax;
	public string textAltitudeMax;
	public string textDureeVol;
	public string textDestruction;
	public string textTotal;
	public string textHautfait;
	public string textRampe;
	
	/// <summary>
	/// Localized spin result texts, one per outcome.
	/// </summary>
	public string textSpinPerdu;
	public string textSpinLittleGold;
	public string textSpinMediumGold;
	public string textSpinBigGold;
	public string textSpinHeart;

	public string textShopIG;
	public string textPartageAchievement;
	
	/// <summary>
	/// In-game booster offers keyed "0", "1", "2"; the parse loop reads exactly three items,
	/// whatever the XML holds.
	/// </summary>
	public Hashtable hashTitleShopIG = new Hashtable();
	public Hashtable hashDescrShopIG = new Hashtable();
	public Hashtable hashPriceShopIG = new Hashtable();
	
	//gain bonus
	public int killMammouth;
	/// <summary>
	/// Gains and drop values from the gainBonus section, all parsed as ints.
	/// </summary>
	public int killMammouthWithBonus;
	public int killAlbatros;
	public int dropBidon;
	public int dropBidonBonus;
	
	//active category
	private Hashtable hashAllPlaneurs = new Hashtable();
	/// <summary>
	/// Like hashAllPlaneurs above, these all-category tables are keyed by asset name and merge two
	/// item sets each: planeurs with nemo_a, luges with nemo_b, bonus with costumes, boosts with
	/// nemo_c; puppets stands alone.
	/// </summary>
	private Hashtable hashAllPuppets = new Hashtable();
	private Hashtable hashAllLuges = new Hashtable();
	private Hashtable hashAllBonus = new Hashtable();
	private Hashtable hashAllBoosts = new Hashtable();
	
	/// <summary>
	/// Map hotspots keyed by hotspot name; each value holds name, path (int), posInPath, posX, posY
	/// (floats), title and descr.
	/// </summary>
	public Hashtable hashMap = new Hashtable();
	
	public string unlockAll;
	/// <summary>
	/// unlockAll and mapPathLength are kept as the raw attribute strings, unparsed.
	/// </summary>
	public string mapPathLength;
	/// <summary>
	/// Money spots keyed by spot name, each a Hashtable with name and an int gain.
	/// </summary>
	public Hashtable hashMapMoney = new Hashtable();
	/// <summary>
	/// The memory, pickaxe and casino tables are keyed by attribute name (gainPiece, textWin, ...)
	/// with int, float or string values.
	/// </summary>
	public Hashtable hashMemory = new Hashtable();
	public Hashtable hashPickaxe = new Hashtable();
	public Hashtable hashCasino = new Hashtable();
	/// <summary>
	/// Coin packs keyed "0", "1", ...; each value is an object[] of {price, gain}, both boxed ints.
	/// </summary>
	public Hashtable hashPackPiece = new Hashtable();
	
	/// <summary>
	/// Spin and albatros diamond rates are parsed as ints, unlike the float spin drop rates above.
	/// </summary>
	public int dropRateRevive;
	public int dropRateAblatrosDiamond;
	public int dropRateSpinDiamond;
	public string textSpinDiamond;
	
	/// <summary>
	/// Delays read as floats from the timer section.
	/// </summary>
	public float timerPickaxeDelay;
	public float timerShovelDelay;
	public float timerCasinoDelay;
	public float timerParentGiftDelay;
	public float timerVideoDiamondDelay;
	public int likeReward;
	
	/// <summary>
	/// Keeps this object alive across scene loads, so the parsed data stays available after the
	/// first scene is left.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(gameObject); 	
	}
	
	/// <summary>
	/// Unity passes false when the application resumes, so the badge clearing runs on each resume.
	/// </summary>
	void OnApplicationPause(bool b){
		if(!b)clearBadgeNotification();
	}
	
	public void clearBadgeNotification(){
	}

	/// <summary>
	/// Coroutine: it may wait on the download, then parses one section per step, so the fields fill
	/// over several frames before allLoaded is set.
	/// </summary>
	IEnumerator Start () {
	
		
		// GameObject.Find returns null when no object has this name, and the GetComponent call
		// would then throw; a localizationManager object must already exist in the scene.
		GameObject obLocaManager = GameObject.Find("localizationManager");
		locaManager = (localizationManager)obLocaManager.GetComponent(typeof(localizationManager));
	
		clearBadgeNotification();
		
		// Downloads only when online loading is enabled and the device reports some network
		// reachability; otherwise the bundled XML/gameParameter text asset is used.
		if(getDataOnline && (Application.internetReachability != NetworkReachability.NotReachable)){
			WWW onlineParameter = new WWW("https://www.studio-host.example/files/monkey/LearnToFlyTemp/gameParameter.xml");
			// Yielding the WWW suspends Start until the request finishes, whether it succeeds or
			// fails.
			yield return onlineParameter;
			
			shopData=onlineParameter.text;
			// A reply under 100 characters, including the empty text of a failed request, is
			// treated as unusable and replaced by the bundled copy.
			if(shopData.Length<100){
				TextAsset localParameter = (TextAsset)Resources.Load("XML/gameParameter",typeof(TextAsset));
				shopData=localParameter.text;
			}
			// This message is logged even when the fallback above replaced the downloaded text.
			print("ONLINE DATA GETTED");
		}else{
			TextAsset localParameter = (TextAsset)Resources.Load("XML/gameParameter",typeof(TextAsset));
			shopData=localParameter.text;
		}
		
		// From here on, parseShopData reads strData, not shopData.
		strData=shopData;
		// Each call reparses the whole document, and yielding its returned string makes Unity
		// resume the coroutine on a later frame, spreading the work. Each section must be parsed
		// only once: Hashtable.Add throws on a duplicate key, so a second call for the same type
		// would fail.
		yield return parseShopData("planeurs");
		yield return parseShopData("nemo_a");
		yield return parseShopData("nemo_b");
		yield return parseShopData("nemo_c");
		yield return parseShopData("costumes");
		yield return parseShopData("puppets");
		yield return parseShopData("luges");
		// rampe, scoreboard and the later sections take the dedicated branches of parseShopData;
		// the item categories above it take the shop-item branch.
		yield return parseShopData("rampe");
		yield return parseShopData("bonus");
		yield return parseShopData("boosts");
		yield return parseShopData("scoreboard");
		yield return parseShopData("peche");
		yield return parseShopData("help");
		yield return parseShopData("shop_text");
		yield return parseShopData("textInGame");
		yield return parseShopData("tutorial_shop");
		yield return parseShopData("tutorial_fuel");
		yield return parseShopData("tutorial_rampe");
		yield return parseShopData("tutorial_puppet");
		yield return parseShopData("tutorial_peche");
		yield return parseShopData("shopBoosterIG");
		yield return parseShopData("spin");
		yield return parseShopData("dailyGift");
		yield return parseShopData("chartboost");
		yield return parseShopData("textIAP");
		yield return parseShopData("textRateMe");
		yield return parseShopData("categorie_shop");
		yield return parseShopData("tips");
		yield return parseShopData("gainBonus");
		yield return parseShopData("IAP");
		yield return parseShopData("upsellPack");
		yield return parseShopData("map");
		yield return parseShopData("memory");
		yield return parseShopData("pickaxe");
		yield return parseShopData("casino");
		yield return parseShopData("packCoin");
		yield return parseShopData("timer");
		
		// Signals to other scripts that every section above has been stored.
		allLoaded=true;
	}
	
	/// <summary>
	/// Returns the XML text that was actually parsed; it is null until Start has picked a source.
	/// </summary>
	public string getParameter(){
		return strData;
	}
	
	/// <summary>
	/// Counts the not-yet-owned items in one category that the player's money or diamond balance in
	/// PlayerPrefs can pay for after the promo discount, capped at 99. Only items whose id is
	/// greater than the stored betterItem_&lt;category&gt; value count; unknown types give 0.
	/// </summary>
	public int checkAffordable(string t){
		
		bool isAllCategory=false;
		int currentCategory=0;
		int currentShopMoney=0;
		int currentItemAffordable=0;
		Hashtable currentHash = null;
		
		// Pairs each item set with a category number used in the betterItem_ key; sibling sets
		// share one number (planeurs and nemo_a 0, luges and nemo_b 2, bonus and costumes 3,
		// boosts and nemo_c 4).
		switch(t){
			case "planeurs":
				currentHash=hashPlaneurs;
				currentCategory=0;
				break;
			case "nemo_a":
				currentHash=hashNemoA;
				currentCategory=0;
				break;
			case "puppets":
				currentHash=hashPuppets;
				currentCategory=1;
				break;
			case "luges":
				currentHash=hashLuges;
				currentCategory=2;
				break;
			case "nemo_b":
				currentHash=hashNemoB;
				currentCategory=2;
				break;
			case "bonus":
				currentHash=hashBonus;
				currentCategory=3;
				// Writes -1 as a side effect of every "bonus" check, so any bonus item with id 0
				// or more passes the id test below.
				PlayerPrefs.SetInt("betterItem_"+currentCategory,-1);
				break;
			case "boosts":
				currentHash=hashBoosts;
				currentCategory=4;
				break;
			case "nemo_c":
				currentHash=hashNemoC;
				currentCategory=4;
				break;
			case "costumes":
				currentHash=hashCostumes;
				currentCategory=3;
				break;
			// "all" is the sum of the five shop categories; an unknown type returns 0, because no
			// table is picked.
			case "all":
				return checkAffordable("planeurs")+checkAffordable("puppets")+checkAffordable("luges")+checkAffordable("bonus")+checkAffordable("boosts");
		}
		
		// isAllCategory is never set to true here, so only a null table (unknown type) skips the
		// loop.
		if(!isAllCategory && currentHash!=null){
			for(int i=0;i<currentHash.Count;i++){
				// Items are fetched by keys "0" to Count-1, matching how parseShopData stores
				// them; the casts require every shop-item field to be present with the types set
				// during parsing.
				Hashtable ht = (Hashtable)currentHash[i+""];
				string saveName = (string)ht["saveName"];
				string asset = (string)ht["asset"];
				int price = (int)ht["price"];
				int promo = (int)ht["promo"];
				string diam = (string)ht["diamond"];
				
				
				// price/100 is integer division: price 1000 with promo 25 gives 10*25 = 250
				// removed, so the item costs 750.
				float rem = Mathf.Floor((price/100)*promo);
				price=(int)(price-rem);
				
				bool isOmega=true;
				// An item whose asset is "omega" counts only once the bonus.omega PlayerPrefs
				// value is at least 1.
				if(PlayerPrefs.GetInt("bonus.omega")<1 && asset=="omega")isOmega=false;
				
				// A saveName value of 1 or more in PlayerPrefs marks the item as owned, so it is
				// skipped.
				if(PlayerPrefs.GetInt(saveName)<1 && isOmega){
					currentShopMoney=PlayerPrefs.GetInt("money");
					int currentDiamond = PlayerPrefs.GetInt("diamond");
					int itemId=(int)ht["id"];
					
					// GetInt returns 0 for a missing key, so an item with id 0 passes this test
					// only when the stored value is negative, as the bonus case sets.
					if(itemId>PlayerPrefs.GetInt("betterItem_"+currentCategory)){
						// Only the exact string "false" means the item costs money; any other
						// isDiamond value, including a missing one, checks the diamond balance.
						if(diam=="false"){
							if(currentShopMoney>=price)
								currentItemAffordable++;
						}else{
							if(currentDiamond>=price)
								currentItemAffordable++;
						}
					}
				}
			}
		}
		// Caps the count at 99.
		if(currentItemAffordable>99)currentItemAffordable=99;
		return currentItemAffordable;
	}
	
	public string parseShopData(string type){
		
		XMLParser xmlParser = new XMLParser();
		// A fresh parser and tree are built on every call, so each of the many calls made by Start
		// reparses the whole document.
		XMLNode xmlNode = xmlParser.Parse(strData);
		
		// Any type not on this list, including an unrecognised one, is treated as a shop item
		// category read from the shop_<type> element.
		if(type!="timer" && type!="packCoin" && type!="casino" && type!="pickaxe" && type!="memory" && type!="map" && type!="upsellPack" && type!="IAP" && type!="gainBonus" && type!="tips" && type!="categorie_shop" && type !="textRateMe" && type!="textIAP" && type!="dailyGift" && type!="chartboost" && type!="shopBoosterIG" && type!="spin" && type!="rampe" && type!="scoreboard" && type!="peche" && type!="help" && type!="shop_text" && type!="textInGame" && type!="tutorial_shop" && type!="tutorial_fuel" && type!="tutorial_rampe" && type!="tutorial_puppet" && type!="tutorial_peche"){

			// hashShopItem is emptied here but nothing in this class fills or reads it.
			hashShopItem.Clear();

			// The Facebook texts and the root game parameters are reread on every shop-category
			// call; the values stay the same because the source XML does not change.
			textFacebook1 = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@text1"));
			textFacebook2 = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@text2"));
			inviteMessage = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@inviteMessage"));
			textPartageAchievement = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@textPartageAchievement"));
			
			textFacebookPremiereConnection = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@textFirstConnection"));
			string gift1 = xmlNode.GetValue("gameParameter>0>textFacebook>0>@giftConnection");
			giftConnection = UnityBuiltins.parseInt(gift1);
			string gift2 = xmlNode.GetValue("gameParameter>0>textFacebook>0>@giftInvite");
			giftInvite = UnityBuiltins.parseInt(gift2);
			string gift3 = xmlNode.GetValue("gameParameter>0>textFacebook>0>@giftShare");
			giftShare = UnityBuiltins.parseInt(gift3);
			textFacebookPremierPartage = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@textShare"));
			textFacebookInvite = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>textFacebook>0>@textInvite"));
			
			string gs = xmlNode.GetValue("gameParameter>0>@gamespeed");
			priceReviveInGame = UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>@revivePrice"));
			priceReplayMiniGame = UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>@miniGamePrice"));
			gamespeed = UnityBuiltins.parseInt(gs);
			likeReward = UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>@likeReward"));
			urlNews = xmlNode.GetValue("gameParameter>0>@urlNews");
			urlGoodies = xmlNode.GetValue("gameParameter>0>@urlGoodies");
			
			// The nb attribute sets how many item elements are read; the loop reparses it on each
			// test.
			string nb = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>@nb");
			string fuelType = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>@type");
			

			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
				Hashtable itemHash = new Hashtable();

				string name = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@name"));
				string assetName = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@assetName");
				
				
				string isDiamond = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@isDiamond");

				
				Hashtable statItem = new Hashtable();
				
				// Reads the category-specific stats into statItem: floats for planeurs, nemo_a,
				// puppets, luges and nemo_b, ints for boosts and nemo_c. bonus gets an empty
				// statItem, and costumes, or any other type, gets no statItem key at all.
				switch (type){
					case "planeurs":
						string sed = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@poids");
						float poids = UnityBuiltins.parseFloat(sed);				
						string fl = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@flottaison");
						float flot = UnityBuiltins.parseFloat(fl);
						string v = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@vitesse");
						float vitesse = UnityBuiltins.parseFloat(v);
						string prop = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@propulsion");
						float propulsion = UnityBuiltins.parseFloat(prop);
						string t = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@type");
						
						statItem.Add("poids",poids);
						statItem.Add("flottaison",flot);
						statItem.Add("vitesse",vitesse);
						statItem.Add("propulsion",propulsion);
						statItem.Add("type",t);
						itemHash.Add("statItem",statItem);
						break;
					case "nemo_a":
						string npoids = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@poids");
						float nvpoids = UnityBuiltins.parseFloat(npoids);				
						string nfl = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@flottaison");
						float nflot = UnityBuiltins.parseFloat(nfl);
						string nv = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@vitesse");
						float nvitesse = UnityBuiltins.parseFloat(nv);
						string np = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@propulsion");
						float npropulsion = UnityBuiltins.parseFloat(np);
						string nt = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@type");
						
						statItem.Add("poids",nvpoids);
						statItem.Add("flottaison",nflot);
						statItem.Add("vitesse",nvitesse);
						statItem.Add("propulsion",npropulsion);
						statItem.Add("type",nt);
						itemHash.Add("statItem",statItem);
						break;
					case "puppets":
						string sp = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@explosion");
						float pe = UnityBuiltins.parseFloat(sp);
						statItem.Add("explosion",pe);
						itemHash.Add("statItem",statItem);
						break;
					case "luges":
						string ps = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@projection");
						float p2 = UnityBuiltins.parseFloat(ps);
						string r = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@rebond");
						float rebond = UnityBuiltins.parseFloat(r);
						statItem.Add("projection",p2);
						statItem.Add("rebond",rebond);
						itemHash.Add("statItem",statItem);
						break;
					case "nemo_b":
						string nps = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@projection");
						float np2 = UnityBuiltins.parseFloat(nps);
						string nr = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@rebond");
						float nrebond = UnityBuiltins.parseFloat(nr);
						statItem.Add("projection",np2);
						statItem.Add("rebond",nrebond);
						itemHash.Add("statItem",statItem);
						break;
					case "bonus":			
						itemHash.Add("statItem",statItem);
						break;
					case "boosts":
						string bm = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@multiplier");
						int multi = UnityBuiltins.parseInt(bm);
						string br = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@recycle");
						int recycle = UnityBuiltins.parseInt(br);
						string boso = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@oneshot");
						int oneshot = UnityBuiltins.parseInt(boso);
						statItem.Add("multiplier",multi);
						statItem.Add("recycle",recycle);
						statItem.Add("oneshot",oneshot);
						itemHash.Add("statItem",statItem);
						break;
					case "nemo_c":
						string nbm = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@multiplier");
						int nmulti = UnityBuiltins.parseInt(nbm);
						string nbr = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@recycle");
						int nrecycle = UnityBuiltins.parseInt(nbr);
						string nboso = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@oneshot");
						int noneshot = UnityBuiltins.parseInt(nboso);
						statItem.Add("multiplier",nmulti);
						statItem.Add("recycle",nrecycle);
						statItem.Add("oneshot",noneshot);
						itemHash.Add("statItem",statItem);
						break;
				}
				// Fields common to every item; saveName and id feed the ownership and betterItem
				// checks in checkAffordable.
				string saveName = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@savedName");
				string promo = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@promo");
				int itemId = UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@id"));
				itemHash.Add("name",name);
				itemHash.Add("asset",assetName);
				itemHash.Add("diamond",isDiamond);
				itemHash.Add("saveName",saveName);
				// promo is stored as an int percentage, as checkAffordable expects.
				itemHash.Add("promo",(UnityBuiltins.parseInt(promo)));
				itemHash.Add("id",itemId);
				string p = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">@price");
				int price = UnityBuiltins.parseInt(p);
				itemHash.Add("price",price);
				// Descriptions come from the description element's text, localized and then split
				// on '|' into lines.
				string d = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>shop_"+type+">0>item>"+j+">description>0>_text")));
				itemHash.Add("description",d);
				
				// Each item goes into its own set by index and into the shared all-category table
				// by asset name; two items with the same asset name in one merged table would make
				// Add throw.
				switch (type){
					case "planeurs":
						hashPlaneurs.Add(j+"",itemHash);	
						hashAllPlaneurs.Add(assetName,itemHash);
						break;
					case "puppets":
						hashPuppets.Add(j+"",itemHash);
						hashAllPuppets.Add(assetName,itemHash);
						break;
					case "luges":
						hashLuges.Add(j+"",itemHash);
						hashAllLuges.Add(assetName,itemHash);
						break;
					case "bonus":
						hashBonus.Add(j+"",itemHash);
						hashAllBonus.Add(assetName,itemHash);
						break;
					case "boosts":
						hashBoosts.Add(j+"",itemHash);
						hashAllBoosts.Add(assetName,itemHash);
						break;
					case "nemo_a":
						hashNemoA.Add(j+"",itemHash);
						hashAllPlaneurs.Add(assetName,itemHash);
						break;
					case "nemo_b":
						hashNemoB.Add(j+"",itemHash);
						hashAllLuges.Add(assetName,itemHash);
						break;
					case "nemo_c":
						hashNemoC.Add(j+"",itemHash);
						hashAllBoosts.Add(assetName,itemHash);
						break;
					case "costumes":
						hashCostumes.Add(j+"",itemHash);
						hashAllBonus.Add(assetName,itemHash);
						break;
				}	
				
				// Runs once per item, so fuelPrice and fuelDivisor are only set when the category
				// has at least one item.
				string fuel = xmlNode.GetValue("gameParameter>0>shop_fuel>0>@price");
				fuelPrice = UnityBuiltins.parseFloat(fuel);
				
				string fd = xmlNode.GetValue("gameParameter>0>shop_fuel>0>@priceMultiplicatorPerLevel");
				fuelDivisor = UnityBuiltins.parseInt(fd);
			}
			return "done";
		}else if(type=="gainBonus"){//get
			
			
			// Mammouth, albatros and bidon values are ints; the later checkAffordable-style
			// lookups do not use them.
			string kill1 = xmlNode.GetValue("gameParameter>0>"+type+">0>@killMammouth");
			string kill2 = xmlNode.GetValue("gameParameter>0>"+type+">0>@killMammouthWithBonus");
			string kill3 = xmlNode.GetValue("gameParameter>0>"+type+">0>@killAlbatros");
			string kill4 = xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateBidon");
			string kill5 = xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateBidonBonus");
			dropRateAblatrosDiamond = UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateAblatrosDiamond"));
			
			killMammouth = UnityBuiltins.parseInt(kill1);
			killMammouthWithBonus = UnityBuiltins.parseInt(kill2);
			killAlbatros = UnityBuiltins.parseInt(kill3);
			
			dropBidon = UnityBuiltins.parseInt(kill4);
			dropBidonBonus = UnityBuiltins.parseInt(kill5);
			
		}else if(type=="rampe"){
			
			string rampe = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>@priceleft");
			rampeLeftPrice = UnityBuiltins.parseInt(rampe);
			
			string rampe2 = xmlNode.GetValue("gameParameter>0>shop_"+type+">0>@priceright");
			rampeRightPrice = UnityBuiltins.parseInt(rampe2);
			
			// The ramp divisor comes from the fuel section's multiplier attribute, not from
			// shop_rampe.
			string fd = xmlNode.GetValue("gameParameter>0>shop_fuel>0>@priceMultiplicatorPerLevel");
			rampeDivisor = UnityBuiltins.parseInt(fd);
			
			textRampe = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>shop_"+type+">0>@text"));
			return "done";
			
		}else if(type=="scoreboard"){//get
			
			
			string ratio1 = xmlNode.GetValue("gameParameter>0>"+type+">0>@ratioGainDistance");
			string ratio2 = xmlNode.GetValue("gameParameter>0>"+type+">0>@ratioGainVitesse");
			string ratio3 = xmlNode.GetValue("gameParameter>0>"+type+">0>@ratioGainAltitude");
			string ratio4 = xmlNode.GetValue("gameParameter>0>"+type+">0>@ratioGainTime");
			string ratio5 = xmlNode.GetValue("gameParameter>0>"+type+">0>@ratioGainDestruction");
			
			ratioGainDistance = UnityBuiltins.parseFloat(ratio1);
			ratioGainVitesse = UnityBuiltins.parseFloat(ratio2);
			ratioGainAltitude = UnityBuiltins.parseFloat(ratio3);
			ratioGainTime = UnityBuiltins.parseFloat(ratio4);
			ratioGainDestruction = UnityBuiltins.parseFloat(ratio5);
			textDistance = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textDistance"));
			textVitesseMax = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textVitesseMax"));
			textAltitudeMax = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textAltitudeMax"));
			textDureeVol = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textDureeVol"));
			textDestruction = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textDestruction"));
			textTotal = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textTotal"));
			return "done";
			
		}else if(type=="peche"){//get
		
			// Fishing drop rates, normal and with bonus, parsed as floats.
			string peche = xmlNode.GetValue("gameParameter>0>"+type+">0>@droprate");
			string pecheBonus = xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateWithBonus");
			dropratePeche = UnityBuiltins.parseFloat(peche);
			dropRateWithBonus = UnityBuiltins.parseFloat(pecheBonus);
			
		}else if(type=="shop_text"){//get
		
			// Button labels for buy, equip and unequip.
			buyText = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@buy"));
			equipText = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@equip"));
			desequipText = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@desequip"));
			
		}else if(type=="categorie_shop"){//get
		
			catPlaneur = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@planeurs"));
			catLuge = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@luges"));
			catPuppet = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@puppets"));
			catBonus = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@bonus"));
			catBoost = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@boosts"));
			
		}else if(type=="textInGame"){//get
		
			// Localized tap-to-start and gift texts.
			textTapote = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textStartTap"));
			textGift = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textGift"));
			
		}else if(type=="textIAP"){//get
		
			// IAP texts are both localized and split on '|' into lines.
			textIAP1 = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@purchaseProgress")));
			textIAP2 = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@purchaseFailed")));
			textIAP3 = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@purchaseDone")));
			textIAP4 = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@erreurGenerique")));
			textIAP5 = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@annulation")));
		}else if(type=="help"){//get
		
			// Help texts are keyed by each helpText element's type attribute, so two entries with
			// the same type would make Add throw.
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>@nb");
			
			
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
			
				string str = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>helpText>"+j+">_text")));
				string t = xmlNode.GetValue("gameParameter>0>"+type+">0>helpText>"+j+">@type");
			
				hashHelps.Add(t,str);
			}
		}else if(type=="IAP"){//get
		
			
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>@nb");
			
			
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
			
				// IAP ids are stored as raw text, neither localized nor split.
				string str = xmlNode.GetValue("gameParameter>0>"+type+">0>iapID>"+j+">_text");
			
				hashIAP.Add(j+"",str);
			}
		}else if(type=="upsellPack"){//get
		
			
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>@nb");
			
			// Entries are keyed by iapID; money is parsed as an int, while items stays the raw
			// string.
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
				string str = xmlNode.GetValue("gameParameter>0>"+type+">0>upsell>"+j+">_text");
				string iapId = xmlNode.GetValue("gameParameter>0>"+type+">0>upsell>"+j+">@iapID");
				string namePicture = xmlNode.GetValue("gameParameter>0>"+type+">0>upsell>"+j+">@namePicture");
				string items = xmlNode.GetValue("gameParameter>0>"+type+">0>upsell>"+j+">@items");
				string money = xmlNode.GetValue("gameParameter>0>"+type+">0>upsell>"+j+">@money");
				
				Hashtable upsellHash = new Hashtable();
				
				upsellHash.Add("texte",str);
				upsellHash.Add("id",iapId);
				upsellHash.Add("asset",namePicture);
				upsellHash.Add("item",items);
				upsellHash.Add("money",UnityBuiltins.parseInt(money));
				
				hashUpsell.Add(iapId,upsellHash);
			}
		}else if(type=="tips"){//get
		
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>@nb");
			
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
			
				// Tips are localized and split on '|', and stored by position.
				string str = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>item>"+j+">_text")));
				
				hashTips.Add(j+"",str);
			}
		}else if(type=="tutorial_shop"){//get
		
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>@nb");
			
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
			
				// Tutorial shop texts are stored by position and later returned by
				// getShopData("tutoShop").
				string str = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>tutoText>"+j+">_text")));
				
				hashTutoShop.Add(j+"",str);
			}
			
		}else if(type=="tutorial_fuel"){//get
			// Each single-text tutorial reads the _text of its element, then localizes and splits
			// it.
			textTutoFuel=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>_text")));
		}else if(type=="tutorial_rampe"){//get
			textTutoRampe=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>_text")));
		}else if(type=="tutorial_peche"){//get
			textTutoPeche=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>_text")));
			
		}else if(type=="tutorial_puppet"){//get
			textTutoPuppet=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>_text")));
			
		}else if(type=="textRateMe"){//get
		
			// Rate-me title and body, localized but not split.
			textRateMe = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@text"));
			titleRateMe = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@title"));
			
		}else if(type=="spin"){//get
		
			// The two diamond and revive rates are ints; the six win rates are floats.
			textSpinDiamond = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@winDiamondText"));
			dropRateSpinDiamond=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateDiamond"));
			dropRateRevive=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateRevive"));
			dropRateWin=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateWin"));
			dropRateVeryGoodWin=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateVeryGoodWin"));
			dropRateFatWin=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateFatWin"));
			dropRateWinTicket=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateWinTicket"));
			dropRateVeryGoodWinTicket=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateVeryGoodWinTicket"));
			dropRateFatWinTicket=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropRateFatWinTicket"));
			textSpinPerdu = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@loseText"));
			textSpinLittleGold = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@winLittleGoldText"));
			textSpinMediumGold = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@winMediumGoldText"));
			textSpinBigGold = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@winBigGoldText"));
			textSpinHeart = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@winHeartText"));
			
		}else if(type=="shopBoosterIG"){//get
		
			// Title and three multipliers for the in-game booster shop.
			textShopIG = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@titleText"));
			
			string mul1 = xmlNode.GetValue("gameParameter>0>"+type+">0>@multiplicateur1");
			string mul2 = xmlNode.GetValue("gameParameter>0>"+type+">0>@multiplicateur2");
			string mul3 = xmlNode.GetValue("gameParameter>0>"+type+">0>@multiplicateur3");
			
			multiplicateurBooster1 = UnityBuiltins.parseFloat(mul1);
			multiplicateurBooster2 = UnityBuiltins.parseFloat(mul2);
			multiplicateurBooster3 = UnityBuiltins.parseFloat(mul3);

			// The count is fixed at three here, with no nb attribute, and the results fill the
			// three ShopIG tables under the same "0", "1", "2" keys.
			for(int j=0;j<3;j++){
			
				string str = locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>item>"+j+">@name"));
				string p = xmlNode.GetValue("gameParameter>0>"+type+">0>item>"+j+">@price");
				int price = UnityBuiltins.parseInt(p);
				string desc = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>item>"+j+">_text")));
				
				hashTitleShopIG.Add(""+j,str);
				hashDescrShopIG.Add(""+j,desc);
				hashPriceShopIG.Add(""+j,price);
			}
		}else if(type=="chartboost"){//get
		
			// Only the exact string "true" turns the feature on; nbTriesBeforePub sets how many
			// counted showPub calls make up one cycle.
			string active = xmlNode.GetValue("gameParameter>0>"+type+">0>@active");
			
			string nbt = xmlNode.GetValue("gameParameter>0>"+type+">0>@nbTriesBeforePub");
			chartboostNbTries = UnityBuiltins.parseInt(nbt);
			
			if(active=="true"){
				chartboostOn=true;
			}else{
				chartboostOn=false;
			}
		}else if(type=="dailyGift"){//get
		
			// Daily gift bounds parsed as ints.
			string min = xmlNode.GetValue("gameParameter>0>"+type+">0>@minRand");
			string max = xmlNode.GetValue("gameParameter>0>"+type+">0>@maxRand");
			
			dailygiftMin = UnityBuiltins.parseInt(min);
			dailygiftMax = UnityBuiltins.parseInt(max);
		}else if(type=="map"){//get
		
			// Map settings come first, then the hotspot list, then the money spot list, each with
			// its own nb count.
			mapPathLength=xmlNode.GetValue("gameParameter>0>"+type+">0>@pathLength");
			unlockAll=xmlNode.GetValue("gameParameter>0>"+type+">0>@unlockAll");
			
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>@nb");
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
			
				Hashtable ht = new Hashtable();
				
				string name = xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@name");
				string path = xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@path");
				// Path index is an int; position along the path and x/y are floats.
				int p = UnityBuiltins.parseInt(path);
				string posPath = xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@posInPath");
				float pos = UnityBuiltins.parseFloat(posPath);
				string xPos = xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@xPos");
				float xp = UnityBuiltins.parseFloat(xPos);
				string yPos = xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@yPos");
				float yp = UnityBuiltins.parseFloat(yPos);
				// Title and description are localized and split on '|'.
				string title = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@title")));
				string descr = textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+j+">@description")));
				ht.Add("name",name);
				ht.Add("path",p);
				ht.Add("posInPath",pos);
				ht.Add("posX",xp);
				ht.Add("posY",yp);
				ht.Add("title",title);
				ht.Add("descr",descr);
				// Keyed by hotspot name, so names must be unique in the list.
				hashMap.Add(name,ht);
			}
			
			
			// Money spots use their own nb count and are keyed by spot name, so names must be
			// unique.
			string nbMoney = xmlNode.GetValue("gameParameter>0>"+type+">0>listSpotMoney>0>@nb");
			for(int j=0;j<UnityBuiltins.parseInt(nbMoney);j++){
				Hashtable ht = new Hashtable();
				string name = xmlNode.GetValue("gameParameter>0>"+type+">0>listSpotMoney>0>spot>"+j+">@name");
				int gain = UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>listSpotMoney>0>spot>"+j+">@gain"));
				ht.Add("name",name);
				ht.Add("gain",gain);
				hashMapMoney.Add(name,ht);
			}
		}else if(type=="memory"){//get
			// Memory game values go into hashMemory under their attribute names; both texts are
			// localized and split.
			int gainPiece=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainPiece"));
			int gainTasPiece=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainTasPiece"));
			int gainCoffre=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainCoffre"));
			int gainTicket=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainTicket"));
			string textWin=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textWin")));
			string textLose=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textLose")));
			
			hashMemory.Add("gainPiece",gainPiece);
			hashMemory.Add("gainTasPiece",gainTasPiece);
			hashMemory.Add("gainCoffre",gainCoffre);
			hashMemory.Add("gainTicket",gainTicket);
			hashMemory.Add("textWin",textWin);
			hashMemory.Add("textLose",textLose);
		}else if(type=="casino"){//get
			// Casino values go into hashCasino under their attribute names.
			int gainPiece=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainPiece"));
			int gainBourse=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainBourse"));
			int gainCoffre=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainCoffre"));
			int gainDiamond=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainDiamond"));
			string textWin=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textWin")));
			
			hashCasino.Add("gainPiece",gainPiece);
			hashCasino.Add("gainBourse",gainBourse);
			hashCasino.Add("gainCoffre",gainCoffre);
			hashCasino.Add("gainDiamond",gainDiamond);
			hashCasino.Add("textWin",textWin);
		}else if(type=="pickaxe"){//get
			int gainPiece=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainPiece"));
			int gainCoffre=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>@gainCoffre"));
			// The pickaxe timer and drop rates are floats, and the gains are ints, all stored
			// under their attribute names.
			float timer=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@timer"));
			
			float dropPiece=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropPiece"));
			float dropCoffre=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropCoffre"));
			float dropTicket=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropTicket"));
			float dropThermo=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropThermo"));
			float dropPlume=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropPlume"));
			float dropSeche=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@dropSeche"));
			
			string textWin=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textWin")));
			string textLose=textSplitter(locaManager.getTextLocalized(xmlNode.GetValue("gameParameter>0>"+type+">0>@textLose")));
			
			hashPickaxe.Add("gainPiece",gainPiece);
			hashPickaxe.Add("gainCoffre",gainCoffre);
			hashPickaxe.Add("timer",timer);
			hashPickaxe.Add("dropPiece",dropPiece);
			hashPickaxe.Add("dropCoffre",dropCoffre);
			hashPickaxe.Add("dropTicket",dropTicket);
			hashPickaxe.Add("dropThermo",dropThermo);
			hashPickaxe.Add("dropPlume",dropPlume);
			hashPickaxe.Add("dropSeche",dropSeche);
			hashPickaxe.Add("textWin",textWin);
			hashPickaxe.Add("textLose",textLose);
		}else if(type=="packCoin"){//get
			string nb = xmlNode.GetValue("gameParameter>0>"+type+">0>@nb");
			for(int j=0;j<UnityBuiltins.parseInt(nb);j++){
				int price=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>pack>"+j+">@price"));
				int gain=UnityBuiltins.parseInt(xmlNode.GetValue("gameParameter>0>"+type+">0>pack>"+j+">@gain"));
				// Stores each pack as a two-element array: index 0 is the price, index 1 is the
				// gain.
				object[] cho ={price,gain};
				hashPackPiece.Add(""+j,cho);
			}
		}else if(type=="timer"){//get
			// Delays in whatever unit the XML gives; they are parsed as floats with no conversion.
			timerPickaxeDelay=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@pickaxe"));
			timerShovelDelay=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@shovel"));
			timerParentGiftDelay=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@parentGift"));
			timerVideoDiamondDelay=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@videoDiamond"));
			timerCasinoDelay=UnityBuiltins.parseFloat(xmlNode.GetValue("gameParameter>0>"+type+">0>@casino"));
		}
		// Sections that don't return "done" above end here with an empty string; Start yields
		// either value the same way.
		return "";
	}
	
	/// <summary>
	/// Returns the asset-name-keyed table for a main category; it includes the paired nemo or
	/// costume items. Any other name throws.
	/// </summary>
	public Hashtable getAllObjectFromCategory(string type){
		switch (type){
		case "planeurs":
			return hashAllPlaneurs;
		case "puppets":
			return hashAllPuppets;
		case "luges":
			return hashAllLuges;
		case "bonus":
			return hashAllBonus;
		case "boosts":
			return hashAllBoosts;
		}
		throw new System.Exception("Category not existed "+type);
	}
	
	
	/// <summary>
	/// Returns the index-keyed table for a single item set or text list; the tutorial shop list is
	/// asked for as "tutoShop". Any other name throws.
	/// </summary>
	public Hashtable getShopData(string type){
		switch (type){
			case "planeurs":
				return hashPlaneurs;
			case "puppets":
				return hashPuppets;
			case "luges":
				return hashLuges;
			case "bonus":
				return hashBonus;
			case "boosts":
				return hashBoosts;
			case "help":
				return hashHelps;
			case "tutoShop":
				return hashTutoShop;
			case "tips":
				return hashTips;
			case "nemo_a":
				return hashNemoA;
			case "nemo_b":
				return hashNemoB;
			case "nemo_c":
				return hashNemoC;
			case "costumes":
				return hashCostumes;
		}
		throw new System.Exception("ShopData not existed "+type);
	}
	
	/// <summary>
	/// Turns '|' separators into line breaks, so "a|b|c" becomes "a\nb\nc"; text with no '|' is
	/// returned unchanged. A null argument throws at Split.
	/// </summary>
	public string textSplitter(string t){
		
		char[] barib = {'|'};
		object[] lines = t.Split(barib);
		
		string newLineText=null;
		if(lines.Length>1){
			for (int i = 0; i < lines.Length; i++){
				string line = (string)lines[i];
				if (i > 0){
					newLineText = newLineText + "\n" + line;
				}else{
					// newLineText starts as null, and concatenating null with a string yields just
					// that string, so the first segment carries no leading break.
					newLineText += line;
				}
			}
			return newLineText;
		}else{
			return t;
		}
		
	}

	/// <summary>
	/// Does nothing when the feature is off or the call is not counted; otherwise it advances
	/// currentTries.
	/// </summary>
	public void showPub(bool counted){
		
		if(!chartboostOn)
			return;
		
		if(!counted){
			return;
		}
		// With chartboostNbTries at 3, counted calls move the counter to 1, then 2, then back to 0
		// on the third call.
		currentTries++;
		if(currentTries==chartboostNbTries){
			currentTries=0;
		}
	}
}
