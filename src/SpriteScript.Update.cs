/*
 * Runs the player's per-frame loop. It reads HUD buttons with a press-then-release pattern, steers
 * with a joystick or the accelerometer, and applies flight forces according to flyType. It then
 * updates loop, speed, altitude and distance counters, the HUD, achievements, missions and
 * analytics, and checks for water entry and the distance ending. The top-level branches are
 * exclusive: the revive-heart timeout, then the help screen, then normal play. Normal play runs
 * only when no animation, pause or revive animation is active. Any matched button returns early,
 * which skips that frame's flight update. The on* flags set on press are consumed on the matching
 * release, and the local rot feeds both the forces and the loop counter.
 */
using UnityEngine;

public partial class SpriteScript : MonoBehaviour {

	// Fractional part of the looping turn carried over between frames.
	private float currentRotationRest = 0;

	// Update is run every frame.
	public virtual void Update(){

		// Runs before the mode branches below, so a press is recorded even on help-screen or
		// game-over frames.
		if (Input.GetMouseButtonDown(0)){
			tapPending = true;
			tapPosition = Input.mousePosition;
		}
		// Runs on every frame, including help-screen and game-over frames, so the sprite never
		// keeps an x or y tilt from physics.
		transform.rotation = new Quaternion(0,0,transform.rotation.z,transform.rotation.w);
		//frozen rotations on x and y axes.

		float rot=0;
		// Local, so it restarts at 0 each frame and counts only this frame's pass over
		// arDestruction.
		int passTroughNb=0;
		// Revive timeout: the heart is visible, no revive popup is open, and timerRevive seconds
		// have passed since initTimerRevive. Hiding the heart first means this branch fires once,
		// then falls through to the other branches on later frames.
		if(HEART.GetComponent<GUITexture>().enabled && !popupReviveHere && Time.time - initTimerRevive >= timerRevive){
			HEART.GetComponent<GUITexture>().enabled = false;
			if(nbSpinCard>0){
				goToSpin();
			}
			else{
				StartCoroutine(gotoScoreBoard());
			}

		}
		else if(inHelpScreen){ // if the help screen is opened, check the exit button.
			if (Input.GetMouseButtonDown(0)){
				// The press only arms onCloseHelp. The close animation starts on release, so a
				// press that slides off the button does nothing.
				if(btCloseHelp && (btCloseHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition)) && !helpInClose && !onCloseHelp && !inAnimation){
					onCloseHelp=true;
				}
			}
			else if(Input.GetMouseButtonUp(0)){
				// Releasing over the close button with onCloseHelp armed starts the closing
				// animation and disarms the flag.
				if(!helpInClose && onCloseHelp && btCloseHelp && (btCloseHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition)) && !helpInClose && onCloseHelp && !inAnimation){
					StartCoroutine(buttonAnimationTuto(btCloseHelp));
					onCloseHelp=false;
				}

			}
		}
		else if(!inAnimation && Time.timeScale != 0 && !reviveAnimation){

			// With accelerometre set, buttons are polled through mouse button events. Otherwise
			// every touch is scanned in the loop further down.
			if(accelerometre){
				// Press pass: the first button hit whose flag is clear gets armed, and Update
				// returns. Only one button is armed per frame, and the flight update is skipped
				// for that frame. The else-if order sets priority: pause, money plus, diamond
				// plus, jump, then the revive popup.
				if (Input.GetMouseButtonDown(0)){
					if((btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition)) && !inPause && !onPause && !popupReviveHere){
						onPause=true;
						return;
					}
					else if(btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onPlus && (!popupReviveHere && gfxPlusMoney.enabled)){
						onPlus=true;
						return;
					}
					else if(btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled){
						onPlusDiamond=true;
						return;
					}
					else if(btJump.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onJump && btJump.GetComponent<GUITexture>().enabled == true && !popupReviveHere){
						// Jump starts its animation on press, while pause and the plus buttons
						// animate only on release.
						StartCoroutine(buttonAnimation(btJump));
						onJump=true;
						return;
					}
					else if(popupReviveHere){
						if(btYesRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtYesRevive){
							onBtYesRevive=true;
							return;
						}
						else if(btNoRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtNoRevive){
							onBtNoRevive=true;
							return;
						}
						else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtYesReviveNoHeart){
							onBtYesReviveNoHeart=true;
							return;
						}
						else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtNoReviveNoHeart){
							onBtNoReviveNoHeart=true;
							return;
						}
						else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtYesReviveIAP){
							onBtYesReviveIAP=true;
							return;
						}
						else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtNoReviveIAP){
							onBtNoReviveIAP=true;
							return;
						}

					}

				}
				else if (Input.GetMouseButtonUp(0)){
					// Release pass: pause acts only if a press armed onPause. Every other release
					// clears onPause, so dragging off the pause button cancels it.
					if((btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause)&& onPause && !popupReviveHere){
						StartCoroutine(buttonAnimation(btPause));
						onPause=false;
						return;
					}else{
						onPause=false;
						if(btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onPlus && (!popupReviveHere && gfxPlusMoney.enabled)){
							StartCoroutine(buttonAnimation(btPlus));
							onPlus=false;
							return;
						}
						else if(btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled){
							StartCoroutine(buttonAnimation(btPlusDiamond));
							onPlusDiamond=false;
							return;
						}
						else if(HEART.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && HEART.GetComponent<GUITexture>().enabled == true){
							popupReviveHere = true;
							StartCoroutine(buttonAnimation(HEART));
							return;
						}
						else if(HEART.GetComponent<GUITexture>().enabled == true && !inPause){ // the heart have searched the barre. It's the game over !!!
							HEART.GetComponent<GUITexture>().enabled = false;
							if(nbSpinCard>0){
								goToSpin();
							}
							else{
								StartCoroutine(gotoScoreBoard());
							}
							return;
						}
						else if(btJump.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onJump && btJump.GetComponent<GUITexture>().enabled == true && !popupReviveHere){
							// Releasing jump only disarms onJump. The jump's visible effect was
							// already started on press.
							onJump=false;
							return;
						}
						else if(popupReviveHere){
							if(btYesRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtYesRevive){
								StartCoroutine(buttonAnimation(btYesRevive));
								onBtYesRevive=false;
								return;
							}
							else if(btNoRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtNoRevive){
								StartCoroutine(buttonAnimation(btNoRevive));
								onBtNoRevive=false;
								return;
							}
							else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtYesReviveNoHeart){
								StartCoroutine(buttonAnimation(btYesReviveNoHeart));
								onBtYesReviveNoHeart=false;
								return;
							}
							else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtNoReviveNoHeart){
								StartCoroutine(buttonAnimation(btNoReviveNoHeart));
								onBtNoReviveNoHeart=false;
								return;
							}
							else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtYesReviveIAP){
								StartCoroutine(buttonAnimation(btYesReviveIAP));
								onBtYesReviveIAP=false;
								return;
							}
							else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtNoReviveIAP){
								StartCoroutine(buttonAnimation(btNoReviveIAP));
								onBtNoReviveIAP=false;
								return;
							}

						}

						// The release matched no handler, so both plus flags are cleared. A press
						// that ended elsewhere therefore cannot fire those buttons on a later
						// release.
						onPlus=false;
						onPlusDiamond=false;
					}

				}
			}
			else{
				// Same logic as the mouse path, applied per touch: Began acts as press and Ended
				// as release. The first touch that matches anything returns, so later touches in
				// that frame are ignored.
				if(Input.touchCount > 0){
					for(int i=0; i<Input.touchCount; i++){
						if(Input.GetTouch(i).phase == TouchPhase.Began){
							if(btPause.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && !onPause && !popupReviveHere){
								onPause=true;
								return;
							}
							else if(btPlus.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && !onPlus && (!popupReviveHere && gfxPlusMoney.enabled)){
								onPlus=true;
								return;
							}
							else if(btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && !onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled){
								onPlusDiamond=true;
								return;
							}
							else if(btJump.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && !onJump && btJump.GetComponent<GUITexture>().enabled == true && !popupReviveHere){
								StartCoroutine(buttonAnimation(btJump));
								onJump=true;
								return;
							}
							else if(popupReviveHere){
								if(btYesRevive.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !onBtYesRevive){
									onBtYesRevive=true;
									return;
								}
								else if(btNoRevive.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !onBtNoRevive){
									onBtNoRevive=true;
									return;
								}
								else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !onBtYesReviveNoHeart){
									onBtYesReviveNoHeart=true;
									return;
								}
								else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !onBtNoReviveNoHeart){
									onBtNoReviveNoHeart=true;
									return;
								}
								else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !onBtYesReviveIAP){
									onBtYesReviveIAP=true;
									return;
								}
								else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !onBtNoReviveIAP){
									onBtNoReviveIAP=true;
									return;
								}

							}
						}
						else if(Input.GetTouch(i).phase == TouchPhase.Ended){
							// Mirrors the mouse release at the pause check. Any Ended touch that
							// is not a valid pause release clears onPause.
							if((btPause.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause)&& onPause && !popupReviveHere){
								StartCoroutine(buttonAnimation(btPause));
								onPause=false;
								return;
							}else{
								onPause=false;
								if(btPlus.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && onPlus && (!popupReviveHere && gfxPlusMoney.enabled)){
									StartCoroutine(buttonAnimation(btPlus));
									onPlus=false;
									return;
								}
								else if(btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled){
									StartCoroutine(buttonAnimation(btPlusDiamond));
									onPlusDiamond=false;
									return;
								}
								else if(HEART.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && HEART.GetComponent<GUITexture>().enabled == true){
									popupReviveHere = true;
									StartCoroutine(buttonAnimation(HEART));
									return;
								}
								else if(HEART.GetComponent<GUITexture>().enabled == true && !inPause){ // the heart have searched the barre. It's the game over !!!
									HEART.GetComponent<GUITexture>().enabled = false;
									if(nbSpinCard>0){
										goToSpin();
									}
									else{
										StartCoroutine(gotoScoreBoard());
									}
									return;
								}
								else if(btJump.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !inPause && onJump && btJump.GetComponent<GUITexture>().enabled == true && !popupReviveHere){
									onJump=false;
									return;
								}
								else if(popupReviveHere){
									if(btYesRevive.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && onBtYesRevive){
										StartCoroutine(buttonAnimation(btYesRevive));
										onBtYesRevive=false;
										return;
									}
									else if(btNoRevive.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && onBtNoRevive){
										StartCoroutine(buttonAnimation(btNoRevive));
										onBtNoRevive=false;
										return;
									}
									else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && onBtYesReviveNoHeart){
										StartCoroutine(buttonAnimation(btYesReviveNoHeart));
										onBtYesReviveNoHeart=false;
										return;
									}
									else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && onBtNoReviveNoHeart){
										StartCoroutine(buttonAnimation(btNoReviveNoHeart));
										onBtNoReviveNoHeart=false;
										return;
									}
									else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && onBtYesReviveIAP){
										StartCoroutine(buttonAnimation(btYesReviveIAP));
										onBtYesReviveIAP=false;
										return;
									}
									else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && onBtNoReviveIAP){
										StartCoroutine(buttonAnimation(btNoReviveIAP));
										onBtNoReviveIAP=false;
										return;
									}

								}

								// Mirrors the mouse path: the plus flags are cleared when the
								// ended touch matched nothing.
								onPlus=false;
								onPlusDiamond=false;
							}

						}
					}
				}

			}

			// Reached only when no button returned earlier this frame. The Escape key starts the
			// pause animation directly, bypassing the press/release flags.
			if(Input.GetKeyUp(KeyCode.Escape) && !inPause && !inAnimation){
				StartCoroutine(buttonAnimation(btPause));
			}

			// parachute

			if(fly && !inWater && !inPause && Time.timeScale > 0  && !dead){ // if the game is not in pause set the rotation of the missor
				altitude = transform.position.y; // permettra de définir l'altitude

				// Subtracting the start time and accumulated pause time leaves only flying time.
				// Example: Time.time 50, start 10, paused 5 gives 35 s, so secondsInFly is 35.
				timeInFly = Time.time-pauseTimeInFly-startTimeInFly;
				int secondsInFly = Mathf.FloorToInt(timeInFly);
				missionSystemScript.updateChallenge(new object[]{"duration",secondsInFly});
				// These exact-second checks hold for every frame within that second. For example,
				// all frames with timeInFly in [20,21) start setAchievement("timeInFly_1").
				if(secondsInFly==20){
					StartCoroutine(achievManager.setAchievement("timeInFly_1"));
				}
				else if(secondsInFly==60){
					StartCoroutine(achievManager.setAchievement("timeInFly_2"));
				}
				else if(secondsInFly==120){
					StartCoroutine(achievManager.setAchievement("timeInFly_3"));
				}
				else if(secondsInFly==180){
					StartCoroutine(achievManager.setAchievement("timeInFly_4"));
				}
				else if(secondsInFly==300){
					StartCoroutine(achievManager.setAchievement("timeInFly_5"));
				}


				// Once x reaches 15, fixeSprite latches and the sprite stays pinned at x 15 from
				// then on. Forward motion is shown by scrolling the ground by velocity.x/60 per
				// frame instead, so velocity.x 30 scrolls 0.5. Z is forced to 0 from the second
				// pinned frame on.
				if(transform.position.x >= 15 && !fixeSprite){
					groundElement.scroll(GetComponent<Rigidbody>().velocity.x/60);
					transform.SetPositionX(15);
					fixeSprite=true;
				}
				else if(fixeSprite){
					transform.SetPositionX(15);
					transform.SetPositionZ(0);
					groundElement.scroll(GetComponent<Rigidbody>().velocity.x/60);
				}
				// Joystick steering. On the ground or near it, the nose snaps to level, or to 180
				// when on its back.
				if(!accelerometre){
					if(onPreGround || onGround){
						if(!onMyBack){
							transform.SetEulerAngleZ(0);
						}
						else{
							transform.SetEulerAngleZ(180);
						}
					}
					// rot is three times rotationFactor, which is half the stick height. Stick y
					// 0.4 gives factor 0.2 and rot 0.6 degrees this frame. Both directions need
					// fixeSprite, and nose-down is refused while onPreGround.
					rotationFactor = joy.position.y/2;
					if(joy.position.y < 0 &&  !onPreGround && !onMyBack && fixeSprite){ // permet de baisser le bec
						rot = rotationFactor*3;
					}
					else if(joy.position.y > 0 && !onMyBack && fixeSprite){ // permet de monter le bec
						// Near the ground, pulling up below speed 15 leaves the nose where it is.
						if(onPreGround && speed<15){
							rot = 0;
						}
						else{
							rot = rotationFactor*3;
						}
					}
					else
					{
						// Drift for a centred stick: the factor becomes 0.2, so rot is -0.2, or
						// -0.05 with the booster. The drift only applies while airborne, with the
						// angle above 270 or below 90 (eulerAngles.z is 0–360). When the stick
						// input was refused above, the drift uses that factor instead. Stick y
						// -0.4 while onPreGround gives factor -0.2 and rot +0.2.
						if(rotationFactor==0){
							rotationFactor=0.2f;
						}
						if(((transform.eulerAngles.z>270 && !onGround && !onPreGround) || (transform.eulerAngles.z>=-0.5f && transform.eulerAngles.z<90 && !onGround && !onPreGround))){
							if(!useBooster){
								rot = -rotationFactor;
							}
							else{
								rot = -(rotationFactor/4);
							}
						}
					}
				}
				else{
					if(fixeSprite){
						// Tilt is negated and scaled by 15. rot is still 0 here, so Lerp returns
						// the target times min(1, deltaTime*15). Tilt 0.2 at 60 fps gives target
						// -3 and t 0.25, so rot is -0.75.
						var newSpeedHorizontal = (Input.acceleration.x)*-1;
						rot = Mathf.Lerp(rot, newSpeedHorizontal * 15, Time.deltaTime * 15);

						if(onPreGround || onGround){
							if(!onMyBack){
								transform.SetEulerAngleZ(0);
							}
							else{
								transform.SetEulerAngleZ(180);
							}
						}
						// Nose-down drift shrinks with speed, using rotationFactor's last assigned
						// value, since this branch never sets it. Factor 0.2 at speed 15 gives
						// 0.2/((15+1)/8) = 0.1. With the booster it is 0.2/16/20 = 0.000625.
						if((transform.eulerAngles.z>270 && !onGround && !onPreGround) || (transform.eulerAngles.z>=-0.5f && transform.eulerAngles.z<90 && !onGround && !onPreGround)){
							if(!useBooster){
								rot-=rotationFactor/((GetComponent<Rigidbody>().velocity.magnitude+1)/8);
							}
							else{
								rot-= (rotationFactor/(GetComponent<Rigidbody>().velocity.magnitude+1))/20;
							}
						}
					}
				}

				GameObject groundHit = null;

				// If you are planeur
				switch(flyType){
				case "planeur":

					// Glider: the full rot is applied. The sprite is nudged 0.4 per frame until x
					// 15, then the world X force is zeroed.
					boosterControl();

					transform.SetEulerAngleZ(transform.eulerAngles.z + rot);

					// ROTATION VERTICAL
					speedInc();
					if(transform.position.x<15){
						transform.SetPositionX(transform.position.x + 0.4F);
					}
					else{
						GetComponent<ConstantForce>().SetForceX(0);
					}

					angleMalus();
					// When the nose points almost straight down (268–273 degrees), horizontal
					// velocity is forced to 0.1.
					if( transform.eulerAngles.z>268){
						if( transform.eulerAngles.z<273){
							GetComponent<Rigidbody>().SetVelocityX(0.1f);
						}
					}
					// Vertical pull is gravity/2 plus addMore. Forward thrust is speed along the
					// sprite's own X axis, so it follows the nose.
					GetComponent<ConstantForce>().SetForceY(gravity/2 + addMore);
					GetComponent<ConstantForce>().SetRelativeForceX(speed);

					break;

				case "flotteur":
					boosterControl();
					// Float mode turns at half of rot, and the loop counter below halves it too,
					// so loops stay consistent.
					transform.SetEulerAngleZ(transform.eulerAngles.z + rot/2);
					speedInc();

					if(transform.position.x<15){
						transform.SetPositionX(transform.position.x + 0.4F);
					}
					else{
						GetComponent<ConstantForce>().SetForceX(0);
					}
					angleMalus();
					if( transform.eulerAngles.z>268){
						if( transform.eulerAngles.z<273){
							GetComponent<Rigidbody>().SetVelocityX(0.1f);
						}
					}
					// Vertical pull is gravity/6, a third of the glider's gravity/2 share.
					GetComponent<ConstantForce>().SetForceY(gravity/6+addMore);
					GetComponent<ConstantForce>().SetRelativeForceX(speed);

					break;

				case "propulseur":

					// The fuel counter appears only in this mode and is activated on its first
					// frame.
					if(!propellerText.gameObject.activeSelf){
						propellerText.gameObject.SetActive(true);
					}

					boosterControl();

					transform.SetEulerAngleZ(transform.eulerAngles.z + rot);

					// Fuel burns 0.2 per frame, or 0.15 with jerricane, so 30 fuel lasts 150 or
					// 200 frames. Once it runs out, it is clamped to 0.
					if(propellerQuantity > 0){
						currentVector = "up";
						if(jerricane){
							propellerQuantity -= 0.15f;
						}else{
							propellerQuantity -= 0.2f;
						}

					}else{
						currentVector = "right";
						propellerQuantity = 0;
					}
					// ROTATION VERTICAL
					if(propellerQuantity > 0){
						// While fueled, speed grows by propellerPower each frame, capped at 1.1 ×
						// maxSpeed (100 gives 110). Thrust is applied along the sprite's local Y,
						// and world Y is set to gravity*4.
						speed += propellerPower;
						if(speed > maxSpeed*1.1f){
							speed = maxSpeed*1.1f;
						}

						if(transform.position.x<15){
							transform.SetPositionX(transform.position.x + 0.4F);
						}
						else{
							GetComponent<ConstantForce>().SetForceX(0);
						}
						GetComponent<ConstantForce>().SetRelativeForceX(speedXpropulseur);
						GetComponent<ConstantForce>().SetRelativeForceY(speed);

						addMore=0;
						GetComponent<ConstantForce>().SetForceY(gravity*4);
					}else{
						// Out of fuel, local Y thrust fades by 0.5 per frame to 0. The world X
						// force takes speedXpropulseur, which loses 2 × freinageConstant per
						// frame. The sign check runs before subtracting, so it can go briefly
						// negative before being zeroed the next frame.
						currentVector = "right";
						if(GetComponent<ConstantForce>().relativeForce.y>0){
							GetComponent<ConstantForce>().SetRelativeForceY(GetComponent<ConstantForce>().relativeForce.y-0.5f);
						}else{
							GetComponent<ConstantForce>().SetRelativeForceY(0);
						}
						GetComponent<ConstantForce>().SetForceX(speedXpropulseur);
						if(speedXpropulseur>0){
							speedXpropulseur=speedXpropulseur-freinageConstant*2;
						}else{
							speedXpropulseur=0;
						}
						// World Y force climbs by gravity/40 per frame, but only while it is above
						// -100.
						if(GetComponent<ConstantForce>().force.y > -100 ){
							GetComponent<ConstantForce>().SetForceY(GetComponent<ConstantForce>().force.y + gravity/40);
						}
					}
					// This runs in both fuel states. When fueled, it trims the freshly set
					// speedXpropulseur by freinageConstant/4 in the same frame.
					if(GetComponent<ConstantForce>().relativeForce.x>0){
						GetComponent<ConstantForce>().SetRelativeForceX(GetComponent<ConstantForce>().relativeForce.x-freinageConstant/4);
					}else{
						GetComponent<ConstantForce>().SetRelativeForceX(0);
					}

					// Shows the fuel rounded down. Concatenating with "" turns the float into
					// text.
					propellerText.text = "" + Mathf.Floor(propellerQuantity);

					break;

				case "nothing":
					
					boosterControl();

					// With no wing, forward thrust is velocity magnitude/3 plus speed. Speed then
					// loses 0.1 per frame, so 3 decays to 0 in about 30 frames.
					float reelSpeedThing = GetComponent<Rigidbody>().velocity.magnitude/3 + speed; // just to know the true speed 
					transform.SetEulerAngleZ(transform.eulerAngles.z + rot);
					if(GetComponent<ConstantForce>().force.y > -100){
						// Vertical force rises by gravity/20 each frame until it is no longer
						// above -100.
						GetComponent<ConstantForce>().SetForceY(GetComponent<ConstantForce>().force.y + gravity/20);
					}
					GetComponent<ConstantForce>().SetRelativeForceX(reelSpeedThing);
					if(speed > 0){
						speed = speed - 0.1f;
					}else{
						speed = 0;
					}
					if(transform.position.x<15){
						transform.SetPositionX(transform.position.x + 0.4F);
					}
					else{
						GetComponent<ConstantForce>().SetForceX(0);
					}
					break;

				case "flotte":
					// In water, speed is divided by 1.2 each frame (10, 8.33, 6.94…) and zeroed
					// once it is at most 1. The else branch runs only when speed is 0 and y is at
					// least 1. It then pays depth money, stops all motion, and pins y at 1. The
					// dead guard starts dieInWater only once.
					if(speed > 0 || transform.position.y < 1){
						if(speed > 1){
							speed = speed / 1.2f;
						}else{
							speed = 0;
						}
						GetComponent<ConstantForce>().SetRelativeForceX(speed);
					}else{
						if(swimmingMoney){
							StartCoroutine(MoneyIncrementationPack(Mathf.FloorToInt(Mathf.Abs(depthSwim)),transform.position, true));
						}
						GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
						GetComponent<ConstantForce>().SetForceX(0);
						GetComponent<ConstantForce>().SetForceY(0);
						transform.SetPositionY(1);
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
						if(!dead){
							StartCoroutine(dieInWater());
						}
					}
					// Buoyancy: below y 1, the upward force grows by 1 per frame up to 20. At or
					// above 1, the sprite is held at the surface.
					if(transform.position.y >= 1){
						transform.SetPositionY(1);
						GetComponent<ConstantForce>().SetForceY(0);
					}
					else if(GetComponent<ConstantForce>().force.y < 20){
						GetComponent<ConstantForce>().SetForceY(GetComponent<ConstantForce>().force.y+1);
					}
					GetComponent<ConstantForce>().SetRelativeForceY(0);
					// A nose pointing below level (over 270) is turned 1 degree per frame back
					// toward level.
					if(transform.eulerAngles.z>270){
						transform.SetEulerAngleZ(transform.eulerAngles.z + 1);
					}

					// depthSwim keeps the lowest y reached. Its floored absolute value is the
					// money paid on surfacing, so -12.7 pays 12.
					if(transform.position.y<depthSwim){
						depthSwim = transform.position.y;
					}

					//FIN DES PINGOUINS
					if(transform.position.y < -60 && PlayerPrefs.GetInt("endAtlantide") == 0){
						print("FIN ATLANDIDE DES PENGOUINS");
						GameObject.Find("unityAnalytics").SendMessage("customEvent","ending_2_unlocked");

						deathType = "end";
						showEndGame("atlantide");
						StartCoroutine(die());
					}

					break;
				case "none":
					// In this mode, the booster is handled only near the ground, and only if the
					// mode before the switch was not "nothing".
					if(onPreGround && oldFlyType != "nothing"){
						boosterControl();
					}
					break;

				default:
					break;
				}

				// count the loopings
				if(flyType == "flotteur"){
					currentRotationRest += rot/2;
				}
				else{
					currentRotationRest += rot;
				}
				currentRotation += (int)currentRotationRest;
				currentRotationRest -= (int)currentRotationRest;
				// A direction change wipes both counters. rot 0 counts as the negative side, so a
				// frame without turning after turning up resets the count.
				if(rot > 0){
					if(rotateSide == 1){
						currentRotation = 0;
						currentRotationRest = 0;
					}
					rotateSide = 0;
				}
				else{
					if(rotateSide == 0){
						currentRotation = 0;
						currentRotationRest = 0;
					}
					rotateSide = 1;
				}

				// More than 235 accumulated degrees in one direction counts as one loop, forward
				// for positive and backward for negative. The accumulator then restarts from 0.
				if(currentRotation > 235){
					nbFlip++;
					achievManager.setMissionProgress("mission_looping_1");
					achievManager.setMissionProgress("mission_looping_2");
					achievManager.setMissionProgress("mission_looping_3");
					missionSystemScript.updateChallenge(new object[]{"loopings",0});
					currentRotation = 0;
				}
				else if(currentRotation < -235){
					nbBackFlip++;
					currentRotation = 0;
				}

				// The nbFlip and nbBackFlip checks are in separate else-if chains, so both are
				// checked every frame.
				if(nbFlip == 1){
					StartCoroutine(achievManager.setAchievement("looping_1"));
				}
				else if(nbFlip == 5){
					StartCoroutine(achievManager.setAchievement("looping_2"));
				}
				else if(nbFlip == 10){
					StartCoroutine(achievManager.setAchievement("looping_3"));
				}
				if(nbBackFlip == 1){
					StartCoroutine(achievManager.setAchievement("inverse_looping_1"));
				}
				else if(nbBackFlip == 5){
					StartCoroutine(achievManager.setAchievement("inverse_looping_2"));
				}
				else if(nbBackFlip == 10){
					StartCoroutine(achievManager.setAchievement("inverse_looping_3"));
				}

				// Displayed speed is velocity magnitude times 3, so 20 shows "60 km/h".
				speedText.text = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude*3) + " km/h";

				int alti = Mathf.RoundToInt(transform.position.y);
				// Every altitude at or below 1, including below the water line, is shown as 0.
				if(alti <= 1){
					alti = 0;
				}
				altText.text = "" + alti + "";

				for(int d=0; d<arDestruction.Length; d++){
					if(arDestruction[d] == 1){
						passTroughNb++;
						if(passTroughNb == 5){
							StartCoroutine(achievManager.setAchievement("superDestructeur"));
						}
					}
				}

				// updateRecord gets the uncapped altitude. The 1000 cap below affects only the
				// mission, the altimeter dial and the altitude achievements.
				updateRecord(Mathf.RoundToInt(groundElement.distanceTravelled), alti, Mathf.Round(timeInFly), Mathf.RoundToInt(GetComponent<Rigidbody>().velocity.magnitude*3), passTroughNb);

				if(alti > 1000){
					alti = 1000;
				}
				missionSystemScript.updateChallenge(new object[]{"altitude",alti});
				missionSystemScript.updateChallenge(new object[]{"speed",Mathf.RoundToInt(GetComponent<Rigidbody>().velocity.magnitude*3)});

				// This else-if chain unlocks at most one altitude achievement per frame, each
				// latched by its achievAlti flag. Climbing straight past 250 gives altitude_1 this
				// frame and altitude_2 the next.
				if(alti >= 100 && achievAlti1 == 0){
					StartCoroutine(achievManager.setAchievement("altitude_1"));
					achievAlti1 = 1;
				}
				else if(alti >= 250 && achievAlti2 == 0){
					StartCoroutine(achievManager.setAchievement("altitude_2"));
					achievAlti2 = 1;
				}
				else if(alti >= 500 && achievAlti3 == 0){
					StartCoroutine(achievManager.setAchievement("altitude_3"));
					achievAlti3 = 1;
				}
				else if(alti >= 750 && achievAlti4 == 0){
					StartCoroutine(achievManager.setAchievement("altitude_4"));
					achievAlti4 = 1;
				}
				else if(alti >= 1000 && achievAlti5 == 0){
					StartCoroutine(achievManager.setAchievement("altitude_5"));
					achievAlti5 = 1;
				}

				// altimeter rotation
				float altimeterAngle = 360 - alti/3.33f;
				Quaternion fromRotation = altimetre.transform.rotation;
				Quaternion toRotation = Quaternion.Euler(altimeterAngle, 0, 0);
				altimetre.transform.rotation = Quaternion.Lerp(fromRotation, toRotation, Time.deltaTime * 10);

				// The warning starts strictly between 1 and 20 and stops above 20 or below 1. At
				// exactly 20 or 1 its state is left as is.
				if(!warningAltitude.activeSelf && alti < 20 && alti > 1 && !onRampe){
					warningAltitude.SetActive(true);
					warningAltitude.SendMessage("launch");
				}
				else if((warningAltitude.activeSelf && alti > 20) || (alti < 1 && warningAltitude.activeSelf)){
					warningAltitude.SendMessage("stop");
				}

				int distance = Mathf.RoundToInt(groundElement.distanceTravelled);
				// arrangeNumber gets the absolute value as text, so the minus sign is added
				// separately for negative distances.
				string distanceString = arrangeNumber(Mathf.Abs(distance) + "");
				if(Mathf.Round(groundElement.distanceTravelled) >= 0){
					distText.text = distanceString + " M";
				}
				else{
					distText.text = "-" + distanceString + " M";
				}

				// distanceAchievementFly needs at least five entries and the inverse array at
				// least three.
				int distStep1 = distanceAchievementFly[0];
				int distStep2 = distanceAchievementFly[1];
				int distStep3 = distanceAchievementFly[2];
				int distStep4 = distanceAchievementFly[3];
				int distStep5 = distanceAchievementFly[4];
				int inverseDistStep1 = distanceAchievementFlyInvert[0];
				int inverseDistStep2 = distanceAchievementFlyInvert[1];
				int inverseDistStep3 = distanceAchievementFlyInvert[2];
				missionSystemScript.updateChallenge(new object[]{"distance",distance});
				// A frame may jump past a step value, so a step counts once reached, until it is
				// unlocked.
				if(distance >= distStep1 && PlayerPrefs.GetInt("distance_1") < 1){
					StartCoroutine(achievManager.setAchievement("distance_1"));
				}
				else if(distance >= distStep2 && PlayerPrefs.GetInt("distance_2") < 1){
					StartCoroutine(achievManager.setAchievement("distance_2"));
				}
				else if(distance >= distStep3 && PlayerPrefs.GetInt("distance_3") < 1){
					StartCoroutine(achievManager.setAchievement("distance_3"));
				}
				else if(distance >= distStep4 && PlayerPrefs.GetInt("distance_4") < 1){
					StartCoroutine(achievManager.setAchievement("distance_4"));
				}
				else if(distance >= distStep5 && PlayerPrefs.GetInt("distance_5") < 1){
					StartCoroutine(achievManager.setAchievement("distance_5"));
				}
				else if(distance <= -inverseDistStep1 && PlayerPrefs.GetInt("inverse_distance_1") < 1){
					StartCoroutine(achievManager.setAchievement("inverse_distance_1"));
				}
				else if(distance <= -inverseDistStep2 && PlayerPrefs.GetInt("inverse_distance_2") < 1){
					StartCoroutine(achievManager.setAchievement("inverse_distance_2"));
				}
				else if(distance <= -inverseDistStep3 && PlayerPrefs.GetInt("inverse_distance_3") < 1){
					StartCoroutine(achievManager.setAchievement("inverse_distance_3"));
				}

				// Each analytics milestone is sent once per install, guarded by its pref flag, once
				// its distance is reached.
				if(distance >= 100 && PlayerPrefs.GetInt("dist100") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","100m_reached");
					PlayerPrefs.SetInt("dist100", 1);
				}
				else if(distance >= 200 && PlayerPrefs.GetInt("dist200") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","200m_reached");
					PlayerPrefs.SetInt("dist200", 1);
				}
				else if(distance >= 500 && PlayerPrefs.GetInt("dist500") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","500m_reached");
					PlayerPrefs.SetInt("dist500", 1);
				}
				else if(distance >= 1000 && PlayerPrefs.GetInt("dist1000") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","1000m_reached");
					PlayerPrefs.SetInt("dist1000", 1);
				}
				else if(distance >= 2000 && PlayerPrefs.GetInt("dist2000") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","2000m_reached");
					PlayerPrefs.SetInt("dist2000", 1);
				}
				else if(distance >= 4000 && PlayerPrefs.GetInt("dist4000") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","4000m_reached");
					PlayerPrefs.SetInt("dist4000", 1);
				}
				else if(distance >= 8000 && PlayerPrefs.GetInt("dist8000") < 1){
					GameObject.Find("unityAnalytics").SendMessage("customEvent","8000m_reached");
					PlayerPrefs.SetInt("dist8000", 1);
				}

	            // Water entry needs y below -0.5, and either no obSol or obSol at x below -36. The
	            // deathType check makes the switch happen once. oldFlyType keeps the previous mode
	            // for the "none" case, and the splash spawns at surface height 1.
	            if(transform.position.y < -0.5  && flyType != "flotte"){ // water security
	                if(obSol==null || obSol.transform.position.x < -36){

						if(deathType != "water"){
							oldFlyType = flyType;
		                    flyType = "flotte";
		                    deathType = "water";
		                    GameObject plouf = Instantiate((GameObject)Resources.Load("Prefabs/plouf", typeof(GameObject)), new Vector3(transform.position.x,1,0), Quaternion.identity);
		                    GameObject cart = GameObject.Find("cBloc");
		                    ParticleEmitter ps = (ParticleEmitter)plouf.GetComponent(typeof(ParticleEmitter));
		                    float lastspeed = GetComponent<Rigidbody>().velocity.x;
		                    // Only when a revive was already used, items are dropped with a force
		                    // of ten times the current speed.
		                    if(reviveUsed){
		                        StartCoroutine(dropAll(GetComponent<Rigidbody>().velocity.magnitude*10));
		                    }


						}
	                }
	            }

	            // Passing 8500 with the endDistance pref at 0 triggers the distance ending. The
	            // SpritePivot child is hidden before die starts.
	            if(Mathf.Round(groundElement.distanceTravelled) > 8500 && PlayerPrefs.GetInt("endDistance") == 0){
					print("FIN DISTANCE");
					deathType = "end";

					//hide the bird
					foreach(Transform child in transform){
						if(child.name == "SpritePivot"){
							child.gameObject.SetActive(false);
						}
					}

					GameObject.Find("unityAnalytics").SendMessage("customEvent","ending_4_unlocked");
					showEndGame("distance");

					StartCoroutine(die());
				}

			}
			// Speed needle: magnitude 100 gives -(300/2.222) = -135, which reads as 225 and is
			// kept. At 0 the angle reads 0 and is raised to 180. Above 150 it is set to 180
			// directly.
			if(!dead){
				// Selection de l'affichage le l'aigulle de l'altimetre
				if(GetComponent<Rigidbody>().velocity.magnitude > 150){
					UIaiguille.transform.SetEulerAngleZ(180);
				}else{
					UIaiguille.transform.SetEulerAngleZ(-(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude*3)/2.222f));
				}
				if(UIaiguille.transform.eulerAngles.z < 180){
					UIaiguille.transform.SetEulerAngleZ(180);
				}
			}else{
				UIaiguille.transform.SetEulerAngleZ(0);
			}
			// Runs every gameplay frame that no button hit ended with an early return.
			collisionSystem();
		}
	}
}
