/*
 * Runs the in-game booster shop for three boosters. Start scales the panel in once it has done
 * several things: read prices and texts from parameterManager, scaled prices by a tier based on
 * total distance, and marked boosters already owned. It also asks the ads object whether a video
 * exists and waits for the answer through videoAvalaible. On some launches it may offer one
 * unowned booster for a video. Update turns press-and-release on the same button into
 * buttonAnimation. That coroutine pulses the button, then buys, offers the video, opens the gold
 * store or closes the shop, depending on the button's name. Ownership is stored in PlayerPrefs as
 * haveBooster0..2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class shopIG : MonoBehaviour
{

		SpriteScript main;

		/// <summary>
		/// These are replaced in Start by parameterManager's tables, which use the string keys "0",
		/// "1" and "2".
		/// </summary>
		Hashtable hashTitle = new Hashtable ();
		Hashtable hashPrice = new Hashtable ();
		Hashtable hashDescr = new Hashtable ();

		public GameObject[] tabTitle;
		public GameObject[] tabPrice;
		public GameObject[] tabDescr;
		public GameObject[] tabTilde;
		public GameObject[] tabPiece;

		parameterManager paramManager;
		localizationManager locaManager;
		public GameObject[] btBuy;
		public GameObject btAchatGold;
		public GameObject btNext;
		public GUIText textTitle;
		GameObject missionSystem;

		bool onNext;
		/// <summary>
		/// Set while a button animation runs; Update ignores clicks until it is cleared.
		/// </summary>
		bool inAnimation;
		/// <summary>
		/// -1 means no buy button is pressed; otherwise it holds the index of the pressed button
		/// until release.
		/// </summary>
		int onBt = -1;
		bool onAchatgold;

		int haveBooster0;
		int haveBooster1;
		int haveBooster2;

		public AudioClip sonBuy;
		int nbBoostBought;

		public int multiplicateur = 1;

		public GUITexture imgBooster1;
		public GUITexture imgBooster2;
		public GUITexture imgBooster3;

		public Texture2D[] tabBooster1;
		public Texture2D[] tabBooster2;
		public Texture2D[] tabBooster3;

		int currentLaunch;
		/// <summary>
		/// -1 means no free booster is offered; otherwise it holds the index (0..2) of the booster
		/// offered for a video.
		/// </summary>
		public int randFreeItem = -1;
		public Texture2D videoTex;

		public List<int> tabPriceRectified = new List<int>();
		public bool videoIsAvalaible;
		public bool checkVideo;

		MainAnalytics mainAnalytics;

		public virtual IEnumerator Start ()
		{
				mainAnalytics = GameObject.Find ("AnalyticsGO").GetComponent<MainAnalytics> ();

				gameObject.name = "shopIG";

				locaManager = (localizationManager)GameObject.Find ("localizationManager").GetComponent (typeof(localizationManager));

				// The price multiplier grows with total distance. For example, 12000 falls in
				// 5000..49999 and gives 2, so the booster textures at index 1 are shown.
				int myDist = PlayerPrefs.GetInt ("cumuleDistance");
				if (myDist < 5000) {
						multiplicateur = 1;
				} else if (myDist >= 5000 && myDist < 50000) {
						multiplicateur = 2;
				} else {
						multiplicateur = 3;
				}
		
				randFreeItem = -1;

				imgBooster1.texture = tabBooster1 [multiplicateur - 1];
				imgBooster2.texture = tabBooster2 [multiplicateur - 1];
				imgBooster3.texture = tabBooster3 [multiplicateur - 1];

				float sizeY = transform.localScale.y;
				// The panel starts flat and is scaled back to its original height after setup and
				// the video check.
				transform.SetLocalScaleY (0);

				main = (SpriteScript)GameObject.Find ("Sprite").GetComponent (typeof(SpriteScript));
				GameObject obParamManager = GameObject.Find ("parameterManager");
				paramManager = (parameterManager)obParamManager.GetComponent (typeof(parameterManager));
		
				missionSystem = GameObject.Find ("missionSystem");

				textTitle.text = paramManager.textShopIG; 
				hashTitle = paramManager.hashTitleShopIG;
				hashPrice = paramManager.hashPriceShopIG;
				hashDescr = paramManager.hashDescrShopIG;

				// The three boosters each read a base price under a string key and multiply it by
				// the tier. For example, base 50 at tier 2 shows 100. The scaled price is stored
				// under an int key, so the string-key entry keeps the base price read by later
				// purchases. These tables are the same objects held by parameterManager.
				for (int cpt = 0; cpt < 3; cpt++) {
						GameObject boostTitle = tabTitle [cpt];
						GameObject boostPrice = tabPrice [cpt];
						GameObject boostDescr = tabDescr [cpt];

						int vRand = (int)hashPrice [(string.Empty + cpt)];
						int vRandMul = vRand * multiplicateur;
						tabPriceRectified.Add (vRandMul);
						hashPrice [cpt] = vRandMul;

						boostTitle.GetComponent<GUIText> ().text = (string)hashTitle [(string.Empty + cpt)];
						boostPrice.GetComponent<GUIText> ().text = (vRandMul) + (string.Empty);
						boostDescr.GetComponent<GUIText> ().text = (string)hashDescr [(string.Empty + cpt)];
				}

				haveBooster0 = PlayerPrefs.GetInt ("haveBooster0");
				haveBooster1 = PlayerPrefs.GetInt ("haveBooster1");
				haveBooster2 = PlayerPrefs.GetInt ("haveBooster2");

				// Collects the indexes of boosters not yet owned, which are the only ones that can
				// be offered free.
				var arDispoBooster = new List<int> ();

				if (haveBooster0 > 0) {
						tabTilde [0].GetComponent<GUITexture> ().enabled = true;
						btBuy [0].GetComponent<GUITexture> ().enabled = false;
				} else {
						arDispoBooster.Add (0);
				}
		
				if (haveBooster1 > 0) {
						tabTilde [1].GetComponent<GUITexture> ().enabled = true;
						btBuy [1].GetComponent<GUITexture> ().enabled = false;
				} else {
						arDispoBooster.Add (1);
				}

				if (haveBooster2 > 0) {
						tabTilde [2].GetComponent<GUITexture> ().enabled = true;
						btBuy [2].GetComponent<GUITexture> ().enabled = false;
				} else {
						arDispoBooster.Add (2);
				}

				// The ads object is expected to reply through videoAvalaible, which sets
				// checkVideo; until then this coroutine waits frame by frame.
				GameObject.Find ("unityAds").SendMessage ("m_haveVideo", gameObject);

				while(!checkVideo){
						yield return null;
				}

				currentLaunch = PlayerPrefs.GetInt ("nbLaunch");

				// The launch counter counts 0, 1, 2. At 2 or more with a video available, it
				// resets to 0 and may pick a free booster. Without a video it keeps counting, so
				// the offer comes on the next launch that has one.
				if (currentLaunch >= 2 && videoIsAvalaible) {

						currentLaunch = 0;
						PlayerPrefs.SetInt ("nbLaunch", 0);

						if (arDispoBooster.Count > 0) {
								int vRand = Random.Range (0, arDispoBooster.Count);
								randFreeItem = arDispoBooster [vRand];
						}
				} else {
						currentLaunch++;
						PlayerPrefs.SetInt ("nbLaunch", currentLaunch);
				}

				// The chosen booster shows the video texture and localized text in place of a
				// price, and its coin icon is hidden.
				if (randFreeItem != -1) {
						btBuy [randFreeItem].GetComponent<GUITexture> ().texture = videoTex;
						tabPrice [randFreeItem].GetComponent<GUIText> ().text = textSplitter (locaManager.getTextLocalized ("localization_425"));
						tabPiece [randFreeItem].GetComponent<GUITexture> ().enabled = false;

						// The first-show analytics event is sent once, guarded by a PlayerPrefs
						// flag.
						if (PlayerPrefs.GetInt ("FreeBoosterFirstShowInt") == 0) {
								Dictionary<string, object> dic = new Dictionary<string, object> () {
										{ "Sum_distance", PlayerPrefs.GetInt ("cumuleDistance") },
								};
								mainAnalytics.SendAnalyticsEvent ("FreeBoosterFirstShow", dic, true, true, true);

								PlayerPrefs.SetInt ("FreeBoosterFirstShowInt", 1);
						}


				}

				yield return new WaitForSeconds (0.5f);
				iTween.ScaleTo (gameObject, iTween.Hash ("y", sizeY, "easeType", "spring", "time", 0.3f));
		}

		public virtual void Update ()
		{

				// A press records which button went down, and the release only acts if it lands on
				// that same button. Next and gold are checked before the buy buttons, and a
				// disabled buy button is ignored.
				if (Input.GetMouseButtonDown (0) && !inAnimation) {

						if (btNext.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onNext) {
								onNext = true;
						} else if (btAchatGold.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onAchatgold) {
								onAchatgold = true;
						}

						for (int cpt = 0; cpt < btBuy.Length; cpt++) {
								if (btBuy [cpt].GetComponent<GUITexture> ().enabled && btBuy [cpt].GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onBt == -1) {
										onBt = cpt;
								}
						}


			
				} else if (Input.GetMouseButtonUp (0) && !inAnimation) {
						if (btNext.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onNext) {
								StartCoroutine (buttonAnimation (btNext));
								onNext = false;
						} else if (btAchatGold.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onAchatgold) {
								StartCoroutine (buttonAnimation (btAchatGold));
								onAchatgold = false;
						}


						for (int cpt = 0; cpt < btBuy.Length; cpt++) {

								if (btBuy [cpt].GetComponent<GUITexture> ().enabled && btBuy [cpt].GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onBt == cpt) {
										StartCoroutine (buttonAnimation (btBuy [cpt]));
								}
						}
						// Any release clears the pressed buy index, even one outside the buttons.
						onBt = -1;
				}
		}

		/// <summary>
		/// Only one popup is shown at a time; if an object named "popup" exists, the request is
		/// dropped.
		/// </summary>
		public virtual void setPopup (string t)
		{
				//if on a déjà une popup à l'écran on en met pas une autre
				if (GameObject.Find ("popup")) {
						return;
				} else {
						GameObject popupManager = GameObject.Find ("popupManager");
						popupManager.SendMessage ("setPopup", t);
				}
		}

		/// <summary>
		/// Buys the booster named by t when the player has enough money. It charges the base price
		/// times the tier, shows coins and a sound, and then swaps the buy button for the owned
		/// mark after 1 s. inAnimation is cleared whether or not the purchase happened.
		/// </summary>
		public virtual IEnumerator buyItem (string t)
		{
				int price = 0;

				switch (t) {
				case "acheter0":
						price = (int)hashPrice ["0"] * multiplicateur;

						if (main.money >= price) {
								nbBoostBought++;

								GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "buy_boost_1");

								StartCoroutine (moneyAnimation (5, btBuy [0]));
								main.MoneyIncrementation (-price, Vector3.zero, false);

								PlayerPrefs.SetInt ("haveBooster0", 1);

								GetComponent<AudioSource> ().PlayOneShot (sonBuy);

								tabPrice [0].GetComponent<GUIText> ().text = (price) + (string.Empty);
								tabPiece [0].GetComponent<GUITexture> ().enabled = true;

								yield return new WaitForSeconds (1f);
						
								btBuy [0].GetComponent<GUITexture> ().enabled = false;
								tabTilde [0].GetComponent<GUITexture> ().enabled = true;
						}
			
						inAnimation = false;
			
						break;
				case "acheter1":
						price = (int)hashPrice ["1"] * multiplicateur;
			
						if (main.money >= price) {
								nbBoostBought++;

								GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "buy_boost_2");
				
								StartCoroutine (moneyAnimation (5, btBuy [1]));
								main.MoneyIncrementation (-price, Vector3.zero, false);
				
								PlayerPrefs.SetInt ("haveBooster1", 1);
				
								GetComponent<AudioSource> ().PlayOneShot (sonBuy);
				
								tabPrice [1].GetComponent<GUIText> ().text = (price) + (string.Empty);
								tabPiece [1].GetComponent<GUITexture> ().enabled = true;

								yield return new WaitForSeconds (1f);
						
								btBuy [1].GetComponent<GUITexture> ().enabled = false;
								tabTilde [1].GetComponent<GUITexture> ().enabled = true;
						}
						inAnimation = false;
						break;
				case "acheter2":
						price = (int)hashPrice ["2"] * multiplicateur;
			
						if (main.money >= price) {
								nbBoostBought++;

								GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "buy_boost_3");
				
								StartCoroutine (moneyAnimation (5, btBuy [2]));
				
								main.MoneyIncrementation (-price, Vector3.zero, false);
				
								PlayerPrefs.SetInt ("haveBooster2", 1);
				
								GetComponent<AudioSource> ().PlayOneShot (sonBuy);
				
								tabPrice [2].GetComponent<GUIText> ().text = (price) + (string.Empty);
								tabPiece [2].GetComponent<GUITexture> ().enabled = true;

								yield return new WaitForSeconds (1);
						
								btBuy [2].GetComponent<GUITexture> ().enabled = false;
								tabTilde [2].GetComponent<GUITexture> ().enabled = true;
						}
						inAnimation = false;

						break;
				default:
						yield break;
				}
		}

		/// <summary>
		/// Clicks are blocked while the button pulses 10 percent larger for 0.2 s. The original
		/// scale is then restored, and the button's name selects the action.
		/// </summary>
		public virtual IEnumerator buttonAnimation (GameObject ob)
		{
		
				int price = 0;
		
				Vector3 obScale = ob.transform.localScale;
		
				inAnimation = true;
				iTween.ScaleTo (ob, iTween.Hash ("x", ob.transform.localScale.x * 1.1f, "y",
				                               ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));

				yield return new WaitForSeconds (0.2f);

				iTween.Stop (ob);
		
				ob.transform.localScale = obScale;
		
				switch (ob.name) {

				case "acheter0":

						// For the booster offered free, a video popup opens and PlayerPrefs
						// records which one was chosen. The booster itself is only granted in
						// videoDone.
						if (randFreeItem == 0) {
								setPopup ("videoBooster");
								PlayerPrefs.SetInt ("FreeBoosterA", 1);
								PlayerPrefs.SetString ("FreeBoosterString", "Power");
								PlayerPrefs.Save ();
						} else {
								price = (int)hashPrice ["0"] * multiplicateur;
								
								if (main.money >= price) {


										nbBoostBought++;
										GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "buy_boost_1");
										StartCoroutine (moneyAnimation (5, ob));
										main.MoneyIncrementation (-price, Vector3.zero, false);
										PlayerPrefs.SetInt ("haveBooster0", 1);
										GetComponent<AudioSource> ().PlayOneShot (sonBuy);
										yield return new WaitForSeconds (1f);
										ob.GetComponent<GUITexture> ().enabled = false;
										tabTilde [0].GetComponent<GUITexture> ().enabled = true;
								} else {
										// Without enough money, a popup asks for more and nothing
										// is charged.
										setPopup ("moremoney");
								}

						}

						inAnimation = false;
			
						break;
			
				case "acheter1":
			
						if (randFreeItem == 1) {
								setPopup ("videoBooster");
								PlayerPrefs.SetInt ("FreeBoosterA", 1);
								PlayerPrefs.SetString ("FreeBoosterString", "Gravity");
								PlayerPrefs.Save ();
						} else {
								price = (int)hashPrice ["1"] * multiplicateur;
								
								if (main.money >= price) {
										nbBoostBought++;
										GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "buy_boost_2");
										StartCoroutine (moneyAnimation (5, ob));
										main.MoneyIncrementation (-price, Vector3.zero, false);
										PlayerPrefs.SetInt ("haveBooster1", 1);
										GetComponent<AudioSource> ().PlayOneShot (sonBuy);
										yield return new WaitForSeconds (1f);
										ob.GetComponent<GUITexture> ().enabled = false;
										tabTilde [1].GetComponent<GUITexture> ().enabled = true;
								} else {
										setPopup ("moremoney");
								}

						}	
						inAnimation = false;
						break;
			
				case "acheter2":
			
						if (randFreeItem == 2) {
								setPopup ("videoBooster");
								PlayerPrefs.SetInt ("FreeBoosterA", 1);
								PlayerPrefs.SetString ("FreeBoosterString", "Fuel");
								PlayerPrefs.Save ();
						} else {
								price = (int)hashPrice ["2"] * multiplicateur;
								
								if (main.money >= price) {
										nbBoostBought++;
										GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "buy_boost_3");
										StartCoroutine (moneyAnimation (5, ob));
										main.MoneyIncrementation (-price, Vector3.zero, false);
										PlayerPrefs.SetInt ("haveBooster2", 1);
										GetComponent<AudioSource> ().PlayOneShot (sonBuy);
										yield return new WaitForSeconds (1f);
										ob.GetComponent<GUITexture> ().enabled = false;
										tabTilde [2].GetComponent<GUITexture> ().enabled = true;
								} else {
										setPopup ("moremoney");
								}
						}
						inAnimation = false;

						break;
				
				case "nextShopIG":
			
						// Closing slides the panel and destroys it after 0.5 s; inAnimation is not
						// cleared because the object goes away.
						iTween.MoveTo (gameObject, iTween.Hash ("y", 1.5f, "easeType", "easeOutSine", "time", 0.3f));

						// On the launch where the total launch count is 1, this sends which
						// boosters were taken, or "Null" if none were.
						if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 1) {
								Dictionary<string, object> dic = new Dictionary<string, object> ();

								if (PlayerPrefs.GetInt ("haveBooster0") == 1) {
										dic.Add ("BoosterP", "Power");
								}

								if (PlayerPrefs.GetInt ("haveBooster1") == 1) {
										dic.Add ("BoosterG", "Gravity");
								}
					
								if (PlayerPrefs.GetInt ("haveBooster2") == 1) {
										dic.Add ("BoosterF", "Fuel");
								}
					
					
								if (PlayerPrefs.GetInt ("haveBooster0") == 0 && PlayerPrefs.GetInt ("haveBooster1") == 0 && PlayerPrefs.GetInt ("haveBooster2") == 0) {
										dic.Add ("Booster", "Null");
								}

								mainAnalytics.SendAnalyticsEvent ("TutorSecondStartBooster", dic, true, true, true);
						}

						yield return new WaitForSeconds (0.5f);
			
			
						Destroy (transform.gameObject);
			
			
			
						break;
						
				case "achatGold":
			
						// Opens the real-money store through SpriteScript and frees input again.
						main.goToRealMoney ();
			
						inAnimation = false;
			
						break;
				}
		}


		/// <summary>
		/// Spawns nb coin prefabs, 0.05 s apart, at the scene coin's x and y with z set to 30. Each
		/// coin is told the button as its target.
		/// </summary>
		public virtual IEnumerator moneyAnimation (int nb, GameObject ob)
		{
				Vector3 pos = GameObject.Find ("coin").transform.position;
				pos.z = 30;
				for (int cpt = 0; cpt < nb; cpt++) {
						GameObject money = Instantiate (Resources.Load ("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity)as GameObject;
						money.SendMessage ("launch", ob);
						yield return new WaitForSeconds (0.05f);
				}

				yield return new WaitForSeconds (1);
		}

		/// <summary>
		/// This is the reply to the m_haveVideo request; setting checkVideo releases the wait in
		/// Start.
		/// </summary>
		public virtual void videoAvalaible (bool b)
		{
				videoIsAvalaible = b;
				checkVideo = true;
		}


		/// <summary>
		/// Grants the booster offered for the video without charging, and updates its button and
		/// owned mark. When randFreeItem is -1, nothing is granted.
		/// </summary>
		public virtual void videoDone ()
		{
				print ("VIDEO DONE");

				if (randFreeItem == 0) {
						PlayerPrefs.SetInt ("haveBooster0", 1);
						GetComponent<AudioSource> ().PlayOneShot (sonBuy);
						btBuy [0].GetComponent<GUITexture> ().enabled = false;
						tabTilde [0].GetComponent<GUITexture> ().enabled = true;
				} else if (randFreeItem == 1) {
						PlayerPrefs.SetInt ("haveBooster1", 1);
						GetComponent<AudioSource> ().PlayOneShot (sonBuy);
						btBuy [1].GetComponent<GUITexture> ().enabled = false;
						tabTilde [1].GetComponent<GUITexture> ().enabled = true;
				} else if (randFreeItem == 2) {
						PlayerPrefs.SetInt ("haveBooster2", 1);
						GetComponent<AudioSource> ().PlayOneShot (sonBuy);
						btBuy [2].GetComponent<GUITexture> ().enabled = false;
						tabTilde [2].GetComponent<GUITexture> ().enabled = true;
				}

				// The first-watch analytics event is sent once, guarded by adsFirstTime.
				if (PlayerPrefs.GetInt ("adsFirstTime") == 0) {
						Dictionary<string, object> dic = new Dictionary<string, object> () {
								{ "Sum_distance", PlayerPrefs.GetInt ("cumuleDistance") },
								{ "Money", PlayerPrefs.GetInt ("money") },
								{ "Dimond", PlayerPrefs.GetInt ("diamond") },
						};
						mainAnalytics.SendAnalyticsEvent ("FreeBoosterFirstWatch", dic, true, true, true);

						PlayerPrefs.SetInt ("adsFirstTime", 1);
						PlayerPrefs.Save ();
				}
	
		}

		public virtual void videoFailed ()
		{
				print ("VIDEO FAILED");
		}

		/// <summary>
		/// Turns each '|' into a line break, so "a|b" becomes "a\nb". A string without '|' is
		/// returned unchanged.
		/// </summary>
		public virtual string textSplitter (string t)
		{
				string[] txt = t.Split ('|');
				string txtSplitted = null;
				if (txt.Length > 1) {
						for (int cpt = 0; cpt < txt.Length; cpt++) {
								string current = (string)txt [cpt];
								if (cpt > 0) {
										txtSplitted = (string)txtSplitted + "\n" + current;
								} else {
										txtSplitted = txtSplitted + current;
								}
						}
						return txtSplitted;
				} else {
						return t;
				}
		}
}
