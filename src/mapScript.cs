/*
 * Drives the world-map menu screen. On start it loads the saved totals and the map segment
 * lengths, then moves a marker along a chain of iTween paths from the distance shown last time to
 * the new total while a counter ticks up. Update is the central loop: it runs the marker
 * animation, the daily-gift taps, the press-and-release handling of the hotspot buttons, and drag
 * scrolling with inertia. A button release runs buttonAnimation, which acts on the pressed
 * object's name to open shops, panels, tutorials or scene fades. Shared flags such as
 * inscreenName, inAnimation, allDisable, inTutorial and shopOpen decide which input Update
 * accepts, and most values persist through PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SA.CrossPlatform.Notifications;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class mapScript : MonoBehaviour
{
	private parameterManager paramManager;

	private achievementManager achievManager;

	private localizationManager locaManager;

	private popupManager popManager;

	private IAPmanager iapMan;

	private facebookAPI scFacebook;

	private gameCenter GC;

	private googlePlayInfo GP;

	/// <summary>
	/// Filled in addBallon together with arPhotoFacebook; the two are read in step by the same
	/// index, so their orders must match.
	/// </summary>
	private Hashtable arPublicUserFacebook = new Hashtable();

	private List<Texture2D> arPhotoFacebook = new List<Texture2D>();

	public GameObject ballonFB;

	public GUITexture btDistance;

	/// <summary>
	/// Press flag for the distance button. Like the other on* flags, it is set by a press over its
	/// button and cleared when a release over the same button starts that button's animation, so a
	/// tap needs both ends on the button.
	/// </summary>
	private bool onDistance;

	public Texture2D unselectedStuff;

	public Texture2D selectedStuff;

	/// <summary>
	/// Copied from the cheatMode preference in Start.
	/// </summary>
	public int unlockAllMap;

	public GameObject btPlay;

	public GameObject blockNav;

	private bool onPlay;

	public GameObject btHome;

	private bool onHome;

	public GameObject btRampe;

	private bool onRampe;

	public GameObject btClose;

	public GameObject containerClose;

	private bool onClose;

	public Texture2D texGooglePlay;

	public GameObject btGamecenter;

	public GameObject containerGC;

	private bool onGamecenter;

	/// <summary>
	/// Map hotspot buttons. updatePin sets their alpha from the total distance, and Update only
	/// accepts a press on one whose alpha is above zero.
	/// </summary>
	public GameObject pin0;

	public GameObject pin1;

	public GameObject pin2;

	public GameObject pin3;

	/// <summary>
	/// Decorations revealed along with the pins. Start stores their scale in saverSize0..3 and
	/// shrinks them to zero, and updatePin scales the unlocked ones back to the stored size.
	/// </summary>
	public GameObject saver0;

	public GameObject saver1;

	public GameObject saver2;

	public GameObject saver3;

	public bool onPin0;

	public bool onPin1;

	public bool onPin2;

	public bool onPin3;

	public GameObject btClassement;

	public GameObject btAchievement;

	public GameObject containerAchievement;

	public GUIText txtDistance;

	public GUIText txtDistanceOmbre;

	public GameObject blocDistance;

	private bool onClassement;

	private bool onAchievement;

	private GameObject fade;

	public GameObject water5;

	public GameObject obShop;

	public int money;

	public GameObject moneyText;

	public int diamond;

	public GameObject diamondText;

	/// <summary>
	/// Equipment slot buttons. Index i matches entry i of arStuff and the category that
	/// setIconeStuff and openShop give it: 0 planeurs, 1 puppets, 2 luges, 3 bonus, 4 boosts.
	/// </summary>
	public GameObject[] listCategorieStuff;

	/// <summary>
	/// Index of the slot pressed but not yet released, or -1 when there is none; every release that
	/// reaches the slot check sets it back to -1.
	/// </summary>
	public int onEquip = -1;

	/// <summary>
	/// Water texture scroll per second. Update adds it into offsetWater and applies a quarter of
	/// the total, so the texture moves by 0.0125 and -0.0025 units per second.
	/// </summary>
	private Vector2 waterScrollVector = new Vector2(0.05f, -0.01f);

	private Vector2 offsetWater;

	/// <summary>
	/// Smoothed map position. Drag and inertia move it with SmoothDamp, clamp it and copy it to the
	/// transform; followPingu and moveCamTo resync it so the next drag does not jump back.
	/// </summary>
	private Vector3 lissageMap;

	/// <summary>
	/// Gap between the clamped smooth position and the drag target on the last drag frame. After
	/// release it is reused as a shrinking push that gives the map its inertia.
	/// </summary>
	private Vector3 offset;

	/// <summary>
	/// Squared length of offset. A nonzero value means inertia is still running; it shrinks by a
	/// factor of 1.1 each frame along with offset.
	/// </summary>
	private float magnitude;

	/// <summary>
	/// World point under the finger at press time; drag deltas are measured from it.
	/// </summary>
	private Vector3 init;

	/// <summary>
	/// True from a press on empty map until the release. While it is true, the camera does not
	/// follow the marker.
	/// </summary>
	private bool scrollManuel;

	private Vector3 velocity;

	/// <summary>
	/// Scroll bounds for the map's local x and y. Positions are clamped to the range -1 to
	/// lengthScroll on each axis, and the maxScrollProgression values are checked as a further
	/// upper limit.
	/// </summary>
	private float maxScrollProgressionX = 20f;

	private float lengthScrollX = 20f;

	private float maxScrollProgressionY = 10f;

	private float lengthScrollY = 10f;

	public GameObject pingu;

	/// <summary>
	/// Fraction from 0 to 1 along the current path segment where the marker sits: distance into the
	/// segment divided by the segment's length.
	/// </summary>
	public float percentMove;

	/// <summary>
	/// Index of the current path segment, used to build the iTween path name "path" + currentLevel;
	/// the animation never takes it above 8.
	/// </summary>
	public int currentLevel;

	/// <summary>
	/// Distance already covered inside the current segment, in the same units as listDistance.
	/// </summary>
	public float currentDistanceTotal;

	/// <summary>
	/// Length of each path segment, parsed in Start from the comma list mapPathLength. The array
	/// must have a slot for every entry in that list.
	/// </summary>
	public float[] listDistance;

	private GameObject shop;

	/// <summary>
	/// Total shown on the previous visit (cumuleOldDistance); the count-up animation starts from
	/// it.
	/// </summary>
	private int oldDist;

	/// <summary>
	/// Current total from cumuleDistance. When there is nothing to animate, Start reduces it to the
	/// distance inside the current segment.
	/// </summary>
	private int myDist;

	private int currentSaveWorld;

	private float lastPositionOnMap;

	/// <summary>
	/// Distance still to animate. Update takes incSpeedMap from it each frame until it reaches 0.
	/// </summary>
	private float distanceToMake;

	/// <summary>
	/// When false, manual drag and the pin, distance, score and achievement presses are ignored.
	/// Panels that cover the map turn it off through enableScroll.
	/// </summary>
	private bool scrollEnable = true;

	/// <summary>
	/// Backing field of scrollFix; a drag only moves the map while scrollFix reads true.
	/// </summary>
	private bool ScrollFix;

	private Vector2 oldMousePos;

	private Vector2 mousePos;

	/// <summary>
	/// Largest press-to-release distance, in pixels, that still counts as a tap. Awake sets it to
	/// 7% of the screen height, for example 134.4 on a screen 1920 pixels high.
	/// </summary>
	private float deltaMousePos;

	private float swipeScrollDistancePer = 0.07f;

	/// <summary>
	/// Set while the achievement panel is open or being opened; it forces the scrollFix getter to
	/// return false.
	/// </summary>
	private bool openAchiv;

	/// <summary>
	/// Set while a button or tutorial animation runs. Outside the gift flow, Update skips all input
	/// handling while it is true.
	/// </summary>
	public bool inAnimation;

	public bool inTutorial;

	/// <summary>
	/// True while a shop, the score view or another panel owns the screen. It blocks manual drag
	/// and makes the open-shop coroutines replace the existing shop instead of adding one.
	/// </summary>
	public bool shopOpen;

	/// <summary>
	/// Set in Start when there is nothing to animate. It switches Update to placing the marker at
	/// its fixed spot every frame.
	/// </summary>
	private bool noMove;

	/// <summary>
	/// Equipped item for each slot, split from the stuff preference. An entry shorter than 3
	/// characters is treated as nothing equipped.
	/// </summary>
	private object[] arStuff = new object[0];

	public Hashtable hashMap;

	public Hashtable hashMapMoney;

	public bool allLoaded;

	/// <summary>
	/// Name of the panel that owns the screen: empty for the plain map, or achievement, score,
	/// shop, coinShop, diamondShop or equipement.
	/// </summary>
	public string inscreenName = string.Empty;

	/// <summary>
	/// Distance added per frame during the count-up. Start sets it to the gap divided by 150,
	/// floored and kept between 1 and 60.
	/// </summary>
	private float incSpeedMap;

	/// <summary>
	/// Distance already counted in this animation; the number on screen is oldDist + toAdd.
	/// </summary>
	private float toAdd;

	/// <summary>
	/// Set when the old total has reached 1500000. The marker then stays at the end of segment 8,
	/// and the DISTANCE case in buttonAnimation opens the score view.
	/// </summary>
	public bool gameFinish;

	public GameObject btPlusDiamond;

	public GameObject btPlusMoney;

	private bool onBtPlusDiamond;

	private bool onBtPlusMoney;

	public GUITexture plusMoney;

	public GUITexture plusDiamant;

	public Texture2D plusOn;

	public Texture2D plusOff;

	/// <summary>
	/// Blocks every hotspot press while a tutorial or a camera move runs. The tutorial's next
	/// button is handled before this check.
	/// </summary>
	public bool allDisable;

	public GameObject notifVideo;

	public GUIText txtNotifVideo;

	public GUIText txtOmbreNotifVideo;

	/// <summary>
	/// Step index of the shop tutorial. tutorialShop advances it after each step, and
	/// buttonClassicAnimation ends the sequence once it reaches hashTuto.Count.
	/// </summary>
	private int idTutorial;

	/// <summary>
	/// Shop tutorial texts keyed by step number as a string ("0", "1", ...); its Count decides how
	/// many steps run.
	/// </summary>
	private Hashtable hashTuto;

	private GameObject btNextTuto;

	private bool onNextTuto;

	private GameObject popupTutorial;

	/// <summary>
	/// Which one-off tutorial is on screen. The value "no" sends the next button to the shop
	/// tutorial sequence instead.
	/// </summary>
	public string tutoOneShot = "no";

	/// <summary>
	/// True once addBallon has built balloons. The next call then destroys the old container first,
	/// and taps are also broadcast to it.
	/// </summary>
	private bool ballonCreated;

	private GameObject containerBallon;

	public Texture2D[] textureBoosterIG;

	/// <summary>
	/// Set in Start the first time the total passes 15 while the old total was below it. It blocks
	/// manual drag until tutorialMap clears it.
	/// </summary>
	private bool SCROLLOFF;

	/// <summary>
	/// Sounds by index for playSound; every index used in this class must exist in the array.
	/// </summary>
	public AudioClip[] tabSound;

	/// <summary>
	/// True from dailyGift until collectGift ends. It pauses the marker animation and holds Start
	/// and OnApplicationPause until the gift is collected.
	/// </summary>
	private bool giftAnimation;

	private GameObject enveloppe;

	private GameObject btCollectMonDad;

	private bool onCollect;

	/// <summary>
	/// Coins granted by the current gift; chosen in getGift and paid in collectGift.
	/// </summary>
	private int randMoneyGift;

	private bool onEnveloppe;

	public Texture2D enveloppeOpened;

	/// <summary>
	/// True while the envelope or the collect popup waits for taps; Update then handles only those
	/// two targets.
	/// </summary>
	private bool inGift;

	/// <summary>
	/// Guards getGift, so a second release on the envelope cannot start it again.
	/// </summary>
	private bool giftGetted;

	private GameObject fadeUI;

	/// <summary>
	/// While true, the camera tracks the marker during the count-up. A drag or a pin tap turns it
	/// off for the rest of the animation.
	/// </summary>
	private bool camFollow = true;

	private bool videoIsAvalaible;

	private bool checkVideo;

	private Vector3 saverSize0;

	private Vector3 saverSize1;

	private Vector3 saverSize2;

	private Vector3 saverSize3;

	/// <summary>
	/// Full total distance, never reduced to a segment offset; updatePin and the saved segment
	/// index use it.
	/// </summary>
	private int myDistNoRectified;

	private int currentLevelAtStart;

	private MainAnalytics mainAnalytics;

	/// <summary>
	/// The getter returns false whenever openAchiv is set, whatever value was last assigned, so
	/// drags stay off while the achievement panel is involved.
	/// </summary>
	public bool scrollFix
	{
		get
		{
			if (openAchiv)
			{
				return false;
			}
			return ScrollFix;
		}
		set
		{
			ScrollFix = value;
		}
	}

	/// <summary>
	/// Each manager is looked up by GameObject name and instantiated from Resources when it is
	/// missing. The created managers are renamed so later lookups by name find them. The gamecenter
	/// and googlePlay objects are only looked up here, so they must already be in the scene.
	/// </summary>
	public virtual void Awake()
	{
		deltaMousePos = (float)Screen.height * swipeScrollDistancePer;
		scrollFix = true;
		// Any intro music still alive is removed before Start may create the map music.
		GameObject musicIntro = GameObject.Find("musicIntro");
		if (musicIntro)
		{
			UnityEngine.Object.Destroy(musicIntro);
		}
		GameObject localizationObject = GameObject.Find("localizationManager");
		if (!localizationObject)
		{
			localizationObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			localizationObject.name = "localizationManager";
		}
		GameObject popupObject = GameObject.Find("popupManager");
		if (!popupObject)
		{
			popupObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			popupObject.name = "popupManager";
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
		GameObject facebookObject = GameObject.Find("FACEBOOK");
		if (!facebookObject)
		{
			facebookObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		GameObject iapObject = GameObject.Find("IAPmanager");
		if (!iapObject)
		{
			iapObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			iapObject.name = "IAPmanager";
		}
		paramManager = parameterObject.GetComponent(typeof(parameterManager)) as parameterManager;
		achievManager = achievementObject.GetComponent(typeof(achievementManager)) as achievementManager;
		iapMan = iapObject.GetComponent(typeof(IAPmanager)) as IAPmanager;
		// Loaded here because tutorialShop and buttonClassicAnimation read it by step number.
		hashTuto = paramManager.getShopData("tutoShop");
		popManager = GameObject.Find("popupManager").GetComponent(typeof(popupManager)) as popupManager;
		locaManager = GameObject.Find("localizationManager").GetComponent(typeof(localizationManager)) as localizationManager;
		GC = GameObject.Find("gamecenter").GetComponent(typeof(gameCenter)) as gameCenter;
		GP = GameObject.Find("googlePlay").GetComponent(typeof(googlePlayInfo)) as googlePlayInfo;
		btGamecenter.GetComponent<GUITexture>().texture = texGooglePlay;
		fadeUI = GameObject.Find("fadeMomAndDad");
	}

	/// <summary>
	/// Plays nothing when the sound preference is 0 or was never set, since GetInt returns 0 for a
	/// missing key.
	/// </summary>
	public virtual void playSound(int id)
	{
		if (PlayerPrefs.GetInt("sound") > 0)
		{
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
		}
	}

	/// <summary>
	/// Runs as a coroutine. It sets up the UI and the saved balances, waits until the parameter
	/// manager has loaded, then works out where the marker starts and how far it must travel. After
	/// placing pins, balloons and booster icons, it may show the daily gift and wait for it to be
	/// collected. Only then does it handle a requested shop, the promo and the diamond tutorial.
	/// </summary>
	public virtual IEnumerator Start()
	{
		mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();
		bool giftPlayed = false;
		float timer = 0f;
		// Asks the ad object for a video; its answer arrives later through videoAvalaible.
		GameObject.Find("unityAds").SendMessage("m_getVideo");
		txtNotifVideo.text = string.Empty;
		txtOmbreNotifVideo.text = string.Empty;
		notifVideo.SetActive(false);
		string choicePlanner = PlayerPrefs.GetString("challengeToDo");
		int day = DateTime.Now.Day;
		int oldDay = PlayerPrefs.GetInt("challengeDay");
		// A saved challenge is dropped only when three things hold: the stored day differs from
		// today's day of the month, the key is longer than 4 characters, and the key's own
		// preference is still 0.
		if (day != oldDay && choicePlanner.Length > 4 && PlayerPrefs.GetInt(choicePlanner) == 0)
		{
			PlayerPrefs.SetString("challengeToDo", string.Empty);
			PlayerPrefs.SetInt("challengeActif", 0);
			PlayerPrefs.SetInt("challengeDay", day);
		}
		if (PlayerPrefs.GetInt("sound") > 0)
		{
			GameObject musicMap = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/musicMap", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			musicMap.name = "musicMap";
		}
		scFacebook = GameObject.Find("FACEBOOK").GetComponent(typeof(facebookAPI)) as facebookAPI;
		// Balances are applied with init true so the not-enough check is skipped; the stored
		// values are added to whatever the fields already hold.
		setMoney(PlayerPrefs.GetInt("money"), true);
		setDiamond(PlayerPrefs.GetInt("diamond"), true);
		// Map lengths and shop tables come from the parameter manager, so everything below waits
		// for it to finish loading.
		while (!paramManager.allLoaded)
		{
			yield return null;
		}
		// Read and cleared at once, so a requested shop opens only on this visit.
		string initScreenToPlay = PlayerPrefs.GetString("initMenu");
		PlayerPrefs.SetString("initMenu", string.Empty);
		string mapLength = paramManager.mapPathLength;
		// Split on ',' and parsed into listDistance. For example, "1000,9000" gives segment 0 a
		// length of 1000 and segment 1 a length of 9000.
		object[] lengths = mapLength.Split(","[0]);
		for (int i = 0; (i < lengths.Length); i++)
		{
			listDistance[i] = UnityBuiltins.parseFloat((string)lengths[i]);
		}
		unlockAllMap = PlayerPrefs.GetInt("cheatMode");
		hashMap = paramManager.hashMap;
		hashMapMoney = paramManager.hashMapMoney;
		allLoaded = true;
		string tempStuff = PlayerPrefs.GetString("stuff");
		// Fewer than 6 characters counts as nothing saved. The fallback ",,,," splits into five
		// empty entries, one per slot.
		if (tempStuff.Length < 6)
		{
			tempStuff = ",,,,";
		}
		arStuff = tempStuff.Split(","[0]);
		setIconeStuff();
		oldDist = PlayerPrefs.GetInt("cumuleOldDistance");
		myDist = PlayerPrefs.GetInt("cumuleDistance");
		// For example, an old total of 10 with a new total of 40 sets the lock; an old total of 20
		// does not.
		if (oldDist < 15 && myDist >= 15)
		{
			SCROLLOFF = true;
		}
		txtDistance.text = arrangeNumber(string.Empty + oldDist) + " M";
		txtDistanceOmbre.text = txtDistance.text;
		txtDistance.text = arrangeNumber(string.Empty + myDist) + " M";
		txtDistanceOmbre.text = txtDistance.text;
		// A new total below the old one is raised to it, so the animation never runs backwards and
		// the stored total is corrected.
		if (myDist < oldDist)
		{
			myDist = oldDist;
			PlayerPrefs.SetInt("cumuleDistance", myDist);
		}
		myDistNoRectified = myDist;
		// Saving the new total as the old one means the next visit animates only distance gained
		// after now.
		PlayerPrefs.SetInt("cumuleOldDistance", myDist);
		currentLevel = PlayerPrefs.GetInt("currentSaveWorld");
		currentLevelAtStart = currentLevel;
		lastPositionOnMap = PlayerPrefs.GetFloat("lastPositionOnMap");
		// Worked example with lengths 1000 and 9000, saved level 1, old total 1500 and new total
		// 2100: distanceToMake is 600, and currentDistanceTotal is 1500 - 1000 = 500 into segment
		// 1.
		distanceToMake = myDist - oldDist;
		currentDistanceTotal = myDist - distanceToMake;
		if (currentLevel >= 1)
		{
			for (int j = 0; (j < currentLevel); j++)
			{
				currentDistanceTotal -= listDistance[j];
			}
		}
		// At 1500000 or more the run is finished: there is no animation and the marker sits at the
		// end of segment 8.
		if (oldDist >= 1500000)
		{
			distanceToMake = 0f;
			oldDist = 1500000;
			currentLevel = 8;
			percentMove = 1f;
			txtDistance.text = arrangeNumber(string.Empty + myDist) + " M";
			txtDistanceOmbre.text = txtDistance.text;
			gameFinish = true;
		}
		if (distanceToMake <= 0f)
		{
			// With nothing to animate, myDist becomes the distance inside the current segment by
			// subtracting every earlier segment; Update's noMove branch later uses it that way.
			if (currentLevel >= 1)
			{
				for (int k = 0; (k < currentLevel); k++)
				{
					myDist = (int)(myDist - listDistance[k]);
				}
			}
			noMove = true;
			if (!gameFinish)
			{
				// 100 / length * d / 100 reduces to d / length. With 500 into a 9000 segment, this
				// is about 0.056.
				percentMove = 100f / listDistance[currentLevel] * currentDistanceTotal / 100f;
			}
			// The marker is placed on its path and the map centred on it; the map's local y
			// follows the marker's world z.
			iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
			base.transform.SetLocalPositionX(pingu.transform.localPosition.x);
			base.transform.SetLocalPositionY(pingu.transform.localPosition.z);
		}
		else
		{
			percentMove = 100f / listDistance[currentLevel] * currentDistanceTotal / 100f;
			iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
			base.transform.SetLocalPositionX(pingu.transform.localPosition.x);
			base.transform.SetLocalPositionY(pingu.transform.localPosition.z);
			// A gap of 600 gives 4 per frame. A gap of 30 is raised to 1, and any gap of 9000 or
			// more gives 60.
			incSpeedMap = Mathf.Floor(distanceToMake / 150f);
			if (incSpeedMap < 1f)
			{
				incSpeedMap = 1f;
			}
			else if (incSpeedMap > 60f)
			{
				incSpeedMap = 60f;
			}
		}
		// Drag smoothing starts from the placed position.
		lissageMap = base.transform.localPosition;
		// Saves, for the next visit, the index of the first segment whose running sum reaches the
		// full total. With lengths 1000 and 9000 and a total of 1500, the sums are 1000 and then
		// 10000, so 1 is saved; a total of exactly 1000 saves 0. A total of 0 leaves the saved
		// index unchanged.
		if (myDistNoRectified > 0)
		{
			int cumulative = 0;
			for (int l = 0; (l < listDistance.Length); l++)
			{
				if (myDistNoRectified >= cumulative)
				{
					cumulative = (int)(cumulative + listDistance[l]);
					if (cumulative >= myDistNoRectified)
					{
						PlayerPrefs.SetInt("currentSaveWorld", l);
						break;
					}
				}
			}
		}
		// The original scales are kept before the decorations are hidden, so updatePin can grow
		// each unlocked one back to its scene size.
		saverSize0 = saver0.transform.localScale;
		saverSize1 = saver1.transform.localScale;
		saverSize2 = saver2.transform.localScale;
		saverSize3 = saver3.transform.localScale;
		saver0.transform.localScale = Vector3.zero;
		saver1.transform.localScale = Vector3.zero;
		saver2.transform.localScale = Vector3.zero;
		saver3.transform.localScale = Vector3.zero;
		updatePin();
		StartCoroutine(addBallon());
		addBonusEffect();
		activeBtRampe();
		updateAchievementNotification();
		fade = GameObject.Find("fade");
		// The daily gift is only checked after the first visit. With a stored gift date, the
		// elapsed time must reach timerParentGiftDelay; with no date, the gift shows at once. The
		// date is refreshed before the gift shows, and afterwards the reminder is scheduled again
		// with the same delay.
		if (PlayerPrefs.GetInt("playFirstTime") > 0)
		{
			float tParent = paramManager.timerParentGiftDelay;
			timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
			string tGift = PlayerPrefs.GetString("dailyGift");
			if (tGift.Length > 3)
			{
				timer = scTime.checkInterval("dailyGift");
				print("timer gift = " + timer);
				if (timer >= tParent)
				{
					StartCoroutine(scTime.updateObjectDate("dailyGift"));
					GameObject.Find("unityAnalytics").SendMessage("customEvent", "daily_reward_displayed");
					yield return StartCoroutine(dailyGift());
					// dailyGift returns once the envelope is up, but giftAnimation stays set until
					// collectGift finishes, so this loop holds the rest of Start until then.
					while (giftAnimation)
					{
						yield return null;
					}
					giftPlayed = true;
				}
			}
			else
			{
				StartCoroutine(scTime.updateObjectDate("dailyGift"));
				yield return StartCoroutine(dailyGift());
				while (giftAnimation)
				{
					yield return null;
				}
				giftPlayed = true;
			}
			if (giftPlayed)
			{
				prepareNotification(paramManager.timerParentGiftDelay, "localization_427");
			}
		}
		else
		{
			PlayerPrefs.SetInt("playFirstTime", 1);
		}
		// The initMenu value read above selects a coin or diamond shop to open on arrival.
		if (initScreenToPlay == "shopTune")
		{
			StartCoroutine(openShopCoin());
		}
		else if (initScreenToPlay == "shopDiamond")
		{
			StartCoroutine(openShopDiamond());
		}
		// Loops the water's alpha to 0.2 and back over 5 seconds.
		iTween.ColorTo(water5, iTween.Hash("a", 0.2f, "easeType", "linear", "loopType", "pingPong", "time", 5));
		// The promo popup shows only once, and only after the diamond tutorial has been seen.
		if (iapMan.promoMode)
		{
			GameObject imgs = GameObject.Find("imgPromo");
			imgs.GetComponent<GUITexture>().enabled = true;
			if (PlayerPrefs.GetInt("promoShop") == 0 && PlayerPrefs.GetInt("tutoDiamond") > 0)
			{
				PlayerPrefs.SetInt("promoShop", 1);
				setPopup("promoShop");
			}
		}
		// Same trigger as in closeAchievement. The flag is set before the tutorial starts, so the
		// tutorial runs only once.
		if (PlayerPrefs.GetInt("distance_1") == 2 && PlayerPrefs.GetInt("tutoDiamond") < 1)
		{
			PlayerPrefs.SetInt("tutoDiamond", 1);
			StartCoroutine(tutorialDiamond1());
		}
		// Passes this object so the ad side can reply through videoAvalaible.
		GameObject.Find("unityAds").SendMessage("m_haveVideoForMap", base.gameObject);
	}

	/// <summary>
	/// Shows or hides the promo badge. Turning it on also shows the promo popup once, guarded by
	/// the promoShop preference; unlike Start, this path does not wait for the diamond tutorial.
	/// </summary>
	public virtual void activePromo(bool b)
	{
		GameObject imgPromo = GameObject.Find("imgPromo");
		if (b)
		{
			imgPromo.GetComponent<GUITexture>().enabled = true;
			if (PlayerPrefs.GetInt("promoShop") == 0)
			{
				PlayerPrefs.SetInt("promoShop", 1);
				setPopup("promoShop");
			}
		}
		else
		{
			imgPromo.GetComponent<GUITexture>().enabled = false;
		}
	}

	/// <summary>
	/// The ramp button slides in only when its hotspot preference is 1 and no panel is open.
	/// Otherwise it is parked at x -0.2, left of the 0 to 1 screen space used by GUI textures.
	/// </summary>
	public virtual void activeBtRampe()
	{
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			if (inscreenName == string.Empty)
			{
				iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
			}
		}
		else
		{
			((Component)btRampe.transform.parent).gameObject.transform.SetPositionX(-0.2f);
		}
	}

	/// <summary>
	/// Callback from the ad object. The "!" badge shows when a video is ready and one of two things
	/// holds: the diamond-video cooldown has passed since videoDiamondDay, or no date is stored and
	/// the diamond tutorial has been seen. In every other case the badge is cleared.
	/// </summary>
	public virtual void videoAvalaible(bool b)
	{
		videoIsAvalaible = b;
		if (videoIsAvalaible)
		{
			timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
			string videoDay = PlayerPrefs.GetString("videoDiamondDay");
			// A stored date longer than 3 characters means a video was watched before, so the
			// cooldown applies.
			if (videoDay.Length > 3)
			{
				scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
				float delay = paramManager.timerVideoDiamondDelay;
				float elapsed = scTime.checkInterval("videoDiamondDay");
				if (elapsed < delay)
				{
					txtNotifVideo.text = string.Empty;
					txtOmbreNotifVideo.text = string.Empty;
					notifVideo.SetActive(false);
				}
				else
				{
					notifVideo.SetActive(true);
					txtNotifVideo.text = "!";
					txtOmbreNotifVideo.text = "!";
				}
			}
			else if (PlayerPrefs.GetInt("tutoDiamond") == 0)
			{
				txtNotifVideo.text = string.Empty;
				txtOmbreNotifVideo.text = string.Empty;
				notifVideo.SetActive(false);
			}
			else
			{
				notifVideo.SetActive(true);
				txtNotifVideo.text = "!";
				txtOmbreNotifVideo.text = "!";
			}
		}
		else
		{
			txtNotifVideo.text = string.Empty;
			txtOmbreNotifVideo.text = string.Empty;
			notifVideo.SetActive(false);
		}
		checkVideo = true;
	}

	/// <summary>
	/// On resume (b false), with no panel open and not on the first visit, it repeats Start's daily
	/// gift check, so a gift can appear without reloading the scene.
	/// </summary>
	public virtual IEnumerator OnApplicationPause(bool b)
	{
		bool giftPlayed = false;
		float currentTParent = 0f;
		if (!b && inscreenName == string.Empty && PlayerPrefs.GetInt("playFirstTime") > 0)
		{
			float tParent = paramManager.timerParentGiftDelay;
			timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
			string tGift = PlayerPrefs.GetString("dailyGift");
			if (tGift.Length > 3)
			{
				currentTParent = scTime.checkInterval("dailyGift");
				print("timer gift = " + currentTParent);
				if (currentTParent >= tParent)
				{
					StartCoroutine(scTime.updateObjectDate("dailyGift"));
					yield return StartCoroutine(dailyGift());
					while (giftAnimation)
					{
						yield return null;
					}
					giftPlayed = true;
				}
			}
			else
			{
				StartCoroutine(scTime.updateObjectDate("dailyGift"));
				yield return StartCoroutine(dailyGift());
				while (giftAnimation)
				{
					yield return null;
				}
				giftPlayed = true;
			}
			if (giftPlayed)
			{
				prepareNotification(paramManager.timerParentGiftDelay, "localization_427");
			}
		}
	}

	public virtual void checkBadge()
	{
	}

	/// <summary>
	/// Schedules a local reminder timer hours ahead, using the localized text of key txt. The id is
	/// the key's string hash. For localization_427, 428 and 429, the id stored for that key is
	/// cancelled first and the new id saved. Other keys, such as the casino's localization_455, are
	/// scheduled without a cancel or a save.
	/// </summary>
	public virtual void prepareNotification(float timer, string txt)
	{
		UM_iNotificationsClient client = UM_NotificationCenter.Client;
		int notif = txt.GetHashCode();
		print("MyLog: id notif^ " + notif);
		if (txt == "localization_428")
		{
			int memoId = PlayerPrefs.GetInt("notifMemo");
			client.RemovePendingNotification(memoId);
		}
		else if (txt == "localization_429")
		{
			int iceblockId = PlayerPrefs.GetInt("notifIceblock");
			client.RemovePendingNotification(iceblockId);
		}
		if (txt == "localization_427")
		{
			int giftId = PlayerPrefs.GetInt("notifGift");
			client.RemovePendingNotification(giftId);
		}
		// Hours to seconds: a delay of 24 gives 86400.
		float seconds = timer * 3600f;
		string translateText = locaManager.getTextLocalized(txt);
		print("SET ANDROID NOTIFICATION : " + seconds + "   " + translateText);
		Prime31.androidLocalNotif.setNotification(notif, (long)seconds, translateText);
		if (txt == "localization_428")
		{
			PlayerPrefs.SetInt("notifMemo", notif);
		}
		else if (txt == "localization_429")
		{
			PlayerPrefs.SetInt("notifIceblock", notif);
		}
		else if (txt == "localization_427")
		{
			PlayerPrefs.SetInt("notifGift", notif);
		}
	}

	/// <summary>
	/// Same flow as the other overload, except that timer is used as seconds directly, with no hour
	/// conversion.
	/// </summary>
	public virtual void prepareNotification(float timer, string txt, bool isCheats)
	{
		UM_iNotificationsClient client = UM_NotificationCenter.Client;
		int notif = txt.GetHashCode();
		print("MyLog: id notif^ " + notif);
		if (txt == "localization_428")
		{
			int memoId = PlayerPrefs.GetInt("notifMemo");
			client.RemovePendingNotification(memoId);
		}
		else if (txt == "localization_429")
		{
			int iceblockId = PlayerPrefs.GetInt("notifIceblock");
			client.RemovePendingNotification(iceblockId);
		}
		if (txt == "localization_427")
		{
			int giftId = PlayerPrefs.GetInt("notifGift");
			client.RemovePendingNotification(giftId);
		}
		float seconds = timer;
		string translateText = locaManager.getTextLocalized(txt);
		print("SET ANDROID NOTIFICATION : " + seconds + "   " + translateText);
		Prime31.androidLocalNotif.setNotification(notif, (long)seconds, txt);
		if (txt == "localization_428")
		{
			PlayerPrefs.SetInt("notifMemo", notif);
		}
		else if (txt == "localization_429")
		{
			PlayerPrefs.SetInt("notifIceblock", notif);
		}
		else if (txt == "localization_427")
		{
			PlayerPrefs.SetInt("notifGift", notif);
		}
	}

	/// <summary>
	/// Unlocks hotspots by the full total. Below 1000, all four pins get alpha 0, so presses on
	/// them are ignored. From 1000, pins 0 and 1 show; from 10000, pins 0 to 2; from 100000, all
	/// four. Each unlocked pin's decoration grows over 0.5 s from the zero scale set in Start; for
	/// example, a total of 25000 shows three pins.
	/// </summary>
	public virtual void updatePin()
	{
		print("myDist = " + myDistNoRectified);
		if (myDistNoRectified < 1000)
		{
			pin0.GetComponent<GUITexture>().SetColorAlpha(0f);
			pin1.GetComponent<GUITexture>().SetColorAlpha(0f);
			pin2.GetComponent<GUITexture>().SetColorAlpha(0f);
			pin3.GetComponent<GUITexture>().SetColorAlpha(0f);
		}
		else if (myDistNoRectified >= 1000 && myDistNoRectified < 10000)
		{
			pin0.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin1.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin2.GetComponent<GUITexture>().SetColorAlpha(0f);
			pin3.GetComponent<GUITexture>().SetColorAlpha(0f);
			iTween.ScaleTo(saver0, iTween.Hash("x", saverSize0.x, "y", saverSize0.y, "z", saverSize0.z, "easeType", "easeOutSine", "time", 0.5f));
			iTween.ScaleTo(saver1, iTween.Hash("x", saverSize1.x, "y", saverSize1.y, "z", saverSize1.z, "easeType", "easeOutSine", "time", 0.5f));
		}
		else if (myDistNoRectified >= 10000 && myDistNoRectified < 100000)
		{
			pin0.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin1.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin2.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin3.GetComponent<GUITexture>().SetColorAlpha(0f);
			iTween.ScaleTo(saver0, iTween.Hash("x", saverSize0.x, "y", saverSize0.y, "z", saverSize0.z, "easeType", "easeOutSine", "time", 0.5f));
			iTween.ScaleTo(saver1, iTween.Hash("x", saverSize1.x, "y", saverSize1.y, "z", saverSize1.z, "easeType", "easeOutSine", "time", 0.5f));
			iTween.ScaleTo(saver2, iTween.Hash("x", saverSize2.x, "y", saverSize2.y, "z", saverSize2.z, "easeType", "easeOutSine", "time", 0.5f));
		}
		else if (myDistNoRectified >= 100000)
		{
			pin0.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin1.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin2.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			pin3.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			iTween.ScaleTo(saver0, iTween.Hash("x", saverSize0.x, "y", saverSize0.y, "z", saverSize0.z, "easeType", "easeOutSine", "time", 0.5f));
			iTween.ScaleTo(saver1, iTween.Hash("x", saverSize1.x, "y", saverSize1.y, "z", saverSize1.z, "easeType", "easeOutSine", "time", 0.5f));
			iTween.ScaleTo(saver2, iTween.Hash("x", saverSize2.x, "y", saverSize2.y, "z", saverSize2.z, "easeType", "easeOutSine", "time", 0.5f));
			iTween.ScaleTo(saver3, iTween.Hash("x", saverSize3.x, "y", saverSize3.y, "z", saverSize3.z, "easeType", "easeOutSine", "time", 0.5f));
		}
	}

	/// <summary>
	/// Starts the gift flow: an envelope grows at the screen centre over 0.5 s behind a fade, then
	/// inGift lets Update take taps. A release on the envelope leads to getGift, and a release on
	/// the collect button leads to collectGift, which clears giftAnimation.
	/// </summary>
	public virtual IEnumerator dailyGift()
	{
		giftAnimation = true;
		giftGetted = false;
		// Created off-screen, then shrunk to zero and moved to the centre so it can grow in.
		enveloppe = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/enveloppe", typeof(GameObject)), new Vector3(100f, 100f, 45f), Quaternion.identity);
		Vector3 initSize = enveloppe.transform.localScale;
		enveloppe.transform.localScale = Vector3.zero;
		enveloppe.transform.position = new Vector3(0.5f, 0.5f, enveloppe.transform.position.z);
		iTween.ScaleTo(enveloppe, iTween.Hash("x", initSize.x, "y", initSize.y, "easeType", "easeOutSine", "time", 0.5f));
		fadeUI.SendMessage("fadeInMiddle");
		yield return new WaitForSeconds(0.5f);
		inGift = true;
	}

	/// <summary>
	/// Opens the envelope, waits 0.7 s, shrinks it and drops in the reward popup. The reward is the
	/// integer Random.Range(min, max), max excluded, times 1 below a total of 5000, 2 below 50000
	/// and 3 above; min 10 and max 20 at a total of 6000 give 20 to 38. The envelope is destroyed
	/// after 1 s, which switches Update's tap check to the collect button.
	/// </summary>
	public virtual IEnumerator getGift()
	{
		int multiplicateurThune = 0;
		inAnimation = true;
		playSound(13);
		foreach (Transform part in enveloppe.transform)
		{
			part.GetComponent<GUITexture>().texture = enveloppeOpened;
		}
		yield return new WaitForSeconds(0.7f);
		iTween.ScaleTo(enveloppe, iTween.Hash("x", 0, "y", 0, "easeType", "easeOutSine", "time", 0.5f));
		GameObject popupGift = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/monAndDad", typeof(GameObject)), new Vector3(100f, 100f, 0f), Quaternion.identity);
		popupGift.name = "popupGift";
		popupGift.transform.position = new Vector3(0.5f, -0.5f, 0f);
		// Reads the stored total rather than the field, which Start may have reduced to a distance
		// inside a segment.
		int myDist = PlayerPrefs.GetInt("cumuleDistance");
		if (myDist < 5000)
		{
			multiplicateurThune = 1;
		}
		else if (myDist >= 5000 && myDist < 50000)
		{
			multiplicateurThune = 2;
		}
		else
		{
			multiplicateurThune = 3;
		}
		randMoneyGift = UnityEngine.Random.Range(paramManager.dailygiftMin, paramManager.dailygiftMax) * multiplicateurThune;
		foreach (Transform child in popupGift.transform)
		{
			if (child.name == "moneyTextGift")
			{
				child.GetComponent<GUIText>().text = "+" + randMoneyGift;
				foreach (Transform shadow in child)
				{
					shadow.GetComponent<GUIText>().text = child.GetComponent<GUIText>().text;
				}
			}
			else if (child.name == "title")
			{
				child.GetComponent<GUIText>().text = paramManager.textGift;
			}
			else if (child.name == "vignette_collect")
			{
				foreach (Transform label in child)
				{
					label.GetComponent<GUIText>().text = achievManager.txtCollecter;
				}
			}
		}
		// Looked up by name after the popup exists; Update hit-tests it once the envelope is gone.
		btCollectMonDad = GameObject.Find("btCollecteMomAndDad");
		iTween.MoveTo(popupGift, iTween.Hash("y", 0.5f, "easeType", "easeOutBounce", "time", 0.8f));
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(enveloppe);
	}

	/// <summary>
	/// Pays the gift and closes the popup. inGift is cleared first so further taps go to the map,
	/// coins fly from the amount label, the balance rises, and the popup is removed after 1.9 s.
	/// giftAnimation is cleared last, which lets Start and the marker animation resume.
	/// </summary>
	public virtual IEnumerator collectGift()
	{
		// The first collect ever sends a one-time analytics event and saves the flag at once.
		if (PlayerPrefs.GetInt("firstCollectGift") == 0)
		{
			mainAnalytics.SendAnalyticsEvent("TutorGiftCollect", true, true, true);
			PlayerPrefs.SetInt("firstCollectGift", 1);
			PlayerPrefs.Save();
		}
		inGift = false;
		GameObject popupGift = GameObject.Find("popupGift");
		foreach (Transform child in popupGift.transform)
		{
			if (child.name == "vignette_collect")
			{
				foreach (Transform label in child)
				{
					label.GetComponent<GUIText>().text = string.Empty;
				}
				child.GetComponent<GUITexture>().enabled = false;
			}
		}
		StartCoroutine(moneyAnimation(5, GameObject.Find("moneyTextGift")));
		setMoney(randMoneyGift, true);
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(popupGift, iTween.Hash("y", 1.6f, "easeType", "linear", "time", 0.4f));
		yield return new WaitForSeconds(0.4f);
		fadeUI.SendMessage("fadeOut");
		UnityEngine.Object.Destroy(popupGift);
		inAnimation = false;
		giftAnimation = false;
	}

	/// <summary>
	/// Adds one icon per booster whose preference is exactly 1, under bonusIG, 0.055 apart in the
	/// order 0, 1, 2. The container is then shifted so the row's centre lands where three icons
	/// would centre it: one icon moves it by 0.055, two by 0.0275, and three leave it in place.
	/// </summary>
	public virtual void addBonusEffect()
	{
		int boosterCount = 0;
		int haveBooster0 = PlayerPrefs.GetInt("haveBooster0");
		int haveBooster1 = PlayerPrefs.GetInt("haveBooster1");
		int haveBooster2 = PlayerPrefs.GetInt("haveBooster2");
		GameObject bonusContainer = GameObject.Find("bonusIG");
		GameObject booster = null;
		if (haveBooster0 == 1)
		{
			booster = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/boosterIG", typeof(GameObject)), new Vector3(1000f, 1000f, 2f), Quaternion.identity);
			booster.GetComponent<GUITexture>().texture = textureBoosterIG[0];
			booster.transform.parent = bonusContainer.transform;
			booster.transform.localPosition = new Vector3(0.055f * (float)boosterCount, 0f, 2f);
			boosterCount++;
		}
		if (haveBooster1 == 1)
		{
			booster = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/boosterIG", typeof(GameObject)), new Vector3(1000f, 1000f, 2f), Quaternion.identity);
			booster.GetComponent<GUITexture>().texture = textureBoosterIG[1];
			booster.transform.parent = bonusContainer.transform;
			booster.transform.localPosition = new Vector3(0.055f * (float)boosterCount, 0f, 2f);
			boosterCount++;
		}
		if (haveBooster2 == 1)
		{
			booster = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/boosterIG", typeof(GameObject)), new Vector3(1000f, 1000f, 2f), Quaternion.identity);
			booster.GetComponent<GUITexture>().texture = textureBoosterIG[2];
			booster.transform.parent = bonusContainer.transform;
			booster.transform.localPosition = new Vector3(0.055f * (float)boosterCount, 0f, 2f);
			boosterCount++;
		}
		if (boosterCount == 1)
		{
			bonusContainer.transform.SetLocalPositionX(bonusContainer.transform.localPosition.x + 0.055f);
		}
		else if (boosterCount == 2)
		{
			bonusContainer.transform.SetLocalPositionX(bonusContainer.transform.localPosition.x + 0.0275f);
		}
	}

	/// <summary>
	/// Rebuilds the friend balloons. Any earlier container is destroyed, and after the frame ends,
	/// so the old one is gone, a new empty container is made. Only when logged in, each friend with
	/// a distance above 1 and below 1500000 and no skip flag gets a balloon from placement, with
	/// their photo set on the contentBallon/photo child. ballonCreated becomes true when the photo
	/// list is not empty, even if every friend is skipped.
	/// </summary>
	public virtual IEnumerator addBallon()
	{
		if (ballonCreated)
		{
			UnityEngine.Object.Destroy(containerBallon);
			yield return new WaitForEndOfFrame();
			containerBallon = new GameObject();
			containerBallon.name = "containerBallon";
			containerBallon.transform.position = Vector3.zero;
		}
		else
		{
			containerBallon = new GameObject();
			containerBallon.name = "containerBallon";
			containerBallon.transform.position = Vector3.zero;
		}
		if (scFacebook.logged)
		{
			arPhotoFacebook = scFacebook.arrayPictureFacebook;
			arPublicUserFacebook = scFacebook.listPublicFacebook;
			if (arPhotoFacebook.Count > 0)
			{
				for (int i = 0; i < arPhotoFacebook.Count; i++)
				{
					// Friend data is keyed by index as a string ("0", "1", ...) matching the photo
					// list order. The value is an int[]: element 0 is the distance in metres and
					// element 1 a skip flag (1 or 0).
					int[] userData = (int[])arPublicUserFacebook[i + string.Empty];
					int distance = userData[0];
					bool skipUser = userData[1] == 1;
					if (distance > 1 && distance < 1500000 && !skipUser)
					{
						GameObject ballon = placement(distance);
						ballon.AddComponent(typeof(clickOnBallon));
						foreach (Transform child in ballon.transform)
						{
							if (child.name == "contentBallon")
							{
								foreach (Transform content in child)
								{
									if (content.name == "photo")
									{
										Texture mainTexture = arPhotoFacebook[i];
										content.GetComponent<Renderer>().material.mainTexture = mainTexture;
									}
								}
							}
						}
					}
				}
				ballonCreated = true;
			}
		}
	}

	/// <summary>
	/// Finds the segment holding distance as the first one whose running sum reaches it, turns
	/// distance into an offset inside that segment, and puts a new balloon there on the segment's
	/// path at height 0.3. With lengths 1000 and 9000, a distance of 1500 falls in segment 1 at
	/// offset 500, a fraction of about 0.056. If the sums never reach distance, level stays 0 and
	/// distance is used unchanged.
	/// </summary>
	public virtual GameObject placement(int distance)
	{
		int cumulative = 0;
		int level = 0;
		for (int i = 0; i < listDistance.Length; i++)
		{
			if (distance < cumulative)
			{
				continue;
			}
			cumulative = (int)(cumulative + listDistance[i]);
			if (cumulative >= distance)
			{
				level = i;
				break;
			}
		}
		if (level >= 1)
		{
			for (int j = 0; j < level; j++)
			{
				distance = (int)(distance - listDistance[j]);
			}
		}
		GameObject ballon = (GameObject)UnityEngine.Object.Instantiate(ballonFB, new Vector3(1000f, 0.3f, 1000f), Quaternion.identity);
		// Parented to the container, so addBallon can remove all balloons at once and taps can be
		// broadcast to them.
		ballon.transform.parent = containerBallon.transform;
		float percent = 100f / listDistance[level] * (float)distance / 100f;
		iTween.PutOnPath(ballon, iTweenPath.GetPath("path" + level), percent);
		ballon.transform.SetPositionY(0.3f);
		return ballon;
	}

	/// <summary>
	/// Shows the unclaimed-achievement count on the child named notification under the achievement
	/// button's parent. The count goes to each label and its shadow, and the child is asked to play
	/// its launch animation; with a count of zero the child is hidden.
	/// </summary>
	public virtual void updateAchievementNotification()
	{
		int unclaimed = achievManager.checkUnclaimAchievement();
		foreach (Transform child in ((Component)btAchievement.transform.parent).gameObject.transform)
		{
			if (!(child.name == "notification"))
			{
				continue;
			}
			if (unclaimed > 0)
			{
				if (!((Component)child).gameObject.activeSelf)
				{
					((Component)child).gameObject.SetActive(true);
				}
				foreach (Transform label in child)
				{
					label.GetComponent<GUIText>().text = string.Empty + unclaimed;
					foreach (Transform shadow in label)
					{
						shadow.GetComponent<GUIText>().text = string.Empty + unclaimed;
					}
				}
				((Component)child).gameObject.SendMessage("launch", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				((Component)child).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each frame it fixes the marker's height, scrolls the water, advances the count-up or holds
	/// the marker still, then handles input. While the gift is pending, only envelope and collect
	/// taps count. Otherwise input is dropped during animations or while timeScale is 0, and a
	/// press sets a flag for the first free button hit, which the release over the same button acts
	/// on. A press that hits no button starts a map drag.
	/// </summary>
	public virtual void Update()
	{
		pingu.transform.SetPositionY(0.2f);
		offsetWater += waterScrollVector * Time.deltaTime;
		water5.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetWater / 4f);
		// The count-up runs only while distance is left, Start found a gap, and no gift is
		// showing.
		if (distanceToMake > 0f && !noMove && !giftAnimation)
		{
			if (percentMove < 1f)
			{
				// Each frame adds incSpeedMap to the segment offset and to the counted total and
				// takes it from the remaining gap, so toAdd + distanceToMake never falls below the
				// starting gap.
				iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
				currentDistanceTotal += incSpeedMap;
				distanceToMake -= incSpeedMap;
				toAdd += incSpeedMap;
				if (distanceToMake < 0f)
				{
					distanceToMake = 0f;
				}
				// The offset stops at the segment length, so percentMove reaches exactly 1 and the
				// next frame moves to the following segment. Distance past the segment end is not
				// carried over.
				if (currentDistanceTotal > listDistance[currentLevel])
				{
					currentDistanceTotal = listDistance[currentLevel];
				}
				percentMove = 100f / listDistance[currentLevel] * currentDistanceTotal / 100f;
			}
			else
			{
				currentLevel++;
				// There is no segment past index 8; the marker stays at the end of the last path and
				// the rest of the distance is counted at once, so the count ends and Play is freed.
				if (currentLevel > 8)
				{
					currentLevel = 8;
					percentMove = 1f;
					currentDistanceTotal = 1500000f;
					toAdd += distanceToMake;
					distanceToMake = 0f;
				}
				else
				{
					// The next segment starts from its beginning, and the map's parent is told to
					// play its animation.
					percentMove = 0f;
					currentDistanceTotal = 0f;
					((Component)base.transform.parent).gameObject.BroadcastMessage("playAnimationAnonymous", true);
				}
			}
			// Example: old total 1500, gap 600, 4 per frame. After 100 frames, toAdd is 400 and
			// 1900 is shown, with Play dimmed to 0.3, which the press check (alpha above 0.4)
			// ignores. When the count reaches the total, the final value shows and Play returns to
			// 0.5.
			if ((float)oldDist + toAdd < (float)myDist)
			{
				txtDistance.text = arrangeNumber(string.Empty + ((float)oldDist + toAdd)) + " M";
				txtDistanceOmbre.text = txtDistance.text;
				btPlay.GetComponent<GUITexture>().SetColorAlpha(0.3f);
			}
			else
			{
				txtDistance.text = arrangeNumber(string.Empty + myDist) + " M";
				txtDistanceOmbre.text = txtDistance.text;
				btPlay.GetComponent<GUITexture>().SetColorAlpha(0.5f);
				activeBtRampe();
				// Reached on the frame the count reaches the total; distanceToMake is then 0, so
				// the outer branch is not entered again. The rate popup needs 6 or more launches,
				// no rating click and no panel open, and it resets the launch count. An ad is
				// requested at launch counts 2 and 5 once there are over 50 total launches, unless
				// something was bought.
				int launchCount = PlayerPrefs.GetInt("nbLaunchPingu");
				if (PlayerPrefs.GetInt("rateClicked") < 1 && launchCount >= 6 && inscreenName == string.Empty)
				{
					setPopup("rateGame");
					PlayerPrefs.SetInt("nbLaunchPingu", 0);
				}
				if (PlayerPrefs.GetInt("nbLaunchPinguTotal") > 50 && ((launchCount == 2 && PlayerPrefs.GetInt("somethingBuy") == 0) || (launchCount == 5 && PlayerPrefs.GetInt("somethingBuy") == 0)))
				{
					GameObject.Find("unityAds").SendMessage("showAds");
				}
			}
			// The camera follows only if there has been no drag or pin tap since the animation
			// began.
			if (!scrollManuel && camFollow)
			{
				followPingu();
			}
		}
		else if (distanceToMake == 0f && noMove)
		{
			if (oldDist >= 1500000)
			{
				currentLevel = 8;
				currentDistanceTotal = 1500000f;
			}
			currentDistanceTotal = myDist;
			percentMove = 100f / listDistance[currentLevel] * currentDistanceTotal / 100f;
			if (percentMove > 1f && oldDist >= 1500000)
			{
				percentMove = 1f;
			}
			else
			{
				iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
			}
		}
		// A press marks the envelope or the collect button, and the matching release starts
		// getGift (only once, through giftGetted) or collectGift. While the envelope exists, only
		// it is hit-tested.
		if (inGift)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (enveloppe != null)
				{
					foreach (Transform part in enveloppe.transform)
					{
						if (part.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onEnveloppe)
						{
							onEnveloppe = true;
						}
					}
				}
				else if (btCollectMonDad != null && btCollectMonDad.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onCollect)
				{
					onCollect = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (enveloppe != null)
				{
					foreach (Transform part in enveloppe.transform)
					{
						if (part.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onEnveloppe)
						{
							onEnveloppe = false;
							if (!giftGetted)
							{
								giftGetted = true;
								StartCoroutine(getGift());
							}
						}
					}
				}
				else if (btCollectMonDad != null && btCollectMonDad.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onCollect)
				{
					onCollect = false;
					StartCoroutine(collectGift());
				}
			}
		}
		else
		{
			// No input at all while a button or tutorial animation runs, or while timeScale is 0.
			if (inAnimation || Time.timeScale == 0f)
			{
				return;
			}
			// Back key, ignored while a tutorial popup exists. It closes the achievement or score
			// panel through the close button, does nothing in the shops or the equipment view, and
			// otherwise runs the home button's animation.
			if (Input.GetKeyUp(KeyCode.Escape) && !popupTutorial)
			{
				if (inscreenName == "achievement")
				{
					StartCoroutine(buttonAnimation(btClose));
				}
				else if (inscreenName == "score")
				{
					StartCoroutine(buttonAnimation(btClose));
				}
				else if (inscreenName != "equipement" && inscreenName != "coinShop" && inscreenName != "shop" && inscreenName != "diamondShop")
				{
					StartCoroutine(buttonAnimation(btHome));
				}
				return;
			}
			else if (Input.GetMouseButtonDown(0))
			{
				// The press position is saved for the tap test at the end of Update.
				oldMousePos = Input.mousePosition;
				// During a tutorial, only the next button can be pressed.
				if (inTutorial)
				{
					if (btNextTuto.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onNextTuto)
					{
						onNextTuto = true;
					}
					return;
				}
				else
				{
					if (allDisable)
					{
						return;
					}
					// Checks run in a fixed order and stop at the first hit whose flag is free, so
					// overlapping buttons resolve to the earlier one. Play only accepts a press
					// while its alpha is above 0.4, that is, after the count-up.
					if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onPlay && btPlay.GetComponent<GUITexture>().color.a > 0.4f)
						{
							onPlay = true;
							return;
						}
					}
					if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onHome)
						{
							onHome = true;
							return;
						}
					}
					if (btRampe.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onRampe)
						{
							onRampe = true;
							return;
						}
					}
					if (btClassement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClassement && scrollEnable)
					{
						onClassement = true;
						return;
					}
					if (btAchievement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onAchievement && inscreenName != "achievement" && inscreenName != "score" && scrollEnable)
					{
						// Opening achievements turns off the drag-and-tap fix until
						// closeAchievement clears openAchiv.
						openAchiv = true;
						scrollFix = false;
						onAchievement = true;
						return;
					}
					// A pin with alpha 0 is hidden and ignores presses, even when the hit test
					// passes.
					if (pin0.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onPin0 && scrollEnable && pin0.GetComponent<GUITexture>().color.a > 0f)
						{
							onPin0 = true;
							return;
						}
					}
					if (pin1.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onPin1 && scrollEnable && pin1.GetComponent<GUITexture>().color.a > 0f)
						{
							onPin1 = true;
							return;
						}
					}
					if (pin2.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onPin2 && scrollEnable && pin2.GetComponent<GUITexture>().color.a > 0f)
						{
							onPin2 = true;
							return;
						}
					}
					if (pin3.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onPin3 && scrollEnable && pin3.GetComponent<GUITexture>().color.a > 0f)
						{
							onPin3 = true;
							return;
						}
					}
					if (btDistance.HitTest(Input.mousePosition))
					{
						if (!onDistance && scrollEnable)
						{
							onDistance = true;
							return;
						}
					}
					if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onClose)
						{
							onClose = true;
							return;
						}
					}
					if (btGamecenter.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onGamecenter)
						{
							onGamecenter = true;
							return;
						}
					}
					if (btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onBtPlusDiamond)
						{
							onBtPlusDiamond = true;
							return;
						}
					}
					if (btPlusMoney.GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						if (!onBtPlusMoney)
						{
							onBtPlusMoney = true;
							return;
						}
					}
					// A press on an equipment slot turns scrollFix off so the finger does not drag
					// the map; the release sets it back to true.
					for (int i = 0; i < listCategorieStuff.Length; i++)
					{
						if (listCategorieStuff[i].GetComponent<GUITexture>().HitTest(Input.mousePosition))
						{
							if (onEquip == -1)
							{
								scrollFix = false;
								onEquip = i;
								return;
							}
						}
					}
					// Nothing was hit: if scrolling is allowed, a drag starts, anchored at the
					// world point under the finger, and the camera stops following the marker.
					if (!scrollEnable)
					{
						return;
					}
					Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					init = worldPoint;
					lissageMap = base.transform.localPosition;
					magnitude = 0f;
					scrollManuel = true;
					camFollow = false;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// Release: the position is stored for the tap test and any drag ends; inertia
				// takes over in later frames.
				mousePos = Input.mousePosition;
				scrollFix = true;
				scrollManuel = false;
				// The tutorial next button is checked first. The first release while idTutorial is
				// 3 sends a one-time analytics event and moves tutorFirstBuyPlaner to 1.
				if (inTutorial && btNextTuto.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onNextTuto)
				{
					print("tutorID: " + idTutorial);
					if (PlayerPrefs.GetInt("tutorFirstBuyPlaner") == 0 && idTutorial == 3)
					{
						mainAnalytics.SendAnalyticsEvent("TutorFirstBuy", true, true, true);
						PlayerPrefs.SetInt("tutorFirstBuyPlaner", 1);
						PlayerPrefs.Save();
					}
					StartCoroutine(buttonClassicAnimation(btNextTuto));
					onNextTuto = false;
				}
				if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlay)
				{
					// tutorFirstBuyPlaner moves from 1 to 2 on the first Play after that event,
					// sending a second one-time event.
					if (PlayerPrefs.GetInt("tutorFirstBuyPlaner") == 1)
					{
						mainAnalytics.SendAnalyticsEvent("TutorSecondStart", true, true, true);
						PlayerPrefs.SetInt("tutorFirstBuyPlaner", 2);
					}
					StartCoroutine(buttonAnimation(btPlay));
					onPlay = false;
					return;
				}
				else if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome)
				{
					StartCoroutine(buttonAnimation(btHome));
					onHome = false;
					return;
				}
				else if (btRampe.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRampe)
				{
					Dictionary<string, object> eventData = new Dictionary<string, object>();
					eventData.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
					eventData.Add("PressFrom", "Menu");
					mainAnalytics.SendAnalyticsEvent("TapRadicalramps", eventData, true, true, true);
					StartCoroutine(buttonAnimation(btRampe));
					onRampe = false;
					return;
				}
				else if (btClassement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClassement)
				{
					StartCoroutine(buttonAnimation(btClassement));
					// Releasing the score button also clears the achievement press flag.
					onAchievement = false;
					openAchiv = false;
					onClassement = false;
					return;
				}
				else if (btAchievement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onAchievement)
				{
					StartCoroutine(buttonAnimation(btAchievement));
					onAchievement = false;
					openAchiv = true;
					return;
				}
				else if (pin0.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPin0)
				{
					// A pin tap stops camera following; otherwise followPingu would pull the view
					// back to the marker during the pan.
					camFollow = false;
					StartCoroutine(buttonAnimation(pin0));
					onPin0 = false;
					return;
				}
				else if (pin1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPin1)
				{
					camFollow = false;
					StartCoroutine(buttonAnimation(pin1));
					onPin1 = false;
					return;
				}
				else if (pin2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPin2)
				{
					camFollow = false;
					StartCoroutine(buttonAnimation(pin2));
					onPin2 = false;
					return;
				}
				else if (pin3.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPin3)
				{
					camFollow = false;
					StartCoroutine(buttonAnimation(pin3));
					onPin3 = false;
					return;
				}
				else if (btDistance.HitTest(Input.mousePosition) && onDistance)
				{
					StartCoroutine(buttonAnimation(btDistance.gameObject));
					onDistance = false;
					return;
				}
				else if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose)
				{
					StartCoroutine(buttonAnimation(btClose));
					onClose = false;
					return;
				}
				else if (btGamecenter.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onGamecenter)
				{
					StartCoroutine(buttonAnimation(btGamecenter));
					onGamecenter = false;
					return;
				}
				else if (btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtPlusDiamond)
				{
					StartCoroutine(buttonAnimation(btPlusDiamond));
					onBtPlusDiamond = false;
					return;
				}
				else if (btPlusMoney.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtPlusMoney)
				{
					StartCoroutine(buttonAnimation(btPlusMoney));
					onBtPlusMoney = false;
					return;
				}
				else
				{
					// No button was released. Scrolling is re-enabled, and a release on the same
					// equipment slot that was pressed opens its shop; an open achievement panel is
					// closed first and the screen recorded as equipement. onEquip is cleared
					// either way.
					scrollEnable = true;
					for (int j = 0; j < listCategorieStuff.Length; j++)
					{
						if (!listCategorieStuff[j].GetComponent<GUITexture>().HitTest(Input.mousePosition) || j != onEquip)
						{
							continue;
						}
						shopOpen = true;
						if (inscreenName == "achievement")
						{
							UnityEngine.Object.Destroy(GameObject.Find("achievement"));
							inscreenName = "equipement";
							openAchiv = false;
						}
						StartCoroutine(buttonAnimation(listCategorieStuff[j]));
						onEquip = -1;
						return;
					}
					onEquip = -1;
				}
			}
			else if (scrollManuel && !shopOpen && !SCROLLOFF && scrollFix)
			{
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Vector3 delta = new Vector3(worldPoint.x - init.x, worldPoint.z - init.z, -10f);
				Vector3 targetPosition = new Vector3(base.transform.localPosition.x - delta.x, base.transform.localPosition.y - delta.y, -10f);
				lissageMap = Vector3.SmoothDamp(lissageMap, targetPosition, ref velocity, 0.1f);
				if (lissageMap.x < -1f)
				{
					lissageMap.x = -1f;
				}
				else if (lissageMap.x > lengthScrollX)
				{
					lissageMap.x = lengthScrollX;
				}
				else if (lissageMap.x > maxScrollProgressionX)
				{
					lissageMap.x = maxScrollProgressionX;
				}
				if (lissageMap.y < -1f)
				{
					lissageMap.y = -1f;
				}
				else if (lissageMap.y > lengthScrollY)
				{
					lissageMap.y = lengthScrollY;
				}
				else if (lissageMap.y > maxScrollProgressionY)
				{
					lissageMap.y = maxScrollProgressionY;
				}
				base.transform.localPosition = lissageMap;
				// The lag between the clamped smooth position and the target is kept as the
				// inertia push for after release.
				offset = new Vector3(lissageMap.x, lissageMap.y, -10f) - targetPosition;
				magnitude = offset.sqrMagnitude;
			}
			else
			{
				// No drag: inertia pushes the map on by offset, which shrinks by 1.1 each frame.
				// After 24 frames the push is about a tenth of its start, since 1.1^24 is about
				// 9.85.
				scrollManuel = false;
				if (magnitude != 0f)
				{
					Vector3 target = new Vector3(lissageMap.x - offset.x, lissageMap.y - offset.y, -10f);
					lissageMap = Vector3.SmoothDamp(lissageMap, target, ref velocity, 0.1f);
					if (magnitude != 0f)
					{
						offset /= 1.1f;
						magnitude /= 1.1f;
					}
					if (lissageMap.x < -1f)
					{
						lissageMap.x = -1f;
					}
					else if (lissageMap.x > lengthScrollX)
					{
						lissageMap.x = lengthScrollX;
					}
					else if (lissageMap.x > maxScrollProgressionX)
					{
						lissageMap.x = maxScrollProgressionX;
					}
					if (lissageMap.y < -1f)
					{
						lissageMap.y = -1f;
					}
					else if (lissageMap.y > lengthScrollY)
					{
						lissageMap.y = lengthScrollY;
					}
					else if (lissageMap.y > maxScrollProgressionY)
					{
						lissageMap.y = maxScrollProgressionY;
					}
					base.transform.localPosition = lissageMap;
				}
			}
			// A press and release closer than deltaMousePos count as a tap and are passed to
			// balloons and map objects. The positions are only updated on press and release, so
			// this check runs on other frames as well.
			if (deltaMousePos > (oldMousePos - mousePos).magnitude)
			{
				if (ballonCreated)
				{
					containerBallon.BroadcastMessage("clickMe");
				}
				((Component)base.transform.parent).gameObject.BroadcastMessage("clickMe");
			}
		}
	}

	/// <summary>
	/// Turns '|' separators into line breaks, so "a|b|c" becomes three lines. Without a '|' the
	/// input comes back as is. result starts null, and appending the first part to null gives just
	/// that part.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		object[] parts = t.Split("|"[0]);
		string result = null;
		if (parts.Length > 1)
		{
			for (int i = 0; i < parts.Length; i++)
			{
				string part = (string)parts[i];
				if (i > 0)
				{
					result = result + "\n" + part;
				}
				else
				{
					result += part;
				}
			}
			return result;
		}
		return t;
	}

	/// <summary>
	/// Sets each slot's icon from arStuff. A slot shows its category's prompt image at alpha 0.5
	/// when something in that category was bought (saved list longer than 3 characters) but nothing
	/// is equipped (entry shorter than 3). Otherwise it shows item_&lt;category&gt;_&lt;entry&gt;,
	/// dimmed to 0.3 when nothing is equipped. Only slots 0 to 4 have a category, and arStuff needs
	/// an entry for every slot.
	/// </summary>
	public virtual void setIconeStuff()
	{
		bool showPrompt = false;
		string bought = null;
		for (int i = 0; i < listCategorieStuff.Length; i++)
		{
			GameObject slot = listCategorieStuff[i];
			string category = null;
			string equipped = (string)arStuff[i];
			if (i == 0)
			{
				category = "planeurs";
				bought = PlayerPrefs.GetString("planeursBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
			}
			else if (i == 1)
			{
				category = "puppets";
				bought = PlayerPrefs.GetString("puppetsBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
			}
			else if (i == 2)
			{
				category = "luges";
				bought = PlayerPrefs.GetString("lugesBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
			}
			else if (i == 3)
			{
				category = "bonus";
				bought = PlayerPrefs.GetString("bonusBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
			}
			else if (i == 4)
			{
				category = "boosts";
				bought = PlayerPrefs.GetString("boostsBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
			}
			foreach (Transform child in slot.transform)
			{
				if (!(child.name == "img"))
				{
					continue;
				}
				if (!showPrompt)
				{
					child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + category + "_" + equipped, typeof(Texture2D));
					if (equipped.Length < 3)
					{
						child.GetComponent<GUITexture>().SetColorAlpha(0.3f);
					}
					else
					{
						child.GetComponent<GUITexture>().SetColorAlpha(0.5f);
					}
				}
				else
				{
					child.GetComponent<GUITexture>().SetColorAlpha(0.5f);
					child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + category + "_prompt", typeof(Texture2D));
				}
			}
			// Reset for each slot, so one slot's prompt does not carry into the next.
			showPrompt = false;
			bought = string.Empty;
		}
	}

	/// <summary>
	/// Reloads the equipped list from preferences, with the same fallback as Start, and redraws the
	/// slot icons.
	/// </summary>
	public virtual void updateStuffBar()
	{
		string stuff = PlayerPrefs.GetString("stuff");
		if (stuff.Length < 6)
		{
			stuff = ",,,,";
		}
		arStuff = stuff.Split(","[0]);
		setIconeStuff();
	}

	/// <summary>
	/// Forwards the popup name to the popup manager by message.
	/// </summary>
	public virtual void setPopup(string t)
	{
		((Component)popManager).SendMessage("setPopup", t);
	}

	public virtual void setInAnimation(bool b)
	{
		inAnimation = b;
	}

	/// <summary>
	/// Swaps the panel between the mission list and the achievement prefab. Both get the name
	/// achievement, so code that finds or destroys the panel by that name works for either.
	/// </summary>
	public virtual void switchAchievement(string t)
	{
		UnityEngine.Object.Destroy(GameObject.Find("achievement"));
		GameObject achievement = null;
		if (t == "mission")
		{
			achievement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/missionList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		else
		{
			achievement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/achievement", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		achievement.name = "achievement";
	}

	/// <summary>
	/// Removes the panel and slides the distance block, the navigation and the home button back to
	/// 0; the ramp button returns only when its hotspot is on. Input and scrolling are re-enabled,
	/// and clearing openAchiv lets scrollFix report its stored value again.
	/// </summary>
	public virtual void closeAchievement()
	{
		UnityEngine.Object.Destroy(GameObject.Find("achievement"));
		inscreenName = string.Empty;
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		inAnimation = false;
		scrollEnable = true;
		openAchiv = false;
		if (PlayerPrefs.GetInt("distance_1") == 2 && PlayerPrefs.GetInt("tutoDiamond") < 1)
		{
			PlayerPrefs.SetInt("tutoDiamond", 1);
			StartCoroutine(tutorialDiamond1());
		}
	}

	/// <summary>
	/// Adds thousands commas by length: "1234" becomes "1,234", "12345" becomes "12,345", and
	/// "123456" becomes "123,456". "1234567" first becomes "1,234567", then the insert at index 5
	/// gives "1,234,567". Shorter or longer strings come back unchanged.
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
	/// Adds howMany to the diamonds, refreshes the label and its shadow children, and saves. A
	/// spend (negative, init false) larger than the balance returns "notEnough" and changes
	/// nothing: with 3 diamonds, -5 fails while -3 leaves 0. With init true the check is skipped,
	/// and a negative result is clamped to 0.
	/// </summary>
	public virtual string setDiamond(int howMany, bool init)
	{
		if (!init && howMany < 0 && diamond < Mathf.Abs(howMany))
		{
			return "notEnough";
		}
		diamond += howMany;
		if (diamond < 0)
		{
			diamond = 0;
		}
		string text = string.Empty + diamond;
		diamondText.GetComponent<GUIText>().text = text;
		foreach (Transform shadow in diamondText.transform)
		{
			shadow.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("diamond", diamond);
		return "done";
	}

	/// <summary>
	/// Like setDiamond but without the balance check; the total is still clamped at 0.
	/// </summary>
	public virtual string setDiamondNoAnimation(int howMany)
	{
		diamond += howMany;
		if (diamond < 0)
		{
			diamond = 0;
		}
		string text = string.Empty + diamond;
		diamondText.GetComponent<GUIText>().text = text;
		foreach (Transform shadow in diamondText.transform)
		{
			shadow.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("diamond", diamond);
		return "done";
	}

	/// <summary>
	/// Same rules as setDiamond for coins, but the label is formatted with arrangeNumber, so 12000
	/// shows as "12,000".
	/// </summary>
	public virtual string setMoney(int howMany, bool init)
	{
		if (!init && howMany < 0 && money < Mathf.Abs(howMany))
		{
			return "notEnough";
		}
		money += howMany;
		if (money < 0)
		{
			money = 0;
		}
		string text = arrangeNumber(string.Empty + money);
		moneyText.GetComponent<GUIText>().text = text;
		foreach (Transform shadow in moneyText.transform)
		{
			shadow.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", money);
		return "done";
	}

	/// <summary>
	/// Adds coins with no balance check and no clamp at zero, formats them with commas and saves;
	/// tutorialShop uses it for the starter coins.
	/// </summary>
	public virtual string setMoneyNoAnimation(int howMany)
	{
		money += howMany;
		string text = arrangeNumber(string.Empty + money);
		moneyText.GetComponent<GUIText>().text = text;
		foreach (Transform shadow in moneyText.transform)
		{
			shadow.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", money);
		return "done";
	}

	/// <summary>
	/// Turning scrolling off also ends a drag in progress, so the map stops following the finger.
	/// </summary>
	public virtual void enableScroll(bool b)
	{
		scrollEnable = b;
		if (!b)
		{
			scrollManuel = false;
		}
	}

	/// <summary>
	/// Opens the diamond shop. Leaving the achievement panel destroys it, leaving the score view
	/// tells the social object to close, and either case waits a frame. The map HUD slides out, and
	/// any existing shop is destroyed, with a frame's wait, before a fresh realMoney prefab is
	/// created. The two plus buttons' textures mark which shop is open.
	/// </summary>
	public virtual IEnumerator openShopDiamond()
	{
		playSound(11);
		plusMoney.texture = plusOff;
		if (inscreenName == "achievement")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			UnityEngine.Object.Destroy(GameObject.Find("achievement"));
			openAchiv = false;
			inscreenName = "diamondShop";
			yield return new WaitForEndOfFrame();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
			inscreenName = "diamondShop";
			yield return new WaitForEndOfFrame();
		}
		else
		{
			inscreenName = "diamondShop";
		}
		iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		if (!shopOpen)
		{
			shop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0f), Quaternion.identity);
			shop.name = "diamondShop";
			shopOpen = true;
		}
		else
		{
			UnityEngine.Object.Destroy(shop);
			yield return new WaitForEndOfFrame();
			shop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0f), Quaternion.identity);
			shop.name = "diamondShop";
			shopOpen = true;
		}
		plusDiamant.texture = plusOn;
	}

	/// <summary>
	/// Closes the score view: the social object is told to close, the HUD slides back, and the
	/// screen, shop and input flags are reset.
	/// </summary>
	public virtual void closeClassement()
	{
		GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
		inscreenName = string.Empty;
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		shopOpen = false;
		inAnimation = false;
		scrollEnable = true;
	}

	/// <summary>
	/// Same as openClassement, but the social object is started through launchFacebookEnd; the
	/// finished game's DISTANCE case reaches it through openShop's social2.
	/// </summary>
	public virtual IEnumerator openClassement2()
	{
		GameObject.Find("FACEBOOK").SendMessage("launchFacebookEnd", false);
		inscreenName = "score";
		enableScroll(false);
		iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(containerClose, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
		iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
		iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
		shopOpen = true;
	}

	/// <summary>
	/// Opens the score view. The social object is told to start, scrolling is disabled and the HUD
	/// slides out; after 0.2 s the close and leaderboard buttons slide in. shopOpen is set so the
	/// map stays still.
	/// </summary>
	public virtual IEnumerator openClassement()
	{
		GameObject.Find("FACEBOOK").SendMessage("launchFacebook", false);
		inscreenName = "score";
		enableScroll(false);
		iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(containerClose, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
		iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
		shopOpen = true;
	}

	/// <summary>
	/// Opens the coin shop with the same panel handling as openShopDiamond, using the goldMoney
	/// prefab. If the first diamond tutorial step is showing, reaching this shop moves it to its
	/// second step.
	/// </summary>
	public virtual IEnumerator openShopCoin()
	{
		playSound(11);
		plusDiamant.texture = plusOff;
		if (inscreenName == "achievement")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			UnityEngine.Object.Destroy(GameObject.Find("achievement"));
			openAchiv = false;
			inscreenName = "coinShop";
			yield return new WaitForEndOfFrame();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
			inscreenName = "coinShop";
			yield return new WaitForEndOfFrame();
		}
		else
		{
			inscreenName = "coinShop";
		}
		iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		if (!shopOpen)
		{
			shop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/goldMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0f), Quaternion.identity);
			shop.name = "coinShop";
			shopOpen = true;
		}
		else
		{
			UnityEngine.Object.Destroy(shop);
			yield return new WaitForEndOfFrame();
			shop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/goldMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0f), Quaternion.identity);
			shop.name = "coinShop";
			shopOpen = true;
		}
		plusMoney.texture = plusOn;
		if (tutoOneShot == "diamond1" && inTutorial)
		{
			StartCoroutine(tutorialDiamond2());
		}
	}

	/// <summary>
	/// Main entry for hotspot and slot taps. After leaving any achievement or score panel, type
	/// chooses the action. Equipment types need something bought in their category, or the shop
	/// closes at once. memory, mammuth and casino refresh their day stamps, schedule a reminder and
	/// fade to their scene. memory, social and challenge show a one-time tutorial first, and news,
	/// goodies and igloolab show popups. Any other type opens obShop.
	/// </summary>
	public virtual IEnumerator openShop(string type, string type2, bool boolStuff, string shopContent)
	{
		if (inscreenName == "achievement")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			UnityEngine.Object.Destroy(GameObject.Find("achievement"));
			openAchiv = false;
			inscreenName = "shop";
			yield return new WaitForEndOfFrame();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
			inscreenName = "shop";
			yield return new WaitForEndOfFrame();
		}
		else
		{
			inscreenName = "shop";
		}
		// An equipment shop opens only when something in that category has been bought; otherwise
		// it stops and closeShop puts the map back as it was.
		if (boolStuff)
		{
			if (type == "planeurs")
			{
				string planeursBought = PlayerPrefs.GetString("planeursBought");
				if (planeursBought.Length < 1)
				{
					closeShop();
					yield break;
				}
				// Highlights the matching slot: planeurs 0, puppets 1, luges 2, bonus 3, boosts 4.
				selectStuff(0, false);
			}
			else if (type == "luges")
			{
				string lugesBought = PlayerPrefs.GetString("lugesBought");
				if (lugesBought.Length < 1)
				{
					closeShop();
					yield break;
				}
				selectStuff(2, false);
			}
			else if (type == "puppets")
			{
				string puppetsBought = PlayerPrefs.GetString("puppetsBought");
				if (puppetsBought.Length < 1)
				{
					closeShop();
					yield break;
				}
				selectStuff(1, false);
			}
			else if (type == "bonus")
			{
				string bonusBought = PlayerPrefs.GetString("bonusBought");
				if (bonusBought.Length < 1)
				{
					closeShop();
					yield break;
				}
				selectStuff(3, false);
			}
			else if (type == "boosts")
			{
				string boostsBought = PlayerPrefs.GetString("boostsBought");
				if (boostsBought.Length < 1)
				{
					closeShop();
					yield break;
				}
				selectStuff(4, false);
			}
		}
		// Equipment types match none of the names below, so they reach the final branch that opens
		// the shop.
		timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
		if (type == "memory")
		{
			// The flag is saved as the tutorial starts; the minigame then opens from the
			// tutorial's next button instead of from here.
			if (PlayerPrefs.GetInt("tutoMinigame") == 0)
			{
				StartCoroutine(tutorialMinigame());
				PlayerPrefs.SetInt("tutoMinigame", 1);
				yield break;
			}
			StartCoroutine(scTime.updateObjectDate("memoryDay"));
			prepareNotification(paramManager.timerShovelDelay, "localization_428");
			fade.SendMessage("fadeIn", "memory");
		}
		else if (type == "mammuth")
		{
			StartCoroutine(scTime.updateObjectDate("mammuthDay"));
			prepareNotification(paramManager.timerPickaxeDelay, "localization_429");
			fade.SendMessage("fadeIn", "pickaxe");
		}
		else if (type == "social")
		{
			if (PlayerPrefs.GetInt("tutoSocial") == 0)
			{
				StartCoroutine(tutorialSocial());
				PlayerPrefs.SetInt("tutoSocial", 1);
				yield break;
			}
			StartCoroutine(openClassement());
		}
		else if (type == "social2")
		{
			StartCoroutine(openClassement2());
		}
		else if (type == "news")
		{
			playSound(3);
			setPopup("news");
		}
		else if (type == "goodies")
		{
			playSound(3);
			setPopup("goodies");
		}
		else if (type == "casino")
		{
			StartCoroutine(scTime.updateObjectDate("casinoDay"));
			prepareNotification(paramManager.timerCasinoDelay, "localization_455");
			fade.SendMessage("fadeIn", "jackpot");
		}
		else if (type == "challenge")
		{
			playSound(4);
			if (PlayerPrefs.GetInt("tutoChallenge") == 0)
			{
				StartCoroutine(tutorialChallenge1());
				PlayerPrefs.SetInt("tutoChallenge", 1);
				yield break;
			}
			setPopup("challenge");
		}
		else if (type == "igloolab")
		{
			playSound(3);
			setPopup("igloo");
		}
		else
		{
			iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
			iTween.MoveTo(blockNav, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
			iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
			iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
			// A shop that is already open is replaced. initShop gets type, type2, boolStuff and
			// shopContent as one object array, because SendMessage passes a single argument.
			if (!shopOpen)
			{
				shop = (GameObject)UnityEngine.Object.Instantiate(obShop, Vector3.zero, Quaternion.identity);
				shop.name = "shop";
				object[] shopArgs = new object[4] { type, type2, boolStuff, shopContent };
				shop.SendMessage("initShop", shopArgs);
				shopOpen = true;
			}
			else
			{
				UnityEngine.Object.Destroy(shop);
				shop = (GameObject)UnityEngine.Object.Instantiate(obShop, Vector3.zero, Quaternion.identity);
				shop.name = "shop";
				object[] shopArgs = new object[4] { type, type2, boolStuff, shopContent };
				shop.SendMessage("initShop", shopArgs);
				shopOpen = true;
			}
			playSound(0);
		}
	}

	/// <summary>
	/// Closes a shop opened by openShop. It clears the slot selection, snaps the close and
	/// achievement containers back at once, and slides the HUD in, with the ramp button only when
	/// its hotspot is on. It then resets the screen and input flags and destroys the shop.
	/// </summary>
	public virtual void closeShop()
	{
		selectStuff(0, true);
		shopOpen = false;
		playSound(1);
		iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0));
		iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0));
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		inscreenName = string.Empty;
		inAnimation = false;
		scrollEnable = true;
		UnityEngine.Object.Destroy(shop);
	}

	/// <summary>
	/// Clears the video badge, as videoAvalaible does when no video is ready.
	/// </summary>
	public virtual void hideNotificationVideo()
	{
		txtNotifVideo.text = string.Empty;
		txtOmbreNotifVideo.text = string.Empty;
		notifVideo.SetActive(false);
	}

	/// <summary>
	/// Same restore as closeShop for the diamond shop, also resetting its plus texture; no sound
	/// plays and the slot selection is left alone.
	/// </summary>
	public virtual void closeShopDiamond()
	{
		plusDiamant.texture = plusOff;
		shopOpen = false;
		iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0));
		iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0));
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		inscreenName = string.Empty;
		inAnimation = false;
		scrollEnable = true;
		UnityEngine.Object.Destroy(shop);
	}

	/// <summary>
	/// Same restore as closeShopDiamond, for the coin shop and its plus texture.
	/// </summary>
	public virtual void closeShopCoin()
	{
		plusMoney.texture = plusOff;
		shopOpen = false;
		iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0));
		iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0));
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		inscreenName = string.Empty;
		inAnimation = false;
		scrollEnable = true;
		UnityEngine.Object.Destroy(shop);
	}

	/// <summary>
	/// Shared tap response: the button grows by 1.3 in x and 1.2 in y for 0.15 s, its saved scale
	/// is restored, then the object's name decides the action. inAnimation is on from the start, so
	/// Update ignores input until the chosen case clears it; btPlay and btHome leave it set because
	/// they fade to another scene.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.3f, "y", ob.transform.localScale.y * 1.2f, "easeType", "linear", "time", 0.15f));
		yield return new WaitForSeconds(0.15f);
		// The tween is stopped before the scale is restored, so a late tween step cannot overwrite
		// the restored scale.
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		string buttonName;
		if ((buttonName = ob.name) != null)
		{
			switch (buttonName)
			{
			// Close: the close and leaderboard buttons slide out, then after 0.2 s
			// closeAchievement or closeClassement restores the map.
			case "btClose":
				if (inscreenName == "achievement")
				{
					iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
					iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
					playSound(1);
					yield return new WaitForSeconds(0.2f);
					iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
					closeAchievement();
				}
				else if (inscreenName == "score")
				{
					iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
					iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
					closeClassement();
				}
				selectStuff(0, true);
				inAnimation = false;
				yield break;
			// Opens the platform's achievement list or leaderboard, depending on which panel is
			// open.
			case "btGamecenter":
				if (inscreenName == "achievement")
				{
					GameObject.Find("googlePlay").SendMessage("showAchievementGoogle");
				}
				else if (inscreenName == "score")
				{
					GameObject.Find("googlePlay").SendMessage("showLeaderboardGoogle", "YOUR_LEADERBOARD_ID");
				}
				inAnimation = false;
				yield break;
			// If the score view is open, the social object is told to close before the game scene
			// fades in.
			case "btPlay":
				playSound(8);
				GameObject.Find("unityAnalytics").SendMessage("customEvent", "click_on_play");
				if (inscreenName == "score")
				{
					GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
				}
				fade.SendMessage("fadeIn", "Game");
				yield break;
			case "btHome":
				playSound(6);
				fade.SendMessage("fadeIn", "intro");
				yield break;
			case "btClassement":
				inAnimation = false;
				yield break;
			case "btRampe":
				StartCoroutine(openShop("rampe", "rampe", false, "rampe"));
				inAnimation = false;
				yield break;
			// Opens the achievement panel. It loads missions, clears the slot selection, disables
			// scrolling and slides the HUD out; the close and leaderboard buttons slide in 0.2 s
			// later.
			case "btAchievement":
				GameObject.Find("achievementManager").SendMessage("getAllMissions");
				selectStuff(0, true);
				enableScroll(false);
				playSound(7);
				inscreenName = "achievement";
				GameObject achievement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/achievement", typeof(GameObject)), Vector3.zero, Quaternion.identity);
				achievement.name = "achievement";
				iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
				iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
				iTween.MoveTo(((Component)btHome.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
				iTween.MoveTo(((Component)btRampe.transform.parent).gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo(containerClose, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
				iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
				inAnimation = false;
				yield break;
			// Each slot sends an analytics event with the stored total, then opens its equipment
			// shop.
			case "slot0":
			{
				Dictionary<string, object> dictEvent4 = new Dictionary<string, object>();
				dictEvent4.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
				mainAnalytics.SendAnalyticsEvent("TapGliders", dictEvent4, true, true, true);
				StartCoroutine(openShop("planeurs", "planeurs", true, "planeurs"));
				inAnimation = false;
				yield break;
			}
			case "slot1":
			{
				Dictionary<string, object> dictEvent3 = new Dictionary<string, object>();
				dictEvent3.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
				mainAnalytics.SendAnalyticsEvent("TapPuppets", dictEvent3, true, true, true);
				StartCoroutine(openShop("puppets", "puppets", true, "puppets"));
				inAnimation = false;
				yield break;
			}
			case "slot2":
			{
				Dictionary<string, object> dictEvent2 = new Dictionary<string, object>();
				dictEvent2.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
				mainAnalytics.SendAnalyticsEvent("TapSledges", dictEvent2, true, true, true);
				StartCoroutine(openShop("luges", "luges", true, "luges"));
				inAnimation = false;
				yield break;
			}
			case "slot3":
			{
				Dictionary<string, object> dictEvent = new Dictionary<string, object>();
				dictEvent.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
				mainAnalytics.SendAnalyticsEvent("TapBonus", dictEvent, true, true, true);
				StartCoroutine(openShop("bonus", "bonus", true, "bonus"));
				inAnimation = false;
				yield break;
			}
			case "slot4":
			{
				Dictionary<string, object> dictEvent5 = new Dictionary<string, object>();
				dictEvent5.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
				mainAnalytics.SendAnalyticsEvent("TapRockets", dictEvent5, true, true, true);
				StartCoroutine(openShop("boosts", "boosts", true, "boosts"));
				inAnimation = false;
				yield break;
			}
			// Shortcut buttons pan the camera to fixed map spots, then play a sound.
			case "shortcut0":
				yield return StartCoroutine(moveCamTo(new Vector2(2.357f, 1.24f)));
				playSound(5);
				inAnimation = false;
				yield break;
			case "shortcut1":
				yield return StartCoroutine(moveCamTo(new Vector2(9.45f, 1.96f)));
				playSound(5);
				inAnimation = false;
				yield break;
			case "shortcut2":
				yield return StartCoroutine(moveCamTo(new Vector2(6.89f, 6.6f)));
				playSound(5);
				inAnimation = false;
				yield break;
			case "shortcut3":
				yield return StartCoroutine(moveCamTo(new Vector2(15.737f, 3.68f)));
				playSound(5);
				inAnimation = false;
				yield break;
			// Centres on the marker; in a finished game it then opens the score view through
			// social2.
			case "DISTANCE":
				yield return StartCoroutine(moveCamTo(new Vector2(pingu.transform.position.x, pingu.transform.position.z)));
				playSound(5);
				if (gameFinish)
				{
					StartCoroutine(openShop("social2", "social2", false, "social2"));
				}
				inAnimation = false;
				yield break;
			case "btPlusDiamond":
				StartCoroutine(openShopDiamond());
				inAnimation = false;
				yield break;
			// btPlus leaves the switch and goes on to the coin shop below it.
			case "btPlus":
				break;
			default:
				yield break;
			}
			StartCoroutine(openShopCoin());
			inAnimation = false;
		}
	}

	/// <summary>
	/// Marks one slot as selected. Every slot gets the unselected texture first, then slot id gets
	/// the selected one unless deselect is true. With deselect false, id must be a valid slot
	/// index.
	/// </summary>
	public virtual void selectStuff(int id, bool deselect)
	{
		for (int i = 0; i < listCategorieStuff.Length; i++)
		{
			listCategorieStuff[i].GetComponent<GUITexture>().texture = unselectedStuff;
		}
		if (!deselect)
		{
			listCategorieStuff[id].GetComponent<GUITexture>().texture = selectedStuff;
		}
	}

	/// <summary>
	/// Centres on the marker's world x and z, and syncs lissageMap so a later drag or inertia
	/// starts from here.
	/// </summary>
	public virtual void followPingu()
	{
		base.transform.SetLocalPositionX(pingu.transform.position.x);
		base.transform.SetLocalPositionY(pingu.transform.position.z);
		lissageMap = base.transform.localPosition;
	}

	/// <summary>
	/// Pans to v over 0.45 s, waits 0.5 s, then sets the exact target position. allDisable blocks
	/// hotspot presses during the move, and lissageMap is synced so drag smoothing starts from the
	/// new spot.
	/// </summary>
	public virtual IEnumerator moveCamTo(Vector2 v)
	{
		allDisable = true;
		iTween.MoveTo(((Component)this).gameObject, iTween.Hash("x", v.x, "y", v.y, "easeType", "EaseOutSine", "islocal", true, "time", 0.45f));
		yield return new WaitForSeconds(0.5f);
		((Component)this).transform.SetLocalPositionX(v.x);
		((Component)this).transform.SetLocalPositionY(v.y);
		lissageMap = ((Component)this).transform.localPosition;
		allDisable = false;
	}

	/// <summary>
	/// Shows a tutorial bubble: the popup starts at double size at position v and shrinks to its
	/// own size over 0.2 s. Then the child named bulle grows from zero height with a spring ease.
	/// </summary>
	public virtual IEnumerator popupTutoAnimation(GameObject o, Vector2 v)
	{
		Vector3 scaleBubble = default(Vector3);
		Vector3 initScale = o.transform.localScale;
		o.transform.localScale = o.transform.localScale * 2f;
		GameObject bubble = null;
		foreach (Transform child in o.transform)
		{
			if (child.name == "bulle")
			{
				scaleBubble = child.localScale;
				child.SetLocalScaleY(0f);
				bubble = ((Component)child).gameObject;
			}
		}
		o.transform.SetPositionX(v.x);
		o.transform.SetPositionY(v.y);
		iTween.ScaleTo(o, iTween.Hash("x", initScale.x, "y", initScale.y, "easeType", "EaseOutSine", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(bubble, iTween.Hash("y", scaleBubble.y, "easeType", "spring", "time", 0.4f));
	}

	/// <summary>
	/// The one-off tutorials share a pattern: set tutoOneShot and the blocking flags, destroy any
	/// popup, create a new one, and wait for the end of the frame before looking up btTuto. Unity
	/// destroys objects after the current frame's updates, so the wait keeps Find from returning
	/// the old popup's button. Each clears only inAnimation; inTutorial and allDisable stay on
	/// until buttonClassicAnimation closes the tutorial.
	/// </summary>
	public virtual IEnumerator tutorialRampe()
	{
		tutoOneShot = "rampe";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.6f)));
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = paramManager.textTutoRampe;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_05", typeof(Texture2D));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Same flow as tutorialRampe, with the puppet text and bubble placed slightly lower.
	/// </summary>
	public virtual IEnumerator tutorialPuppet()
	{
		tutoOneShot = "puppet";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.55f)));
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = paramManager.textTutoPuppet;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_03a", typeof(Texture2D));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Ends any one-off tutorial directly, restoring the input flags and setting tutoOneShot to
	/// "no", without the slide-out used by the next button.
	/// </summary>
	public virtual void closeTutoMap()
	{
		UnityEngine.Object.Destroy(popupTutorial);
		inTutorial = false;
		inAnimation = false;
		allDisable = false;
		tutoOneShot = "no";
	}

	/// <summary>
	/// Clears the first-visit scroll lock, then shows the map tutorial with its next button moved
	/// to y 10, outside the 0 to 1 screen space, so it cannot be tapped.
	/// </summary>
	public virtual IEnumerator tutorialMap()
	{
		SCROLLOFF = false;
		tutoOneShot = "map";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		btNextTuto.transform.SetPositionY(10f);
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_402"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Shows the minigame tutorial; its next button goes on to the memory game through
	/// buttonClassicAnimation.
	/// </summary>
	public virtual IEnumerator tutorialMinigame()
	{
		tutoOneShot = "minigame";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_404"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Shows the social tutorial; its next button opens the score view.
	/// </summary>
	public virtual IEnumerator tutorialSocial()
	{
		tutoOneShot = "social";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_408"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// First of two challenge steps; its next button starts tutorialChallenge2.
	/// </summary>
	public virtual IEnumerator tutorialChallenge1()
	{
		tutoOneShot = "challenge1";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_405"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Slides the first step's popup down before replacing it; the next button of this step opens
	/// the challenge popup.
	/// </summary>
	public virtual IEnumerator tutorialChallenge2()
	{
		tutoOneShot = "challenge2";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			foreach (Transform oldPop in popupTutorial.transform)
			{
				if (oldPop.name == "pop")
				{
					iTween.MoveTo(((Component)oldPop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_406"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// The popup's own next button is moved off-screen, and the coin plus button becomes the next
	/// button, with the plus icon and money bar pulsing. A tutorial tap on btPlus is treated as
	/// btTuto in buttonClassicAnimation and opens the coin shop, which then starts
	/// tutorialDiamond2.
	/// </summary>
	public virtual IEnumerator tutorialDiamond1()
	{
		tutoOneShot = "diamond1";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		GameObject obToHighlight = null;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		obToHighlight = GameObject.Find("plus");
		GameObject obToHighlight2 = GameObject.Find("moneybarFond");
		GameObject obClose = GameObject.Find("btTuto");
		obClose.transform.SetPositionY(100f);
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
		iTween.ColorTo(obToHighlight2, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
		btNextTuto = GameObject.Find("btPlus");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_418"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Stops the plus icon's pulse, greys both highlights back to 0.5, then shows the second step
	/// lower on screen; its next button leads to tutorialDiamond3.
	/// </summary>
	public virtual IEnumerator tutorialDiamond2()
	{
		tutoOneShot = "diamond2";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		GameObject obToHighlight = null;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			foreach (Transform oldPop in popupTutorial.transform)
			{
				if (oldPop.name == "pop")
				{
					iTween.MoveTo(((Component)oldPop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		obToHighlight = GameObject.Find("plus");
		GameObject obToHighlight2 = GameObject.Find("moneybarFond");
		iTween.Stop(obToHighlight);
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
		iTween.ColorTo(obToHighlight2, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.436f, 0.131f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_419"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Moves the pulse to the diamond plus button and bar; this step's next button ends the diamond
	/// tutorial and greys them back.
	/// </summary>
	public virtual IEnumerator tutorialDiamond3()
	{
		tutoOneShot = "diamond3";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		GameObject obToHighlight = null;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			foreach (Transform oldPop in popupTutorial.transform)
			{
				if (oldPop.name == "pop")
				{
					iTween.MoveTo(((Component)oldPop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		obToHighlight = GameObject.Find("plusD");
		GameObject obToHighlight2 = GameObject.Find("diamondbarFond");
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
		iTween.ColorTo(obToHighlight2, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.436f, 0.131f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_420"));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Pulses the img child of lien1 while the text shows; the next button stops the pulse and
	/// restores its colour.
	/// </summary>
	public virtual IEnumerator tutorialMyStuff()
	{
		tutoOneShot = "myStuff";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		GameObject obToHighlight = null;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		GameObject link = GameObject.Find("lien1");
		foreach (Transform linkChild in link.transform)
		{
			if (linkChild.name == "img")
			{
				obToHighlight = ((Component)linkChild).gameObject;
			}
		}
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.6f)));
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = textSplitter(locaManager.getTextLocalized("localization_403"));
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = null;
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Raises btFuel by 20 in z so it draws above the popup, and pulses it; the next button lowers
	/// it by 20 again.
	/// </summary>
	public virtual IEnumerator tutorialFuel()
	{
		tutoOneShot = "fuel";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		GameObject obToHighlight = null;
		popupTutorial = GameObject.Find("popupTutorial");
		if (popupTutorial)
		{
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		obToHighlight = GameObject.Find("btFuel");
		changeDepth(obToHighlight, 20);
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
		foreach (Transform pop in popupTutorial.transform)
		{
			if (pop.name == "pop")
			{
				StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.6f)));
				foreach (Transform child in pop)
				{
					if (child.name == "texte_tuto")
					{
						child.GetComponent<GUIText>().text = paramManager.textTutoFuel;
					}
					else if (child.name == "bulle")
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_08", typeof(Texture2D));
					}
				}
			}
		}
		inAnimation = false;
	}

	/// <summary>
	/// Adds c to the world z of the object and of each direct child. GUI textures draw in z order,
	/// and callers pair +c with a later -c to restore it.
	/// </summary>
	public virtual void changeDepth(GameObject ob, int c)
	{
		ob.transform.SetPositionZ(ob.transform.position.z + (float)c);
		foreach (Transform child in ob.transform)
		{
			child.transform.SetPositionZ(child.transform.position.z + (float)c);
		}
	}

	/// <summary>
	/// Response to the tutorial's next button: the button pulses by 1.1 for 0.2 s, its scale is
	/// restored, then the tutorial named by tutoOneShot advances. During a tutorial, btBuy, and
	/// btPlus in the first diamond step, are briefly renamed btTuto so they pass the name check,
	/// then renamed back at once. Any other name ends the coroutine here.
	/// </summary>
	public virtual IEnumerator buttonClassicAnimation(GameObject ob)
	{
		bool isNameChange = false;
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		string oldName = ob.name;
		if (inTutorial && ob.name == "btBuy" || inTutorial && ob.name == "btPlus" && tutoOneShot == "diamond1")
		{
			ob.name = "btTuto";
			isNameChange = true;
		}
		string buttonName;
		if ((buttonName = ob.name) != null)
		{
			if (!(buttonName == "btTuto"))
			{
				yield break;
			}
			if (isNameChange)
			{
				ob.name = oldName;
			}
			// Shop tutorial. After the last text in hashTuto, the popup slides away, the tutorial
			// and first-play flags are saved, input returns and Play starts pulsing. Otherwise the
			// next step runs; with playFirstTime already 1, step 4 is skipped in favour of 5.
			if (tutoOneShot == "no")
			{
				if (idTutorial >= hashTuto.Count)
				{
					foreach (Transform pop in popupTutorial.transform)
					{
						if (pop.name == "pop")
						{
							iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
							yield return new WaitForSeconds(0.3f);
						}
					}
					UnityEngine.Object.Destroy(popupTutorial);
					PlayerPrefs.SetInt("tutorialShop", 1);
					PlayerPrefs.SetInt("playFirstTime", 1);
					btPlay.GetComponent<GUITexture>().SetColorAlpha(0.5f);
					shop.SendMessage("setIconeStuff");
					inAnimation = false;
					inTutorial = false;
					allDisable = false;
					GameObject obToHighlightPlay = GameObject.Find("btPlay");
					iTween.ColorTo(obToHighlightPlay, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
					yield break;
				}
				if (PlayerPrefs.GetInt("playFirstTime") == 1 && idTutorial == 4)
				{
					idTutorial = 5;
				}
				StartCoroutine(tutorialShop(idTutorial));
			}
			else if (tutoOneShot == "fuel")
			{
				// The one-off branches slide the popup down for 0.3 s, destroy it and clear the
				// blocking flags; some also undo a highlight or a depth change.
				foreach (Transform pop in popupTutorial.transform)
				{
					if (pop.name == "pop")
					{
						iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				GameObject obToHighlight = GameObject.Find("btFuel");
				iTween.Stop(obToHighlight);
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
				changeDepth(obToHighlight, -20);
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "myStuff")
			{
				foreach (Transform pop in popupTutorial.transform)
				{
					if (pop.name == "pop")
					{
						iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				GameObject link = GameObject.Find("lien1");
				GameObject obToHighlightLien = null;
				foreach (Transform linkChild in link.transform)
				{
					if (linkChild.name == "img")
					{
						obToHighlightLien = ((Component)linkChild).gameObject;
					}
				}
				iTween.Stop(obToHighlightLien);
				iTween.ColorTo(obToHighlightLien, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "rampe")
			{
				foreach (Transform pop in popupTutorial.transform)
				{
					if (pop.name == "pop")
					{
						iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "peche")
			{
				foreach (Transform pop in popupTutorial.transform)
				{
					if (pop.name == "pop")
					{
						iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				GameObject obToHighlightPeche = GameObject.Find("pingoopeche");
				iTween.Stop(obToHighlightPeche);
				iTween.ColorTo(obToHighlightPeche, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
				changeDepth(obToHighlightPeche, -20);
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "puppet")
			{
				foreach (Transform pop in popupTutorial.transform)
				{
					if (pop.name == "pop")
					{
						iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "map")
			{
				foreach (Transform pop in popupTutorial.transform)
				{
					if (pop.name == "pop")
					{
						iTween.MoveTo(((Component)pop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
				}
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "minigame")
			{
				UnityEngine.Object.Destroy(popupTutorial);
				timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
				StartCoroutine(scTime.updateObjectDate("memoryDay"));
				prepareNotification(paramManager.timerShovelDelay, "localization_428");
				fade.SendMessage("fadeIn", "memory");
			}
			else if (tutoOneShot == "social")
			{
				UnityEngine.Object.Destroy(popupTutorial);
				StartCoroutine(openClassement());
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				tutoOneShot = "no";
			}
			else if (tutoOneShot == "challenge1")
			{
				StartCoroutine(tutorialChallenge2());
			}
			else if (tutoOneShot == "challenge2")
			{
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				tutoOneShot = "no";
				setPopup("challenge");
			}
			else if (tutoOneShot == "diamond1")
			{
				StartCoroutine(openShopCoin());
			}
			else if (tutoOneShot == "diamond2")
			{
				StartCoroutine(tutorialDiamond3());
			}
			else if (tutoOneShot == "diamond3")
			{
				UnityEngine.Object.Destroy(popupTutorial);
				inTutorial = false;
				inAnimation = false;
				allDisable = false;
				tutoOneShot = "no";
				GameObject obToHighlight = GameObject.Find("plusD");
				GameObject obToHighlight2 = GameObject.Find("diamondbarFond");
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
				iTween.ColorTo(obToHighlight2, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
			}
		}
	}

	/// <summary>
	/// Jumps the shop tutorial straight to step 2.
	/// </summary>
	public virtual void tutoSlideDone()
	{
		StartCoroutine(tutorialShop(2));
	}

	/// <summary>
	/// Shows shop tutorial step id, with hashTuto[id] as its text, then advances idTutorial after
	/// 0.8 s. Steps 1 and 2 move btTuto off-screen so the player must act in the shop, and step 2
	/// makes a pulsing btBuy the next button. Steps 0 and 1 raise and lower onglet0 by 15, and
	/// steps 1 and 2 do the same for the shop items by 20. Step 3 stops the btBuy pulse, requests
	/// the starter pack and adds 200 coins. Play stays dimmed to 0.3, which blocks its press.
	/// </summary>
	public virtual IEnumerator tutorialShop(int id)
	{
		PlayerPrefs.SetInt("reactiveTuto", 0);
		inAnimation = true;
		GameObject obToHighlight = null;
		popupTutorial = GameObject.Find("popupTutorial");
		btPlay.GetComponent<GUITexture>().SetColorAlpha(0.3f);
		if (popupTutorial)
		{
			foreach (Transform oldPop in popupTutorial.transform)
			{
				if (oldPop.name == "pop")
				{
					iTween.MoveTo(((Component)oldPop).gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
				}
			}
			UnityEngine.Object.Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
		popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		if (id == 1 || id == 2)
		{
			btNextTuto.transform.SetPositionX(1000f);
		}
		if (id == 2)
		{
			btNextTuto = GameObject.Find("btBuy");
		}
		switch (id)
		{
		case 0:
			obToHighlight = GameObject.Find("onglet0");
			changeDepth(obToHighlight, 15);
			foreach (Transform pop in popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.2f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_02", typeof(Texture2D));
						}
					}
				}
			}
			break;
		case 1:
			obToHighlight = GameObject.Find("onglet0");
			changeDepth(obToHighlight, -15);
			foreach (Transform pop in popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.6f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_12", typeof(Texture2D));
						}
					}
				}
			}
			shop.SendMessage("changeItemDepth", 20);
			break;
		case 2:
			shop.SendMessage("changeItemDepth", -20);
			obToHighlight = GameObject.Find("btBuy");
			foreach (Transform pop in popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.35f, 0.2f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_09", typeof(Texture2D));
						}
					}
				}
			}
			changeDepth(obToHighlight, 20);
			iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
			break;
		case 3:
			obToHighlight = GameObject.Find("btBuy");
			iTween.Stop(obToHighlight);
			iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
			changeDepth(obToHighlight, -20);
			foreach (Transform pop in popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.2f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
						}
						else if (child.name == "bulle")
						{
							child.GetComponent<GUITexture>().texture = null;
						}
					}
				}
			}
			shop.SendMessage("offerStartPack");
			setMoneyNoAnimation(200);
			break;
		case 4:
			obToHighlight = GameObject.Find("btBuy");
			iTween.Stop(obToHighlight);
			iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
			obToHighlight.transform.SetPositionZ(2f);
			foreach (Transform pop in popupTutorial.transform)
			{
				if (pop.name == "pop")
				{
					StartCoroutine(popupTutoAnimation(((Component)pop).gameObject, new Vector2(0.5f, 0.6f)));
					foreach (Transform child in pop)
					{
						if (child.name == "texte_tuto")
						{
							child.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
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
		yield return new WaitForSeconds(0.8f);
		idTutorial++;
		inAnimation = false;
	}

	/// <summary>
	/// Spawns five coins at pos, 0.05 s apart, each told to fly to coinBarre. The final 1 s wait
	/// keeps the coroutine running past the last coin for callers that yield on it.
	/// </summary>
	public virtual IEnumerator moneyAnimationCoordinate(Vector3 pos)
	{
		int i = 0;
		while (i < 5)
		{
			GameObject coin = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin.SendMessage("launch", GameObject.Find("coinBarre"));
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Same as moneyAnimationCoordinate, with nb coins starting at ob's position with z set to 60.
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
}
