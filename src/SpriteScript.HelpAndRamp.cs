/*
 * Runs the in-game tutorial popups and the ramp phase of a run. helpAuto waits until no object
 * named "popHelp" exists, spawns the help popup prefab, fills in its text and bubble image, and
 * makes one HUD element pulse. buttonAnimationTuto pulses the pressed close button and then calls
 * closeHelp. closeHelp stops that pulse, destroys the popup, and either starts the next entry
 * queued in arListHelp or leaves help mode and restores the interface. FixedUpdate uses the tap
 * flag once per physics step: on the ramp it aligns the sprite to the ground, speeds it up
 * according to slope and costume, and turns launch taps into speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SpriteScript : MonoBehaviour
{	
	/// <summary>
	/// The text key is the type itself, except for "boost", where helpBoostPart is appended and
	/// also picks the bubble image and the element to highlight. inAnimation stays true while the
	/// popup is set up and is cleared at the end.
	/// </summary>
	public virtual IEnumerator helpAuto (string type)
	{
		inAnimation=true;
	 	GameObject isHere=GameObject.Find ("popHelp");
		// Polls once per frame until the previous popup is gone. This matters because closeHelp
		// destroys the old popup only after a 0.5 s wait, and for "boost0" it starts this
		// coroutine again straight away.
		while(isHere!=null)
		{
			yield return null;
			isHere=GameObject.Find ("popHelp");
		}
		
		string textHelp=null;
		Hashtable hashHelp= new Hashtable();
		GameObject popHelp=null;
		float aspect=Camera.main.aspect;
		activeHelp=type;
		inHelpScreen=true;	
		
		if(type=="boost")
		{
			// For example, helpBoostPart 1 gives the key "boost1".
			string cType=type + "" + helpBoostPart;
			hashHelp=paramManager.getShopData ("help");
			textHelp=(string)hashHelp[cType];
			// The popup starts at y 1.5, which is above the screen in the viewport coordinates
			// that GUIText and GUITexture use. popupTutoAnimation is then given (0.5, 0.5) as its
			// target.
			popHelp= (GameObject) Instantiate( Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0.0f), Quaternion.identity);
			popHelp.name="popHelp";
			// Yielding an object that is not a yield instruction waits one frame before the
			// popup's children are searched.
			yield return popHelp;
			switch (helpBoostPart)
			{
			case 0:
				foreach (Transform up in popHelp.transform)
				{
					if (up.name=="text"){up.GetComponent<GUIText>().text=textHelp;}
					else if(up.name=="bulle"){up.GetComponent<GUITexture>().texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_ig_04", typeof(Texture2D));}
				}
				// btClose is found by its global name, so the first active object with that name
				// is used.
				btCloseHelp=GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f,0.5f)));
				// The pulse loops until closeHelp stops it with iTween.Stop and greys the button
				// out.
				btBoost.GetComponent<GUITexture>().texture=btBoostUnpressed;
				iTween.ColorTo(btBoost, iTween.Hash("r",1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
				break;
			case 1 :
				foreach (Transform up in popHelp.transform)
				{
					if (up.name=="text"){up.GetComponent<GUIText>().text=textHelp;}
					else if(up.name=="bulle"){up.GetComponent<GUITexture>().texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_ig_05", typeof(Texture2D));}
				}
				btCloseHelp=GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f,0.5f)));
				
				iTween.ColorTo(jaugeBooster, iTween.Hash("r",1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
				
				// Picks the slide-in offset from the screen aspect. A 4:3 screen (1.33) moves
				// blocUI to -3, 16:9 (1.78) moves it to -4.64, and anything from 1.5 to 1.6 (for
				// example 16:10) moves it to -3.64. closeHelp slides it back to -9.
				if (aspect<1.5f)
				{
					iTween.MoveTo (blocUI, iTween.Hash("x" , -3 , "time" , 0.5f, "islocal" , true, "EaseType", "easeOutBounce"));
				}
				else if (aspect>1.6f)
				{
					iTween.MoveTo (blocUI, iTween.Hash("x" , -4.64f , "time" , 0.5f, "islocal" , true, "EaseType", "easeOutBounce"));
				}
				else
				{
					iTween.MoveTo (blocUI, iTween.Hash("x" , -3.64f , "time" , 0.5f, "islocal" , true, "EaseType", "easeOutBounce"));
				}
				
				break;
			
			case 2 :
				foreach (Transform up in popHelp.transform)
				{
					if (up.name=="text"){up.GetComponent<GUIText>().text=textHelp;}
					else if(up.name=="bulle"){up.GetComponent<GUITexture>().texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_ig_06", typeof(Texture2D));}
				}
				iTween.ColorTo(GameObject.Find("jaugeHeat"), iTween.Hash("r",1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
				btCloseHelp=GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f,0.5f)));
				
				break;
			}
			// The boost flag is written only when the second part is shown, not when the first
			// part is.
			if(helpBoostPart==1)
			{
				PlayerPrefs.SetInt ("firstTimeBoost" , 1);
			}
		}
		else if (type=="boost2")
		{
			PlayerPrefs.SetInt ("firstTimeHeat" , 1);
			hashHelp=paramManager.getShopData ("help");
			textHelp=(string)hashHelp[type];
			popHelp= (GameObject) Instantiate( Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0.0f), Quaternion.identity);
			yield return popHelp;
			popHelp.name="popHelp";
			foreach (Transform up in popHelp.transform)
			{
				if (up.name=="text"){up.GetComponent<GUIText>().text=textHelp;}
				else if(up.name=="bulle"){up.GetComponent<GUITexture>().texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_ig_06", typeof(Texture2D));}
			}
			
			iTween.ColorTo(GameObject.Find("jaugeHeat"), iTween.Hash("r",1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
			btCloseHelp=GameObject.Find("btClose");
			StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f,0.5f)));	
			
			if (aspect<1.5f)
				{
					iTween.MoveTo (blocUI, iTween.Hash("x" , -3 , "time" , 0.5f, "islocal" , true, "EaseType", "easeOutBounce"));
				}
			else if (aspect>1.6f)
				{
					iTween.MoveTo (blocUI, iTween.Hash("x" , -4.64f , "time" , 0.5f, "islocal" , true, "EaseType", "easeOutBounce"));
				}
				else
				{
					iTween.MoveTo (blocUI, iTween.Hash("x" , -3.64f , "time" , 0.5f, "islocal" , true, "EaseType", "easeOutBounce"));
				}
		}
		
		else if (type=="rebond")
		{
			PlayerPrefs.SetInt ("firstTimeRebond", 1);
			hashHelp=paramManager.getShopData ("help");
			textHelp=(string)hashHelp[type];
			popHelp= (GameObject) Instantiate( Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0.0f), Quaternion.identity);
			
			
			yield return popHelp;
			popHelp.name="popHelp";
			foreach (Transform up in popHelp.transform)
			{
				if (up.name=="text"){up.GetComponent<GUIText>().text=textHelp;}
				else if(up.name=="bulle"){up.GetComponent<GUITexture>().texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_ig_07", typeof(Texture2D));}
			}
			btCloseHelp=GameObject.Find("btClose");
			StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f,0.5f)));
			
			// The jump button is made visible only for this tip; closeHelp hides it again.
			btJump.GetComponent<GUITexture>().enabled=true;
			iTween.ColorTo(btJump, iTween.Hash("r",1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
		}
		
		else if (type=="glider")
		{
				PlayerPrefs.SetInt ("firstTimeGlider", 1);
				hashHelp=paramManager.getShopData ("help");
				textHelp=(string)hashHelp[type];
				
				popHelp= (GameObject) Instantiate( Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0.0f), Quaternion.identity);
				popHelp.name="popHelp";
				
				yield return popHelp;
				
				btCloseHelp=GameObject.Find("btClose");

				foreach (Transform up in popHelp.transform)
				{
					if (up.name=="text"){up.GetComponent<GUIText>().text=textHelp;}
					else if(up.name=="bulle"){up.GetComponent<GUITexture>().texture = (Texture2D) Resources.Load("Images/UI/tuto_bubble/tuto_ig_02", typeof(Texture2D));}
				}
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f,0.5f)));
		}
		
		// Only the setup is finished here; popupTutoAnimation keeps running in its own coroutine.
		inAnimation=false;
	}
	
	/// <summary>
	/// helpInClose marks a close in progress and btCloseHelp is cleared first. "boost" part 0 does
	/// not touch the queue. It moves on to part 1 and re-enters helpAuto, so the queue head stays
	/// in place. Every other branch requires arListHelp[0] to be the help being closed, because
	/// RemoveAt(0) throws on an empty list.
	/// </summary>
	public virtual IEnumerator closeHelp (string type)
	{
		helpInClose=true;
		btCloseHelp=null;
		GameObject popup=GameObject.Find ("popHelp");
		
		if(type=="boost")
		{
			string ctype=type + "" + helpBoostPart;
			// Any helpBoostPart other than 0 or 1 matches neither branch, so only the flags at the
			// end get reset.
			if ( ctype  =="boost0")
			{
				helpBoostPart+=1;
				iTween.MoveTo (popup, iTween.Hash("y" , -0.5f , "time" , 0.3f, "EaseType", "linear"));
				iTween.Stop(btBoost);
				btBoost.GetComponent<GUITexture>().color=new Color(0.5f, 0.5f, 0.5f, btBoost.GetComponent<GUITexture>().color.a);
				btBoost.GetComponent<GUITexture>().texture=null;
				// The 0.5 s wait outlasts the 0.3 s slide down, so the popup is destroyed off
				// screen.
				yield return new WaitForSeconds (0.5f);
				Destroy(popup);
				helpInClose=false;
				StartCoroutine(helpAuto("boost"));
			}
			else if(ctype=="boost1")
			{
				iTween.MoveTo (popup, iTween.Hash("y" , -0.5f , "time" , 0.3f, "EaseType", "linear"));
				iTween.Stop(jaugeBooster);
				
				iTween.ColorTo (jaugeBooster, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.1f));
				iTween.MoveTo (popup, iTween.Hash("y" , -0.5f , "time" , 0.3f, "EaseType", "linear"));
				iTween.MoveTo (blocUI, iTween.Hash("x" , -9 , "time" , 0.3f, "islocal" , true, "EaseType", "linear"));
				
				yield return new WaitForSeconds (0.5f);
				Destroy(popup);
				arListHelp.RemoveAt(0);
				if (arListHelp.Count>=1)
				{
					helpInClose=false;
					StartCoroutine(helpAuto(arListHelp[0]));
					// Leaving here skips the trailing resets, because the next helpAuto sets
					// inAnimation itself.
					yield break;
				}
				else
				{
					inHelpScreen=false;
					// When the queue is empty, help mode ends: the camera is sent "enabled", the
					// launch bar is put back, and the HUD is shown again.
					Camera.main.SendMessage ("enabled" , true);
					barLaunch.transform.localPosition=new Vector3(0.0f,1.0f,7.20f);
					showInterface();
					inAnimation=false;
					activeHelp=string.Empty;
				}
			}
		}
		else if (type=="boost2")
		{
			iTween.MoveTo (popup, iTween.Hash("y" , -0.5f , "time" , 0.3f, "EaseType", "linear"));
			
			iTween.MoveTo (blocUI, iTween.Hash("x" , -9 , "time" , 0.3f, "islocal" , true, "EaseType", "linear"));
			
			GameObject obHeat=GameObject.Find("jaugeHeat");
			iTween.Stop(obHeat);
			iTween.ColorTo (obHeat, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.1f));
			yield return new WaitForSeconds (0.5f);
			Destroy(popup);
			arListHelp.RemoveAt(0);
			if (arListHelp.Count>=1)
			{
				helpInClose=false;
				StartCoroutine(helpAuto(arListHelp[0]));
				yield break;
			}
			else
			{
				inHelpScreen=false;
				Camera.main.SendMessage ("enabled" , true);
				barLaunch.transform.localPosition=new Vector3(0.0f,1.0f,7.20f);
				showInterface();
				inAnimation=false;
				activeHelp=string.Empty;
			}	
		}
		else if (type=="rebond")
		{
			iTween.MoveTo (popup, iTween.Hash("y" , -0.5f , "time" , 0.3f, "EaseType", "linear"));
			iTween.Stop(btJump);
			btJump.GetComponent<GUITexture>().color=new Color(0.5f, 0.5f, 0.5f, btJump.GetComponent<GUITexture>().color.a);
			btJump.GetComponent<GUITexture>().enabled=false;
			yield return new WaitForSeconds (0.5f);
			Destroy(popup);
			arListHelp.RemoveAt(0);
			if (arListHelp.Count>=1)
			{
				helpInClose=false;
				StartCoroutine(helpAuto(arListHelp[0]));
				yield break;
			}
			else
			{
				inHelpScreen=false;
				Camera.main.SendMessage ("enabled" , true);
				barLaunch.transform.localPosition=new Vector3(0.0f,1.0f,7.20f);
				showInterface();
				inAnimation=false;
				activeHelp=string.Empty;
			}	
		}
		else if (type=="glider")
		{
			iTween.MoveTo (popup, iTween.Hash("y" , -0.5f , "time" , 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);
			Destroy(popup);
			arListHelp.RemoveAt(0);
			if (arListHelp.Count>=1)
			{
				helpInClose=false;
				StartCoroutine(helpAuto(arListHelp[0]));
				yield break;
			}
			else
			{
				inHelpScreen=false;
				Camera.main.SendMessage ("enabled" , true);
				barLaunch.transform.localPosition=new Vector3(0.0f,1.0f,7.20f);
				showInterface();
				inAnimation=false;
				activeHelp=string.Empty;
			}	
		}
		inAnimation=false;
		helpInClose=false;
	}
	
	/// <summary>
	/// Restoring timeScale to 1 lets FixedUpdate get past its pause check.
	/// </summary>
	public virtual void unPaused ()
	{
		inPause=false;
		Destroy(pauseScreen);
		Time.timeScale=1;
	}
	
	
	// A press seen by Update, kept for the next physics step.
	private bool tapPending = false;
	/// <summary>
	/// Screen position of the pending tap, used for the HUD button hit tests.
	/// </summary>
	private Vector3 tapPosition;

	public virtual void FixedUpdate ()
	{
		RaycastHit hit= new RaycastHit();
		// The tap is taken and cleared before any early return. A tap made while paused or during
		// help is therefore dropped, not replayed later.
		bool tapped = tapPending;
		tapPending = false;
		if(Time.timeScale==0){return;}
		if(inHelpScreen||inAnimation)
		{
			return;
		}
		if (tapped)
		{
			// A tap on any of these four HUD buttons ends the whole step, so the ramp movement is
			// skipped for that step too.
			if(btPause.GetComponent<GUITexture>().HitTest(tapPosition) || btPlus.GetComponent<GUITexture>().HitTest(tapPosition) || btPlusDiamond.GetComponent<GUITexture>().HitTest(tapPosition) || btMission.GetComponent<GUITexture>().HitTest(tapPosition))
			{
				return;
			}
		}
		
		if (onRampe)
		{
			// Casts 1 unit along the sprite's own down axis. With no hit there is no alignment,
			// movement, acceleration or speed cap, but launch taps below are still handled.
			if (Physics.Raycast (transform.position, - transform.up, out hit, 1f))
			{
				Quaternion qBuff =  Quaternion.FromToRotation(Vector3.up, hit.normal); 
				pivot.transform.SetPositionZ(0f);
				// Only the raw z component of the ground-normal rotation is copied. The pivot's
				// current x, y and w are kept.
				pivot.transform.rotation = new Quaternion(pivot.transform.rotation.x, pivot.transform.rotation.y, qBuff.z, pivot.transform.rotation.w);
				pivot.transform.position = hit.point;
				transform.rotation = new Quaternion (transform.rotation.x, transform.rotation.y, pivot.transform.rotation.z, transform.rotation.w);
				transform.position = spriteFixation.position;
				
				// Past x -15 the character is detached and the launch bar is destroyed once. The
				// tap-count analytics event is sent only the first time, guarded by a PlayerPrefs
				// flag.
				if (transform.position.x > -15)
				{
					pingu.transform.parent = null;
					if(barLaunch!=null)
					{
						DestroyObject(barLaunch);
						barLaunch=null;
						if(PlayerPrefs.GetInt ("TutorFirstTapCountInt") == 0)
						{
							Dictionary<string, object> tapData = new Dictionary<string, object>();
							tapData.Add ("Count_tap", CountTapLaunch);
							mainAnalytics.SendAnalyticsEvent("TutorFirstTapCount", tapData, true, true , true);
							PlayerPrefs.SetInt ("TutorFirstTapCountInt" , 1);
							PlayerPrefs.Save ();
						}
					}
					pingu.SendMessage ("setFPSpingu" , 0);
					pingu.SendMessage ("setFixe");
				}
				else
				{
					if (speed > 0)
					{
						// Animation speed is 10 + floor(speed*4); for example, speed 2.3 gives 10
						// + 9 = 19.
						pingu.SendMessage ("setFPSpingu", 10 + Mathf.FloorToInt (speed * 4));
					}
					// The bar shrinks by 0.2 per unit of speed. Speed 2 gives a scale of 0.6,
					// speed 5 gives 0, and higher speeds go negative, which the check below clamps
					// to 0.
					barPower.transform.SetLocalScaleX(1 - speed * 20 * 0.01f);
					if(barPower.transform.localScale.x <0)
					{
						barPower.transform.SetLocalScaleX(0);
					}
				}
		
				// Moves along the sprite's local right axis. In FixedUpdate, Time.deltaTime is the
				// fixed step.
				transform.Translate (Vector3.right * speed * Time.deltaTime);
				
				// Tilts from 260 to 290 degrees add a costume factor times sliderPower; for
				// example, 0.3 × 1.5 adds 0.45 per step. Tilts from 290 to 320 add a flat 0.15 for
				// the panda and 0.10 for every other costume. Panda or super takes priority over
				// sushi.
				if (transform.eulerAngles.z > 260 && transform.eulerAngles.z < 320)
				{
					if (transform.eulerAngles.z > 260 && transform.eulerAngles.z < 290)
					{
						if (costumePanda == true ||costumeSuper==true)
						{
							speed = speed + 0.4f * sliderPower;
							slideVirtualSpeed = slideVirtualSpeed + 0.4f * sliderPower;
						}
						else if (costumeSushi==true)
						{
							speed = speed + 0.5f * sliderPower;
							slideVirtualSpeed = slideVirtualSpeed + 0.5f * sliderPower;
						}
						else
						{
							speed = speed + 0.3f * sliderPower;
							slideVirtualSpeed = slideVirtualSpeed + 0.3f * sliderPower;
						}
					}
					else 
					{
						if (costumePanda == true )
						{
							speed = speed + 0.15f;
							slideVirtualSpeed = slideVirtualSpeed + 0.15f;
						}
						else
						{	
							speed = speed + 0.10f;
							slideVirtualSpeed = slideVirtualSpeed + 0.10f;
						}		
					}
				}

				// The cap is applied only on steps where the ramp was hit.
				if (speed > 40)
				{
					speed = 40;
				}
			}
			

			// Each launch tap adds 0.35, or 0.48 with the pig costume, while speed is below 5.
			// From 0, fifteen taps reach 5.25 and show maxPower. A tap at or above 5 resets speed
			// to exactly 5, and panicButton jumps straight there.
			if (tapped && barLaunch!=null && !inAnimation)
			{
				//FOR ANALYTICS
				CountTapLaunch++;
				// On the first tap, while the tutorial finger still exists, the finger and its
				// text are removed and the sliding effect starts.
				if (finger!=null)
				{
					slidingFX.slidingRampe(true);	
					Destroy(txtTapote);
					actionManager.SendMessage("setActive", false);
					
					Destroy(finger);
					finger=null;
					
					if(PlayerPrefs.GetInt ("TutorFirstStartA") == 0)
					{
						mainAnalytics.SendAnalyticsEvent("TutorFirstStart", true, true , true);
						PlayerPrefs.SetInt ("TutorFirstStartA" , 1);
						PlayerPrefs.Save ();
					}
				}
				if (speed < 5)
				{
					if (panicButton == true)
					{
						speed = 5;
						if (maxPower.GetComponent<Renderer>().enabled == false)
						{
							maxPower.GetComponent<Renderer>().enabled = true;
						}
					}
					else 
					{
						if (costumePig == true)
						{
							speed = speed + 0.48f;
						}
						else
						{
							speed = speed + 0.35f;
						}
						if (speed >= 5 && maxPower.GetComponent<Renderer>().enabled == false)
						{
							maxPower.GetComponent<Renderer>().enabled = true;
						}
					}
					slideVirtualSpeed = speed;
				}
				else
				{
					speed = 5;
					slideVirtualSpeed = 5;
				}
			}
		}
		else if (flyType == "none")
		{
			// Both conditions are needed. Once flyType becomes "nothing", this branch stops
			// running on later steps.
			if (obSol.transform.position.x < -36) // coordonnées - de où le pingu charge que c'est = au sol
			{
				if (transform.position.y < 0.5f)
				{
					flyType = "nothing";
				}
			}
		}
	}
	
	/// <summary>
	/// Pulses the button to 1.1× scale for 0.2 s. It then stops the tween and restores the saved
	/// scale, because Stop would leave the button mid-pulse. Finally it closes the active help. The
	/// inAnimation flag set here is cleared by closeHelp or by the next helpAuto.
	/// </summary>
	public virtual IEnumerator buttonAnimationTuto(GameObject ob)
	{
		inAnimation=true;
		Vector3 obScale=new Vector3();
		
		obScale=ob.transform.localScale;
		iTween.ScaleTo(ob, iTween.Hash(	"x" , ob.transform.localScale.x*1.1f,
						"y", ob.transform.localScale.y*1.1f,
						"easeType", "linear",
						"loopType", "pingPong",
						"time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale=obScale;
		
		StartCoroutine (closeHelp(activeHelp));
	}
}
