/*
 * Reacts to the sprite's physics and trigger contacts during a run, and holds the record, sound,
 * effect and ending helpers those reactions call. collisionSystem casts rays to find obstacles
 * and, by the obstacle's parent name, either breaks it when statExplosion and speed both clear
 * that obstacle's thresholds or kills the sprite against it. OnTriggerEnter handles the ramp
 * launch and every pickup or creature hit. OnCollisionEnter and OnCollisionExit track landing on
 * and leaving the ground, with chocSolManager choosing between a crash ending, a bounce or a flat
 * landing. Shared fields such as speed, dead, flyType, oldFlyType and onPreGround carry state
 * between these handlers. updateRecord must run before setNewRecord, because it raises the flags
 * that setNewRecord reads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Gestion du sol, du vent et de l'écran de fin
/// </summary>

public partial class SpriteScript : MonoBehaviour {
	
	/// <summary>
	/// Nouveau système du son pour optmiser la pag, on lit le même clip avec des id
	/// </summary>
	
	public virtual void playSound(int id) {
		// PlayOneShot lets overlapping calls stack instead of cutting each other off; id indexes
		// soundTab, for example 4 for every obstacle crash and 5 for both explosion effects.
		GetComponent<AudioSource>().PlayOneShot(soundTab[id]);
	}
	
	/// <summary>
	/// Gestion des collisions en l'air 
	/// </summary>
	
	public virtual void collisionSystem() {
		var hit = new RaycastHit();
		
		// The impact distance grows with horizontal speed: velocity.x of 90 gives 1.5, so impact
		// at 2.0 units; velocity.x of 30 gives 0.5, which is raised to 1, so impact at 1.5.
		float ecartCamera = Mathf.Abs(GetComponent<Rigidbody>().velocity.x / 60f);
		
		if (ecartCamera < 1) {
			ecartCamera = 1;
		}
		
		// The || short-circuits, so rays are tried right, down, up, then left, and hit keeps the
		// first ray that struck anything within 100 units; once one ray hits, later directions are
		// not tested, even if that hit is not an obstacle.
		if (Physics.Raycast(transform.position,transform.right, out hit, 100f) || Physics.Raycast (transform.position, -transform.up, out hit, 100f) || Physics.Raycast (transform.position, transform.up, out hit, 100f) || Physics.Raycast (transform.position, -transform.right, out hit, 100f)) {
			
			// Within impact distance of a live sprite, the obstacle's parent name picks a pair of
			// thresholds; every branch renames the parent to "deadObstacle", so later frames match
			// no branch and the obstacle is handled once.
			if (hit.distance <= ecartCamera + 0.5f && hit.collider.name == "obstacle" && !dead) {
				
				SimpleFracture destructable = hit.collider.gameObject.GetComponent(typeof(SimpleFracture)) as SimpleFracture;
				
				// Both tests are strict: statExplosion 21 with speed 31 breaks a small mountain,
				// while exactly 20 or 30 crashes.
				if (hit.collider.gameObject.transform.parent.gameObject.name == "petiteMontagne") {
					if (statExplosion > 20 && speed > 30) {
						
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						fxExplode(new Vector3(0, 0, -0.1f), transform, 1.5f);
						destructable.destroyMe(hit.point);
						
						playSound(0);
						
						scramble();
						
						// Every breaking branch, and the snowman trigger, pairs setArDestruction
						// with the ground element's idObstacle and then setDestruct.
						setArDestruction(groundElement.idObstacle);
						
						groundElement.setDestruct();
						
						StartCoroutine(achievManager.setAchievement("destruction2"));
						missionSystemScript.updateChallenge(new object[] {"destruction2", 0});
						
					} else {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						// Snapping x to the hit point stops the sprite against the obstacle's face
						// before die starts.
						transform.SetPositionX( hit.point.x);
						fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
						
						playSound(4);
						deathType = "obstacle";
						StartCoroutine(die());
					}
					
				} else if (hit.collider.gameObject.transform.parent.gameObject.name == "grandeMontagne") {
					// The thresholds rise with each obstacle: 20/30, 50/50, 75/60, then 90/70.
					if (statExplosion > 50 && speed > 50) {
						
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						fxExplode(new Vector3(0, 0, -0.1f), transform, 1.5f);
						destructable.destroyMe(hit.point);
						
						playSound(1);
						
						scramble();
						
						setArDestruction(groundElement.idObstacle);
						groundElement.setDestruct();
						
						StartCoroutine(achievManager.setAchievement("destruction3"));
						missionSystemScript.updateChallenge(new object[] {"destruction3", 0});
					} else {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						transform.SetPositionX( hit.point.x);
						fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
						
						playSound(4);
						deathType = "obstacle";
						StartCoroutine(die());
					}
					
				} else if (hit.collider.gameObject.transform.parent.gameObject.name == "petitIceberg") {
					if (statExplosion > 75 && speed > 60) {
						
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						fxExplode(new Vector3(0, 0, -0.1f), transform, 1.5f);
						destructable.destroyMe(hit.point);
						
						playSound( 2);
						scramble();
						
						setArDestruction(groundElement.idObstacle);
						groundElement.setDestruct();
						
						StartCoroutine(achievManager.setAchievement("destruction4"));
						
						
						missionSystemScript.updateChallenge(new object[] {"destruction4", 0});
						
					} else {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						transform.SetPositionX( hit.point.x);
						fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
						
						playSound(4);
						deathType = "obstacle";
						StartCoroutine(die());
					}
					
				} else if (hit.collider.gameObject.transform.parent.gameObject.name == "grandIceberg") {
					if (statExplosion >90 && speed > 70) {
						
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						fxExplode(new Vector3(0, 0, -0.1f), transform, 1.5f);
						destructable.destroyMe(hit.point);

						playSound(3);
						
						setArDestruction(groundElement.idObstacle);
						groundElement.setDestruct();
						scramble();
									
						// The large iceberg is the only breakable obstacle that also starts the
						// destruction ending.
						StartCoroutine(endDestruction());
						
						StartCoroutine(achievManager.setAchievement("destruction5"));
						missionSystemScript.updateChallenge(new object[] {"destruction5", 0});					
						
					} else {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						
						transform.SetPositionX( hit.point.x);
						fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
						
						playSound(4);
						deathType = "obstacle";
						StartCoroutine(die());
					}
					
				}
				
			} else if (hit.distance < 30 && hit.collider.name == "obstacle" && !dead) {
				// Assigning constraints replaces the whole set, so with an obstacle between impact
				// distance and 30 units only Z rotation stays frozen.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
				
			}
		}
	}
	
	
	/// <summary>
	/// On est arrivé à la fin du destruction, on balance le fameux menuEnd :)
	/// </summary>
	
	public virtual IEnumerator endDestruction() {
		
		// showEndGame("destruction") sets this key to 1, so the ending plays once per saved
		// profile; if it is already set, the coroutine ends at once without die.
		if(PlayerPrefs.GetInt("endDestruction")==0) {
			yield return new WaitForSeconds(1.5f);
			
			
			deathType = "end";
			// Every direct child named SpritePivot is hidden, leaving the end screen in place of
			// the sprite's visuals.
			foreach(Transform child in transform) {
				if (child.name == "SpritePivot") {
					child.gameObject.SetActive(false);
				}
			}
			
			GameObject.Find("unityAnalytics").SendMessage("customEvent", "ending_3_unlocked");
			showEndGame("destruction");
			
			// deathType is set to "end" before die starts.
			StartCoroutine(die());
		}
	}
	
	
	/// <summary>
	/// Gestion des tremblements de caméra
	/// </summary>
	public virtual void scramble() {
		// The shake moves the main camera's parent, 0.2 units on x and y over 0.7 seconds.
		iTween.ShakePosition(UnityEngine.Camera.main.gameObject.transform.parent.gameObject ,iTween.Hash("x",0.2f,"y",0.2f, "easeType", "linear" , "time", 0.7f));
	}
	
	/// <summary>
	/// Sets the new record
	/// </summary>
	public virtual void setNewRecord() {
		// Only stats whose flag updateRecord raised are written; this method does not clear the
		// flags.
		if (maxDistanceRecord) {
			PlayerPrefs.SetInt ("maxDistance",maxDistance);
		}
		if (maxAltitudeRecord) {
			PlayerPrefs.SetInt ("maxAltitude",maxAltitude);
		}
		if (maxVolRecord) {
			PlayerPrefs.SetInt ("maxVol",maxVol);
		}
		if (maxVitesseRecord) {
			PlayerPrefs.SetInt ("maxVitesse",maxVitesse);
		}
		if (maxDestructionRecord) {
			PlayerPrefs.SetInt ("maxDestruction",maxDestruction);
		}
	}
	
	/// <summary>
	/// Calcul des records atteints
	/// </summary>
	/// <param name="dist"></param>
	/// <param name="alti"></param>
	/// <param name="time"></param>
	/// <param name="vitesse"></param>
	/// <param name="nbDestruction"></param>
	
	public virtual void updateRecord(int dist, int alti, float time, int vitesse, int nbDestruction) {
		
		// currentTime is floored, and maxVol compares the raw float against the stored int: a time
		// of 12.7 against a best of 12 is a record, stored as 12.
		currentTime = (int)Mathf.Floor(time);
		
		// Strict comparisons mean a tie with the best never raises a flag.
		if (dist > maxDistance) {
			maxDistanceRecord = true;
			maxDistance = dist;
		}
		
		if (alti > maxAltitude) {
			maxAltitudeRecord = true;
			maxAltitude = alti;
		}
		if (time > maxVol) {
			maxVolRecord = true;
			maxVol = (int)time;
		}
		
		if (vitesse > maxVitesse) {
			maxVitesseRecord = true;
			maxVitesse = vitesse;
		}
		
		if (nbDestruction > maxDestruction) {
			maxDestructionRecord = true;
			maxDestruction = nbDestruction;
		}
		
		// The current* fields track this run's bests separately and raise no record flag.
		if (dist > currentMaxDistance) {
			currentMaxDistance = dist;
		}
		
		if (vitesse > currentMaxVitesse) {
			currentMaxVitesse = vitesse;
		}
		
		if  (alti > currentMaxAltitude) {
			currentMaxAltitude = alti;
		}
	}
	
	
	
	/// <summary>
	/// Clamping de l'angle de déséquilibre
	/// </summary>
	
	public virtual float ClampAngle(float angle, float from, float to) {
		// accepte les angles > 180
		if (angle > 180) angle = 360 - (angle) ;
		// Traced: 200 folds to 160 and returns 200; 30 returns 330; -30 becomes 330 and returns
		// 30.
		if (angle < 0) angle = 360 + angle;
		return 360-(angle);
		
		}
	
	/// <summary>
	/// Désactive le risque de malus sur le lancement pendant 3 sec
	/// </summary>
	
	public virtual IEnumerator noMalusOnLaunch () {
		yield return new WaitForSeconds(3f);
		// Started at the end of the launch sequence, so waitingLaunchTime turns true three seconds
		// after takeoff.
		waitingLaunchTime = true;
	}
	
	
	
	/// <summary>
	/// isTrigger système en l'air, gestion de la plupart des triggers du jeu sol et aérien !
	/// </summary>
	/// <param name="col"></param>
	
	public virtual IEnumerator OnTriggerEnter(Collider col) {
		float power = 0;
		
		// A dead sprite ignores every trigger.
		if (dead) {
			yield break;
		}
		
		if (col.name == "endRampe") {
			
			float bonusTroll = 0;
			
			// Troll or super costumes add 0.1 to the launch multiplier.
			if (costumeTroll || costumeSuper) {
				bonusTroll = 0.1f;
			}
			
			onRampe = false;
			startTimeInFly = Time.time;
			
			//START LAUNCH
			
			if (bonusLaunch) {
				
				playSound(6);
				
				
				
				// With statRebond 30 the multiplier is 1 + 1 = 2, or 2.1 with a costume; power
				// then scales the boosted speed by launchPower.
				slideVirtualSpeed *= (1 + (statRebond/10)/3 + bonusTroll);
				
				power = slideVirtualSpeed * launchPower;
				
				bonusLaunch = false;
				
			} else {
				if (statRebond < 1) {
					// Without rebond the slider counts more: sliderPower 8 gives 1 + 2 = 3;
					// otherwise sliderPower/30 is added, e.g. 30 gives 2.
					slideVirtualSpeed *= (1 + (sliderPower)/4 + bonusTroll);
				} else {
					slideVirtualSpeed *= (1 + (sliderPower/10)/3 + bonusTroll);
				}
				
				// Power here uses sliderPower in place of launchPower.
				power = slideVirtualSpeed * sliderPower;
			}
			
			// speed takes the boosted slide speed, which the obstacle thresholds, the snowman and
			// chocAerien read later.
			speed = slideVirtualSpeed;
			
			
			
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.right*power , ForceMode.Impulse);
			
			// The short wait lets the impulse start before the slider drops and the flying state
			// is broadcast.
			yield return new WaitForSeconds(0.2f);
			
			if (withSlider) {
				StartCoroutine(dropSlider(speed/2));
			}
			
			slidingFX.slidingRampe(false);
			
			fly = true;
			
			Camera.main.BroadcastMessage("isFlying", true);
			decor.BroadcastMessage("isFlying", true);
			
			
			float aspect = Camera.main.aspect;
			
			
			// UI target by screen ratio: below 1.5 (4:3, 1.33) slides to -3, above 1.6 (16:9,
			// 1.78) to -4.64, and from 1.5 to 1.6 (3:2, 16:10) to -3.64.
			if (aspect < 1.5f) {
				iTween.MoveTo (blocUI ,iTween.Hash ("x",-3,"time",0.5f,"islocal" , true , "EaseType" , "easeOutBounce"));
			} else if (aspect > 1.6f) {
				iTween.MoveTo (blocUI ,iTween.Hash ("x",-4.64f,"time",0.5f,"islocal" , true , "EaseType" , "easeOutBounce"));
			} else {
				iTween.MoveTo (blocUI ,iTween.Hash ("x",-3.64f,"time",0.5f,"islocal" , true , "EaseType" , "easeOutBounce"));
			}
			
			btJump.GetComponent<GUITexture>().enabled = false;
			
			// With touch controls, the pause button's parent moves now and the joystick appears a
			// second later.
			if (!accelerometre) {
				iTween.MoveTo( btPause.transform.parent.gameObject ,iTween.Hash("y",0.506f,"easeType", "linear", "time", 0.2f));
			}
			
			yield return new WaitForSeconds(1f);
			
			if (!accelerometre) {
				obJoystick.SetActive(true);
			}
			
			
			
			if (withBooster) {
				btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
				
			}
			
			
			
			// The boost button position is captured 1.2 seconds after the ramp end, after the 0.5
			// second UI slide.
			btBoostPos = btBoost.transform.position;
			
			StartCoroutine(noMalusOnLaunch());
			
		} else if (col.name == "jumper" && !bonusLaunch) {
			// The jump button appears at a jumper only with some rebond and no pending bonus
			// launch.
			if (statRebond > 0) {
				btJump.GetComponent<GUITexture>().enabled = true;
			}
		}
		
		if (col.name == "bidon")
		{
			// Nothing is added at 100 or above or with a one-shot booster, yet the sound, mission
			// progress and removal still happen.
			if (fuelQuantity < 100 && !isOneshotBooster) {
				// Refills cap at 100: 80 plus 30 gives 100, while 50 plus 30 gives 80.
				if (fuelAddedPerBidon + fuelQuantity >= 100 && !isOneshotBooster) { //pour les carburants injecter on peut pas dépasser 100%
					fuelQuantity = 100;				
				} else if (fuelAddedPerBidon + fuelQuantity < 100 && !isOneshotBooster) {
					fuelQuantity += fuelAddedPerBidon;
				} else if (fuelQuantity <= 0 && !isOneshotBooster) { //si booster grillé, on remet le booster en route !
					fuelQuantity += fuelAddedPerBidon;
					btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
					btBoost.GetComponent<GUITexture>().SetColorAlpha(0.5f);
				}
			}
			
			
			
			if(!isOneshotBooster) {
				setFuel();
			}
			
			playSound(8);
			
			achievManager.setMissionProgress("mission_bidon_1");
			achievManager.setMissionProgress("mission_bidon_2");
			achievManager.setMissionProgress("mission_bidon_3");
			
			missionSystemScript.updateChallenge(new object[] {"fuel", 0});
			
			// Destroying the can keeps it from triggering again.
			Destroy(col.gameObject);
		}
		
		
		if (col.name == "coin")
		{	
			// Double gold repeats the whole credit: two coins and two progress ticks per mission
			// and challenge.
			if (doubleGold) {
				for (int i = 0; i < 2; i++) {
					MoneyIncrementation(1,transform.position,true);
					
					achievManager.setMissionProgress("mission_piece_1");
					achievManager.setMissionProgress("mission_piece_2");
					achievManager.setMissionProgress("mission_piece_3");
					
					missionSystemScript.updateChallenge(new object[] {"coins", 0});
				}
			} else {
				MoneyIncrementation(1,transform.position,true);
				
				achievManager.setMissionProgress("mission_piece_1");
				achievManager.setMissionProgress("mission_piece_2");
				achievManager.setMissionProgress("mission_piece_3");
				
				missionSystemScript.updateChallenge(new object[] {"coins", 0});
			}
			
			
			
			
			Destroy(col.gameObject);
		}
		
		
		if(col.name == "snowman") {
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
			
			// Above 15 the snowman breaks and the sprite keeps two thirds of its speed (30 becomes
			// 20); otherwise the sprite stops dead.
			if (speed > 15) {
				col.gameObject.transform.parent.gameObject.name = "deadSnowman";
				
				col.gameObject.transform.parent.gameObject.SendMessage("die");				
				
				speed -= speed/3;
				
				
				setArDestruction(groundElement.idObstacle);
				groundElement.setDestruct();
				
				
				missionSystemScript.updateChallenge(new object[] {"destruction1", 0});
				StartCoroutine(achievManager.setAchievement("destruction1"));
				
			} else {
				speed = 0;
			}
		}
		
		// système de mammouth auquel on accroche le chateau de ballon
		
		if (col.name == "colliderMammouth") 
		{	
			fxExplode(new Vector3(0, 0, -0.1f), transform, 1f);
			
			chocAerien();
			// Destroy(col) removes only the collider component; removing the balloon's collider
			// too means hitting the mammoth first forfeits the balloon reward.
			Destroy(col);
			
			GameObject ballon = GameObject.Find("colliderBallon");
			
			if(ballon) {
				Destroy(ballon.GetComponent<Collider>());
			}
			
			
		} 
		
		
		// Popping the balloon pays money and removes the mammoth's collider, so the sprite is not
		// knocked down afterwards; mammouthCash picks the larger payout.
		if (col.name == "colliderBallon") 
		{
			
			fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
			
			
			missionSystemScript.updateChallenge(new object[] {"mammuth", 0});
			
			achievManager.setMissionProgress("mission_mammouth_1");
			achievManager.setMissionProgress("mission_mammouth_2");
			achievManager.setMissionProgress("mission_mammouth_3");
			
			col.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
			col.gameObject.transform.parent.gameObject.BroadcastMessage("fallDown");
			Destroy(col);
			
			GameObject mammouth = GameObject.Find("colliderMammouth");
			
			if (mammouth) {
				Destroy(mammouth.GetComponent<Collider>());
			}
			if (mammouthCash) {
				StartCoroutine(MoneyIncrementationPack(paramManager.killMammouthWithBonus,transform.position,true));
			} else {
				StartCoroutine(MoneyIncrementationPack(paramManager.killMammouth,transform.position,true));
			}
			
		} 
		
		// An albatross counts as both a card and an albatross, adds one to nbSpinCard, and plays
		// its sound after half a second.
		if (col.name == "colliderAlbatross") 
		{
			
			fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
			
			col.gameObject.transform.parent.gameObject.SendMessage("fallDown");
			
			missionSystemScript.updateChallenge(new object[] {"spincards",0});
			
			achievManager.setMissionProgress("mission_carte_1");
			achievManager.setMissionProgress("mission_carte_2");
			achievManager.setMissionProgress("mission_carte_3");
			
			achievManager.setMissionProgress("mission_albatros_1");
			achievManager.setMissionProgress("mission_albatros_2");
			achievManager.setMissionProgress("mission_albatros_3");
			
			StartCoroutine(MoneyIncrementationPack(paramManager.killAlbatros,transform.position,true));
			
			nbSpinCard ++;
			yield return new WaitForSeconds(0.5f);
			playSound(9);
			
		}
		
		
		// A diamond albatross pays 2 diamonds at once and money half a second later, with no card
		// count.
		if (col.name == "colliderAlbatrossDiamant")
		{
			
			fxExplodePaf(new Vector3(0, 0, -0.1f), transform);
			
			col.gameObject.transform.parent.gameObject.SendMessage("fallDown");
			
			
			achievManager.setMissionProgress("mission_albatros_1");
			achievManager.setMissionProgress("mission_albatros_2");
			achievManager.setMissionProgress("mission_albatros_3");
			
			StartCoroutine(diamantIncrementationPack(2,transform.position,true));
			
			
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine(MoneyIncrementationPack(paramManager.killAlbatros,transform.position,true));
			
			
			playSound(9);
			
		}
		
		
		if (col.name == "colliderDiamant")
		{
			
			// Taking the diamond removes the diamond albatross's collider, so only one of the pair
			// pays.
			StartCoroutine(diamantIncrementationPack(2,transform.position,true));
			
			col.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
			Destroy(col);
			
			
			GameObject albatrossDiamant = GameObject.Find("colliderAlbatrossDiamant");
			
			if(albatrossDiamant) {
				Destroy(albatrossDiamant.GetComponent<Collider>());
			}
			
			
			
			playSound(9);
			
		}
		
		if (col.name == "colliderCarte") 
		{
			// Taking the card removes the albatross's collider, so only one of the pair counts.
			col.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
			Destroy(col);
			
			GameObject albatross = GameObject.Find("colliderAlbatross");
			
			if(albatross) {
				Destroy(albatross.GetComponent<Collider>());
			}
			
			playSound(9);
			
			missionSystemScript.updateChallenge(new object[] {"spincards",0});
			
			achievManager.setMissionProgress("mission_carte_1");
			achievManager.setMissionProgress("mission_carte_2");
			achievManager.setMissionProgress("mission_carte_3");
			
			nbSpinCard++;
			
		}
		}
	
	
	
	
	
	
	/// <summary>
	/// Petit fx qui causent de l'animation
	/// </summary>
	/// <param name="v"></param>
	/// <param name="papa"></param>
	
	public virtual void fxExplodePaf(Vector3 v, Transform papa) {
		// The effect spawns far away, then is parented and placed at local offset v, so it follows
		// the sprite.
		GameObject explode = Instantiate(Resources.Load("Prefabs/explosionPaf"), new Vector3(1000f,1000f,-0.6f), Quaternion.identity) as GameObject;
		
		explode.transform.parent = papa;
		
		explode.transform.SetLocalPositionX(v.x);
		explode.transform.SetLocalPositionY(v.y);
		explode.transform.SetLocalPositionZ(v.z);
		
		playSound(5);
	}
	
	
	public virtual void fxExplode(Vector3 v, Transform papa, float scale) {
		GameObject explode = Instantiate(Resources.Load("Prefabs/explosion"), new Vector3(1000f,1000f,-0.6f), Quaternion.identity) as GameObject;
		
		explode.transform.parent = papa;
		
		explode.transform.SetLocalPositionX( v.x);
		explode.transform.SetLocalPositionY( v.y);
		explode.transform.SetLocalPositionZ(v.z);
		
		// Only x and y scale; z keeps the prefab's value.
		explode.transform.SetLocalScaleX(explode.transform.localScale.x * scale);
		explode.transform.SetLocalScaleY( explode.transform.localScale.y*scale);
		
		playSound(5);
	}
	
	
	/// <summary>
	/// Faire retomber le sprite sur le sol
	/// </summary>

	public virtual void chocAerien() {
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		// Clearing and setting the constraints leaves Z rotation free, so the torque below can
		// spin the sprite.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		
		scramble();
		GetComponent<Rigidbody>().angularDrag = 0.6f;
		// The torque is four times speed, then speed drops to a third: speed 30 gives torque 120
		// and leaves speed 10.
		GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward*(speed*4) , ForceMode.Impulse);
		
		speed = speed/3;
		
	}
	
	/// <summary>
	/// Affiche l'écran des récompenses de fn de jeu
	/// </summary>
	/// <param name="t"></param>
	
	public virtual void showEndGame(string t) {
		// Each ending sets its PlayerPrefs flag and stores its prefab instance in endStory; any
		// other string does nothing.
		if (t == "brokenEarth") {
			//rajout pour ancienneté
			PlayerPrefs.SetInt("endEarth",1);
			
			endStory = Instantiate(Resources.Load<GameObject>("Prefabs/END/end2"), Vector3.zero, Quaternion.identity);
			
		} else if (t == "atlantide") {
			//rajout pour ancienneté
			PlayerPrefs.SetInt("endAtlantide",1);
			
			endStory = Instantiate(Resources.Load<GameObject>("Prefabs/END/end1"), Vector3.zero, Quaternion.identity);
			
		} else if (t == "distance") {
			//rajout pour ancienneté
			PlayerPrefs.SetInt("endDistance",1);
			
			endStory = Instantiate(Resources.Load<GameObject>("Prefabs/END/end4"), Vector3.zero, Quaternion.identity);
			
		}  else if (t == "destruction") {
			//rajout pour ancienneté
			PlayerPrefs.SetInt("endDestruction",1);
			
			endStory = Instantiate(Resources.Load<GameObject>("Prefabs/END/end3"), Vector3.zero, Quaternion.identity);
			
		}
	}
	
	/// <summary>
	/// Ce que l'on raconte quand on tape le sol
	/// </summary>
	
	public virtual void chocSolManager(float magnitude) {
		// Above 60 the crash sound and shake play, unless the broken-earth ending fires and
		// returns early.
		if (magnitude > 60) {
			
			if (magnitude > 90) {
				if (transform.eulerAngles.z < 285) {
					// That ending needs magnitude above 90, z between 255 and 285 and the ending
					// not yet seen: for example 95 at z 270.
					if (transform.eulerAngles.z > 255 && PlayerPrefs.GetInt("endEarth")==0) {
						print("trou dans sol");
						flyType = "none";
						deathType = "end";
						
						fxExplode(new Vector3(0, 0, -0.1f), transform, 2f);
						
						GameObject ombre = GameObject.Find("ombre");
						
						ombre.transform.SetPositionY(-100);
						
						foreach(Transform child in transform) {
							if (child.name == "SpritePivot") {
								child.gameObject.SetActive(false);
							}
						}
						
						GameObject.Find("unityAnalytics").SendMessage("customEvent", "ending_1_unlocked");
						
						scramble();
						
						showEndGame("brokenEarth");
						
						StartCoroutine(die());
						
						return;
					}
				}
			}
			
			playSound(4);
			scramble();
		}
		
		
		
		// A hard hit with z between 300 and 340 bounces: z becomes 10, and magnitude 64 lifts the
		// sprite 0.8 and halves speed.
		if (magnitude > 40 && transform.eulerAngles.z < 340 && transform.eulerAngles.z > 300) {
			
			transform.SetEulerAngleZ(10);
			
			if(magnitude/80 > 0.5f) {
				
				transform.SetPositionY (transform.position.y + magnitude/80);
				speed = speed/2;
			}
			
		} else {
			// flyType "none" is set by a previous landing or the broken-earth ending; then forces
			// and pose are left as they are.
			if (flyType == "none") {
				return;
			}
			
			ConstantForce constForce = GetComponent<ConstantForce>();
			
			constForce.SetForceY(0);
			constForce.SetForceX(0);
			constForce.SetRelativeForceX(0);
			constForce.SetRelativeForceY(0);
			
			
			// Angles below 90 or above 270 land upright at height 0.26; any other angle lands on
			// the back at 0.22 with z 180.
			if (transform.eulerAngles.z < 90 || transform.eulerAngles.z > 270) {
				
				transform.SetEulerAngleZ( 0);
				transform.SetPositionY (0.26f);
				
			} else {
				onMyBack = true;
				
				transform.SetPositionY (0.22f);
				
				transform.SetEulerAngleZ(180);
				
				if (flyType == "nothing") {
					spritePivot.transform.localEulerAngles = new Vector3(spritePivot.transform.localEulerAngles.x, spritePivot.transform.localEulerAngles.y, 330);
					
				}
			}
			
			// oldFlyType keeps the mode OnCollisionExit checks before restoring one.
			if (flyType != "none") {
				oldFlyType = flyType;
			}
			flyType = "none";
		}
		
	}
	
	/// <summary>
	/// Ne touche plus le sol, sytème de frottement et de transition /air/sol
	/// </summary>
	
	public virtual void OnCollisionExit(Collision col) {
		// Leaving the ground clears slide distances and the friction and smoke objects.
		if (col.gameObject.name == "solCollider") {
			
			if (objFrottement != null) {
				Destroy(objFrottement);
			}
			endSlideDistance = 0;
			startSlideDistance = 0;
			
			col.gameObject.SendMessage("stopSlidingFX");
			
			//count Slide time
			if (onPreGround) {
				// A mode is restored only after a real landing, above the 0.26 landing height and
				// unless the last mode was "nothing"; stored names under 3 characters fall back to
				// "nothing".
				if (transform.position.y > 0.27f && oldFlyType != "nothing") {
					flyType = PlayerPrefs.GetString("type");
					if (flyType.Length < 3) {
						flyType = "nothing";
					}
				}
			}
			
			onPreGround = false;
			
			frottementFX("destroy",sideSlide);
			
			
			if (smokePouf != null) {
				Destroy(smokePouf);
			}
			
		}
	}
	
	/// <summary>
	/// Touche le sol, sytème de frottement et de transition /air/sol
	/// </summary>
	
	public virtual void OnCollisionEnter(Collision col) {
		// The onPreGround guard handles each landing once until OnCollisionExit clears it.
		if (col.gameObject.name == "solCollider" && !onPreGround) {
			
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
			transform.SetPositionY( 0.26f);
			
			GetComponent<ConstantForce>().SetForceY(0);
			
			// The constraint and height are set first; chocSolManager may then override height and
			// angle.
			chocSolManager(col.relativeVelocity.magnitude);
			
			// The slide start is the rounded distance travelled on the ground element.
			startSlideDistance = (int)Mathf.Round(groundElement.distanceTravelled);
			
			col.gameObject.SendMessage("slidingFX");
			
			smoke(transform.position);
			
			addMore = 0;
			
			onPreGround = true;
			
			if (withBooster) {
				activeMissileFX(false);
			}
		}
	
	}
	
}
