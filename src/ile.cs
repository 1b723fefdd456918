/*
 * Drives one marker on the level map, either a shop entry (isOnTheWay false) or a waypoint flag
 * (isOnTheWay true). Start waits for mapScript.allLoaded, then places the marker from the map
 * tables and sets allLoaded, which lets LateUpdate run. From then on, LateUpdate compares idWorld
 * and Pourcent_position with the map's currentLevel and percentMove to lock or unlock the marker,
 * and activeIsland swaps the path node, the overlay and the child renderers to match. Shop entries
 * show a notification badge and open a shop on tap. Timed contents (mammuth, memory, casino) set
 * gamePlayable from elapsed intervals, and clickMe uses it to choose between a play popup and the
 * shop. Flags pay a one-time reward that is recorded in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ile : MonoBehaviour
{
	/// <summary>
	/// Holds the shared map state (level, path progress, load and shop flags) and is read by every
	/// method, so Awake must run before anything else uses it.
	/// </summary>
	private mapScript mainMap;
	/// <summary>
	/// Stays null until Start assigns it after the map has loaded, so updateIslandNotification and
	/// the timer checks depend on Start having run.
	/// </summary>
	private parameterManager paramManager;
    /// <summary>
    /// Starts true. activeIsland and OnApplicationPause recompute it only for mammuth, memory and
    /// casino; when it is false, clickMe shows a play popup instead of opening the shop.
    /// </summary>
    private bool gamePlayable = true;
    /// <summary>
    /// For shop entries Start overwrites this with the "path" value from mainMap.hashMap. For flags
    /// it keeps its assigned value, which is compared with currentLevel and also builds PlayerPrefs
    /// and table keys such as "ileTune" + idWorld.
    /// </summary>
    public int idWorld;
    public bool enableShop = true;
	/// <summary>
	/// Selects the mode for Start, LateUpdate and updateIslandNotification; when true, the marker
	/// is treated as a flag and gets no badge.
	/// </summary>
	public bool isOnTheWay;
	/// <summary>
	/// Fraction along the path named "path" + idWorld. LateUpdate compares it with
	/// mainMap.percentMove, and iTween.PutOnPath uses it to place the node; a value of 0 or below
	/// means no node is created.
	/// </summary>
	public float Pourcent_position;
	public GameObject obIle;
    public string textureName = "bonus";
	/// <summary>
	/// LateUpdate flips this as progress changes, and clickMe ignores taps while it is true.
	/// </summary>
	public bool locked = true;
	/// <summary>
	/// Passed to mainMap.openShop and also selects which analytics event clickMe sends.
	/// </summary>
	public string linkShop = string.Empty;
	/// <summary>
	/// Key into mainMap.hashMap for placement and into paramManager.checkAffordable for the badge
	/// count.
	/// </summary>
	public string typeShop = string.Empty;
	/// <summary>
	/// Chooses the badge branch in updateIslandNotification, the timer logic and the popup name.
	/// </summary>
	public string shopContent;

	/// <summary>
	/// Set only at the end of Start; LateUpdate does nothing until it is true.
	/// </summary>
	private bool allLoaded = false;
	/// <summary>
	/// The node prefab instance placed on the path; activeIsland replaces it when the marker
	/// unlocks.
	/// </summary>
	private GameObject myNode;
	/// <summary>
	/// Scale captured in Awake so that animationDone can restore it after a scale animation.
	/// </summary>
	private Vector3 initSize;
	/// <summary>
	/// Reward amount read from mainMap.hashMapMoney in Start, then shown on the bubble and paid by
	/// gainTuneAnimation.
	/// </summary>
	private int gainTune;
	public GameObject bulle;
    public TextMesh textPrice;
    public TextMesh textPriceOmbre;
    public TextMesh txtDistance;
	public GameObject piece;

    public TextMesh notifText;
    public TextMesh notifOmbreText;
    public GameObject notification;
	public GameObject notificationExlamation;
	public GameObject notificationHorloge;

	/// <summary>
	/// Overlay shown over a locked marker; anonymousIsland creates and removes it.
	/// </summary>
	private GameObject myAnonymous;

    public GameObject obNew;
    public TextMesh txtNew;
    /// <summary>
    /// Localized banner text, filled in Start and shown by activeIsland.
    /// </summary>
    private string locaNew;

    private MainAnalytics mainAnalytics;

	public virtual void Awake()
	{
		// Looked up on the main camera, so a mapScript component must sit there before this Awake
		// runs.
		mainMap = (mapScript)Camera.main.GetComponent(typeof(mapScript));
		// Clears both badge texts; the shadow text always mirrors the main text.
		if (notification != null) {
			notifText.text = string.Empty;
			notifOmbreText.text = notifText.text;
		}
		setTexture(textureName);
		// Saved before any scale animation so that it holds the authored size.
		initSize = transform.localScale;
	}

	/// <summary>
	/// Refreshes the badge of an unlocked shop entry and leaves flags untouched. For most contents
	/// it shows the affordable count from checkAffordable. For rampe, bonus and challenge it shows
	/// "!" under that content's own condition, and otherwise it clears or hides the badge.
	/// </summary>
	public virtual void updateIslandNotification()
	{
        bool rampeIsMax = false;

        if (!isOnTheWay)
        {
            int qte = 0;
            if (!locked)
            {
                // Stays 0 while locked, so a locked entry never shows a count.
                qte = paramManager.checkAffordable(typeShop);
            }

            // Default branch for any other content, including the timed games: the badge shows the
            // number of affordable items, e.g. "3".
            if (shopContent != "bonus" && shopContent != "rampe" && shopContent != "challenge") {
				if (qte > 0 && !locked) {
					if (notification != null) {
						if (!notification.activeSelf) {
							notification.SetActive (true);
						}
						notifText.text = qte + string.Empty;
						notifOmbreText.text = notifText.text;
					}
				} else {
					if (notification != null) {
						notification.SetActive (false);
					}
				}
			} else if (shopContent == "rampe") {
				// Each side's price grows with its power. For example, a price of 100 with power
				// 50 and rampeDivisor 100 gives (int)(100 * 1.5) = 150; a money total of 150 or
				// more then shows "!".
				float leftPower = PlayerPrefs.GetFloat ("powerRampeLeft");
				float rightPower = PlayerPrefs.GetFloat ("powerRampeRight");
				// Both sides at 100 or more count as maxed, and the badge stays off even if the
				// player can afford an upgrade.
				if (leftPower >= 100 && rightPower >= 100) {
					rampeIsMax = true;
				}
				int priceLeftRampe = paramManager.rampeLeftPrice;
				int priceRightRampe = paramManager.rampeRightPrice;
				int priceLeftRampeInflat = (int)(priceLeftRampe * ((leftPower / paramManager.rampeDivisor) + 1));
				int priceRightRampeInflat = (int)(priceRightRampe * ((rightPower / paramManager.rampeDivisor) + 1));
				int playerMoney = PlayerPrefs.GetInt ("money");
				// Affording either side is enough to show the badge.
				if ((priceLeftRampeInflat <= playerMoney || priceRightRampeInflat <= playerMoney) && !locked && !rampeIsMax) {
					notification.SetActive (true);
					notifText.text = "!";
					notifOmbreText.text = notifText.text;
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = notifText.text;
					notification.SetActive (false);
				}
			} else if (shopContent == "bonus") {
				// Uses the same affordability count as the default branch but shows "!" instead of
				// the number.
				if (qte > 0 && !locked) {
					if (notification != null) {
						if (!notification.activeSelf) {
							notification.SetActive (true);
						}
						notifText.text = "!";
						notifOmbreText.text = notifText.text;
					}
				} else {
					if (notification != null) {
						notification.SetActive (false);
					}
				}
			} else if (shopContent == "challenge") {
				if (locked) {
					notifText.text = string.Empty;
					notifOmbreText.text = notifText.text;
					notification.SetActive (false);
				} else {
					// Looked up by object name on each call, so an object named
					// "achievementManager" must exist in the scene.
					achievementManager achievementM = (achievementManager)GameObject.Find ("achievementManager").GetComponent (typeof(achievementManager));
					Hashtable activeChallenge = achievementM.getActiveChallenge ();
					if (activeChallenge != null) {
						string codeName = (string)activeChallenge ["codeName"];
						int stateChallenge = PlayerPrefs.GetInt (codeName);
						// Both the global "challengeActif" value and the active challenge's own
						// PlayerPrefs value must be positive for "!" to appear.
						if (PlayerPrefs.GetInt ("challengeActif") > 0 && stateChallenge > 0) {
							notification.SetActive (true);
							notifText.text = "!";
							notifOmbreText.text = notifText.text;
						} else {
							notifText.text = string.Empty;
							notifOmbreText.text = notifText.text;
							notification.SetActive (false);
						}
					} else {
						notifText.text = string.Empty;
						notifOmbreText.text = notifText.text;
						notification.SetActive (false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reports whether any object named "popup" currently exists in the scene; clickMe uses it so
	/// that a tap under an open popup does not open a shop.
	/// </summary>
	public virtual bool popupExist()
	{
		GameObject pop = GameObject.Find ("popup");
		if (pop != null) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Coroutine that polls each frame until the map has loaded and then initializes the marker.
	/// Shop entries take their path, position and starting locked look from the map table. Flags
	/// fill in the reward and distance labels and decide whether the bubble is visible.
	/// </summary>
	public virtual IEnumerator Start()
    {
        mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();
        int mydistTotal = 0;
        // Waits one frame per loop, because the tables read below are filled by the map's own
        // loading.
        while (!mainMap.allLoaded) {
			yield return null;
		}

        // BANNER "NEW ISLAND"
        if (obNew != null) {
			localizationManager localizeManager = (localizationManager)GameObject.Find ("localizationManager").GetComponent (typeof(localizationManager));
			locaNew = localizeManager.getTextLocalized ("localization_400");
			txtNew.GetComponent<Renderer> ().enabled = false;
			obNew.GetComponent<Renderer> ().enabled = false;
		}

		paramManager = (parameterManager)GameObject.Find ("parameterManager").GetComponent (typeof(parameterManager));

		if (!isOnTheWay) {
			// Each entry must hold "path" as an int and "posInPath", "posX" and "posY" as floats,
			// because unboxing to any other type throws an InvalidCastException.
			Hashtable valueMap = (Hashtable)mainMap.hashMap [typeShop];
			idWorld = (int)valueMap ["path"];
			Pourcent_position = (float)valueMap ["posInPath"];
			transform.SetLocalPositionX((float)valueMap ["posX"]);
			transform.SetLocalPositionY((float)valueMap ["posY"]);
			// Applies the locked appearance first; on the next LateUpdate, the unlock rules switch
			// it if progress already allows.
			StartCoroutine (activeIsland (false));
		} else {
			if (idWorld > 0) {
				// The money table is keyed "ile" + idWorld and must contain an int "gain".
				Hashtable valueTune = (Hashtable)mainMap.hashMapMoney ["ile" + idWorld];
				gainTune = (int)valueTune ["gain"];
				textPrice.text = "+" + arrangeNumber (gainTune + string.Empty);
				textPriceOmbre.text = "+" + arrangeNumber (gainTune + string.Empty);
				// Sums the first idWorld distances. For example, with idWorld 3 and distances 500,
				// 700 and 900, the total is 2100 and the label shows "2,100 M".
				for (var j = 0; j < idWorld; j++) {
					mydistTotal = (int)(mydistTotal + mainMap.listDistance [j]);
				}
				txtDistance.text = arrangeNumber (mydistTotal + string.Empty) + " M";
				// Hides the bubble when the player is more than one level behind this flag or its
				// reward was already taken.
				if (mainMap.currentLevel < idWorld - 1 || PlayerPrefs.GetInt ("ileTune" + idWorld) == 1) {
					bulle.SetActive (false);
				}
			}
		}
		// Once the game is finished, no flag shows a bubble.
		if (mainMap.gameFinish) {
            if (bulle != null) {
				bulle.SetActive (false);
			}
		}
		// Only now does LateUpdate start applying the lock rules.
		allLoaded = true;

	}

	/// <summary>
	/// Handles a tap on the marker as a coroutine. A press that hits this collider stops map
	/// scrolling. A release that hits it either opens a play popup (when a timed game is not ready)
	/// or opens the shop and sends a matching analytics event, and then scrolling is re-enabled.
	/// </summary>
	public virtual IEnumerator clickMe()
	{
        bool isTuto = false;
        RaycastHit hitDown = new RaycastHit();
        RaycastHit hit = new RaycastHit();
        // Taps are ignored while a shop is open, the shop is disabled, an item is being equipped
        // or the achievement screen is showing.
        if (mainMap.shopOpen || !enableShop || mainMap.onEquip != -1 || mainMap.inscreenName == "achievement") {
			yield break;
		}

		bool possible = true;

		// GLIDERS TUTO
		if(mainMap.tutoOneShot != "no")
		{
			if(textureName != "hotspot_gliders")
				possible = false;
            else
                isTuto = true;
		}
		

		if (!possible) {
			yield break;
		}

		// The ray reaches 20 units. Matching compares collider names, so any collider whose name
		// equals this object's name counts as a hit.
		if (Input.GetMouseButtonDown(0) && !locked) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hitDown, 20)) {
				if (hitDown.collider.name == gameObject.name) {
					mainMap.enableScroll (false);
				}
			}
		} else if (Input.GetMouseButtonUp(0) && !locked)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if( Physics.Raycast(ray, out hit, 20) ) {
				if( hit.collider.name == gameObject.name  && !popupExist())
				{
                    // Records the first tap under name + "NEW" so that activeIsland stops showing
                    // the banner.
                    if (PlayerPrefs.GetInt(gameObject.name + "NEW") < 1 && obNew != null) {
						txtNew.GetComponent<Renderer> ().enabled = false;
						obNew.GetComponent<Renderer> ().enabled = false;
						PlayerPrefs.SetInt (gameObject.name + "NEW", 1);
					}
					// Not playable means the timer for this timed game has not elapsed or there is
					// no connection, so only a waiting popup opens.
					if (!gamePlayable) {
						if (shopContent == "memory") {
							mainMap.playSound (2);
							mainMap.setPopup ("playMemory");
						} else if (shopContent == "mammuth") {
							mainMap.playSound (2);
							mainMap.setPopup ("playPickaxe");
						} else if (shopContent == "casino") {
							mainMap.playSound (2);
							mainMap.setPopup ("playCasino");
						}
					}
					else {
                        if (isTuto)
                        {
                            mainMap.closeTutoMap();
                            // Waits one fixed update after closing the tutorial before opening the
                            // shop.
                            yield return new WaitForFixedUpdate();
                        }
						if (shopContent == "memory" || shopContent == "mammuth" || shopContent == "casino") {
							mainMap.playSound (2);
						}

						StartCoroutine (mainMap.openShop (linkShop, typeShop, false, shopContent));

						// ANALYTICS
                        if (linkShop == "rampe") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
                            parameters.Add("PressFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("TapRadicalramps", parameters, true, true, true);
                        }
                        if (linkShop == "planeurs") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("OpenFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("OpenShopGliders", parameters, true, true, true);
                        }
                        if (linkShop == "luges") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("OpenFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("OpenShopSledges", parameters, true, true, true);
                        }
                        if (linkShop == "boosts") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("OpenFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("OpenShopRockets", parameters, true, true, true);
                        }
                        if (linkShop == "puppets") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("OpenFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("OpenShopPuppets", parameters, true, true, true);
                        }
                        if (linkShop == "costumes") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("OpenFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("OpenShopBonusFashion", parameters, true, true, true);
                        }
                        if (linkShop == "bonus") {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            parameters.Add("OpenFrom", "Map");
                            mainAnalytics.SendAnalyticsEvent("OpenShopBonusAccessories", parameters, true, true, true);
                        }
                    }
				}
				// Runs whenever the release ray hits any collider within range, so scrolling is
				// restored even if the release landed on another object.
				mainMap.enableScroll (true);
			}
		}
	}

	/// <summary>
	/// Applies the lock rules every frame once Start is done. Shop entries lock and unlock against
	/// the level and path progress, and flags switch their flag texture and may pay a reward.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!allLoaded) {
			return;
		}
		if (!isOnTheWay) {
			// Example: with currentLevel 2, a marker with idWorld 2 and Pourcent_position 0.4
			// unlocks once percentMove reaches 0.4 and locks again if it falls back below. idWorld
			// 1 stays unlocked, and idWorld 3 stays locked.
			if (mainMap.unlockAllMap == 0) {
				if (locked && idWorld == mainMap.currentLevel && mainMap.percentMove >= Pourcent_position) {
					locked = false;
					StartCoroutine (activeIsland (true));
				} else if (locked && idWorld < mainMap.currentLevel) {
					locked = false;
					StartCoroutine (activeIsland (true));
				} else if (!locked && idWorld == mainMap.currentLevel && mainMap.percentMove < Pourcent_position) {
					locked = true;
					StartCoroutine (activeIsland (false));
				} else if (!locked && idWorld > mainMap.currentLevel) {
					locked = true;
					StartCoroutine (activeIsland (false));
				}
			} else {
				// When unlockAllMap is not 0, every marker unlocks once and is never locked again
				// here.
				if (locked) {
					StartCoroutine (activeIsland (true));
					locked = false;
				}
			}
		} else {
			// The bubble appears while the player is on the level just before this flag.
			if (mainMap.currentLevel == idWorld - 1 && !bulle.activeSelf && !mainMap.gameFinish && locked) {
				bulle.SetActive (true);
			}
			// Flags 1 to 8 unlock when currentLevel reaches idWorld. Flag 9 unlocks only when
			// level 8 is complete, that is, when percentMove is 1 or more.
			if ((locked && idWorld == mainMap.currentLevel && idWorld < 9) || (mainMap.currentLevel == 8 && mainMap.percentMove >= 1 && idWorld == 9 && locked)) {
				locked = false;
				if (idWorld == 9) {
					// The final flag opens the loterie popup until "loterieDone" is set.
					if (PlayerPrefs.GetInt ("loterieDone") == 0) {
						mainMap.setPopup ("loterie");
					}
					setTexture ("other/triple_island_finish");
				} else {
					setTexture ("other/green_flag");
				}

				// Pays the reward only if "ileTune" + idWorld is still 0, so unlocking again does
				// not pay twice.
				if (PlayerPrefs.GetInt ("ileTune" + idWorld) == 0) {
					StartCoroutine (gainTuneAnimation ());
				}
			} else if (!locked && idWorld > mainMap.currentLevel && idWorld < 9) {
				locked = true;
				setTexture ("other/red_flag");
			}
		}

	}

	/// <summary>
	/// Pays a flag's reward once. It marks "ileTune" + idWorld in PlayerPrefs before paying,
	/// launches five coins, adds gainTune, and after 1.1 seconds sends the flag event, hides the
	/// bubble and tells every object under "MAP" to refresh its badge for the new money.
	/// </summary>
	public virtual IEnumerator gainTuneAnimation()
	{
		if (idWorld > 0) {
			PlayerPrefs.SetInt ("ileTune" + idWorld, 1);
			StartCoroutine (moneyAnimation (5, piece));
			mainMap.setMoney (gainTune, true);
			yield return new WaitForSeconds (1.1f);
			// UNITY ANALYTICS FUNNEL.
			if (idWorld == 1) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_1_reached");
			} else if (idWorld == 2) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_2_reached");
			} else if (idWorld == 3) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_3_reached");
			} else if (idWorld == 4) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_4_reached");
			} else if (idWorld == 5) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_5_reached");
			} else if (idWorld == 6) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_6_reached");
			} else if (idWorld == 7) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_7_reached");
			} else if (idWorld == 8) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_8_reached");
			} else if (idWorld == 9) {
				GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "flag_9_reached");
            }
            bulle.SetActive (false);
			// Broadcasts to everything under "MAP", so each marker's badge is recomputed with the
			// new balance.
			GameObject.Find ("MAP").BroadcastMessage ("updateIslandNotification");
		}

	}

	/// <summary>
	/// Loads a texture from Resources under "map/island/". Resources.Load returns null for a
	/// missing asset, which leaves the material without a main texture.
	/// </summary>
	public virtual void setTexture(string tex)
	{
		obIle.GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load("map/island/"+tex, typeof(Texture2D));
	}

	// SETUP ISLAND AND NODE ON MAP
	public virtual IEnumerator activeIsland(bool b)
	{
		float currentTPickaxe = 0;
		float currentTMemory = 0;
		float currentTCasino = 0;
		if (b) {
			// With b false and destroy true, anonymousIsland takes its plain destroy branch.
			StartCoroutine (anonymousIsland (false, true));

			// NODE
			if (myNode == null) {
				if (Pourcent_position > 0) {
					// Spawned far off-screen and then moved onto the path at Pourcent_position,
					// with Y forced to -0.1.
					myNode = Instantiate (Resources.Load ("prefabs/map/NODE_UNLOCK", typeof(GameObject)), new Vector3 (1000, 0, 1000), Quaternion.identity) as GameObject;
					iTween.PutOnPath (myNode, iTweenPath.GetPath ("path" + idWorld), ((float)Pourcent_position));
					myNode.transform.SetPositionY( -0.1f);
				}
			} else {
				// An existing node means the marker was shown locked earlier, so this is a real
				// unlock: the old node goes and a new one replaces it after the frame ends.
				Destroy (myNode);
				yield return new WaitForEndOfFrame ();
				if (Pourcent_position > 0) {
					myNode = Instantiate (Resources.Load ("prefabs/map/NODE_UNLOCK", typeof(GameObject)), new Vector3 (1000, 0, 1000), Quaternion.identity) as GameObject;
					iTween.PutOnPath (myNode, iTweenPath.GetPath ("path" + idWorld), ((float)Pourcent_position));
					myNode.transform.SetPositionY( -0.1f);
					// A PlayerPrefs value keyed by textureName marks that the unlock sequence was
					// already shown, so it plays only once per texture name.
					if( PlayerPrefs.GetInt(textureName) == 0) {
						mainMap.playSound (9);
						if(textureName == "hotspot_gliders"){
                            StartCoroutine (mainMap.tutorialMap ());
                        }
                        // Waits for the 1.7-second change overlay before revealing the banner.
                        yield return StartCoroutine (anonymousIsland (false, false));
						// TEXT NEW ISLAND
						if (obNew != null) {
							txtNew.GetComponent<Renderer> ().enabled = true;
							obNew.GetComponent<Renderer> ().enabled = true;
							txtNew.text = locaNew;
						}
						PlayerPrefs.SetInt (textureName, 1);
					} 
				}
			}

            // TEXT NEW ISLAND
            if (PlayerPrefs.GetInt (gameObject.name + "NEW") < 1 && obNew != null) {
                if (!txtNew.GetComponent<Renderer> ().enabled) {
					txtNew.GetComponent<Renderer> ().enabled = true;
					obNew.GetComponent<Renderer> ().enabled = true;
					txtNew.text = locaNew;
				}
			}

			// TIMER
			if (shopContent == "mammuth") {
				float timerPickaxe = paramManager.timerPickaxeDelay;
				timeManager timeM = (timeManager)GameObject.Find ("timeManager").GetComponent (typeof(timeManager));
				string lastD = PlayerPrefs.GetString ("mammuthDay");
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (lastD.Length > 3) {
						currentTPickaxe = timeM.checkInterval ("mammuthDay");
						print ("timer pickaxe = " + currentTPickaxe);
						if (currentTPickaxe >= timerPickaxe) {
							gamePlayable = true;
						} else {
							gamePlayable = false;
						}
					} else {
						gamePlayable = true;
					}
				} else {
					gamePlayable = false;
				}
				// Playable hides the clock icon and not-playable hides the exclamation icon; the
				// other icon's state is left as it was.
				if (gamePlayable) {
					notifText.text = "!";
					notifOmbreText.text = "!"; 
					// NOTIF
					notificationHorloge.SetActive(false);
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = string.Empty;
					notificationExlamation.SetActive (false);
				}
			} else if (shopContent == "memory") {
				float timerShovel = paramManager.timerShovelDelay;
				timeManager timeM = (timeManager)GameObject.Find ("timeManager").GetComponent (typeof(timeManager));
				string lastD = PlayerPrefs.GetString ("memoryDay");
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (lastD.Length > 3) {
						currentTMemory = timeM.checkInterval ("memoryDay");
						print ("timer memory = " + currentTMemory);
						if (currentTMemory >= timerShovel) {
							gamePlayable = true;
						} else {
							gamePlayable = false;
						}
					} else {
						gamePlayable = true;
					}
				} else {
					gamePlayable = false;
				}
				if (gamePlayable) {
					notifText.text = "!";
					notifOmbreText.text = "!"; 
					// NOTIF
					notificationHorloge.SetActive(false);
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = string.Empty; 
					notificationExlamation.SetActive (false);
				}
			} else if (shopContent == "casino") {
				float timerCasino = paramManager.timerCasinoDelay;
				timeManager timeM = (timeManager)GameObject.Find ("timeManager").GetComponent (typeof(timeManager));
				string lastD = PlayerPrefs.GetString ("casinoDay");
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (lastD.Length > 3) {
						currentTCasino = timeM.checkInterval ("casinoDay");
						print ("timer casino = " + currentTCasino);
						if (currentTCasino >= timerCasino) {
							gamePlayable = true;
						} else {
							gamePlayable = false;
						}
					} else {
						gamePlayable = true;
					}
				} else {
					gamePlayable = false;
				}
				if (gamePlayable) {
					notifText.text = "!";
					notifOmbreText.text = "!";
					// NOTIF
					notificationHorloge.SetActive(false);
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = string.Empty;
					notificationExlamation.SetActive (false);
				}
			}

			// Runs after the timer block. For timed contents, its default branch then sets the
			// badge from the affordable count, or hides it.
			updateIslandNotification ();
		}
		// DEACTIVE ISLAND
		else { 
			// The locked node is created fresh; Pourcent_position of 0 or below creates none.
			if (Pourcent_position > 0) {
				myNode = Instantiate (Resources.Load ("prefabs/map/NODE", typeof(GameObject)), new Vector3 (1000, 0, 1000), Quaternion.identity) as GameObject;
				iTween.PutOnPath (myNode, iTweenPath.GetPath ("path" + idWorld), ((float)Pourcent_position));
				myNode.transform.SetPositionY( -0.1f);
			}  
			StartCoroutine(anonymousIsland(true, false));
		}
	
		// Iterates only direct children, so "NEW" keeps the visibility set by the banner logic.
		foreach(Transform t in transform) {
			if( t.name != "NEW")
				t.GetComponent<Renderer> ().enabled = b;
				
		}
	}

	/// <summary>
	/// On resume (b false), recomputes playability for timed contents with the same rules as
	/// activeIsland. Here "!" shows only if the textureName value is 1; otherwise both icons are
	/// hidden.
	/// </summary>
	public virtual void OnApplicationPause(bool b)
	{
		float currentTPickaxe = 0;
		float currentTMemory = 0;
		float currentTCasino = 0;
		if (!b) {
			if (shopContent == "mammuth") {
				float timerPickaxe = paramManager.timerPickaxeDelay;
				timeManager timeM = (timeManager)GameObject.Find ("timeManager").GetComponent (typeof(timeManager));
				string lastD = PlayerPrefs.GetString ("mammuthDay");
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (lastD.Length > 3) {
						currentTPickaxe = timeM.checkInterval ("mammuthDay");
						print ("timer pickaxe = " + currentTPickaxe);
						if (currentTPickaxe >= timerPickaxe) {
							gamePlayable = true;
						} else {
							gamePlayable = false;
						}
					} else {
						gamePlayable = true;
					}
				} else {
					gamePlayable = false;
				}
				if (gamePlayable) {
					// A value of 1 means this marker's unlock sequence has already played, so "!"
					// is shown only for markers the player has seen unlock.
					if( PlayerPrefs.GetInt(textureName) == 1) {
						notifText.text = "!";
						notifOmbreText.text = "!"; 
						// NOTIF
						notificationHorloge.SetActive(false);
					}
					else {
						notifText.text = string.Empty;
						notifOmbreText.text = string.Empty;
						notificationExlamation.SetActive (false);
						notificationHorloge.SetActive(false);
					}
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = string.Empty;
					notificationExlamation.SetActive (false);
				}
			} else if (shopContent == "memory") {
				float timerShovel = paramManager.timerShovelDelay;
				timeManager timeM = (timeManager)GameObject.Find ("timeManager").GetComponent (typeof(timeManager));
				string lastD = PlayerPrefs.GetString ("memoryDay");
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (lastD.Length > 3) {
						currentTMemory = timeM.checkInterval ("memoryDay");
						print ("timer memory = " + currentTMemory);
						if (currentTMemory >= timerShovel) {
							gamePlayable = true;
						} else {
							gamePlayable = false;
						}
					} else {
						gamePlayable = true;
					}
				} else {
					gamePlayable = false;
				}

				if (gamePlayable) {
					if( PlayerPrefs.GetInt(textureName) == 1) {
						notifText.text = "!";
						notifOmbreText.text = "!"; 
						// NOTIF
						notificationHorloge.SetActive(false);
					}
					else {
						notifText.text = string.Empty;
						notifOmbreText.text = string.Empty;
						notificationExlamation.SetActive (false);
						notificationHorloge.SetActive(false);
					}
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = string.Empty;
					notificationExlamation.SetActive (false);
				}
			} else if (shopContent == "casino") {
				float timerCasino = paramManager.timerCasinoDelay;
				timeManager timeM = (timeManager)GameObject.Find ("timeManager").GetComponent (typeof(timeManager));
				string lastD = PlayerPrefs.GetString ("casinoDay");
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (lastD.Length > 3) {
						currentTCasino = timeM.checkInterval ("casinoDay");
						print ("timer casino = " + currentTCasino);
						if (currentTCasino >= timerCasino) {
							gamePlayable = true;
						} else {
							gamePlayable = false;
						}
					} else {
						gamePlayable = true;
					}
				} else {
					gamePlayable = false;
				}
				if (gamePlayable) {
					if( PlayerPrefs.GetInt(textureName) == 1) {
						notifText.text = "!";
						notifOmbreText.text = "!";
						// NOTIF
						notificationHorloge.SetActive(false);
					}
					else {
						notifText.text = string.Empty;
						notifOmbreText.text = string.Empty;
						notificationExlamation.SetActive (false);
						notificationHorloge.SetActive(false);
					}
				} else {
					notifText.text = string.Empty;
					notifOmbreText.text = string.Empty;
					notificationExlamation.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Forwards to the overlay. It animates only when asked to and when this marker belongs to the
	/// current level.
	/// </summary>
	public virtual void playAnimationAnonymous(bool b)
	{
		if (myAnonymous != null) {
			if (b && idWorld == mainMap.currentLevel) {
				myAnonymous.SendMessage ("playAnimation", true);
			} else {
				myAnonymous.SendMessage ("playAnimation", false);
			}
		}
	}

	/// <summary>
	/// Manages the locked overlay. With b true and no overlay yet, it creates the overlay rotated
	/// flat (x = 90) and animates it on the current level. Any other call with destroy false
	/// replaces the overlay with a transient change effect for 1.7 seconds. With destroy true, it
	/// only removes the overlay.
	/// </summary>
	public virtual IEnumerator anonymousIsland(bool b, bool destroy)
	{
		if (b && myAnonymous == null) {
			myAnonymous = Instantiate (Resources.Load ("prefabs/map/ob_ile_anonymous", typeof(GameObject)), new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
			myAnonymous.transform.localEulerAngles = new Vector3 (90, myAnonymous.transform.localEulerAngles.y, myAnonymous.transform.localEulerAngles.z);

			if (idWorld == mainMap.currentLevel) {
				myAnonymous.SendMessage ("playAnimation", true);
			} else {
				myAnonymous.SendMessage ("playAnimation", false);
			}
		} else if (!destroy) {
			GameObject myAnonymous2 = Instantiate (Resources.Load ("prefabs/map/ob_ile_anonymousChange", typeof(GameObject)), new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
			myAnonymous2.transform.localEulerAngles = new Vector3 (90, myAnonymous2.transform.localEulerAngles.y, myAnonymous2.transform.localEulerAngles.z);
			Destroy (myAnonymous);
			// The change effect stays for 1.7 seconds; activeIsland waits on this before showing
			// the banner.
			yield return new WaitForSeconds (1.7f);
			Destroy (myAnonymous2);
		} else {
			Destroy (myAnonymous);
		}
	}

	/// <summary>
	/// Restores the x and y scale from initSize with an elastic ease over 0.7 seconds; z is not
	/// passed.
	/// </summary>
	public virtual void animationDone()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", initSize.x, "y", initSize.y, "easeType", "easeOutElastic", "islocal", true, "time", 0.7f));
	}

	// ADD COMMA BETWEEN DIGIT X 000
	public virtual string arrangeNumber(string str)
	{
		if (str.Length == 4) {
			str = str.Insert (1, ","); 
		} else if (str.Length == 5) {
			str = str.Insert (2, ","); 
		} else if (str.Length == 6) {
			str = str.Insert (3, ","); 
		} else if (str.Length == 7) {
			str = str.Insert (1, ",");  
			str = str.Insert (5, ",");  
		}
		return str;
	}

	// ANIMATION GAGNER TUNE
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		Vector3 pos = Camera.main.WorldToViewportPoint (ob.transform.position);
		pos.z = 52;
		for (int i = 0; i < nb; i++) {
			GameObject co = Instantiate (Resources.Load ("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
			co.SendMessage ("launch", GameObject.Find ("coinBarre"));
			yield return new WaitForSeconds (0.05f);
		}
		yield return new WaitForSeconds (1f);
	}
}
