/*
 * Ends a run for the player sprite: while the sprite rests on the ground it slows the slide,
 * reports slide distance to missions and achievements and drives the friction effect, and once it
 * stops it starts the death sequence. die and dieInWater freeze the body, hide the HUD and then
 * offer a continue, open the spin wheel or go to the scoreboard; reDecollage relaunches the sprite
 * after a revive. The dead flag keeps the death sequence from running twice, and pauseTimeInFly is
 * stamped at death and turned into the pause length at relaunch. hideInterface records HUD
 * positions that showInterfaceAfterEnd later tweens back to, so hide must run first. saveEquipment
 * and loadEquipment mirror equipment strings between live PlayerPrefs keys and their "saved_"
 * copies for the rent popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System;

public partial class SpriteScript : MonoBehaviour
{

		//###################################################
		// GESTION DES COLLISIONS
		//###################################################

		public virtual void OnCollisionStay(Collision col) {

				// Runs on every physics step while a collider stays in contact, so everything
				// below repeats each step; it only acts for the object named "solCollider" and
				// only while the sprite is alive.
				if (col.gameObject.name == "solCollider" && !dead) {

					if(warningAltitude.activeSelf){
						warningAltitude.SendMessage("stop");
					}

						// Ground contact clears any propeller horizontal speed.
						onPreGround = true;

						smoke(transform.position);
						
						if(speedXpropulseur > 0)
						{
							speedXpropulseur = 0;
						}else{
							speedXpropulseur = 0;
						}
						
						// Each contact step divides speed by 1.001, so 100 becomes about 99.9;
						// once speed is 1 or less it snaps to 0.
						if(speed > 1)
						{
							speed = speed/1.001f;
						}else{
							speed = 0.0f;
						}

						boosterControl();

						//Get slide distance 
						endSlideDistance = (int)Mathf.Round(groundElement.distanceTravelled);
						int distanceParcoure = endSlideDistance - startSlideDistance;

						// slideUpdating holds the distance already reported, so missions get only
						// this step's increment: from 40 to 43 reports 3, and Abs makes a backward
						// step count as positive. die resets slideUpdating to 0 for the next run.
						int updateSlide = Mathf.Abs(distanceParcoure - slideUpdating);

						achievManager.setMissionProgress2(new System.Object[]{"mission_slide_1",updateSlide});
						achievManager.setMissionProgress2(new System.Object[]{"mission_slide_2",updateSlide});
						achievManager.setMissionProgress2(new System.Object[]{"mission_slide_3",updateSlide});

						slideUpdating = distanceParcoure;

						// Five thresholds per direction are read, so both arrays need at least
						// five entries or indexing throws.
						int slide_1 = distanceAchievementSlide[0];
						int slide_2 = distanceAchievementSlide[1];
						int slide_3 = distanceAchievementSlide[2];
						int slide_4 = distanceAchievementSlide[3];
						int slide_5 = distanceAchievementSlide[4];

						int inverse_slide_1 = distanceAchievementSlideInvert[0];
						int inverse_slide_2 = distanceAchievementSlideInvert[1];
						int inverse_slide_3 = distanceAchievementSlideInvert[2];
						int inverse_slide_4 = distanceAchievementSlideInvert[3];
						int inverse_slide_5 = distanceAchievementSlideInvert[4];

						// Zero or more counts as a right slide. Each threshold is tested on its
						// own, so 250 with thresholds 100, 200, 300 starts slide_1 and slide_2,
						// and these coroutines start again on each step the distance stays above
						// them.
						if(distanceParcoure >= 0){
							sideSlide = "right";
							if(distanceParcoure >= slide_1){
								StartCoroutine(achievManager.setAchievement("slide_1"));
							}
							if(distanceParcoure >= slide_2){
								StartCoroutine(achievManager.setAchievement("slide_2"));
							}
							if(distanceParcoure >= slide_3){
								StartCoroutine(achievManager.setAchievement("slide_3"));
							}
							if(distanceParcoure >= slide_4){
								StartCoroutine(achievManager.setAchievement("slide_4"));
							}
							if(distanceParcoure >= slide_5){
								StartCoroutine(achievManager.setAchievement("slide_5"));
							}

						}else{
							// Negative distance is a left slide; the inverse thresholds are
							// positive and compared after negation, so -150 reaches any inverse
							// threshold of 150 or less.
							print("invert slide distance = "+distanceParcoure);
							sideSlide = "left";
							if(distanceParcoure <= -inverse_slide_1){
								StartCoroutine(achievManager.setAchievement("inverse_slide_1"));
							}
							if(distanceParcoure <= -inverse_slide_2){
								StartCoroutine(achievManager.setAchievement("inverse_slide_2"));
							}
							if(distanceParcoure <= -inverse_slide_3){
								StartCoroutine(achievManager.setAchievement("inverse_slide_3"));
							}
							if(distanceParcoure <= -inverse_slide_4){
								StartCoroutine(achievManager.setAchievement("inverse_slide_4"));
							}
							if(distanceParcoure <= -inverse_slide_5){
								StartCoroutine(achievManager.setAchievement("inverse_slide_5"));
							}
						}

						// The friction effect is created once and then resized and faded on each
						// later step.
						if(objFrottement == null){
							frottementFX("create",sideSlide);
						}else{
							frottementFX("animate",sideSlide);
						}



						// A squared speed under 0.2 (about 0.45 units per second) counts as
						// stopped; deathType is set before die so goToSpin can tell a crash apart.
						if (GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.2f && !dead) {
							deathType = "crash";
							StartCoroutine(die());
						}
				}


		}

	

		//###################################################
		// GESTION DE L EAU
		//###################################################

	public virtual IEnumerator dieInWater() {
				// These steps run before the dead check, so a repeated call still re-stamps
				// pauseTimeInFly and disables the camera again.
				setMoneyClikable(false);
				pauseTimeInFly = Time.time;
				Camera.main.SendMessage ("enabled", false);
				// Only the first call continues past this point; dead stays true until reDecollage
				// clears it.
				if (dead) {
						yield break;
				}

				dead = true;

		if(warningAltitude.activeSelf){
			warningAltitude.SendMessage("stop");
		}

		//rotation vers 0 l'aiguille vitesse
		UIaiguille.transform.SetEulerAngleZ(0f);

		
				// Ground scrolling stops and the body becomes kinematic with X and Y frozen, so
				// the sprite stays where it fell.
				groundElement.stopAll ();
				speed = 0.0f;
				GetComponent<Rigidbody>().isKinematic = true;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;

				// The HUD slides out 0.4 s after death.
				yield return new WaitForSeconds (0.4f);

				hideInterface();

				// A continue is offered only when no revive was used this run, playFirstTime is
				// positive and deathType is not "end". The first branch covers a positive revival
				// count, the next two a zero count with enough or too few diamonds; each logs
				// ContinueButtonShow with distance and diamonds, shows HEART and starts
				// initTimerRevive.
				if (PlayerPrefs.GetInt ("revival") > 0 && !reviveUsed && PlayerPrefs.GetInt ("playFirstTime") > 0 && deathType != "end") {
						Dictionary<string,object> myProperties = new Dictionary<string,object>();
						myProperties.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
						myProperties.Add("Dimond", PlayerPrefs.GetInt ("diamond"));
						mainAnalytics.SendAnalyticsEvent("ContinueButtonShow",myProperties,true, true, true);
						HEART.GetComponent<GUITexture>().enabled = true;
						initTimerRevive = Time.time;
				} else if (PlayerPrefs.GetInt ("revival") == 0 && PlayerPrefs.GetInt ("diamond") >= paramManager.priceReviveInGame && !reviveUsed && PlayerPrefs.GetInt ("playFirstTime") > 0 && deathType != "end") {
						Dictionary<string,object> myProperties = new Dictionary<string,object>();
						myProperties.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
						myProperties.Add("Dimond", PlayerPrefs.GetInt ("diamond"));
						mainAnalytics.SendAnalyticsEvent("ContinueButtonShow",myProperties,true, true, true);
						HEART.GetComponent<GUITexture>().enabled = true;
						initTimerRevive = Time.time;
				} else if (PlayerPrefs.GetInt ("revival") == 0 && PlayerPrefs.GetInt ("diamond") < paramManager.priceReviveInGame && !reviveUsed && PlayerPrefs.GetInt ("playFirstTime") > 0 && deathType != "end") {
						Dictionary<string,object> myProperties = new Dictionary<string,object>();
						myProperties.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
						myProperties.Add("Dimond", PlayerPrefs.GetInt ("diamond"));
						mainAnalytics.SendAnalyticsEvent("ContinueButtonShow",myProperties,true, true, true);
						HEART.GetComponent<GUITexture>().enabled = true;
						initTimerRevive = Time.time;
				} else if (nbSpinCard > 0) {
						goToSpin ();
				} else {
						StartCoroutine (gotoScoreBoard ());
				}

		}

	


		//###################################################
		// GESTION DE LA MORT
		//###################################################
	public virtual IEnumerator die() {
				// isEnd becomes true only if an end story was running, and it blocks the continue
				// offer below.
				bool isEnd = false;
				setMoneyClikable(false);
				// Needs an object named speedEffect in the scene; dropping it by 1000 hides it,
				// and reDecollage sets it back to 0.
				GameObject speedEffect = GameObject.Find ("speedEffect");

				speedEffect.transform.SetLocalPositionY(-1000f);

				pauseTimeInFly = Time.time;
				Camera.main.SendMessage ("enabled", false);

				// Same single-run guard as dieInWater.
				if (dead) {
						yield break;
				}
				dead = true;

				slideUpdating = 0;

				if(warningAltitude.activeSelf){
					warningAltitude.SendMessage("stop");
				}

				//rotation vers 0 l'aiguille vitesse
				UIaiguille.transform.SetEulerAngleZ(0f);

		// The last real fly mode is kept for reDecollage; a death with flyType already "none"
		// keeps the older value.
		if (flyType != "none") {
			oldFlyType = flyType;
		}

				flyType = "none";

				fly = false;
				groundElement.stopAll ();
				onGround = true;
				speed = 0.0f;
				smoke (transform.position);
				GetComponent<Rigidbody>().isKinematic = true;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;

				// After 0.2 s the HUD is hidden.
				yield return new WaitForSeconds (0.2f);
				
				//Stop
				onMyBack = false;
				
				hideInterface();

				// Waits one frame at a time while endStory exists, so the outcome is chosen only
				// after the story ends.
				while (endStory != null) {
						isEnd = true;
						yield return null;
				}

		// Same continue, spin and scoreboard choice as dieInWater, with the extra isEnd condition.
		if (PlayerPrefs.GetInt ("revival") > 0 && !reviveUsed && !isEnd && PlayerPrefs.GetInt ("playFirstTime") > 0 && deathType != "end") {
			Dictionary<string,object> myProperties = new Dictionary<string,object>();
			myProperties.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
			myProperties.Add("Dimond", PlayerPrefs.GetInt ("diamond"));
			mainAnalytics.SendAnalyticsEvent("ContinueButtonShow",myProperties,true, true, true);
			HEART.GetComponent<GUITexture>().enabled = true;

			initTimerRevive = Time.time;
		} else if (PlayerPrefs.GetInt ("revival") == 0 && PlayerPrefs.GetInt ("diamond") >= paramManager.priceReviveInGame && !reviveUsed && PlayerPrefs.GetInt ("playFirstTime") > 0 && !isEnd && deathType != "end") {
			Dictionary<string,object> myProperties = new Dictionary<string,object>();
			myProperties.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
			myProperties.Add("Dimond", PlayerPrefs.GetInt ("diamond"));
			mainAnalytics.SendAnalyticsEvent("ContinueButtonShow",myProperties,true, true, true);
			HEART.GetComponent<GUITexture>().enabled = true;
			initTimerRevive = Time.time;
		} else if (PlayerPrefs.GetInt ("revival") == 0 && PlayerPrefs.GetInt ("diamond") < paramManager.priceReviveInGame && !reviveUsed && PlayerPrefs.GetInt ("playFirstTime") > 0 && !isEnd && deathType != "end") {
			Dictionary<string,object> myProperties = new Dictionary<string,object>();
			myProperties.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
			myProperties.Add("Dimond", PlayerPrefs.GetInt ("diamond"));
			mainAnalytics.SendAnalyticsEvent("ContinueButtonShow",myProperties,true, true, true);
			HEART.GetComponent<GUITexture>().enabled = true;
			initTimerRevive = Time.time;
		} else if (nbSpinCard > 0) {
			goToSpin ();
		} else {
			StartCoroutine (gotoScoreBoard ());
		}

	}

	//Reprise après la revive !

	public virtual IEnumerator reDecollage() {
		// Clearing deathType keeps a later death from being read as a crash.
		deathType = "";
		inAnimation = false;
		// Constraints are dropped so iTween can lift the sprite to y = 2 over 2 s; the 2.1 s wait
		// lets the tween finish before physics returns.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		iTween.MoveTo (gameObject, iTween.Hash ("y", 2f, "easeType", "EaseOutSine", "time", 2.0f));
		
		yield return new WaitForSeconds (2.1f);
		onGround = false;
		onPreGround = false;
		// Rotation and Z stay frozen so flight stays in the 2D plane.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		GetComponent<Rigidbody>().isKinematic = false;
		// speed becomes about 53.33 and power twice that, about 106.67, used as an impulse.
		speed = 160.0f/3.0f;
		float power = speed * 2.0f;

		flyType = oldFlyType;


		// The 45 degree tilt makes the impulse along local right push up and forward together.
		GetComponent<Rigidbody>().transform.rotation = Quaternion.Euler(new Vector3(0,0,45f));
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * power, 
                                 ForceMode.Impulse);
		dead = false;
		fly = true;
		Camera.main.SendMessage ("enabled",true);
		// pauseTimeInFly turns from the death time into the time spent dead: died at 30 s,
		// relaunched at 42 s, it holds 12.
		pauseTimeInFly = Time.time - pauseTimeInFly;

		// Restores the HUD to the positions hideInterface saved at death.
		showInterfaceAfterEnd();

		// With a refillable booster under 100, fuel gains 50 capped at 100: 70 becomes 100 and 30
		// becomes 80.
		if (this.withBooster && this.fuelQuantity < 100f && !isOneshotBooster) {
			if (50f + fuelQuantity >= 100f && !isOneshotBooster) {
				fuelQuantity = 100f;
			} else if (50f + fuelQuantity < 100f && !isOneshotBooster) {
				fuelQuantity = fuelQuantity + 50f;
			} else if (fuelQuantity <= 0 && !isOneshotBooster) {
				fuelQuantity = fuelQuantity + 50f;
				this.btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
				this.btBoost.GetComponent<GUITexture>().SetColorAlpha(0.5f);
			}
		}
		// Propeller mode restarts with 50 propeller fuel.
		if (this.flyType == "propulseur") {
			propellerQuantity = 50f;
		}

		setFuel ();
		setMoneyClikable(true);

		GameObject speedEffect = GameObject.Find ("speedEffect");

		speedEffect.transform.SetLocalPositionY(0f);

		reviveAnimation = false;
	}

	//###################################################
	//CONDUIT A LA ROUE DU DESTIN
	//###################################################
	public virtual void goToSpin() {

		// inAnimation is set and the boost button is moved off screen while the wheel shows.
		inAnimation = true;
		btBoost.transform.SetPositionY(1000f);

		// The wheel is spawned far off screen, parented to CameraUI, placed at local x -15 and
		// slid to 0 over 0.6 s.
		GameObject spinPrefab = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/spin",typeof(GameObject)),new Vector3(1000f,1000f,2f),Quaternion.identity);
		spinPrefab.transform.parent = GameObject.Find("CameraUI").transform;
		spinPrefab.transform.localPosition = new Vector3(-15,-1.4f,2);
		iTween.MoveTo(spinPrefab,iTween.Hash("x", 0,"easeType","easeOutSine","islocal",true,"time",0.6f));

		pilierSpin.SetActive (true);

		iTween.MoveTo(pilierSpin,iTween.Hash("x",-0.02f,"easeType","easeOutSine","islocal",true,"time",0.6f));

		// Only a crash death opens the wheel with the heart option.
		if (deathType == "crash") {

			spinPrefab.SendMessage ("activate", "heart");

		} else {
			spinPrefab.SendMessage ("activate", "noHeart");
		}


	}
	
	//###################################################
	// GESTION DU SCORE
	//###################################################
	public virtual IEnumerator gotoScoreBoard() {
		
		// One analytics event per run, chosen by nbLaunchPinguTotal: 0 sends TutorFirstGameEnd, 1
		// sends TutorSecondEnd, higher sends GameEnd with Sum_distance, read before this run's
		// distance is added.
		Dictionary<string,object> dictEvent = new Dictionary<string,object>();
		dictEvent.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
		dictEvent.Add("Max_speed", currentMaxVitesse);
		dictEvent.Add("Max_height", currentMaxAltitude);
		dictEvent.Add("Flight_duration", currentTime);
		if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 0) {
			mainAnalytics.SendAnalyticsEvent("TutorFirstGameEnd",dictEvent,true, true, true);
		}

		if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 1) {
			mainAnalytics.SendAnalyticsEvent("TutorSecondEnd",dictEvent,true, true, true);
		}
		if(PlayerPrefs.GetInt ("nbLaunchPinguTotal") > 1){
			dictEvent.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
			mainAnalytics.SendAnalyticsEvent("GameEnd",dictEvent,true, true, true);
		}

		inAnimation = true;

		btBoost.transform.SetPositionY(1000f);

		// The three booster flags are cleared at the end of every run.
		PlayerPrefs.SetInt ("haveBooster0",0);
		PlayerPrefs.SetInt ("haveBooster1",0);
		PlayerPrefs.SetInt ("haveBooster2",0);

		int playedSession = PlayerPrefs.GetInt ("playedSession");

		// playedSession of 5 starts the rent sequence: with equipmentRent 0 the equipment is saved
		// and the "rent" popup shown; on a later run it is restored, equipmentRent becomes 2 and
		// the count moves to 6, so the normal path returns after that.
		if (playedSession != 5) {
				setNewRecord ();
				playedSession ++;
				PlayerPrefs.SetInt ("playedSession", playedSession);

				int cumulDistance = PlayerPrefs.GetInt ("cumuleDistance");

				// Only a positive rounded distance is added to the cumulative total.
				if(Mathf.Round(groundElement.distanceTravelled) > 0){
					cumulDistance = cumulDistance + (int)Mathf.Round(groundElement.distanceTravelled);
					PlayerPrefs.SetInt ("cumuleDistance", cumulDistance);
				}
				Vector3 pos;


				pos = new Vector3 (0.5f, 0.535f, 10);
				// The board spawns at x = 2 and springs to x = 0.5 over 0.5 s.
				GameObject score = (GameObject)Instantiate ((GameObject)Resources.Load ("Prefabs/UI/scoreBoard", typeof(GameObject)), new Vector3 (2f, pos.y, pos.z), Quaternion.identity);

				scoreBoard scoreScript = (scoreBoard)score.GetComponent (typeof(scoreBoard));
				
				string challengeToValid = missionSystemScript.challengeDoneToValid;
				

				// Any pending challenge key longer than three characters is marked done with 1;
				// shorter strings, empty included, are skipped.
				if(challengeToValid.Length > 3){
						PlayerPrefs.SetInt(challengeToValid, 1);
				}

				iTween.MoveTo(score,iTween.Hash("x", pos.x,"easeType","spring","time",0.5f));
				playSound (16);
				// The board starts counting 0.3 s after its tween, receiving this run's stats and
				// the stored records.
				yield return new WaitForSeconds (0.3f);


				StartCoroutine (scoreScript.launch ((int)Mathf.Round (groundElement.distanceTravelled), currentMaxVitesse, currentTime, currentMaxAltitude, arDestruction, maxDistanceRecord, maxVitesseRecord, maxVolRecord, maxAltitudeRecord, maxDestructionRecord));

		} else if (PlayerPrefs.GetInt ("equipmentRent") == 0) {

			int cumulDistance = PlayerPrefs.GetInt ("cumuleDistance");

			if(Mathf.Round(groundElement.distanceTravelled) > 0){
				cumulDistance = cumulDistance + (int)Mathf.Round(groundElement.distanceTravelled);
				PlayerPrefs.SetInt ("cumuleDistance", cumulDistance);
			}


			// The live equipment is copied to the "saved_" keys before the rent popup opens.
			setNewRecord ();
			PlayerPrefs.SetInt ("equipmentRent", 1);
			saveEquipment ();
			yield return new WaitForSeconds (.2f);
			StartCoroutine (popManager.setPopup ("rent"));
		} else {
			PlayerPrefs.SetInt ("equipmentRent", 2);
			playedSession ++;
			PlayerPrefs.SetInt ("playedSession", playedSession);
			// The equipment saved at the rent step is copied back into the live keys.
			loadEquipment ();
			StartCoroutine (popManager.setPopup ("rent2"));
		}
	}

	//###################################################
	// LOAD SAVED EQUIPMENT
	//###################################################

	public virtual void loadEquipment() {
		// Copies each "saved_" key back to its live key; PlayerPrefs.GetString returns an empty
		// string for a missing key, so restoring with nothing saved blanks the live values.
		string savedType = PlayerPrefs.GetString ("saved_type");

		string savedStatPlaneur = PlayerPrefs.GetString ("saved_statPlaneur");
		string savedStatLuge = PlayerPrefs.GetString ("saved_statLuge");
		string savedStatPuppet = PlayerPrefs.GetString ("saved_statPuppet"); 
		string savedStatBoost = PlayerPrefs.GetString ("saved_statBoost");
		string savedStatBonus = PlayerPrefs.GetString ("saved_statBonus");

		PlayerPrefs.SetString ("statPlaneur", savedStatPlaneur);
		PlayerPrefs.SetString ("statLuge", savedStatLuge);
		PlayerPrefs.SetString ("statPuppet", savedStatPuppet);
		PlayerPrefs.SetString ("statBoost", savedStatBoost);
		PlayerPrefs.SetString ("statBonus", savedStatBonus);
		PlayerPrefs.SetString ("type", savedType);

		string savedStuff = PlayerPrefs.GetString ("saved_stuff");
		PlayerPrefs.SetString ("stuff", savedStuff);
	}
	
	//###################################################
	// SAVE EQUIPMENT
	//###################################################
	public virtual void saveEquipment() {
		// Mirror of loadEquipment: every live key is copied to its "saved_" key.
		string statPlaneur = PlayerPrefs.GetString ("statPlaneur");
		
		string statLuge = PlayerPrefs.GetString ("statLuge");
		
		string statPuppet = PlayerPrefs.GetString ("statPuppet");
		
		string statBoost = PlayerPrefs.GetString ("statBoost");
		
		string statBonus = PlayerPrefs.GetString ("statBonus");
		
		string typeToSave = PlayerPrefs.GetString ("type");		
		PlayerPrefs.SetString ("saved_type", typeToSave);
		
		PlayerPrefs.SetString ("saved_statPlaneur", statPlaneur);
		PlayerPrefs.SetString ("saved_statLuge", statLuge);
		
		PlayerPrefs.SetString ("saved_statPuppet", statPuppet);	
		
		PlayerPrefs.SetString ("saved_statBoost", statBoost);
		
		PlayerPrefs.SetString ("saved_statBonus", statBonus);

		string savedStuff = PlayerPrefs.GetString ("stuff");
		PlayerPrefs.SetString ("saved_stuff", savedStuff);
	}
	
	//###################################################
	// DROP SLIDER
	//###################################################
		public virtual IEnumerator dropSlider(float power) {
				// Detaching the slider and enabling gravity lets it fall on its own, and it is
				// destroyed one second later.
				slider.transform.parent = null;
				slider.GetComponent<Rigidbody>().useGravity = true;
				slider.GetComponent<Rigidbody>().isKinematic = false;

				yield return new WaitForSeconds(1);

				Destroy(slider);

		}

		//###################################################
		// DROP ALL
		//###################################################
		public virtual IEnumerator dropAll(float power) {

				// Ends at once if the plane is gone or already detached, so only the first call
				// throws the parts.
				if(plane == null || plane.transform.parent == null){
						yield break;
				}
				
				plane.transform.parent = null;
				// The plane gets a new Rigidbody, an upward force of power and a random sideways
				// force; the integer Random.Range picks from -1000 to 999.
				plane.AddComponent(typeof(Rigidbody));
				plane.GetComponent<Rigidbody>().isKinematic = false;
				plane.GetComponent<Rigidbody>().AddForce(Vector3.up * power);
				plane.GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range (-1000, 1000));

				if(boosterObject != null){
					boosterObject.transform.parent = null;
					boosterObject.AddComponent(typeof(Rigidbody));
					boosterObject.GetComponent<Rigidbody>().isKinematic = false;
					boosterObject.GetComponent<Rigidbody>().AddForce(Vector3.up * power);
					boosterObject.GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range (-1000, 1000));
				}
			
				// Both thrown parts are destroyed one second after being released.
				yield return new WaitForSeconds(1);

		Destroy (plane);
				Destroy (boosterObject);
		}

		//###################################################
		// ACTIVE FX MISSILE
		//###################################################
		public virtual void activeMissileFX (bool b) {

			for (int j=0;j < boosterFxObject.Count; j++) {
				GameObject fxObject = boosterFxObject[j];
				// DontRequireReceiver lets objects with no playAnimation handler ignore the
				// message.
				fxObject.SendMessage ("playAnimation",b, SendMessageOptions.DontRequireReceiver);
			}

		
		}


		//###################################################
		// POUF DE FUMEE
		//###################################################
		public virtual void smoke(Vector3 p) {

				// No smoke is spawned once dead is true.
				if (dead) {
						return;
				}
		
				// z = -2 sets the puff at a fixed depth whatever the sprite's z.
				p.z = -2;
				Vector3 posi = p;
		
				// Only one puff object exists; later calls move it to the new point.
				if (smokePouf == null) {
					smokePouf = (GameObject)Instantiate ((GameObject)Resources.Load ("Prefabs/smokePouf", typeof(GameObject)), posi, Quaternion.identity);
					smokePouf.name = "pouf";
				} else {
				smokePouf.transform.position = p;
				}
				


		}

		//###################################################
		// GESTION DE L AFFICHAGE DES INTERFACES
		//###################################################

		public virtual void hideInterface() {

			
			this.obJoystick.SetActive (false);
			
			// Current HUD positions are saved before tweening away, because showInterfaceAfterEnd
			// returns to them; a second hide before a show would save hidden positions.
			missionSystemPosX = this.missionSystem.transform.position.x;
			btPausePosY = btPause.transform.parent.gameObject.transform.position.y;
			blocDistanceY = this.blocDistance.transform.position.y;
			blocUIX = this.blocUI.transform.localPosition.x;

			iTween.MoveTo(this.missionSystem,iTween.Hash("x", 1.5f,"easeType","linear","time",0.2f));

			// With the accelerometer the pause button moves along Y, otherwise along X.
			if(!accelerometre){
				iTween.MoveTo(btPause.transform.parent.gameObject,iTween.Hash("x",-0.2f,"easeType","linear","time",0.2f));
			}else{
				iTween.MoveTo(btPause.transform.parent.gameObject,iTween.Hash("y",-0.2f,"easeType","linear","time",0.2f));
			}
			iTween.MoveTo(this.blocDistance,iTween.Hash("y",1.2f,"easeType","linear","time",0.2f));
			iTween.FadeTo(this.objectCibleur,iTween.Hash("alpha",0f,"easeType","linear","time",0.05f));
			iTween.MoveTo(this.blocUI,iTween.Hash("x",-9,"easeType","linear","islocal",true,"time",0.2f));

		
		}

		//###################################################
		//SHOW INTERFACE AFTER END
		//###################################################
		public virtual void showInterfaceAfterEnd() {
			
			// The boost button returns only when a booster is equipped, and the joystick only
			// without the accelerometer.
			if (withBooster) {
				btBoost.transform.position = btBoostPos;
			}
			
			if(!accelerometre){
				this.obJoystick.SetActive (true);
			}
			iTween.MoveTo(this.missionSystem,iTween.Hash("x", missionSystemPosX,"easeType","linear","time",0.2f));
						
			if(!accelerometre){
				// In touch mode the pause button returns to x = 0 rather than the saved X.
				iTween.MoveTo(btPause.transform.parent.gameObject,iTween.Hash("x",0,"easeType","linear","time",0.2f));
			}else{
				iTween.MoveTo(btPause.transform.parent.gameObject,iTween.Hash("y",btPausePosY,"easeType","linear","time",0.2f));
			}
		
			iTween.MoveTo(this.blocDistance,iTween.Hash("y", blocDistanceY,"easeType","linear","time",0.2f));
			iTween.MoveTo(this.blocUI,iTween.Hash("x",blocUIX,"easeType","linear","islocal",true,"time",0.2f));
			
			// The targeting icon fades back only if the ground element says it should be visible.
			if(groundElement.cibleurIsVisible){
				iTween.FadeTo(this.objectCibleur,iTween.Hash("alpha",1f,"easeType","linear","time",0.05f));
			}
			
		}

		//###################################################
		// HIDE SANS ANIM !!!!!!!!
		//###################################################
		public virtual void hideInterfaceWithoutAnimation() {
						
			// Snaps the same items away with no tween and saves no positions.
			this.obJoystick.SetActive (false);
						
			if(!accelerometre){
				btPause.transform.parent.gameObject.transform.SetPositionX(-0.2f);
			}else{
				btPause.transform.parent.gameObject.transform.SetPositionY(-0.2f);
			}
			this.blocDistance.transform.SetPositionY(1.2f);
						
		}

		//###################################################
		// SHOW INTERFACE
		//###################################################
		public virtual void showInterface() {
			
			// Uses fixed targets (pause y 0.07, distance block y 0.95) instead of positions saved
			// by hideInterface.
			if(!accelerometre){
				iTween.MoveTo(btPause.transform.parent.gameObject,iTween.Hash("x",0,"easeType","linear","time",0.2f));
			}else{
				iTween.MoveTo(btPause.transform.parent.gameObject,iTween.Hash("y",0.07f,"easeType","linear","time",0.2f));
			}
			iTween.MoveTo(this.blocDistance,iTween.Hash("y", 0.95f,"easeType","linear","time",0.2f));

		}

		//###################################################
		// GESTION DE LA FRONT SLIDE
		//###################################################
		public virtual void frottementFX(string t, string side) {

		Vector3 posfx, scaleObjFx;

				posfx = new Vector3 ();
		// t selects "create", "animate" or "destroy"; any other value does nothing.
		switch (t) {
		case "create" :
			// The spawn point depends on slide side; nothing is spawned if an effect already
			// exists.
			if(side == "right"){
				posfx = new Vector3(14.7f,-0.26f,-0.2f);
			}else{
				posfx = new Vector3(15.3f,-0.32f,-0.2f);
			}
			if(objFrottement == null){
				objFrottement = (GameObject)Instantiate(frottement,posfx, Quaternion.identity);
			}

			break;

		case "animate" :

			// Animation is skipped while no effect exists.
			if(!objFrottement)
				break;

			scaleObjFx = objFrottement.transform.localScale;

			// Only a scale whose magnitude is above 0.6 is updated. The new scale is squared speed
			// / 1000, capped at 3, and X is negated for a left slide to mirror it: speed 40 gives
			// 1600 / 1000 = 1.6.
			if(scaleObjFx.x > 0.6f || objFrottement.transform.localScale.x < (-0.6f)){
				float velocity = GetComponent<Rigidbody>().velocity.sqrMagnitude / 1000;

				if(velocity > 3){
					velocity = 3;
				}

				if(side == "right"){
					objFrottement.transform.localScale = new Vector3(velocity,velocity,0);
				}else{
					objFrottement.transform.localScale = new Vector3(-velocity,velocity,0);
				}
			}

			// Below 1 (speed under about 31.6) each child's alpha follows that fraction, so speed
			// 20 gives alpha 0.4.
			if(GetComponent<Rigidbody>().velocity.sqrMagnitude / 1000 < 1.0f){
					foreach(Transform child in objFrottement.transform)
					{
							child.GetComponent<Renderer>().material.SetColorAlpha(GetComponent<Rigidbody>().velocity.sqrMagnitude / 1000);
					}

			}

		
			break;
		case "destroy" :
			if(objFrottement != null)
				Destroy(objFrottement);
			break;


		default :
			break;
		}
			
			
			
		}

	//###################################################
	// MULTITACK SCREEN !
	//###################################################
	public  virtual void  OnApplicationPause ( bool  b  )
	{

			// Going to the background during flight with no pause screen open builds the pause
			// prefab and sets timeScale to 0; resuming does nothing here.
			if(b && fly && pauseScreen == null){


					pauseScreen = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/PAUSE",typeof(GameObject)) ,
				                                             Vector3.zero, 
				                                             Quaternion.identity);
				
					inPause=true;
					onPause=false;
					inAnimation = false;
					Time.timeScale = 0.0f;
			}
	}

}
