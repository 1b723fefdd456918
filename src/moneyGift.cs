/*
 * Runs the diamond shop screen. At start it finds the parameter, IAP, localization and map
 * objects, fills the price labels once the store product list is ready, and decides whether the
 * rewarded-video pack is on cooldown. Update turns a press and release over the same button into a
 * call to buttonAnimation. That routine pulses the button, then buys a pack, shows a video or
 * closes the shop, chosen by the button's name. videoAvalaible and videoDone update the video
 * pack, and videoDone also grants diamonds and restarts the cooldown. The shared inAnimation flag
 * blocks new taps while a pulse runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class moneyGift : MonoBehaviour
{
	parameterManager paramManager;
	localizationManager locaManager;
	mapScript mainScript;
	public GameObject[] btIAP;
	public GameObject[] obPricePromo;
	public GameObject btClose;
	/// <summary>
	/// Press flags for the close button and the five pack buttons. A flag is set on mouse down over
	/// its button and consumed on mouse up, so a tap fires only if it starts and ends over the same
	/// button.
	/// </summary>
	bool onClose;
	bool onIAP1;
	bool onIAP2;
	bool onIAP3;
	bool onIAP4;
	bool onIAP5;
	/// <summary>
	/// True while buttonAnimation runs, and Update ignores clicks meanwhile.
	/// </summary>
	bool inAnimation;
	GameObject inAppManager;
	IAPmanager scIAP;
	
	/// <summary>
	/// Table from product id to price string, taken from the IAP manager. haveList records whether
	/// it was ready and gates the four purchase buttons.
	/// </summary>
	System.Collections.Hashtable list;
	bool haveList;
 	
 	public GameObject obAlpha;
 	
 	//=================== VIDEO ========================
 	public bool videoIsAvalaible;
 	/// <summary>
 	/// Set once videoAvalaible has run.
 	/// </summary>
 	public bool checkVideo;
 	/// <summary>
 	/// Overlay on the video button. While it is enabled, Update refuses taps on that button, so it
 	/// doubles as the cooldown and unavailable marker.
 	/// </summary>
 	public GameObject notificationVideo;
 	public GUIText priceVideo;
 	//=================== VIDEO ========================
	public virtual void Start ()
	{
		float missingTime=0;
 		
		// Every object looked up by name here must be present and active in the scene before
		// Start, since Find only returns active objects.
		mainScript= (mapScript)Camera.main.GetComponent (typeof(mapScript));
		
		GameObject obParam = GameObject.Find("parameterManager");
		paramManager = (parameterManager)obParam.GetComponent (typeof(parameterManager));
		 
		inAppManager = GameObject.Find ("IAPmanager");
        scIAP = (IAPmanager)inAppManager.GetComponent (typeof(IAPmanager));
        locaManager= (localizationManager) GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
 
		 
		// Purchase taps in Update are accepted only when haveList is true, so the packs stay inert
		// until the product list is ready (setPrice sets it when the list arrives).
		if(!scIAP.haveList)
		{
		haveList=false;
		scIAP.getItemList();
		}
		else
		{
		haveList=true;
		}
		
		
 		
		// Runs alongside the rest of Start and polls until the list arrives or the shop is
		// reported missing.
		StartCoroutine (setPrice());
		GameObject.Find ("unityAnalytics").SendMessage("customEvent","open_diamond_page");
		 
		
		float interval=paramManager.timerVideoDiamondDelay;
		timeManager tmScript= (timeManager) GameObject.Find("timeManager").GetComponent(typeof(timeManager));
		// A stored value under videoDiamondDay means a video was watched before. checkInterval's
		// result is compared with the configured delay. Only when it has reached the delay is the
		// video offered again, with the overlay hidden and the button at alpha 0.5; otherwise the
		// overlay stays on and the button dims to 0.3.
		string myTime=PlayerPrefs.GetString("videoDiamondDay");
		if(myTime.Length>3)
		{
		missingTime=tmScript.checkInterval("videoDiamondDay");
		print ("timer video for diamond = "+missingTime);
		
			if(missingTime>=interval)
			{
			notificationVideo.GetComponent<GUITexture>().enabled=false;
			btIAP[4].GetComponent<GUITexture>().SetColorAlpha(0.5f);
			}
			else
			{
			notificationVideo.GetComponent<GUITexture>().enabled=true;
			btIAP[4].GetComponent<GUITexture>().SetColorAlpha(0.3f);
			}
		}
		else
		{
		// With no stored value longer than three characters, the video is treated as available.
		notificationVideo.GetComponent<GUITexture>().enabled=false;
		btIAP[4].GetComponent<GUITexture>().SetColorAlpha(0.5f);
		}
		
		if(!notificationVideo.GetComponent<GUITexture>().enabled)
		{
		// Availability is queried from the ads object only once the cooldown has passed, and this
		// object is passed as the argument.
		GameObject.Find("unityAds").SendMessage("m_haveVideo",gameObject);
		}
		
		
		
		// Fades the backdrop to half opacity over 0.3 s.
		iTween.FadeTo(obAlpha,iTween.Hash("alpha",0.5f,"easeType", "linear", "time", 0.3f));
		
	}
	
	
	//====================== VIDEO ===================//
	public virtual void videoAvalaible(bool b)
	{
	videoIsAvalaible=b;
		// An unavailable video reuses the cooldown state. The overlay goes on, which also blocks
		// the button in Update, and the price label shows a dash.
		if(!videoIsAvalaible)
		{
		notificationVideo.GetComponent<GUITexture>().enabled=true;
		btIAP[4].GetComponent<GUITexture>().SetColorAlpha(0.3f);
			priceVideo.text="-";
		}
		else
		{
			priceVideo.text =locaManager.getTextLocalized("localization_425");
		} 
		checkVideo=true;
	}
	
	public virtual void videoDone()
	{
	print ("VIDEO DONE");
	// Grants three diamonds through the main camera and plays three flying diamonds from
	// tinyDiamond. The overlay is then re-enabled so the video button locks again.
	Camera.main.SendMessage("setDiamondNoAnimation",3);
	StartCoroutine(diamondAnimation(3,GameObject.Find("tinyDiamond")));
	notificationVideo.GetComponent<GUITexture>().enabled=true;
		timeManager tmScript= (timeManager) GameObject.Find("timeManager").GetComponent(typeof(timeManager));
		
		// Stores the new time under the same key Start reads, which restarts the cooldown, then
		// schedules a reminder after the same delay.
		StartCoroutine(tmScript.updateObjectDate("videoDiamondDay"));
		
		Camera.main.SendMessage("hideNotificationVideo");
		mainScript.prepareNotification(paramManager.timerVideoDiamondDelay,"localization_426");
	}
	
	public virtual void videoFailed()
	{
	print ("VIDEO FAILED");
	}
	
	//==================================================//
	public virtual IEnumerator setPrice()
	{
		// Yields one frame at a time until the IAP manager has its list, leaving early if it
		// reports no shop. haveList is copied afterwards so Update can enable the pack buttons.
		while( !scIAP.haveList)
		{
			if(scIAP.noShop)
			{
			break;
			}
			yield return null;
		}
		haveList=scIAP.haveList;
		
		if(scIAP.noShop)
	 	{
	 	yield break;
	 	}
	
		list=scIAP.getHashItem();
		if(list!=null)
		{
			if(!scIAP.promoMode)
			{
				// The bound Length-1 leaves out the last button, the video pack, which has no
				// store price. Pack i shows the price of productIdentifiers[i] in every child
				// named price.
				for(int i=0;i<btIAP.Length-1;i++)
				{
				GameObject btObTmp=btIAP[i];
				foreach (Transform tr in btObTmp.transform)
					{
	        			if(tr.name=="price")
	        			{
						string key=scIAP.productIdentifiers[i];
						tr.GetComponent<GUIText>().text=(string)list[key];
						} 
	    			}	
				
				}
			}
			else
			{
			// Promo mode hides the normal price labels and shows the obPricePromo entries instead.
			// Entry i gets the price of productIdentifiers[i], and its pricePromo child gets the
			// price of productIdentifiers[total-4+i], one of the last four identifiers. With eight
			// identifiers, entry 0 shows ids 0 and 4.
			int total=scIAP.productIdentifiers.Length;
			
				for(int i=0;i<btIAP.Length-1;i++)
				{
				GameObject btObTmp=btIAP[i];
				foreach (Transform tr in btObTmp.transform)
					{
	        			if(tr.name=="price")
	        			{
						tr.gameObject.SetActive(false);
						} 
	    			}	
				}
				
				for(int i=0;i<obPricePromo.Length;i++)
				{
				GameObject btObTmp=obPricePromo[i];
				btObTmp.SetActive(true);
				string key=scIAP.productIdentifiers[i];
				btObTmp.GetComponent<GUIText>().text=(string)list[key];
				
					foreach (Transform tr in btObTmp.transform)
					{
	        			if(tr.name=="pricePromo")
	        			{
						string keyPromo=scIAP.productIdentifiers[total-4+i];
						print ("s3 "+keyPromo+"    price "+list[keyPromo]);
						tr.GetComponent<GUIText>().text=(string)list[keyPromo];
						} 
	    			}	
				
				}
			}
		
		
		}
		
		
	}
	
	public virtual bool checkIfPopup()
	{
	// Any active object named popup counts as an open popup and blocks button presses.
	GameObject getPopUp =GameObject.Find("popup");
	if(getPopUp!=null)
		{
		return true;
		}
		return false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
 
 		
		// On mouse down, only the first button in this chain that is hit gets flagged. The four
		// purchase buttons need the product list, and the video button needs the overlay off.
		if (Input.GetMouseButtonDown(0) && !inAnimation)
		{
			if (btIAP[0].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP1 &&!checkIfPopup() && haveList) 
			{
			onIAP1=true;
			}
			
			else if(btIAP[1].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP2 &&!checkIfPopup() && haveList)
			{
			onIAP2=true;
			}
			else if(btIAP[2].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP3 &&!checkIfPopup() && haveList)
			{
			onIAP3=true;
			}
			else if(btIAP[3].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP4 &&!checkIfPopup() && haveList)
			{
			onIAP4=true;
			}
			else if(btIAP[4].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP5 &&!checkIfPopup()&& !notificationVideo.GetComponent<GUITexture>().enabled)
			{
			onIAP5=true;
			}
			else if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClose &&!checkIfPopup())
			{
			onClose=true;
			}
			

		}
		
		else if (Input.GetMouseButtonUp(0) && !inAnimation)
		{
			// Mouse up starts the animation only when the release is over the button flagged on
			// press. A release elsewhere leaves that flag set for a later press.
			if (btIAP[0].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP1) 
			{
			StartCoroutine(buttonAnimation(btIAP[0]));
			onIAP1=false;
			}
			else if (btIAP[1].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP2) 
			{
			StartCoroutine(buttonAnimation(btIAP[1]));
			onIAP2=false;
			}
			else if (btIAP[2].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP3) 
			{
				StartCoroutine(buttonAnimation(btIAP[2]));
				onIAP3=false;
			}
			else if (btIAP[3].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP4) 
			{
				StartCoroutine(buttonAnimation(btIAP[3]));
				onIAP4=false;
			}
			
			else if (btIAP[4].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP5) 
			{
				StartCoroutine(buttonAnimation(btIAP[4]));
				onIAP5=false;
			}
			
			else if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose) 
			{
			StartCoroutine(buttonAnimation(btClose));
			onClose=false;
			}
		}
		
		// Escape closes the shop whenever no popup is open, without checking inAnimation.
		if (Input.GetKeyDown(KeyCode.Escape) && !checkIfPopup())
		{
		StartCoroutine(buttonAnimation(btClose));
		}
		
	 
	}
	
	
	
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
	int price=0;
	// The scale is saved before the 10% ping-pong pulse and restored after 0.2 s, because stopping
	// the tween mid-cycle would leave the button at an in-between size.
	Vector3 obScale=ob.transform.localScale;
	inAnimation=true;
	
	iTween.ScaleTo(ob,iTween.Hash("x",ob.transform.localScale.x*1.1f,"y",ob.transform.localScale.y*1.1f,"easeType", "linear", "loopType", "pingPong", "time", 0.1f));
	//=======================================================================================================
	yield return new WaitForSeconds(0.2f);
	//=======================================================================================================
	iTween.Stop(ob);
	ob.transform.localScale=obScale;

		// Dispatch is by GameObject name, so the buttons must be named bt1 to bt5 and btClose.
		// promoMode selects the sales product ids for the four packs.
		switch(ob.name)
		{
			case "bt1":
				if(!scIAP.promoMode)
				{
				inAppManager.SendMessage("buyItem","diamond_pack_1");
				}
				else
				{
				inAppManager.SendMessage("buyItem","diamond_pack_sales_1");
				}
				inAnimation=false;
				break;
			case "bt2":
				if(!scIAP.promoMode)
				{
				inAppManager.SendMessage("buyItem","diamond_pack_2");
				}
				else
				{
				inAppManager.SendMessage("buyItem","diamond_pack_sales_2");
				}
				inAnimation=false;
				break;
			case "bt3":
				if(!scIAP.promoMode)
				{
				inAppManager.SendMessage("buyItem","diamond_pack_3");
				}
				else
				{
				inAppManager.SendMessage("buyItem","diamond_pack_sales_3");
				}
				inAnimation=false;
				break;
			case "bt4":
				if(!scIAP.promoMode)
				{
				inAppManager.SendMessage("buyItem","diamond_pack_4");
				}
				else
				{
				inAppManager.SendMessage("buyItem","diamond_pack_sales_4");
				}
				inAnimation=false;
				break;
				
				case "bt5":
				// Selects the rewardedVideo placement before asking the ads object to show a
				// video.
				GameObject.Find("unityAds").GetComponent<unityAds>().plID="rewardedVideo";
				GameObject.Find("unityAds").SendMessage("m_showVideo");
				inAnimation=false;
				break;
			
			
			// This case does not clear inAnimation, so taps stay blocked after the close request.
			case "btClose":
			Camera.main.SendMessage("closeShopDiamond");
			break;
			
			
		}
		
		
	
	}
	
	public virtual IEnumerator diamondAnimation(int nb,GameObject ob)
	{
	// Spawns nb flying diamonds at ob's position, pushed to z 60, 0.05 s apart, and tells each to
	// fly to diamondBarre. With nb 3 the spawns finish after 0.15 s, and the routine then waits
	// one more second.
	Vector3	pos=ob.transform.position;
		pos.z=60;
		for(int i=0;i<nb;i++)
		{
		GameObject coin2D = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/diamond2DShop", typeof(GameObject)),pos,Quaternion.identity);
		coin2D.SendMessage("launch",GameObject.Find("diamondBarre"));
		yield return new WaitForSeconds(0.05f);
		}
 		yield return new WaitForSeconds(1);
		
 	}
 	
 	
 	public virtual IEnumerator moneyAnimation(int nb,GameObject ob)
	{
	// Coins start at the coin object's position at z 30 and are sent toward ob.
	Vector3	pos=GameObject.Find("coin").transform.position;
		pos.z=30;
		for(int i=0;i<nb;i++)
		{
		GameObject coin2D = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/coin2DShop", typeof(GameObject)),pos,Quaternion.identity);
		coin2D.SendMessage("launch",ob);
		yield return new WaitForSeconds(0.05f);
		}
 		yield return new WaitForSeconds(1);
		
 	}
}
