/*
 * Runs the title menu. Start sets up saved settings, then finds each shared manager object or
 * creates it from Resources. It waits for localization and parameters to load, then opens the
 * social bar. Update turns taps on GUITexture buttons into press and release pairs, and a release
 * over a pressed button starts buttonAnimation. That coroutine pulses the button and then acts on
 * it according to its GameObject name. The inAnimation, sureToQuit and inChecking flags block
 * input while an action, the quit popup or a like check is under way. The Facebook like reward is
 * checked by checklikePosted at start and on resume, and it is granted only while the gainLike key
 * is absent.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class intro : MonoBehaviour {

	//variable public
	public GameObject voucher;
	public GameObject uiSocial;
	public GameObject btSocial;
	public GameObject uiOption;
	public GameObject btOption;
	public Texture2D sonOn;
	public Texture2D sonOff;
	public Texture2D tutoOn;
	public Texture2D tutoOff;
	public Texture2D acceleroOn;
	public Texture2D acceleroOff;
	public GameObject btRateMe;
	public GameObject btLike;

	//variable prive
	private bool onRateMe = false;
	private bool onLike = false;
	private bool onOption = false;
	/// <summary>
	/// True while the option panel is open. showUIoption reads it to choose between closing and
	/// opening, and flips it when its sequence ends.
	/// </summary>
	private bool inOption = false;
	/// <summary>
	/// Index into listBtOption of the button pressed most recently; it is read again on release.
	/// </summary>
	private int idBtOption;
	public GameObject[] listBtOption;
	/// <summary>
	/// Designed scales of listBtOption, saved in Start before the buttons are shrunk to zero, so
	/// showUIoption can grow each one back to its own size.
	/// </summary>
	private System.Collections.Generic.List<Vector3> arSizeOption = new System.Collections.Generic.List<Vector3>();


	public GameObject btPlay;
	public GameObject btClear;
	public GameObject btCheat;
	public GUIText txtCheat;
	public GameObject btVoucher;
	public GameObject btLoterie;
	private bool onLoterie = false;
	private bool onVoucher = false;
	private bool onCheat = false;
	/// <summary>
	/// Set by buttonAnimation and cleared when the resulting action finishes. While it is true,
	/// Update ignores all taps, so a second button cannot start mid-action.
	/// </summary>
	private bool inAnimation = false;
	/// <summary>
	/// Set when Escape opens the quit popup and cleared by quitClosed. While it is set, Update
	/// ignores all input.
	/// </summary>
	private bool sureToQuit = false;
	private bool onClear = false;
	private bool onPlay = false;
	private bool onSocial = false;
	private bool inSocial = false;
	/// <summary>
	/// Shared by the social and option button lists. A press on either list sets it, and the first
	/// matching release clears it.
	/// </summary>
	private bool onBt = false;

	private System.Collections.Generic.List<Vector3> arSize = new System.Collections.Generic.List<Vector3>();
	public GameObject[] listBtSocial;
	private int idBtSocial;

	private GameObject fb;

	private GameObject fade;

	private parameterManager paramScript; 
	private facebookAPI scFacebook;
	public localizationManager locaScript;

	public AudioClip soundPlay;

	public string idItunes;

	/// <summary>
	/// True while checklikePosted waits on its request. It blocks input in Update and stops a
	/// second check from starting.
	/// </summary>
	private bool inChecking;

	public GameObject bulleLike;
	public GUIText txtBulleLike;
	public GUITexture diamondLike;

	/// <summary>
	/// Held true by the first-play branch of buttonAnimation, which waits on it until
	/// popControlClosed clears it.
	/// </summary>
	bool popControl;

    private MainAnalytics mainAnalytics;

    public IEnumerator Start() {

        mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();
        // A pending free-booster flag is reported to analytics and then reset to 0, so the next
        // load of this scene does not send it again.
        if (PlayerPrefs.GetInt("FreeBoosterA") == 1)
        {
            var eventParameters = new System.Collections.Generic.Dictionary<string, object>();
            eventParameters.Add("ButtonPress", "Null");
            mainAnalytics.SendAnalyticsEvent("FreeBooster" + PlayerPrefs.GetString("FreeBoosterString"), eventParameters, true, true, true);

            PlayerPrefs.SetInt("FreeBoosterA", 0);
        }


        // Until the lottery is done, its button is pushed to x = 100, far outside the viewport
        // coordinates that the other GUI elements use.
        if (PlayerPrefs.GetInt("loterieDone") == 0) {
			btLoterie.transform.SetPositionX( 100);
		}
		if (PlayerPrefs.GetInt("cheatMode") == 1) {
			txtCheat.text = "cheat ON";
		}
		else{
			txtCheat.text = "cheat OFF";
		}
		GameObject.Find("timeManager").SendMessage("getTime");

		fade = GameObject.Find("fade");

		if(Screen.sleepTimeout != SleepTimeout.NeverSleep){
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		Application.targetFrameRate = 60;

		// First-run default is sound on. The value is read back just below.
		if(!PlayerPrefs.HasKey("sound")){
			PlayerPrefs.SetInt("sound", 1);
		}


		if(!PlayerPrefs.HasKey("nbLaunchPingu")){
			PlayerPrefs.SetInt("nbLaunchPingu", 0);
		}


		int sound = PlayerPrefs.GetInt("sound");

		AudioListener generalSound = (AudioListener)Camera.main.GetComponent(typeof(AudioListener));
		// The stored flag, 0 or 1, is used directly as the global volume, so sound is either fully
		// off or full.
		AudioListener.volume = sound;

		GameObject soundButton = GameObject.Find("btSon");
		if(sound == 0){
			soundButton.GetComponent<GUITexture>().texture = sonOff;
		}else{
			soundButton.GetComponent<GUITexture>().texture = sonOn;
		}

		GameObject btAcc = GameObject.Find("btAccelero");
		// The mapping is inverted: accelero 0 shows the On texture. The toggle in buttonAnimation
		// keeps this same mapping.
		int acc = PlayerPrefs.GetInt("accelero");
		if(acc == 0){
			btAcc.GetComponent<GUITexture>().texture = acceleroOn;
		}else{
			btAcc.GetComponent<GUITexture>().texture = acceleroOff;
		}

		GameObject tutoButton = GameObject.Find("btTuto");
		int reactiveTuto = PlayerPrefs.GetInt("reactiveTuto");
		if(reactiveTuto == 1){
			tutoButton.GetComponent<GUITexture>().texture = tutoOn;
		}else{
			tutoButton.GetComponent<GUITexture>().texture = tutoOff;
		}

		// On a first play, the lottery button is also hidden and the tutorial button is dimmed to
		// alpha 0.3.
		if (PlayerPrefs.GetInt("playFirstTime") == 0) {
			btLoterie.transform.SetPositionX(100);
			tutoButton.GetComponent<GUITexture>().SetColorAlpha(0.3f);
		}

		// The intro music object is reused if one already exists, which keeps a single copy. Its
		// fixed name lets buttonAnimation find and destroy it before the demo.
		GameObject music = GameObject.Find("musicIntro");
		if(!music){
			music = (GameObject)Instantiate(Resources.Load("Prefabs/musicIntro", typeof(GameObject)),Vector3.zero,Quaternion.identity);
			music.name = "musicIntro";
		}


		// Both panels start pushed left out of view. showUIsocial and showUIoption slide them to x
		// = 0.
		uiSocial.transform.SetPositionX(-0.5f);
		uiOption.transform.SetPositionX(-0.25f);


		GameObject fb = GameObject.Find("FACEBOOK");

		if(!fb){
			fb = (GameObject)Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK",typeof(GameObject)),Vector3.zero,Quaternion.identity);
		}
		scFacebook = (facebookAPI)fb.GetComponent(typeof(facebookAPI));



		GameObject locaManager = GameObject.Find("localizationManager");
		if(!locaManager){
			locaManager = (GameObject)Instantiate(Resources.Load("Prefabs/UI/localizationManager",typeof(GameObject)),Vector3.zero,Quaternion.identity);
			locaManager.name = "localizationManager";
		}

		locaScript = (localizationManager)locaManager.GetComponent(typeof(localizationManager));
		// Polls once per frame until localization is ready; the textSplitter call further down
		// needs localized text.
		while(!locaScript.loaded){
			yield return null;
		}


		GameObject popupManager = GameObject.Find("popupManager");
		if(!popupManager){
			popupManager = (GameObject)Instantiate(Resources.Load("Prefabs/UI/popupManager",typeof(GameObject)),Vector3.zero,Quaternion.identity);
			popupManager.name = "popupManager";
		}



		GameObject paramManager = GameObject.Find("parameterManager");
		if(!paramManager){
			paramManager = (GameObject)Instantiate(Resources.Load("Prefabs/UI/parameterManager",typeof(GameObject)),Vector3.zero,Quaternion.identity);
			paramManager.name = "parameterManager";
		}

		paramScript = (parameterManager)paramManager.GetComponent(typeof(parameterManager));
		// Waits the same way for parameters. checklikePosted later reads likeReward from this
		// script.
		while(!paramScript.allLoaded){
			yield return null;
		}

		GameObject achievementManager= GameObject.Find("achievementManager");
		if(!achievementManager){
			achievementManager = (GameObject)Instantiate(Resources.Load("Prefabs/UI/achievementManager",typeof(GameObject)),Vector3.zero,Quaternion.identity);
			achievementManager.name = "achievementManager";
		}


		GameObject actionManager = GameObject.Find("actionManager");
		if(!actionManager){
			actionManager = (GameObject)Instantiate(Resources.Load("Prefabs/UI/actionManager",typeof(GameObject)),Vector3.zero,Quaternion.identity);
			actionManager.name = "actionManager";
		}


		GameObject inAppManager = GameObject.Find("IAPmanager");
		if(!inAppManager){
			inAppManager = (GameObject)Instantiate(Resources.Load("Prefabs/UI/IAPmanager",typeof(GameObject)),Vector3.zero,Quaternion.identity);
			inAppManager.name = "IAPmanager";
		}

		// The like bubble gets its localized text. It is hidden once the reward has been granted,
		// and otherwise moved to its shown height.
		txtBulleLike.text = textSplitter(locaScript.getTextLocalized("localization_410"));
		if(PlayerPrefs.GetInt("gainLike") > 0){
			bulleLike.SetActive(false);
		}else{
			bulleLike.transform.SetPositionY(-0.013f);
		}

		// Seeds the five betterItem slots with -1 on first run. The first-play setup in
		// buttonAnimation writes the same keys.
		if(!PlayerPrefs.HasKey("betterItem_0")){
			PlayerPrefs.SetInt("betterItem_0",-1);
			PlayerPrefs.SetInt("betterItem_1",-1);
			PlayerPrefs.SetInt("betterItem_2",-1);
			PlayerPrefs.SetInt("betterItem_3",-1);
			PlayerPrefs.SetInt("betterItem_4",-1);
		}

		// Saves scales in array order, so arSize[i] matches listBtSocial[i]. The show coroutine
		// depends on this pairing.
		int i = 0;
		while(i < listBtSocial.Length){

			arSize.Add(listBtSocial[i].transform.localScale);
			i++;
		}

		// Every child except the background is shrunk to zero, so the social bar opens empty and
		// its buttons grow in.
		foreach (Transform child in uiSocial.transform)
		{
			if(child.name != "bg_socialbar"){
				child.localScale = Vector3.zero;
			}

		
		}

		i = 0;
		while(i < listBtOption.Length){
			
			arSizeOption.Add(listBtOption[i].transform.localScale);
			i++;
		}

		foreach (Transform child in uiOption.transform)
		{
			if(child.name != "bg_option"){
				child.localScale = Vector3.zero;
			}
			
			
		}

		GameObject decor = GameObject.Find("DECOR");
		decor.BroadcastMessage("launch");



		bool facebookIsLogged = scFacebook.checkConnected();

		if(PlayerPrefs.GetInt("gainLike") == 1){
			btLike.GetComponent<GUITexture>().SetColorAlpha(0.3f);
		}



		// The like reward is checked at start only when a Facebook session exists.
		if(facebookIsLogged){
			StartCoroutine(checklikePosted());
		}

		// The promo download is skipped when there is no network.
		if(Application.internetReachability != NetworkReachability.NotReachable){
			StartCoroutine(checkVoucher());
		}

		// After 0.6 s the social button is animated as if tapped. Because inSocial starts false,
		// this opens the social bar.
		yield return new WaitForSeconds(0.6f);

		StartCoroutine(buttonAnimation(btSocial));
	}

	/// <summary>
	/// Downloads the promo XML and reads the voucher attribute of its first promo node. When that
	/// value is 1, the voucher object slides to x = 1. int.Parse throws on a non-numeric value,
	/// which ends this coroutine before the move.
	/// </summary>
	public IEnumerator checkVoucher(){

		WWW onlineParameter = new WWW("http://promo.example/promoManager.xml");

		yield return onlineParameter;
		string promoData = onlineParameter.text;

		XMLParser parser = new XMLParser();		
		XMLNode node = parser.Parse(promoData);
		
		string strVoucherActivate = node.GetValue("promo>0>@voucher");

		int VoucherActivate = int.Parse(strVoucherActivate);
		print("VoucherActivate = " + VoucherActivate);
		if(VoucherActivate == 1){
			iTween.MoveTo(voucher,iTween.Hash("x",1, "easeType", "linear","time", 0.4f ));
		}

	}

	/// <summary>
	/// Toggles the social bar. Closing slides it to -0.35 and shrinks the buttons first to last,
	/// 0.1 s apart. Opening bounces it to 0 and regrows them last to first at their saved scales,
	/// 0.15 s apart. For example, opening with 4 buttons takes 0.1 + 4 × 0.15 = 0.7 s before
	/// inAnimation clears.
	/// </summary>
	public IEnumerator showUIsocial(){
		int i = 0;

		if(inSocial){



			i = 0;
			iTween.MoveTo(uiSocial,iTween.Hash("x",-0.35f, "easeType", "linear","time", 0.4f ));
			for (int u = 0; u < listBtSocial.Length; u++)
			{
				iTween.ScaleTo(listBtSocial[i],iTween.Hash("x",0,"y",0, "easeType", "linear","time", 0.06f ));

				i++;

				yield return new WaitForSeconds(0.1f);
			}
			inSocial = false;
		}else{


			// Counts i down from the last saved scale while u counts the loop. Because Start
			// filled arSize from listBtSocial, the two have equal length and every index is valid.
			i = arSize.Count-1;
			iTween.MoveTo(uiSocial,iTween.Hash("x",0,"easeType", "easeOutBounce","time", 0.4f ));
			yield return new WaitForSeconds(0.1f);

			for (int u = 0; u < listBtSocial.Length; u++)
			{
				Vector3 scale = (Vector3)arSize[i];

				iTween.ScaleTo(listBtSocial[i],iTween.Hash("x",scale.x,"y",scale.y, "easeType", "spring","time", 0.1f ));

				i--;
				yield return new WaitForSeconds(0.15f);
			}
			inSocial = true;
		}
		inAnimation = false;
	}

	/// <summary>
	/// Same toggle for the option panel. It closes to -0.25 over 0.3 s and opens with a 0.6 s
	/// bounce, and inAnimation clears only after the last button has regrown.
	/// </summary>
	public IEnumerator showUIoption(){
		int i = 0;
		
		if(inOption){
			
			
			
			i = 0;
			iTween.MoveTo(uiOption,iTween.Hash("x",-0.25f, "easeType", "linear","time", 0.3f ));
			for (int u = 0; u < listBtOption.Length; u++)
			{
				iTween.ScaleTo(listBtOption[i],iTween.Hash("x",0,"y",0, "easeType", "linear","time", 0.06f ));
				
				i++;
				
				yield return new WaitForSeconds(0.1f);
			}
			inOption = false;
		}else{
			
			
			// Reverse index into arSizeOption, which Start filled from listBtOption, so the two
			// lengths match.
			i = arSizeOption.Count-1;
			iTween.MoveTo(uiOption,iTween.Hash("x",0,"easeType", "easeOutBounce","time", 0.6f ));
			yield return new WaitForSeconds(0.1f);
			
			for (int u = 0; u < listBtOption.Length; u++)
			{
				Vector3 scale = (Vector3)arSizeOption[i];
				
				iTween.ScaleTo(listBtOption[i],iTween.Hash("x",scale.x,"y",scale.y, "easeType", "spring","time", 0.1f ));
				
				i--;
				yield return new WaitForSeconds(0.15f);
			}
			inOption = true;
		}
		inAnimation = false;
	}

	/// <summary>
	/// Polls mouse button 0 each frame unless an action, the quit popup or a like check is running.
	/// A press marks the button it started on, and a later release over a marked button starts
	/// buttonAnimation for it. Each else-if chain is tested in a fixed order, so at most one main
	/// button responds per event.
	/// </summary>
	public void Update(){




		if(!inAnimation && !sureToQuit && !inChecking){

			if(Input.GetMouseButtonDown(0)){
				if(btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onPlay){

					onPlay = true;

				}
				else if(btSocial.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onSocial){
					
					onSocial = true;
					
				}
				else if(btOption.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onOption){

					onOption = true;

				}
				else if(btClear.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onClear){

					onClear = true;

				}
				else if(btCheat.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onCheat){

					onCheat = true;	

				}
				else if(btRateMe.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onRateMe){
					
					onRateMe = true;	
					
				}
				else if(btVoucher.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onVoucher){
					
					onVoucher = true;	
					
				}
				else if(btLoterie.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onLoterie){
					
					onLoterie = true;	
					
				}
				else if(btLike.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLike){
					// The like button responds only above alpha 0.4. Once the reward is granted it
					// is set to 0.3, which turns it off.
					if(btLike.GetComponent<GUITexture>().color.a > 0.4){
						onLike = true;	
					}
				}
				
				

				// List buttons are tested after the main chain. Faded ones at alpha 0.4 or below
				// are skipped, and break keeps the first hit.
				for (int i = 0; i < listBtSocial.Length; i++)
				{
					if(listBtSocial[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBt){
						if(listBtSocial[i].GetComponent<GUITexture>().color.a > 0.4f){
							idBtSocial = i;
							onBt = true;
							break;
						}
					}

				}
				for (int i = 0; i < listBtOption.Length; i++)
				{
					if(listBtOption[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBt){
						if(listBtOption[i].GetComponent<GUITexture>().color.a > 0.4f){
							idBtOption = i;
							onBt = true;
							break;
						}
					}
					
				}
				


			}
			else if(Input.GetMouseButtonUp(0)){

				
				if(btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlay){

					StartCoroutine(buttonAnimation(btPlay));
					onPlay = false;
				}
				else if(btSocial.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSocial){
					
					StartCoroutine(buttonAnimation(btSocial));
					onSocial = false;
				}
				else if(btOption.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onOption){

					// Settings, rate and voucher releases each send an analytics event carrying
					// the saved cumulative distance.
					var eventParameters = new System.Collections.Generic.Dictionary<string, object>();
					eventParameters.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
					mainAnalytics.SendAnalyticsEvent("MainSettings", eventParameters, true, true, true);
					StartCoroutine(buttonAnimation(btOption));
					onOption = false;
				}
				else if(btRateMe.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRateMe){
					var eventParameters = new System.Collections.Generic.Dictionary<string, object>();
					eventParameters.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
					mainAnalytics.SendAnalyticsEvent("MainLike", eventParameters, true, true, true);	
					StartCoroutine(buttonAnimation(btRateMe));
					onRateMe = false;	
					
				}
				else if(btClear.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClear){

					StartCoroutine(buttonAnimation(btClear));
					onClear = false;

				}
				else if(btCheat.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onCheat){

					StartCoroutine(buttonAnimation(btCheat));
					onCheat = false;	

				}
				else if(btVoucher.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onVoucher){
					var eventParameters = new System.Collections.Generic.Dictionary<string, object>();
					eventParameters.Add("Sum_distance", PlayerPrefs.GetInt("cumuleDistance"));
					mainAnalytics.SendAnalyticsEvent("MainKongregate", eventParameters, true, true, true);

					StartCoroutine(buttonAnimation(btVoucher));
					onVoucher = false;	
					
				}
				else if(btLoterie.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLoterie){
					
					StartCoroutine(buttonAnimation(btLoterie));
					onLoterie = false;	
					
				}
				else if(btLike.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLike){
					if(btLike.GetComponent<GUITexture>().color.a > 0.4f){
						StartCoroutine(buttonAnimation(btLike));
						onLike = false;	
					}
				}
				
				



				// List releases use the index saved at press time, not a fresh search. Whichever
				// list matches first clears onBt.
				if(listBtSocial[idBtSocial].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt){
					StartCoroutine(buttonAnimation(listBtSocial[idBtSocial]));
					onBt = false;	
				}

				if(listBtOption[idBtOption].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt){
					StartCoroutine(buttonAnimation(listBtOption[idBtOption]));
					onBt = false;	
				}
			}

			// Escape asks popupManager for the quit popup and then blocks input until quitClosed
			// is called.
			if(Input.GetKeyUp(KeyCode.Escape) && !sureToQuit){

				GameObject.Find("popupManager").SendMessage("setPopup", "quitGame");
				
				sureToQuit = true;
			}
		}
	}
	
	/// <summary>
	/// Pulses the button toward 110% scale with a ping-pong tween for 0.2 s. It then stops the
	/// tween and restores the saved scale before acting on the button's name. Cases that finish at
	/// once clear inAnimation themselves. Play and clear leave it set while the scene fades away,
	/// and option and social leave it for their panel coroutine to clear.
	/// </summary>
	public IEnumerator buttonAnimation(GameObject ob){
		bool fbInstall = false;
		// The scale is captured before tweening so it can be restored exactly. A 1 × 1 button, for
		// example, grows toward 1.1 × 1.1 and snaps back to 1 × 1.
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob,iTween.Hash("x",ob.transform.localScale.x * 1.1f,"y",ob.transform.localScale.y * 1.1f, "easeType", "linear","loopType", "pingPong","time", 0.1f ));
		yield return new WaitForSeconds(0.2f);

		
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
	
		switch(ob.name){
			case "btPlay":
				GetComponent<AudioSource>().PlayOneShot(soundPlay);
				PlayerPrefs.SetString("initMenu", "default");
				
				// On a first play this branch seeds the starting gear and shows the tilt popup. It
				// waits for popControlClosed, removes the intro music and fades to the demo scene;
				// later plays fade to the map scene instead.
				if(PlayerPrefs.GetInt("playFirstTime") == 0){

					// Default item ids of 2 and zeroed stat strings are written only when no stuff
					// key exists, so an existing inventory is kept.
					if(!PlayerPrefs.HasKey("stuff")){
						PlayerPrefs.SetInt("id_planeurs",2);
						PlayerPrefs.SetInt("id_luges",2);
						PlayerPrefs.SetInt("id_boosts",2);
						PlayerPrefs.SetInt("id_puppets",2);
						PlayerPrefs.SetInt("id_bonus",2);
						
						PlayerPrefs.SetString("statPlaneur","0,0,0,0");
						PlayerPrefs.SetString("statLuge","0,0");
						PlayerPrefs.SetString("statPuppet","0,0");
						PlayerPrefs.SetString("statBoost","0,0,0");
						PlayerPrefs.SetString("statBonus","");
						
						string stuff = ",,,,";
						
						
						
						PlayerPrefs.SetString("stuff",stuff);
						
						PlayerPrefs.SetInt("betterItem_0",-1);
						PlayerPrefs.SetInt("betterItem_1",-1);
						PlayerPrefs.SetInt("betterItem_2",-1);
						PlayerPrefs.SetInt("betterItem_3",-1);
						PlayerPrefs.SetInt("betterItem_4",-1);
					}
					
					GameObject.Find("popupManager").SendMessage("setPopup", "tilt");
					popControl = true;
					while(popControl){
						yield return null;
					}
					
					GameObject music = GameObject.Find("musicIntro");
					if(music){
						Destroy(music);
					}
					fade.SendMessage("fadeIn", "Demo_FullScreen");
				}else{
					fade.SendMessage("fadeIn", "newMap");
				}
				
				
				break;

			case "btCoeur":
				SA.CrossPlatform.UI.UM_ReviewController.RequestReview();


				
				PlayerPrefs.SetInt("rateClicked", 1);

				
				inAnimation = false;
				
				break;
			case "btOption":

				StartCoroutine(showUIoption());
				break;
			case "btSocial":
				StartCoroutine(showUIsocial());
				break;
			case "btGamecenter":

				inAnimation = false;
				break;
			case "btNews":
				inAnimation = false;
				break;
			case "btTwitter":
				inAnimation = false;
				
				break;
			case "btFacebook":

				GameObject FACEBOOK = GameObject.Find("FACEBOOK");
				FACEBOOK.SendMessage("connexion");

				inAnimation = false;
				break;
			case "bt_clear":
				// Wipes every saved key, restores the sound default, and reloads the intro scene
				// through the fade.
				PlayerPrefs.DeleteAll();
				if(!PlayerPrefs.HasKey("sound")){
					PlayerPrefs.SetInt("sound", 1);
				}

				fade.SendMessage("fadeIn", "intro");
				
				break;

			case "bt_cheat":


				// Turning cheat mode on sets money to 100000 and diamonds to 100. Turning it off
				// only changes the flag and label.
				if(PlayerPrefs.GetInt("cheatMode") == 0){
					PlayerPrefs.SetInt("cheatMode", 1);
					txtCheat.text = "cheat ON";
					PlayerPrefs.SetInt("money", 100000);
					PlayerPrefs.SetInt("diamond", 100);
				}
				else{
					PlayerPrefs.SetInt("cheatMode", 0);
					txtCheat.text = "cheat OFF";
				}

				inAnimation = false;
				break;

			case "BTvoucher":
				GameObject.Find("popupManager").SendMessage("setPopup", "voucherCode");
				
				inAnimation = false;
				break;
				
			case "BTloterie":
				// The lottery popup opens only when loterieDone is 1.
				if(PlayerPrefs.GetInt("loterieDone") == 1){
					GameObject.Find("popupManager").SendMessage("setPopup", "loterie");
				}

				inAnimation = false;
				break;
			case "btSon":



				// Flips the stored sound flag between 0 and 1, then updates the button texture and
				// the global volume to match.
				int sound = PlayerPrefs.GetInt("sound");
				if(sound == 0){
					ob.GetComponent<GUITexture>().texture = sonOn;
					sound = 1;
					PlayerPrefs.SetInt("sound", sound);
				}else{
					ob.GetComponent<GUITexture>().texture = sonOff;
					sound = 0;
					PlayerPrefs.SetInt("sound", sound);
				}

				AudioListener generalSound = (AudioListener)Camera.main.GetComponent(typeof(AudioListener));
				AudioListener.volume = sound;

				inAnimation = false;
				break;

			case "btTuto":
				int reactiveTuto = PlayerPrefs.GetInt("reactiveTuto");
				// When reactiveTuto is 1 (On texture), a tap writes 1 to the shop tutorial flag
				// and to each first-time flag, then stores 0 and shows Off. The other branch
				// writes 0 to the same keys and stores 1.
				if(reactiveTuto == 1){

					PlayerPrefs.SetInt("tutorialShop", 1);
					PlayerPrefs.SetInt("firstTimeGlider"    ,   1);
					PlayerPrefs.SetInt("firstTimeInRampe"   ,   1);
					PlayerPrefs.SetInt("firstTimeBoost"     ,   1);
					PlayerPrefs.SetInt("firstTimePuppet"    ,   1);
					PlayerPrefs.SetInt("firstTimeRebond"    ,   1);
					PlayerPrefs.SetInt("firstTimeInFuel"	,   1);
					ob.GetComponent<GUITexture>().texture = tutoOff;
					reactiveTuto = 0;

					PlayerPrefs.SetInt("reactiveTuto", reactiveTuto);
				}else{

					PlayerPrefs.SetInt("tutorialShop", 0);
					PlayerPrefs.SetInt("firstTimeGlider"    ,   0);
					PlayerPrefs.SetInt("firstTimeBoost"     ,   0);
					PlayerPrefs.SetInt("firstTimeRebond"    ,   0);
					PlayerPrefs.SetInt("firstTimePuppet"    ,   0);
					PlayerPrefs.SetInt("firstTimeInRampe"   ,   0);
					PlayerPrefs.SetInt("firstTimeInFuel" ,   0);
					reactiveTuto = 1;
					ob.GetComponent<GUITexture>().texture = tutoOn;
					PlayerPrefs.SetInt("reactiveTuto", reactiveTuto);
				}
				inAnimation = false;
				break;
			case "btAccelero":
				// Flips accelero between 0 and 1, keeping the inverted texture mapping used in
				// Start.
				int acc = PlayerPrefs.GetInt("accelero");
				if(acc == 0){
					ob.GetComponent<GUITexture>().texture = acceleroOff;
					acc = 1;
					PlayerPrefs.SetInt("accelero", acc);
				}else{
					ob.GetComponent<GUITexture>().texture = acceleroOn;
					acc = 0;
					PlayerPrefs.SetInt("accelero", acc);
				}
				inAnimation = false;
				break;
				
			case "btPouce":
				
				print("pouce");

				// Ends at once when there is no network. When logged in, it fetches the like
				// state: "0" opens an external page, and "1" with no reward yet grants 3 diamonds
				// and switches the bubble to its thank-you text. Any other answer changes nothing.
				// Without a session, it starts a Facebook connection for this button.
				bool facebookIsLogged = false;
				facebookIsLogged = scFacebook.checkConnected();

				if(Application.internetReachability == NetworkReachability.NotReachable){
					inAnimation = false;
					yield break;
				}

				if(facebookIsLogged){
					WWW w = new WWW ("https://like.example/files/monkey/LearnToFlyTemp/test_like.php?user_token="+WWW.EscapeURL(scFacebook.getToken()+"")+ "&fb_id=" + WWW.EscapeURL(scFacebook.idFacebook+""));
					print("https://like.example/files/monkey/LearnToFlyTemp/test_like.php?fb_id=" + scFacebook.idFacebook);

					yield return w;
					string isLiked = w.text+"";
					print("LIKED = " + isLiked);
					if(isLiked == "0"){

						Application.OpenURL("https://fanpage.example/game");

					}else if(isLiked == "1" && !PlayerPrefs.HasKey("gainLike")){

						PlayerPrefs.SetInt("gainLike",1);

						diamondLike.enabled = false;
						txtBulleLike.transform.SetLocalPositionX(0);

						txtBulleLike.alignment = TextAlignment.Center;
						txtBulleLike.anchor = TextAnchor.MiddleCenter;

						txtBulleLike.text = textSplitter(locaScript.getTextLocalized("localization_411"));


						int k = PlayerPrefs.GetInt("diamond");
						k = k + 3;
						PlayerPrefs.SetInt("diamond", k );


					}
				}else{
					scFacebook.connectFacebook(ob);
				}

				inAnimation = false;
				break;
			}
	}

	/// <summary>
	/// pauseStatus false means the app is resuming. It then rechecks the like when the reward is
	/// still missing and the network is up.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus){
		if(!pauseStatus){

			if(!PlayerPrefs.HasKey("gainLike") && Application.internetReachability != NetworkReachability.NotReachable){
				StartCoroutine(checklikePosted());
			}
		}
	}

	public IEnumerator checklikePosted(){
		// Runs the request only when no reward exists and no check is already running. The alpha
		// step at the end runs either way, so a granted reward dims the like button.
		if(!PlayerPrefs.HasKey("gainLike") && !inChecking){
			inChecking = true;
			WWW w = new WWW ("https://like.example/files/monkey/LearnToFlyTemp/test_like.php?user_token="+WWW.EscapeURL(scFacebook.getToken()+"")+ "&fb_id=" + WWW.EscapeURL(scFacebook.idFacebook+""));
			print("CHECKING https://like.example/files/monkey/LearnToFlyTemp/test_like.php?fb_id=" + scFacebook.idFacebook);
			yield return w;
			string isLiked = w.text+"";
			print("LIKED = " + isLiked);
			if(isLiked == "1"){
				
				PlayerPrefs.SetInt("gainLike",1);
				
				diamondLike.enabled = false;
				txtBulleLike.transform.SetLocalPositionX(0);
				
				txtBulleLike.alignment = TextAlignment.Center;
				txtBulleLike.anchor = TextAnchor.MiddleCenter;
				
				txtBulleLike.text = textSplitter(locaScript.getTextLocalized("localization_411"));
				
				
				int k = PlayerPrefs.GetInt("diamond");
				// The reward amount comes from parameterManager, which Start waited on before any
				// check could begin.
				k = k + paramScript.likeReward;
				PlayerPrefs.SetInt("diamond", k );
			}	

			inChecking = false;

		}

		if(PlayerPrefs.GetInt("gainLike") == 1){
			btLike.GetComponent<GUITexture>().SetColorAlpha(0.3f);

		}
	}

	public void connectionOK(){
	}

	/// <summary>
	/// Clears popControl, which lets the first-play wait in buttonAnimation continue.
	/// </summary>
	public void popControlClosed(){
		popControl = false;
	}

	/// <summary>
	/// Clears sureToQuit so Update accepts input again.
	/// </summary>
	public void quitClosed(){
		sureToQuit = false;
	}


	/// <summary>
	/// Turns pipe-separated localized text into lines: "A|B|C" becomes "A\nB\nC". Text with no pipe
	/// is returned unchanged. An empty segment still adds a break, so "A||B" gives "A\n\nB".
	/// </summary>
	public string textSplitter(string t){

		// Indexing the literal gives the char '|', which selects the char-based Split overload.
		var tSplit = t.Split("|"[0]);
		// Starts as null; concatenating null with a string yields the string, so the first segment
		// needs no special case.
		string text = null;

		if(tSplit.Length > 1){
			for(int i = 0; i < tSplit.Length;i++){

				string tSp = tSplit[i];

				if(i > 0){
					text += "\n" + tSp;
				}else{
					text += tSp;
				}
			}

			return text;
		}else{
			return t;
		}


	}
}
