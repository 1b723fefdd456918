/*
 * Handles the in-game button presses and the booster, overheat and slope speed rules for the
 * player sprite. buttonAnimation is a coroutine guarded by the shared inAnimation flag. It pulses
 * most buttons, then branches on the GameObject name to revive, shop, jump or pause, reading and
 * writing revive cards and diamonds through PlayerPrefs and sending analytics. boosterControl
 * turns touch or mouse input into useBooster. It then adds boost to speed or speedXpropulseur,
 * burns fuel and builds heat, and on overheat it throws the plane and booster off as free
 * rigidbodies. angleMalus and speedInc change speed from the z rotation, but only while
 * waitingLaunchTime is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SpriteScript : MonoBehaviour
{
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = new Vector3();
		// A press that arrives while inAnimation is set is dropped whole, so none of the branches
		// below run for it.
		if (inAnimation)
		{
			yield break;
		}
		// These buttons skip the pulse and act at once, and inAnimation is not set for them here.
		if (ob.name != "heartRevive" && ob.name != "bt_jump" && ob.name != "btPlus" && ob.name != "btPlusDiamond" && ob.name != "bt_pause")
		{
			// The scale is saved first because iTween.Stop can leave the object partway through
			// the pulse, so the saved scale is put back afterwards.
			obScale = ob.transform.localScale;
			inAnimation = true;
			GameObject target = ob;
			// The key/value pairs ask for 110% scale over 0.1 s with ping-pong looping. The 0.2 s
			// wait then covers one grow and shrink, for example 1 → 1.1 → 1.
			object[] tweenArgs = new object[10];
			tweenArgs[0] = "x";
			Vector3 currentScale = ob.transform.localScale;
			tweenArgs[1] = currentScale.x * 1.1f;
			tweenArgs[2] = "y";
			tweenArgs[3] = ob.transform.localScale.y * 1.1f;
			tweenArgs[4] = "easeType";
			tweenArgs[5] = "linear";
			tweenArgs[6] = "loopType";
			tweenArgs[7] = "pingPong";
			tweenArgs[8] = "time";
			tweenArgs[9] = 0.1f;
			iTween.ScaleTo(target, iTween.Hash(tweenArgs));
			yield return new WaitForSeconds(0.2f);
			iTween.Stop(ob);
			ob.transform.localScale = obScale;
		}
		string name = ob.name;
		if (name != null)
		{
			if (!(name == "bt_pause"))
			{
				// This branch is reached from popupRevive, which heartRevive shows only when
				// "revival" is above zero. It spends one card, logs the distance rounded to a
				// whole number, and starts reDecollage.
				if (name == "btYesRevive")
				{
					playSound(15);
					reviveAnimation = true;
					popupReviveHere = false;
					// x -10 moves the popup away from x 0.5, the position that heartRevive uses to
					// show it.
					popupRevive.transform.SetPositionX(-10f);
					reviveUsed = true;
					int nbReviveCard = PlayerPrefs.GetInt("revival");
					nbReviveCard--;
					GameObject.Find("unityAnalytics").SendMessage("customEvent", "revive_used");
					PlayerPrefs.SetInt("revival", nbReviveCard);
					Dictionary<string, object> dictEvent = new Dictionary<string, object>();
					dictEvent.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
					dictEvent.Add("Dimond", PlayerPrefs.GetInt("diamond"));
					mainAnalytics.SendAnalyticsEvent("ContinueButtonPress", dictEvent, true, true, true);
					StartCoroutine(reDecollage());
					yield break;
				}
				if (name == "btNoRevive")
				{
					popupReviveHere = false;
					inAnimation = false;
					popupRevive.transform.SetPositionX(-10f);
					// Declining the revive goes to the scoreboard when no spin cards remain.
					// Otherwise it goes to the spin step.
					if (nbSpinCard <= 0)
					{
						StartCoroutine(gotoScoreBoard());
						yield break;
					}
					else
					{
						goToSpin();
					}
				}
				else if (name == "btYesReviveNoHeart")
				{
					playSound(15);
					reviveUsed = true;
					reviveAnimation = true;
					popupReviveHere = false;
					popupReviveNoHeart.transform.SetPositionX(-10f);
					GameObject.Find("unityAnalytics").SendMessage("customEvent", "revive_quick_buy");
					Dictionary<string, object> dictEvent1 = new Dictionary<string, object>();
					dictEvent1.Add("Distance", Mathf.Round(groundElement.distanceTravelled));
					dictEvent1.Add("Dimond", PlayerPrefs.GetInt("diamond"));
					mainAnalytics.SendAnalyticsEvent("ContinueButtonPress", dictEvent1, true, true, true);
					// The revive is paid in diamonds by passing the negated price to setDiamond.
					setDiamond(-paramManager.priceReviveInGame);
					StartCoroutine(reDecollage());
					yield break;
				}
				else if (name == "btNoReviveNoHeart")
				{
					popupReviveHere = false;
					inAnimation = false;
					popupReviveNoHeart.transform.SetPositionX(-10f);
					if (nbSpinCard <= 0)
					{
						StartCoroutine(gotoScoreBoard());
						yield break;
					}
					else
					{
						goToSpin();
					}
				}
				else if (name == "btYesReviveIAP")
				{
					// Only the purchase is started here. The IAP popup stays where it is.
					GameObject.Find("IAPmanager").SendMessage("buyItem", "diamond_pack_5");
					inAnimation = false;
				}
				else if (name == "btNoReviveIAP")
				{
					popupReviveHere = false;
					inAnimation = false;
					popupReviveIAP.transform.SetPositionX(-10f);
					if (nbSpinCard <= 0)
					{
						StartCoroutine(gotoScoreBoard());
						yield break;
					}
					else
					{
						goToSpin();
					}
				}
				else if (name == "heartRevive")
				{
					// One of three popups is picked. With "revival" above 0, popupRevive shows the
					// card count. With exactly 0 and enough diamonds, the no-heart popup shows the
					// price (price 10 and 12 diamonds gives "10x"). With fewer diamonds, the IAP
					// popup is shown. A negative count shows no popup.
					HEART.GetComponent<GUITexture>().enabled = false;
					if (PlayerPrefs.GetInt("revival") <= 0)
					{
						if (PlayerPrefs.GetInt("revival") == 0 && PlayerPrefs.GetInt("diamond") >= paramManager.priceReviveInGame)
						{
							priceRevive.text = string.Concat(paramManager.priceReviveInGame, "x");
							popupReviveNoHeart.transform.SetPositionX(0.5f);
						}
						else if (PlayerPrefs.GetInt("revival") == 0 && PlayerPrefs.GetInt("diamond") < paramManager.priceReviveInGame)
						{
							popupReviveIAP.transform.SetPositionX(0.5f);
						}
					}
					else
					{
						reviveNb.text = string.Concat("x", PlayerPrefs.GetInt("revival"));
						popupRevive.transform.SetPositionX(0.5f);
					}
					inAnimation = false;
				}
				else if (name == "btPlus")
				{
					// Opens the money popup through the popup manager by message, then logs the
					// player's totals as a shop-open event.
					GameObject manager = GameObject.Find("popupManager");
					manager.SendMessage("setPopup", "moremoney_game");
					inAnimation = false;
					Dictionary<string, object> dictEventR = new Dictionary<string, object>();
					dictEventR.Add("ButtonPress", "PlusMoney");
					dictEventR.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
					dictEventR.Add("Money", PlayerPrefs.GetInt("money"));
					dictEventR.Add("Diamond", PlayerPrefs.GetInt("diamond"));
					mainAnalytics.SendAnalyticsEvent("ShopOpenLevel", dictEventR, true, true, true);
				}
				else if (name == "btPlusDiamond")
				{
					GameObject managerDiamond = GameObject.Find("popupManager");
					managerDiamond.SendMessage("setPopup", "morediamant_game");
					inAnimation = false;
					Dictionary<string, object> dictEventT = new Dictionary<string, object>();
					dictEventT.Add("ButtonPress", "PlusDiamond");
					dictEventT.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
					dictEventT.Add("Money", PlayerPrefs.GetInt("money"));
					dictEventT.Add("Diamond", PlayerPrefs.GetInt("diamond"));
					mainAnalytics.SendAnalyticsEvent("ShopOpenLevel", dictEventT, true, true, true);
				}
				else if (name == "bt_jump")
				{
					// The jump FX stays visible for 1.5 s, and the jump button stays hidden.
					// bonusLaunch is set before the wait, so other code can act on it right away.
					FXJump.GetComponent<GUITexture>().enabled = true;
					btJump.GetComponent<GUITexture>().enabled = false;
					bonusLaunch = true;
					yield return new WaitForSeconds(1.5f);
					FXJump.GetComponent<GUITexture>().enabled = false;
					inAnimation = false;
				}
			}
			else
			{
				// The pause screen is built from a Resources prefab, and time is frozen. The
				// coroutine ends here, because a scaled-time WaitForSeconds would not advance
				// while timeScale is 0.
				pauseScreen = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/PAUSE", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				inPause = true;
				onPause = false;
				inAnimation = false;
				Time.timeScale = 0f;
				yield break;
			}
		}
	}

	public virtual void boosterControl()
	{
		if (!accelerometre)
		{
			// On the touch path, a touch that begins on the button starts the boost. Any touch
			// that ends stops it, even one that was never on the button.
			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					if (Input.GetTouch(i).phase != TouchPhase.Began)
					{
						if (Input.GetTouch(i).phase != TouchPhase.Ended || !withBooster)
						{
							continue;
						}
						if (!isOneshotBooster)
						{
							activeMissileFX(false);
						}
						useBooster = false;
						btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
					}
					else
					{
						if (!btBoost.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) || !withBooster || fuelQuantity <= 0f || useBooster)
						{
							continue;
						}
						// A one-shot booster with no charges left returns at once, which also
						// skips the heat and gauge updates below for this call.
						if (isOneshotBooster && statOneshot <= 0)
						{
							return;
						}
						if (isOneshotBooster)
						{
							statOneshot--;
							// Spending the last charge greys the button to alpha 0.3.
							if (statOneshot <= 0)
							{
								btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
								btBoost.GetComponent<GUITexture>().SetColorAlpha(0.3f);
							}
						}
						activeMissileFX(true);
						useBooster = true;
						btBoost.GetComponent<GUITexture>().texture = btBoostPressed;
					}
				}
			}
		}
		else
		{
			// The mouse path follows the same rules as the touch path, but uses button 0 down and
			// up.
			if (Input.GetMouseButtonDown(0) && withBooster && fuelQuantity > 0f && !useBooster && btBoost.GetComponent<GUITexture>().HitTest(Input.mousePosition))
			{
				if (isOneshotBooster && statOneshot <= 0)
				{
					return;
				}
				if (isOneshotBooster)
				{
					statOneshot--;
					if (statOneshot <= 0)
					{
						btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
						btBoost.GetComponent<GUITexture>().SetColorAlpha(0.3f);
					}
				}
				activeMissileFX(true);
				useBooster = true;
				btBoost.GetComponent<GUITexture>().texture = btBoostPressed;
			}
			if (Input.GetMouseButtonUp(0) && withBooster)
			{
				if (!isOneshotBooster)
				{
					activeMissileFX(false);
				}
				useBooster = false;
				btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
			}
		}
		// For a continuous booster, heat cools by half of heatPower on each call while the boost
		// is off. It can go one step below zero before it is reset, for example with heatPower 2:
		// 0.5 → -0.5 → 0.
		if (!isOneshotBooster)
		{
			if (!useBooster)
			{
				if (boosterHeat > 0f)
				{
					boosterHeat = boosterHeat - heatPower / 2f;
				}
				else
				{
					boosterHeat = 0f;
				}
			}
			else
			{
				// With flyType "propulseur", the boost goes into speedXpropulseur instead of
				// speed. Both are capped at maxSpeed.
				if (flyType != "propulseur")
				{
					speed = speed + boosterPower;
					// Near the ground, the nose tilts up by speed/40 degrees and the relative lift
					// is set to speed/20. For example, speed 40 gives +1° and a force y of 2.
					if (onPreGround)
					{
						base.transform.SetEulerAngleZ(base.transform.eulerAngles.z + speed / 40f);
						Vector3 force = base.GetComponent<ConstantForce>().relativeForce;
						force.y = speed / 20f;
						base.GetComponent<ConstantForce>().relativeForce = force;
					}
					if (speed > maxSpeed)
					{
						speed = maxSpeed;
					}
					// When the fuel runs out mid-boost, it is clamped to 0 and the boost and its
					// FX are turned off.
					fuelQuantity = fuelQuantity - fuelComsuption;
					if (fuelQuantity < 0f)
					{
						fuelQuantity = 0f;
						activeMissileFX(false);
						useBooster = false;
					}
				}
				else
				{
					speedXpropulseur = speedXpropulseur + boosterPower;
					if (onPreGround)
					{
						base.transform.SetEulerAngleZ(base.transform.eulerAngles.z + speedXpropulseur / 40f);
						Vector3 force = base.GetComponent<ConstantForce>().relativeForce;
						force.y = speedXpropulseur / 20f;
						base.GetComponent<ConstantForce>().relativeForce = force;
					}
					if (speedXpropulseur > maxSpeed)
					{
						speedXpropulseur = maxSpeed;
					}
					fuelQuantity = fuelQuantity - fuelComsuption;
					if (fuelQuantity < 0f)
					{
						fuelQuantity = 0f;
						activeMissileFX(false);
						useBooster = false;
					}
				}
				setFuel();
				// Each boosted call adds heatPower to the heat. With heatPower 1 and maxHeat 50,
				// about 95 boosted calls from cold trigger the overheat, not counting any cooling
				// in between.
				boosterHeat = boosterHeat + heatPower;
				if (boosterHeat >= maxHeat + 45f)
				{
					// On overheat, speed is halved and the heat gauge is destroyed. The booster is
					// removed for the rest of the run through withBooster false and flyType
					// "nothing". The plane and booster are unparented and thrown as physics
					// bodies, and the button is moved to y 100.
					speed = speed / 2f;
					chocAerien();
					fxExplode(new Vector3(-0.78f, -0.78f, -0.45f), blocUI.transform, 1f);
					fxExplode(new Vector3(0f, 0f, -0.1f), base.transform, 1f);
					UnityEngine.Object.Destroy(blocHeat);
					withBooster = false;
					flyType = "nothing";
					oldFlyType = "nothing";
					if (plane != null)
					{
						plane.transform.parent = null;
						plane.AddComponent(typeof(Rigidbody));
						plane.GetComponent<Rigidbody>().isKinematic = false;
						plane.GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range(-1000, 1000));
						plane.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * (speed * 4f), ForceMode.Impulse);
					}
					boosterObject.transform.parent = null;
					boosterObject.AddComponent(typeof(Rigidbody));
					fuelQuantity = 0f;
					jaugeBooster.transform.SetLocalScaleX(0f);
					boosterObject.GetComponent<Rigidbody>().isKinematic = false;
					boosterObject.GetComponent<Rigidbody>().AddForce(-Vector3.right * 20f, ForceMode.Impulse);
					boosterObject.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * (speed * 4f), ForceMode.Impulse);
					btBoost.transform.SetPositionY(100f);
					useBooster = false;
				}
			}
		}
		else
		{
			// A one-shot booster adds boosterPower only once, on the call after the press, and
			// then turns itself off.
			if (useBooster)
			{
				if (flyType != "propulseur")
				{
					speed = speed + boosterPower;
					if (speed > maxSpeed)
					{
						speed = maxSpeed;
					}
				}
				else
				{
					speedXpropulseur = speedXpropulseur + boosterPower;
					if (speedXpropulseur > maxSpeed)
					{
						speedXpropulseur = maxSpeed;
					}
				}
				activeMissileFX(false);
				useBooster = false;
			}
		}
		// During the launch phase, speed above the cap is braked at three times freinageConstant
		// per call.
		if (speed > maxSpeed && waitingLaunchTime)
		{
			speed = speed - freinageConstant * 3f;
		}
		// As heat rises, the green and blue channels drop, and the needle turns to heat*2.2-45,
		// negated. For example, heat 50 gives z -65.
		if (blocHeat != null)
		{
			materialFondHeat.GetComponent<Renderer>().material.color = new Color(materialFondHeat.GetComponent<Renderer>().material.color.r, 1f - boosterHeat / 100f, 1f - boosterHeat / 100f, materialFondHeat.GetComponent<Renderer>().material.color.a);
			Vector3 needleAngles = aiguilleHeat.transform.eulerAngles;
			float angleX = needleAngles.x;
			float angleY = needleAngles.y;
			float angleZ = boosterHeat * 2.2f - 45f;
			aiguilleHeat.transform.eulerAngles = new Vector3(angleX, angleY, -angleZ);
		}
	}

	/// <summary>
	/// During the launch phase, each call brakes by freinageConstant. addMore sinks while z is in
	/// (50,170) or (220,270), falling by 0.2*(1+z/800) per call with a floor of -20; z 80 gives
	/// 0.22 per call. Outside those ranges it climbs back to 0 by 0.2 per call.
	/// </summary>
	public virtual void angleMalus()
	{
		if (!waitingLaunchTime)
		{
			return;
		}
		speed = speed - freinageConstant;
		if ((base.transform.eulerAngles.z <= 50f || base.transform.eulerAngles.z >= 170f) && (base.transform.eulerAngles.z <= 220f || base.transform.eulerAngles.z >= 270f))
		{
			if (addMore < 0f)
			{
				addMore = addMore + 0.2f;
			}
			else
			{
				addMore = 0f;
			}
		}
		else
		{
			addMore = addMore + -(0.2f * (base.transform.eulerAngles.z / 800f + 1f));
			if (addMore < -20f)
			{
				addMore = -20f;
			}
		}
		// Above speed 8, a nose between 90 and 180 degrees costs an extra 0.01*(1+z/1000).
		if (speed > 8f)
		{
			if (base.transform.eulerAngles.z > 90f && base.transform.eulerAngles.z < 180f)
			{
				speed = speed - 0.01f * (base.transform.eulerAngles.z / 1000f + 1f);
			}
		}
	}

	/// <summary>
	/// Opens the same popup as btPlus, but without logging analytics.
	/// </summary>
	public virtual void goToRealMoney()
	{
		GameObject manager = GameObject.Find("popupManager");
		manager.SendMessage("setPopup", "moremoney_game");
	}

	/// <summary>
	/// During the launch phase and in the air, a nose at or below 180 degrees loses speed, if speed
	/// is above 2 and the booster is off. A nose above 180 gains speed while below maxSpeed and the
	/// booster is off. On the ground or near it, with z at or below 180, speed does not change.
	/// </summary>
	public virtual void speedInc()
	{
		float variation = 0f;
		if (!waitingLaunchTime)
		{
			return;
		}
		if (base.transform.eulerAngles.z <= 180f || onGround || onPreGround)
		{
			if (base.transform.eulerAngles.z <= 180f && !onGround && !onPreGround && speed > 2f && !useBooster)
			{
				// Loss peaks at 90 degrees with 1.35 before dividing; z 60 gives 0.9 /
				// freinageVertical, and z 135 gives 1.35.
				if (base.transform.eulerAngles.z < 90f)
				{
					variation = base.transform.eulerAngles.z * 0.015f;
				}
				else if (base.transform.eulerAngles.z >= 90f)
				{
					variation = (180f - base.transform.eulerAngles.z) * 0.03f;
				}
				speed = speed - variation / freinageVertical;
			}
		}
		else if (speed < maxSpeed && !useBooster)
		{
			// Gain peaks near 270 degrees with 0.9; z 225 gives 0.45 / accelerationVertical, and z
			// 315 gives 0.45.
			if (base.transform.eulerAngles.z < 270f)
			{
				variation = Mathf.Abs(base.transform.eulerAngles.z - 180f) * 0.01f;
			}
			else if (base.transform.eulerAngles.z >= 270f)
			{
				variation = Mathf.Abs(360f - base.transform.eulerAngles.z) * 0.01f;
			}
			speed = speed + variation / accelerationVertical;
		}
	}
}
