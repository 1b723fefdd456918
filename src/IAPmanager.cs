/*
 * Sells and grants in-app products, using the GoogleIAB plugin on Android and a StoreKit
 * transaction observer on iOS. Start builds the SKU array from parameterManager.hashIAP, and the
 * item-list callbacks fill the price tables. buyItem stores the requested id in purchaseProduct
 * and then asks the store to purchase or consume it. The store callbacks (onPurchaseSuccessful,
 * onConsumeSuccessful, OnTransactionUpdated) end in actionAfterBuying, which grants the reward
 * named by purchaseProduct and then clears it, so that field must hold the right id whenever a
 * success callback arrives. A separate coroutine reads a remote XML file to switch promoMode and
 * the promoShop preference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Data;
using SA.Foundation.Templates;
using SA.iOS.StoreKit;
using System;

[Serializable]
public class IAPmanager: MonoBehaviour,ISN_iSKPaymentTransactionObserver{
	
	bool cameMakePayment;
	public string[] productIdentifiers;
	public string[] skus;
	/// <summary>
	/// Id of the purchase in progress. buyItem or UnlockProducts set it; onPurchaseSuccessful and
	/// actionAfterBuying read it; actionAfterBuying and the failure callbacks reset it to empty.
	/// </summary>
	public string purchaseProduct;
	parameterManager paramManager;
	public bool haveList;
	/// <summary>
	/// Product table from the store list callbacks; getHashItem hands it out only once haveList is
	/// true.
	/// </summary>
	private Hashtable productList;
	/// <summary>
	/// Per-product tables holding "price" and "symbol", keyed by product id and filled by itemList;
	/// onPurchaseSuccessful looks up purchaseProduct here.
	/// </summary>
	public Hashtable productListSeparate=new Hashtable();
	/// <summary>
	/// Owned product ids stored under the consecutive string keys "0","1",...; scanPurchase and
	/// addPurchase depend on that key scheme.
	/// </summary>
	private Hashtable hPurchased=new Hashtable();
	public bool noShop;
	public string IAPinGamePrice;
	public string androidKey;
	public bool isAndroid;
	bool isRestore;
	string deviseSymbol=string.Empty;
	public bool promoMode;
	public string dateEndPromo;
	
	// Use this for initialization
	public virtual void Start () {
		// Keeps this object, and the store callbacks sent to it, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			StartCoroutine(checkPromo());
		}
		// A GameObject named parameterManager carrying that component must exist when Start runs;
		// otherwise Find returns null and the cast line throws.
		GameObject mgrScript=GameObject.Find("parameterManager");
		paramManager=(parameterManager)mgrScript.GetComponent(typeof(parameterManager));
		Hashtable hash=paramManager.hashIAP;
		int total=hash.Count;
		productIdentifiers=new string[total];
		skus=new string[total];
		// hashIAP keys are read as the strings "0" to "total-1", and i+string.Empty builds each
		// key; for example, total 3 reads "0","1","2". A missing key leaves a null entry, and both
		// arrays receive the same ids.
		for(int i=0;i<total;i++){
			productIdentifiers[i]=(string)hash[i+string.Empty];
			skus[i]=(string)hash[i+string.Empty];
		}
		// The Android store is initialised, and isAndroid is set, only when the network is
		// reachable at Start.
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			GoogleIAB.init(androidKey);
			isAndroid=true;
		}

	}
	
	/// <summary>
	/// Unity passes false when the app resumes, so the promo state is fetched again on every return
	/// to the foreground while online.
	/// </summary>
	public virtual void OnApplicationPause(bool b){
		if(b==false){
			if(Application.internetReachability!=NetworkReachability.NotReachable){
				StartCoroutine(checkPromo());
			}
		}
	}
	
	
	
	/// <summary>
	/// Downloads the promo XML and reads the activate and endDate attributes of the first promo
	/// node. int.Parse throws if activate is missing or not an integer, which ends the coroutine
	/// before any promo state changes.
	/// </summary>
	public virtual IEnumerator checkPromo(){
		
		WWW onlineParameter=new WWW("http://www.promo-server.example/promoManager.xml");
		// Waits for the download to finish before reading its text.
		yield return onlineParameter;
		string promoData=onlineParameter.text;
		XMLParser parser=new XMLParser();
		XMLNode node=parser.Parse(promoData);
		string strPromoActivate=node.GetValue("promo>0>@activate");
		int PromoActivate= int.Parse(strPromoActivate);
		dateEndPromo=node.GetValue("promo>0>@endDate");
		print("PromoActivate "+PromoActivate+"    dateEndPromo "+dateEndPromo);
		// Only the value 1 starts the timeManager coroutine with the end date; any other value
		// turns promo off and stores promoShop as 0.
		if(PromoActivate==1){
			timeManager tManager=(timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
			StartCoroutine(tManager.checkInterval2(dateEndPromo));
		}else{
			promoMode=false;
			PlayerPrefs.SetInt("promoShop",0);
		}
	}
	
	



	/// <summary>
	/// A positive t turns promoMode on, while zero or negative turns it off and stores promoShop as
	/// 0. Either way, the main camera is told through SendMessage only when the active scene is
	/// newMap. Turning promo on does not write promoShop.
	/// </summary>
	public virtual void promoActivator(float t){
		
		
		UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

		if(t>0){
			promoMode=true;
		}else{
			promoMode=false;
			PlayerPrefs.SetInt("promoShop",0);
		}
		if(currentScene.name=="newMap"){
			Camera.main.SendMessage("activePromo",promoMode);
		}
	}







	
	/// Android
	public virtual void AndroidItemListRetrieved(Hashtable h){
		// Caches the price string of diamond_pack_5; it is null if that key is missing. Setting
		// haveList is what lets getHashItem return the table.
		productList=h;
		IAPinGamePrice=(string)productList["diamond_pack_5"];
		noShop=false;
		haveList=true;
	}
	
	
	public virtual void AndroidItemListPurchased(Hashtable h){
		// Replaces the whole owned table, so the incoming keys must follow the "0","1",... scheme
		// that scanPurchase reads.
		hPurchased=h;
	}
	
	
	public virtual void connectIAPandroid(){
		print("longueur liste item = "+skus.Length);
		// Queries the store for every SKU gathered in Start; skus is still null if this runs
		// before Start.
		GoogleIAB.queryInventory(skus);
	}
	
	
	public virtual void getItemList(){
		connectIAPandroid();
	}


	public virtual Hashtable getHashItem(){
		// Returns null until one of the list callbacks has set haveList.
		if(haveList){
			return productList;
		}else{
			return null;
		}
	}


	public virtual void itemListFailed(){
		// Marks the shop as unavailable; the next successful list callback clears the flag again.
		noShop=true;
	}


	public virtual void itemListRetrieved(Hashtable h){
		productList=h;
		// Does the same as AndroidItemListRetrieved.
		IAPinGamePrice=(string)productList["diamond_pack_5"];
		noShop=false;
		haveList=true;
	}



	/// <summary>
	/// Each value is a "price|currency" string. For example, "0.99|$" gives price "0.99" and symbol
	/// "$". A value without '|' throws at parts[1]. Hashtable.Add throws on a key that is already
	/// present, so calling this again with the same ids fails at the first repeat.
	/// </summary>
	public virtual void itemList(Hashtable h){
		foreach(var key in h.Keys){
			
			string data=(string)h[key];
			object[] parts=data.Split('|');
			string price=(string)parts[0];
			string devise=(string)parts[1];
			Hashtable transactionItem=new Hashtable();
			print("-------- identifier "+key+"    price "+price+"  currency "+devise);
			transactionItem.Add("price",price);
			transactionItem.Add("symbol",devise);
			productListSeparate.Add(key,transactionItem);
		}
	}

	
	

	public virtual void onConsumeSuccessful(){
		GameObject popup=GameObject.Find("popupManager");
		// Grants first, then shows infoIAP3; the popupManager lookup happens before the grant.
		actionAfterBuying();
		popup.SendMessage("setPopup","infoIAP3");
	}
	
	
	public virtual void onConsumeFailed(){
		GameObject popup=GameObject.Find("popupManager");
		// Clearing purchaseProduct keeps a later callback from granting this product.
		popup.SendMessage("setPopup","infoIAP2");
		purchaseProduct=string.Empty;
	}
	
	public virtual void onPurchaseFailed(){
		GameObject popup=GameObject.Find("popupManager");
		popup.SendMessage("setPopup","infoIAP2");
		// Uses the same infoIAP2 popup and reset as a failed consume.
		purchaseProduct=string.Empty;
	}
	
	
	public virtual void onPurchaseCancelled(){
		GameObject popup=GameObject.Find("popupManager");
		// Cancellation shows infoIAP5 rather than infoIAP2.
		popup.SendMessage("setPopup","infoIAP5");
		purchaseProduct=string.Empty;
	}
	
	
	
	public virtual void onPurchaseSuccessful(Hashtable h){
		
		bool consumed=false;
		
		GameObject popup=GameObject.Find("popupManager");
		// productID and signature come from the plugin's table, but the price lookup and the grant
		// use purchaseProduct, not productID.
		string isId=(string)h["productID"];
		string signature=(string)h["signature"];
		string originalJson=(string)h["originalJson"];
		

		
		// If itemList never stored this id, personalList is null and the next line throws, which
		// stops the grant.
		Hashtable personalList=(Hashtable)productListSeparate[purchaseProduct];
		String price=(string)personalList["price"];
		String devise=(string)personalList["symbol"];
		
		Hashtable hPurch=new Hashtable();
		print("price "+price+"   devise "+devise+"  identifier "+isId);
		hPurch.Add("productID",isId);
		hPurch.Add("price",price);
		hPurch.Add("devise",devise);
		hPurch.Add("identifier",purchaseProduct);
		hPurch.Add("signature",signature);
		hPurch.Add("order",isId);
		// Every successful purchase stores somethingBuy as 1.
		PlayerPrefs.SetInt("somethingBuy",1);

		consumed=true;

		if(consumed){

			// Equipment packs are not consumed, so the store keeps them owned and buyItem later
			// finds them through scanPurchase; they are granted right away.
			if(purchaseProduct=="pack_equipment_1" || purchaseProduct=="pack_equipment_2" || purchaseProduct=="pack_equipment_3" || purchaseProduct=="pack_equipment_4" || purchaseProduct=="pack_equipment_5" || purchaseProduct=="pack_equipment_6" || purchaseProduct=="pack_equipment_7" || purchaseProduct=="pack_equipment_8"){
				onConsumeSuccessful();
			}else{
					// Diamond packs are consumed first. The grant happens in onConsumeSuccessful,
					// while onConsumeFailed only clears purchaseProduct.
					GoogleIAB.consumeProduct(purchaseProduct);
			}
		}else{
			popup.SendMessage("setPopup","infoIAP2");
			purchaseProduct=string.Empty;
		}
	}
	
	
	public virtual void test(){
		
	}


	public virtual void actionAfterBuying(){
		
		// Dispatches on purchaseProduct. An id not matched by any case grants nothing but is still
		// cleared at the end.
		List<string> list=new List<string>();
		List<String> list4=new List<String>();
		List<String> list3=new List<String>();
		List<String> list5=new List<String>();
		
		
		switch(purchaseProduct){

		case "diamond_pack_sales_1":
			// Sales packs 1–4 give the same amounts as regular packs 1–4: 30, 50, 100 and 250,
			// sent to the main camera along with an analytics event.
			Camera.main.SendMessage("setDiamondNoAnimation",30);
			var analyticsEvent8=GameObject.Find("unityAnalytics");
			analyticsEvent8.SendMessage("customEvent","buy_diamond_pack_sales_1");
			break;
		case "diamond_pack_sales_2":
			Camera.main.SendMessage("setDiamondNoAnimation",50);
			var analyticsEvent9=GameObject.Find("unityAnalytics");
			analyticsEvent9.SendMessage("customEvent","buy_diamond_pack_sales_2");
			break;
		case "diamond_pack_sales_3":
			Camera.main.SendMessage("setDiamondNoAnimation",100);
			var analyticsEvent10=GameObject.Find("unityAnalytics");
			analyticsEvent10.SendMessage("customEvent","buy_diamond_pack_sales_3");
			break;
		case "diamond_pack_sales_4":
			Camera.main.SendMessage("setDiamondNoAnimation",250);
			var analyticsEvent11=GameObject.Find("unityAnalytics");
			analyticsEvent11.SendMessage("customEvent","buy_diamond_pack_sales_4");
			break;
		
		
		
			
		case "diamond_pack_1":
			Camera.main.SendMessage("setDiamondNoAnimation",30);
			var analyticsEvent=GameObject.Find("unityAnalytics");
			analyticsEvent.SendMessage("customEvent","buy_diamond_pack_1");
			break;
		case "diamond_pack_2":
			Camera.main.SendMessage("setDiamondNoAnimation",50);
			var analyticsEvent2=GameObject.Find("unityAnalytics");
			analyticsEvent2.SendMessage("customEvent","buy_diamond_pack_2");
			break;
		case "diamond_pack_3":
			Camera.main.SendMessage("setDiamondNoAnimation",100);
			var analyticsEvent3=GameObject.Find("unityAnalytics");
			analyticsEvent3.SendMessage("customEvent","buy_diamond_pack_3");
			break;
		case "diamond_pack_4":
			Camera.main.SendMessage("setDiamondNoAnimation",250);
			var analyticsEvent4=GameObject.Find("unityAnalytics");
			analyticsEvent4.SendMessage("customEvent","buy_diamond_pack_4");
			break;
		case "diamond_pack_5":
			// Pack 5 gives 10 and sends it to the GameObject named Sprite rather than the main
			// camera; if no such object exists, Find returns null and this line throws.
			GameObject.Find("Sprite").SendMessage("setDiamondNoAnimation",10);
			var analyticsEvent5=GameObject.Find("unityAnalytics");
			analyticsEvent5.SendMessage("customEvent","buy_diamond_pack_5");
			break;
		
			
			//PACK EQUIPMENT
		case "pack_equipment_1":
			// Each equipment pack unlocks one item in each of three categories. If the item's flag
			// preference is 0, the name is appended to the comma-separated bought list and the
			// flag is set to 1, so granting the pack again adds no duplicate entry.
			if(PlayerPrefs.GetInt("planeur.ballonpingu")==0){
				// When the stored list is empty, Split returns a single empty string, so the new
				// name is joined after an empty entry.
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("ballonpingu");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.ballonpingu",1);
				// In these cases betterItem_0 goes with planeur items, betterItem_2 with luges and
				// betterItem_4 with boosts. The level is raised only when the current value is at
				// or below the pack's level: a stored 0 becomes 1, while a stored 4 stays 4.
				if(PlayerPrefs.GetInt("betterItem_0")<=1){
					PlayerPrefs.SetInt("betterItem_0",1);
				}
			}
			if(PlayerPrefs.GetInt("luges.vieuxressort")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("vieuxressort");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.vieuxressort",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=2){
					PlayerPrefs.SetInt("betterItem_2",2);
				}
			}
			if(PlayerPrefs.GetInt("boosts.bombonnedair")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("bombonnedair");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.bombonnedair",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=1){
					PlayerPrefs.SetInt("betterItem_4",1);
				}
			}
			// The equipment icons are refreshed only when the active scene is newMap.
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
			
		case "pack_equipment_2":
			// Pack 2 sets level 3, then 1, then 3, so a luge level already above 1 is left
			// unchanged.
			if(PlayerPrefs.GetInt("planeur.planeurrafistole")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("planeurrafistole");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.planeurrafistole",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=3){
					PlayerPrefs.SetInt("betterItem_0",3);
				}
			}
			if(PlayerPrefs.GetInt("luges.plancheenbois")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("plancheenbois");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.plancheenbois",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=1){
					PlayerPrefs.SetInt("betterItem_2",1);
				}
			}
			if(PlayerPrefs.GetInt("boosts.lartificier")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("lartificier");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.lartificier",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=3){
					PlayerPrefs.SetInt("betterItem_4",3);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
			
		case "pack_equipment_3":
			if(PlayerPrefs.GetInt("planeur.parachute")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("parachute");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.parachute",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=5){
					PlayerPrefs.SetInt("betterItem_0",5);
				}
			}
			if(PlayerPrefs.GetInt("luges.bobsleighneuf")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("bobsleighneuf");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.bobsleighneuf",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=5){
					PlayerPrefs.SetInt("betterItem_2",5);
				}
			}
			if(PlayerPrefs.GetInt("boosts.sugarrushrocket")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("sugarrushrocket");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.sugarrushrocket",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=6){
					PlayerPrefs.SetInt("betterItem_4",6);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
			
		case "pack_equipment_4":
			if(PlayerPrefs.GetInt("planeur.toupiedesairs")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("toupiedesairs");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.toupiedesairs",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=8){
					PlayerPrefs.SetInt("betterItem_0",8);
				}
			}
			if(PlayerPrefs.GetInt("luges.bumpator")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("bumpator");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.bumpator",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=4){
					PlayerPrefs.SetInt("betterItem_2",4);
				}
			}
			if(PlayerPrefs.GetInt("boosts.missileamateur")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("missileamateur");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.missileamateur",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=5){
					PlayerPrefs.SetInt("betterItem_4",5);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
			
		case "pack_equipment_5":
			if(PlayerPrefs.GetInt("planeur.simpleplaneur")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("simpleplaneur");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.simpleplaneur",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=9){
					PlayerPrefs.SetInt("betterItem_0",9);
				}
			}
			if(PlayerPrefs.GetInt("luges.boombox")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("boombox");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.boombox",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=6){
					PlayerPrefs.SetInt("betterItem_2",6);
				}
			}
			if(PlayerPrefs.GetInt("boosts.potninja")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("potninja");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.potninja",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=7){
					PlayerPrefs.SetInt("betterItem_4",7);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
			
		case "pack_equipment_6":
			if(PlayerPrefs.GetInt("planeur.trikeleger")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("trikeleger");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.trikeleger",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=10){
					PlayerPrefs.SetInt("betterItem_0",10);
				}
			}
			if(PlayerPrefs.GetInt("luges.batmobile")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("batmobile");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.batmobile",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=8){
					PlayerPrefs.SetInt("betterItem_2",8);
				}
			}
			if(PlayerPrefs.GetInt("boosts.jetdevapeur")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("jetdevapeur");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.jetdevapeur",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=8){
					PlayerPrefs.SetInt("betterItem_4",8);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
			
		case "pack_equipment_7":
			if(PlayerPrefs.GetInt("planeur.ailefurtive")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("ailefurtive");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.ailefurtive",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=12){
					PlayerPrefs.SetInt("betterItem_0",12);
				}
			}
			// Packs 4 and 7 unlock the same luge at level 4, so whichever is granted second skips
			// this block because the flag is already 1.
			if(PlayerPrefs.GetInt("luges.bumpator")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("bumpator");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.bumpator",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=4){
					PlayerPrefs.SetInt("betterItem_2",4);
				}
			}
			if(PlayerPrefs.GetInt("boosts.boosterslateraux")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("boosterslateraux");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.boosterslateraux",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=10){
					PlayerPrefs.SetInt("betterItem_4",10);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
		case "pack_equipment_8":
			if(PlayerPrefs.GetInt("planeur.mariochute")==0){
				list=new List<string>(PlayerPrefs.GetString("planeursBought").Split(','));
				list.Add("mariochute");
				PlayerPrefs.SetString("planeursBought",ObjectsTools.Join(list,","));
				PlayerPrefs.SetInt("planeur.mariochute",1);
				if(PlayerPrefs.GetInt("betterItem_0")<=13){
					PlayerPrefs.SetInt("betterItem_0",13);
				}
			}
			// Packs 3 and 8 share this luge and its level 5 in the same way.
			if(PlayerPrefs.GetInt("luges.bobsleighneuf")==0){
				list3=new List<String>(PlayerPrefs.GetString("lugesBought").Split(','));
				list3.Add("bobsleighneuf");
				PlayerPrefs.SetString("lugesBought",ObjectsTools.Join(list3,","));
				PlayerPrefs.SetInt("luges.bobsleighneuf",1);
				if(PlayerPrefs.GetInt("betterItem_2")<=5){
					PlayerPrefs.SetInt("betterItem_2",5);
				}
			}
			if(PlayerPrefs.GetInt("boosts.roquettethor")==0){
				list4=new List<String>(PlayerPrefs.GetString("boostsBought").Split(','));
				list4.Add("roquettethor");
				PlayerPrefs.SetString("boostsBought",ObjectsTools.Join(list4,","));
				PlayerPrefs.SetInt("boosts.roquettethor",1);
				if(PlayerPrefs.GetInt("betterItem_4")<=9){
					PlayerPrefs.SetInt("betterItem_4",9);
				}
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="newMap"){
				Camera.main.SendMessage("setIconeStuff");
			}
			break;
		}
		
		
		
		
		// Once cleared here, a repeated callback cannot grant again; any caller that needs the id
		// must read it before this call.
		purchaseProduct=string.Empty;
	}
	
		
		/// <summary>
		/// Scans the keys "0" to "Count-1" in order. For example, with {"0":"a","1":"b"},
		/// scanPurchase("b") returns true at i=1; an id stored under any other key is never seen.
		/// </summary>
		public virtual bool scanPurchase(string t){
			
			for(int i=0;i<hPurchased.Count;i++){
				string product=(string)hPurchased[string.Empty+i];
				print("is purchase = "+product);
				if(product==t){
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// A new id is stored under the key equal to the current Count (with Count 2 it goes under
		/// "2"), which keeps the keys consecutive; an id already present is not added again.
		/// </summary>
		public virtual void addPurchase(string t){
			bool find=false;
			for(int i=0;i<hPurchased.Count;i++){
				string product=(string)hPurchased[string.Empty+i];
				print("is purchase = "+product);
				if(product==t){
					find=true;
				}
			}
			if(!find){
				hPurchased.Add(string.Empty+hPurchased.Count,t);
			}
		}



	
	public virtual void buyItem(string s){
		
		bool find=false;
		bool consumed=false;
		GameObject popup=GameObject.Find("popupManager");
		
		// Set before any store call so that the success callbacks know what to grant.
		purchaseProduct=s;
		
		
		switch(purchaseProduct){
		
		// An owned diamond pack has not been consumed yet, so it is consumed instead of bought
		// again, and the grant follows in onConsumeSuccessful.
		case "diamond_pack_1":
			find=scanPurchase("diamond_pack_1");
			if(find){
				consumed=true;
			}
			break;
			
		case "diamond_pack_2":
			find=scanPurchase("diamond_pack_2");
			if(find){
				consumed=true;
			}
			break;
		case "diamond_pack_3":
			find=scanPurchase("diamond_pack_3");
			if(find){
				consumed=true;
			}
			break;
		case "diamond_pack_4":
			find=scanPurchase("diamond_pack_4");
			if(find){
				consumed=true;
			}
			break;
		case "diamond_pack_5":
			find=scanPurchase("diamond_pack_5");
			if(find){
				consumed=true;
			}
			break;
			
		case "pack_equipment_1":
			// An owned equipment pack is granted again with the success popup, and the method
			// returns without contacting the store.
			find=scanPurchase("pack_equipment_1");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "pack_equipment_2":
			find=scanPurchase("pack_equipment_2");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "pack_equipment_3":
			find=scanPurchase("pack_equipment_3");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "pack_equipment_4":
			find=scanPurchase("pack_equipment_4");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "pack_equipment_5":
			find=scanPurchase("pack_equipment_5");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "pack_equipment_6":
			find=scanPurchase("pack_equipment_6");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "pack_equipment_7":
			find=scanPurchase("pack_equipment_7");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
		case "pack_equipment_8":
			find=scanPurchase("pack_equipment_8");
			if(find){
				popup.SendMessage("setPopup","infoIAP3");
				actionAfterBuying();
				return;
			}
			break;
			
		case "diamond_pack_sales_1":
			find=scanPurchase("diamond_pack_sales_1");
			if(find){
				consumed=true;
			}
			break;
		case "diamond_pack_sales_2":
			find=scanPurchase("diamond_pack_sales_2");
			if(find){
				consumed=true;
			}
			break;
		case "diamond_pack_sales_3":
			find=scanPurchase("diamond_pack_sales_3");
			if(find){
				consumed=true;
			}
			break;
		case "diamond_pack_sales_4":
			find=scanPurchase("diamond_pack_sales_4");
			if(find){
				consumed=true;
			}
			break;
		}

		// This point is reached by diamond packs, by equipment packs that are not owned, and by
		// any unmatched id, which goes straight to purchaseProduct.
		popup.SendMessage("setPopup","infoIAP1");
		if(consumed){
			GoogleIAB.consumeProduct(s);
		}else{
			GoogleIAB.purchaseProduct(s);
		}
	}



	// Implementation of Apple IOS
	 public void OnTransactionUpdated(ISN_SKPaymentTransaction transaction) {
			// StoreKit observer callback. Purchased goes to UnlockProducts, and Failed shows a
			// cancel or failure popup and then finishes the transaction. Purchasing and Deferred
			// do nothing, so those transactions stay in the queue.
			Debug.Log("transaction JSON: " + JsonUtility.ToJson(transaction));
			
			
			Debug.Log("OnTransactionComplete: " + transaction.ProductIdentifier);
			Debug.Log("OnTransactionComplete: state: " + transaction.State);
			
			
			switch (transaction.State)
			{
			case ISN_SKPaymentTransactionState.SKPaymentTransactionStatePurchasing:
				break;
			case ISN_SKPaymentTransactionState.SKPaymentTransactionStatePurchased:
				UnlockProducts(transaction);
				break;
			case ISN_SKPaymentTransactionState.SKPaymentTransactionStateDeferred:
				break;
			case ISN_SKPaymentTransactionState.SKPaymentTransactionStateFailed:
				
				
				Debug.Log("Transaction failed, code: " +  transaction.Error.Code);
				Debug.Log("Transaction failed, description: " +  transaction.Error.Message);
				
				// A payment-cancelled code shows infoIAP5 through onPurchaseCancelled; every other
				// error shows infoIAP2.
				if(transaction.Error.Code == (int)ISN_SKError.SKErrorPaymentCancelled) {
					onPurchaseCancelled();
					
				} else {
					onPurchaseFailed();
				}
				
				// Finishing removes the failed transaction from the StoreKit queue, so it is not
				// delivered again.
				ISN_SKPaymentQueue.FinishTransaction(transaction);
				
				break;
			}
			
			
			// Only for logging; it repeats the error details after the switch has acted.
			if (transaction.State == ISN_SKPaymentTransactionState.SKPaymentTransactionStateFailed) {
				Debug.Log("Error code: " + transaction.Error.Code + "\n" + "Error description:" + transaction.Error.Message);
			} else {
				Debug.Log("product " + transaction.ProductIdentifier + " state: " + transaction.State.ToString());
			}
		}
		
		
		public void OnTransactionRemoved(ISN_SKPaymentTransaction result) {
			
		}
		
		/// <summary>
		/// Returning true lets purchases started from the App Store proceed into the payment queue.
		/// </summary>
		public bool OnShouldAddStorePayment(ISN_SKProduct result) {
			return true;
		}
		
		/// <summary>
		/// Only logs the outcome; nothing here grants products.
		/// </summary>
		public void OnRestoreTransactionsComplete(SA_Result result) {
			if(result.IsSucceeded){
				Debug.Log("Restore Compleated");
			} else {
				Debug.Log("Error: " + result.Error.Code + " message: " + result.Error.Message);
			}
		}
	
	


	void UnlockProducts(ISN_SKPaymentTransaction transaction) {

	// Shows the success popup before the grant runs.
	GameObject popup=GameObject.Find("popupManager");
	popup.SendMessage("setPopup","infoIAP3");

	// Overwrites whatever buyItem stored, so the grant follows the id reported by StoreKit.
	purchaseProduct=transaction.ProductIdentifier;

	actionAfterBuying();
		// Runs after the grant; if actionAfterBuying throws, the transaction stays unfinished in
		// the queue.
		ISN_SKPaymentQueue.FinishTransaction(transaction);
}
	
}
