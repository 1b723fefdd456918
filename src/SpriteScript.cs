/*
 * Part of a Unity component for a launch-and-fly game. It turns upgrade stats stored as
 * comma-separated PlayerPrefs strings into flight tuning values, sets up the booster fuel gauge
 * and button, and applies owned in-game boosters. It also keeps the money and diamond totals,
 * mirroring each into a GUIText and its children and saving it to PlayerPrefs. applyStatItem
 * assigns absolute values that addBonusEffect then scales, so addBonusEffect must run after it or
 * the booster effects are overwritten. setFuel reads isOneshotBooster, which applyStatItem sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static UnityScript.Lang.UnityBuiltins;


[System.Serializable]public partial class SpriteScript : MonoBehaviour {

	public GameObject obJoystick;
	public Joystick joy;

	private int maxDistance, maxVitesse, maxAltitude, maxDestruction, maxVol;
	private bool maxDistanceRecord, maxVitesseRecord, maxAltitudeRecord, maxDestructionRecord, maxVolRecord;
	/// <summary>
	/// One flag per destruction slot; setArDestruction sets an entry to 1, and nothing shown resets
	/// it.
	/// </summary>
	private int[] arDestruction = new int[]{0,0,0,0,0};
	private int currentMaxDistance, currentMaxAltitude, currentMaxVitesse, currentTime, currentMaxDistanceAnalytics, currentMaxAltitudeAnalytics, currentMaxVitesseAnalytics, currentTimeAnalytics;

	public bool accelerometre;
	private bool onRampe = true;
	private troughtThing trought;

	/// <summary>
	/// Starts true; Awake sets it to true again.
	/// </summary>
	private bool inAnimation = true;

	public GameObject HEART, missionSystem;
	public missionSystem missionSystemScript;

	public GameObject btMission, btPause, btJump, FXJump, btBoost;
	public Texture2D btBoostUnpressed, btBoostPressed;
	private bool onJump;

	private bool bonusLaunch;

	public GameObject btPlus;
	private bool onPlus;

	public GameObject btPlusDiamond;
	private bool onPlusDiamond;



	public GameObject blocDistance, objectCibleur, blocPropeller, blocBoost;
	private GameObject UIaiguille, blocUI, altimetre, warningAltitude;
	public GameObject barLaunch, barPower, maxPower;

	public GameObject blocHeat, aiguilleHeat, materialFondHeat;

	public GameObject finger,pingu;

	private float statExplosion ,statRebond;



	public string currentVector = "right";
	public Transform Tground;
	public GameObject decor;
	public ground groundElement;

	public GameObject spritePivot;

	public bool fly;

	public bool dead;

	private bool fixeSprite= false;
	public GameObject rampe;
	public Transform pivot, spriteFixation;

	// prise en charge de la vitesse

	public float speed;
	public float slideVirtualSpeed;
	private float speedXpropulseur;
	public float maxSpeed = 150f;

	// prise en charge du fly

	public float altitude;
	private float verticalSpeed;

	private float startTimeInFly, timeInFly, pauseTimeInFly;

	/// <summary>
	/// These defaults only hold until applyStatItem, which replaces them with values derived from
	/// the stats.
	/// </summary>
	private float rotationFactor = 0.3f;
	private float freinageVertical = 2.618f;
	private float accelerationVertical = 3.14159f;
	private float freinageConstant = 0.01f;
	public float gravity = -8f;

	//prise en charge des collisions

	private bool onGround = false;
	private bool onPreGround = false;
	private bool onMyBack = false;

	//prise en charge paramètre objet

	public GameObject plane;
	public GameObject boosterObject, bonusObject;
	private List<GameObject> boosterFxObject = new List<GameObject>();
	public GameObject slider;


	//prise en charge des éléments


	public string flyType= "planeur"; // choix entre wing et planeur et cerf volant
	public string oldFlyType;
	public bool withBooster= true;
	public bool withSlider= true;

	/// <summary>
	/// applyStatItem recomputes sliderPower and boosterPower; boosterPower becomes the raw
	/// multiplier stat in one-shot mode.
	/// </summary>
	public float sliderPower= 2f;
	public float boosterPower= 0.2f;
	/// <summary>
	/// setFuel forces this to 100 in one-shot mode and to 0 without a booster; addBonusEffect may
	/// divide fuelComsuption.
	/// </summary>
	public float fuelQuantity = 10f;
	public float fuelComsuption= 0.5f;
	public GameObject jaugeBooster;

	public float propellerQuantity = 100f;
	public float propellerPower = 1.6f;
	public string propellerSide = "up";
	public float launchPower = 1.5f;
	public TextMesh propellerText;

	public Transform speedFX;

	private bool useBooster;

	private float addMore = 0;

	//gestion de l'argent recolté

	public int money =0;
	public int diamond =0;
	public GameObject diamondText;
	public GameObject compteurMoney;
	/// <summary>
	/// Read and written by the money methods; its child objects receive the same text.
	/// </summary>
	private GameObject moneyText;

	// gestion du text

	public GUIText altText;
	public GUIText speedText;
	public GUIText distText;

	// prise en charge de la rampe de lancement

	public GameObject leftPillar;
	public Collider leftWallPillar;
	public GameObject rightPillar;
	public GameObject tremplin;
	/// <summary>
	/// rampeSize is added directly into launchPower, so with the default 12 the launch power is at
	/// least 13.
	/// </summary>
	public float leftPillarHeight, rightPillarHeight, rampeSize = 12;

	//divers

	GameObject smokePouf;
	bool inWater = false;

	public bool inPause = false;
	GameObject pauseScreen;
	private bool onPause = false;


	object[] arStuff;

	public GameObject gfxPuppet;

	public GameObject achievementManagerOB;
	public achievementManager achievManager;


	public int startSlideDistance, endSlideDistance;

	int rotateSide = 0, currentRotation = 0, nbFlip = 0, nbBackFlip = 0;

	GameObject actionManager;
	parameterManager paramManager;
	popupManager popManager;
	IAPmanager inAppManager;

	private bool inHelpScreen;
	private string activeHelp;
	private List<string> arListHelp = new List<string>();
	private bool helpInClose=false, onCloseHelp;
	private GameObject btCloseHelp;

	private sliding slidingFX;


	public GameObject txtTapote;

	private float boosterHeat=0; 
	private float maxHeat = 100;
	private float heatPower = 1;

	private float statRecycle;
	private int statOneshot;
	private float oneshotTimer=0;
	private bool isOneshotBooster;

	private int fuelAddedPerBidon = 10;

	public GameObject frottement;
	private GameObject objFrottement;

	public int nbSpinCard = 1;

	private float missionSystemPosX, btPausePosY, blocDistanceY, blocUIX;

	private Vector3 btBoostPos;

	private bool waitingLaunchTime=false;

	private string sideSlide ;

	public GameObject pilierSpin;

	private int helpBoostPart=0;

	int haveBooster0, haveBooster1, haveBooster2;
	public Texture2D[] textureBoosterIG;
	/// <summary>
	/// Count of booster icons already placed; it sets each icon's x offset and is never reset here,
	/// so repeated calls keep shifting later icons.
	/// </summary>
	int currentBonus;

	private float statPoids, statFlottaison, statVitesse, statPropulsion, statRadioactivite, statProjection, statMultiplier;

	private GameObject obSol;
	private string deathType;

	private GameObject endStory;

	private int slideUpdating=0;

	//variable de la boutique
	public bool filondor, magnetGold, doubleGold, moreAlbatros, lessMammouth, mammouthCash, swimmingMoney, moreFuel, tripleCoinDestruction, goldenTicket, panicButton, jerricane,
	costumePanda, costumeTroll, costumePig, costumeSuper, costumeDodo, costumeSushi;
	private float depthSwim = 0;

	bool reviveUsed =false;
	public AudioClip[] soundTab;

	private List<int> distanceAchievementFly = new List<int>(), distanceAchievementFlyInvert = new List<int>(), distanceAchievementSlide = new List<int>(), distanceAchievementSlideInvert = new List<int>();


	bool popupReviveHere;
	public GameObject popupRevive;
	public GameObject btYesRevive, btNoRevive;
	public GUIText reviveNb;

	public GameObject popupReviveNoHeart;
	public GameObject btYesReviveNoHeart, btNoReviveNoHeart;
	public GUIText priceRevive;
	private bool onBtYesReviveNoHeart, onBtNoReviveNoHeart;

	public GameObject popupReviveIAP;
	public GameObject btYesReviveIAP, btNoReviveIAP;
	public GUIText priceReviveIAP;
	private bool onBtYesReviveIAP, onBtNoReviveIAP;

	private bool onBtYesRevive, onBtNoRevive, reviveAnimation;

	float timerRevive=3;
	float initTimerRevive;

	public int dropRateAblatrosDiamond = 20;

	public GUITexture gfxPlusMoney, gfxPlusDiamond;

	private int achievAlti1, achievAlti2, achievAlti3, achievAlti4, achievAlti5;
	private bool haveExplosed;

	private int CountTapLaunch;
	MainAnalytics mainAnalytics;

	/// <summary>
	/// Sets inAnimation to true, the same value as its field initializer.
	/// </summary>
	public virtual void Awake(){
		inAnimation = true;


	}

	/// <summary>
	/// Valid ids are 0 to 4; any other id throws IndexOutOfRangeException.
	/// </summary>
	public virtual void setArDestruction( int id){
		arDestruction[id] = 1;
	}


	/// <summary>
	/// Each stat string must contain at least as many comma-separated fields as are indexed below,
	/// or the array access throws. The stats are added with += onto the current fields, so a second
	/// call doubles them before the tuning values are recomputed.
	/// </summary>
	public virtual void applyStatItem(){

		//***************** PLANEUR ********************

		string statPlaneurString = PlayerPrefs.GetString("statPlaneur");
		// ","[0] is the comma character, so the split happens on commas; the string[] result is
		// held as object[] and cast back per field.
		object[] arStatPlaneurString = statPlaneurString.Split(","[0]);
		string statPoidsString =(string) arStatPlaneurString[0];
		string statFlottaisonString =(string) arStatPlaneurString[1];
		string statVitesseString =(string) arStatPlaneurString[2];
		string statPropulsionString =(string) arStatPlaneurString[3];

		statPoids += parseFloat(statPoidsString);
		statFlottaison +=  parseFloat(statFlottaisonString);
		statVitesse +=  parseFloat(statVitesseString);
		statPropulsion +=  parseFloat(statPropulsionString);

		//***************** PUPPET ********************

		string statPuppetString = PlayerPrefs.GetString("statPuppet");
		object[] arStatPuppetString = statPuppetString.Split(","[0]);
		string statExplosionString =(string) arStatPuppetString[0];

		statExplosion += parseFloat(statExplosionString);

		//***************** LUGE ********************

		string statLugeString = PlayerPrefs.GetString("statLuge");
		object[] arStatLugeString = statLugeString.Split(","[0]);
		string statProjectionString =(string) arStatLugeString[0];
		string statRebondString =(string) arStatLugeString[1];

		statProjection += parseFloat(statProjectionString);
		statRebond += parseFloat(statRebondString);
		print("stat rebond = "+statRebond+" statProjection = "+statProjection);

		//***************** BOOST ********************

		string statBoostString = PlayerPrefs.GetString("statBoost");
		object[] arStatBoostString = statBoostString.Split(","[0]);
		string statMultiplierString =(string) arStatBoostString[0];
		string statRecycleString =(string) arStatBoostString[1];
		string statOneshotString =(string) arStatBoostString[2];


		statMultiplier += parseFloat(statMultiplierString);
		statRecycle += parseFloat(statRecycleString);
		// Unlike the other stats, this one is assigned rather than accumulated; any value above 0
		// turns on one-shot mode.
		statOneshot = parseInt(statOneshotString);

		if(statOneshot>0){
			isOneshotBooster= true;
		}

		//setup speed
		maxSpeed = 75 + statVitesse/2;
		freinageVertical = 1 + (statFlottaison/10) / 2.5f;
		accelerationVertical = 5 - (statVitesse/10) / 2.1f;
		freinageConstant = 0.025f - statFlottaison/16000;
		gravity = -8 - ((((statPoids/10)))/10);
		propellerPower = 0.3f + (statPropulsion / 10) / 20;
		sliderPower = 1f + (statProjection/10) / 2.5f;
		launchPower = 1f + (statRebond/10) / 2.5f + (rampeSize);
		boosterPower = 0.05f + statMultiplier/10 / 10;

		// In one-shot mode the boost and heat UI blocks are moved to local x -1000, off screen.
		if(isOneshotBooster){
			boosterPower = statMultiplier;
			blocBoost.transform.SetLocalPositionX(-1000);
			blocHeat.transform.SetLocalPositionX(-1000);
		}


	}//apply Stat item

	/// <summary>
	/// The order matters: one-shot mode first fills the tank to 100, but withBooster false then
	/// empties it anyway.
	/// </summary>
	public virtual void setFuel(){
		if(isOneshotBooster){
			fuelQuantity = 100;
		}

		if(!withBooster){
			fuelQuantity =0;
		}

		// With an empty tank outside one-shot mode, the button shows its unpressed texture at
		// alpha 0.2. An empty one-shot tank matches neither this branch nor the next, so its alpha
		// is left unchanged.
		if(fuelQuantity ==0 && !isOneshotBooster){
			btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
			btBoost.GetComponent<GUITexture>().SetColorAlpha(0.2f);


		}

		if(fuelQuantity > 0){
			btBoost.GetComponent<GUITexture>().SetColorAlpha(0.5f);
		}

		// The gauge's x scale is fuel divided by 100, for example 10 fuel gives 0.1. In one-shot
		// mode the gauge is collapsed to 0.
		if(!isOneshotBooster){
			jaugeBooster.transform.SetLocalScaleX(fuelQuantity/100); 
		}else{
			jaugeBooster.transform.SetLocalScaleX(0);
		}


	}//fin setfuel

	/// <summary>
	/// When generate is true, one coin2D prefab is spawned at the viewport coordinates (0 to 1) of
	/// the world position. The count is then updated, formatted, written to moneyText and its
	/// children, and saved under "money". moneyText must already refer to an object with a GUIText.
	/// </summary>
	public virtual void MoneyIncrementation(int n, Vector3 pos, bool generate){

		if(generate){
			Vector3 pos2D = Camera.main.WorldToViewportPoint(pos);
			GameObject generateCoin = Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2D",typeof(GameObject)), pos2D, Quaternion.identity);

		}

		money += n;


		// Formatting goes through arrangeNumber, so 1500 is shown as "1,500".
		string arrangedNb = arrangeNumber(money+"");

		moneyText.GetComponent<GUIText>().text = arrangedNb;

		foreach (Transform child in moneyText.transform){
			child.GetComponent<GUIText>().text = arrangedNb;
		}

		PlayerPrefs.SetInt ("money",money);

	}//fin moneyIncrementation

	/// <summary>
	/// howMany may be negative. The total is clamped at 0, so 3 plus -5 stores 0.
	/// </summary>
	public virtual void setDiamond(int howMany){

		diamond =diamond + howMany;

		if(diamond < 0){
			diamond = 0;
		}


		string arrangedNb = diamond+"";

		diamondText.GetComponent<GUIText>().text = arrangedNb;

		foreach (Transform child in diamondText.transform){
			child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}


		PlayerPrefs.SetInt ("diamond",diamond);

	}


	/// <summary>
	/// Coroutine that credits howMany the same way setDiamond does. After 0.2 s it plays sound 15,
	/// marks the revive as used and hides the IAP popup at x -10. It then sends a continue event
	/// and deducts priceReviveInGame through setDiamond before starting reDecollage.
	/// </summary>
	public virtual IEnumerator setDiamondNoAnimation(int howMany){

		diamond =diamond + howMany;

		if(diamond < 0){
			diamond = 0;
		}


		string arrangedNb = diamond+""; 

		diamondText.GetComponent<GUIText>().text = arrangedNb;

		foreach (Transform child in diamondText.transform){
			child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}


		PlayerPrefs.SetInt ("diamond",diamond);


		yield return new WaitForSeconds (0.2f);

		playSound (15);
		


		reviveUsed = true;
		reviveAnimation=true;
		popupReviveHere = false;
		popupReviveIAP.transform.SetPositionX(-10);

		// The event records the diamond count after howMany was added but before the revive price
		// is taken off; with howMany 10 and a price of 5, it reports the higher total and the
		// player nets +5.
		Dictionary<string,object> dictEvent = new Dictionary<string, object>();
		dictEvent.Add("Distance",Mathf.Round(groundElement.distanceTravelled));
		dictEvent.Add("Dimond",PlayerPrefs.GetInt("diamond"));
		mainAnalytics.SendAnalyticsEvent("ContinueButtonPress",dictEvent, true, true, true);
		setDiamond(-paramManager.priceReviveInGame);
		StartCoroutine(reDecollage());

	}


	/// <summary>
	/// Coroutine that spawns five coin2D prefabs, one per fixed update, then credits all of n at
	/// once. Without generate, the credit happens on the first step with no waiting.
	/// </summary>
	public virtual IEnumerator MoneyIncrementationPack(int n, Vector3 pos, bool generate){

		int nb =0;
	
		if(generate){
			Vector3 pos2D = Camera.main.WorldToViewportPoint(pos);

			while (nb<5) {
				GameObject generateCoin = Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2D",typeof(GameObject)), pos2D, Quaternion.identity);
				yield return new WaitForFixedUpdate();
				nb++;
			
			}
		
		}


		// Unlike setDiamond, nothing here clamps the total; a negative n simply lowers it.
		money += n;
	
		string arrangedNb = arrangeNumber(money+"");

		moneyText.GetComponent<GUIText>().text = arrangedNb;
		
		
		foreach (Transform child in moneyText.transform)
		{
			child.GetComponent<GUIText>().text = arrangedNb;
		}

		PlayerPrefs.SetInt ("money",money);

	}


	/// <summary>
	/// Diamond version of MoneyIncrementationPack. It credits after five diamant2D spawns, with no
	/// clamp at zero and no arrangeNumber formatting.
	/// </summary>
	public virtual IEnumerator diamantIncrementationPack(int n, Vector3 pos, bool generate){

		int nb =0;

		if(generate){
			Vector3 pos2D = Camera.main.WorldToViewportPoint(pos);

			while (nb<5) {
				GameObject generateCoin = Instantiate((GameObject)Resources.Load("Prefabs/UI/diamant2D",typeof(GameObject)), pos2D, Quaternion.identity);
				yield return new WaitForFixedUpdate();
				nb++;

			}

		}


		diamond += n;
		
		string arrangedNb = diamond+"";

		diamondText.GetComponent<GUIText>().text = arrangedNb;
		
		
		foreach (Transform child in diamondText.transform)
		{
			child.GetComponent<GUIText>().text = arrangedNb;
		}

		PlayerPrefs.SetInt ("diamond",diamond);
		
	}

	/// <summary>
	/// Inserts thousands separators by string length, for 4 to 7 characters only: "1234" becomes
	/// "1,234", "12345" becomes "12,345", "123456" becomes "123,456". Other lengths are returned
	/// unchanged.
	/// </summary>
	public virtual string arrangeNumber(string str){

		if(str.Length == 4){
			str = str.Insert(1,",");
		}else if (str.Length == 5){
			str = str.Insert(2,",");
		}else if (str.Length == 6){
			str = str.Insert(3,",");
		}else if (str.Length == 7){
			// For 7 digits the first insert shifts later positions, so index 5 falls after the
			// next three digits: "1234567" becomes "1,234567", then "1,234,567".
			str = str.Insert(1,",");
			str = str.Insert(5,",");
		}
		
		return str;
	
	}//fin arrangeNumber

	public virtual void addBonusEffect(){

		// Dividing the negative gravity by 1.07 weakens it, for example -8.3 becomes about -7.76.
		if(costumeDodo){
			gravity = gravity/1.07f;
		}
		
		haveBooster0 = PlayerPrefs.GetInt("haveBooster0");
		haveBooster1 = PlayerPrefs.GetInt("haveBooster1");
		haveBooster2 = PlayerPrefs.GetInt("haveBooster2");

		GameObject bonusIG;
		bonusIG = GameObject.Find("bonusIG");

		GameObject currentBooster=null;

		// Each owned booster (flag value 1) adds an icon, created far off screen and then parented
		// to bonusIG. Its local x is 0.055 times the icons placed so far, so icons line up left to
		// right.
		if(haveBooster0 == 1 ){
			
			currentBooster = Instantiate((GameObject)Resources.Load("Prefabs/UI/boosterIG",typeof(GameObject)), new Vector3(1000,1000,2), Quaternion.identity);
			currentBooster.GetComponent<GUITexture>().texture = textureBoosterIG[0];

			currentBooster.transform.parent = bonusIG.transform;

			currentBooster.transform.localPosition = new Vector3(0.055f*currentBonus, 0, 2);

			//vitesse
			maxSpeed = maxSpeed * paramManager.multiplicateurBooster1;
			freinageVertical = freinageVertical / paramManager.multiplicateurBooster1;
			freinageConstant = freinageConstant / paramManager.multiplicateurBooster1;

		
			currentBonus++;
		}

		if(haveBooster1 == 1 ){
			//los
			currentBooster = Instantiate((GameObject)Resources.Load("Prefabs/UI/boosterIG",typeof(GameObject)), new Vector3(1000,1000,2), Quaternion.identity);
			currentBooster.GetComponent<GUITexture>().texture = textureBoosterIG[1];

			currentBooster.transform.parent = bonusIG.transform;

			currentBooster.transform.localPosition = new Vector3(0.055f*currentBonus, 0, 2);

			// Dividing a negative gravity by a factor above 1 reduces its pull.
			gravity = gravity / paramManager.multiplicateurBooster2;

			currentBonus++;
		}

		if(haveBooster2 == 1 ){
			//fuel
			currentBooster = Instantiate((GameObject)Resources.Load("Prefabs/UI/boosterIG",typeof(GameObject)), new Vector3(1000,1000,2), Quaternion.identity);
			currentBooster.GetComponent<GUITexture>().texture = textureBoosterIG[2];
			
			currentBooster.transform.parent = bonusIG.transform;

			currentBooster.transform.localPosition = new Vector3(0.055f*currentBonus, 0, 2);

			// A factor above 1 lowers fuel use per step.
			fuelComsuption = fuelComsuption / paramManager.multiplicateurBooster3;

			currentBonus++;
		}

		// Centers a short row on the middle of a three-icon row. Three icons center at 0.055; one
		// icon at 0 moves by 0.055; two icons, centered at 0.0275, move by 0.0275. With three
		// icons no shift is applied.
		if(currentBonus == 1){
			bonusIG.transform.SetLocalPositionX( bonusIG.transform.localPosition.x + 0.055f );
		}else if(currentBonus == 2){
			bonusIG.transform.SetLocalPositionX( bonusIG.transform.localPosition.x + 0.0275f );
		}



	}

	/// <summary>
	/// false slides the money and diamond texts right to local x 0.07 and 0.0575 and hides the plus
	/// icons; true slides them to 0.0357 and 0.0240 and shows the icons. ignoretimescale keeps the
	/// 0.2 s tweens running in real time even when time is scaled down, for example during pause.
	/// </summary>
	public virtual void setMoneyClikable(bool b){


		if(!b){

			iTween.MoveTo(moneyText, iTween.Hash("x", 0.07f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			iTween.MoveTo(diamondText, iTween.Hash("x", 0.0575f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));

			gfxPlusMoney.enabled = false;
			gfxPlusDiamond.enabled = false;

		}else{

			iTween.MoveTo(moneyText, iTween.Hash("x", 0.0357f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			iTween.MoveTo(diamondText, iTween.Hash("x", 0.0240f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			

			gfxPlusMoney.enabled = true;
			gfxPlusDiamond.enabled = true;
		}
	}

	


}
