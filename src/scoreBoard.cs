/*
 * Runs the end-of-run score screen: it shows the run's results, turns them into coin rewards and
 * handles the buttons shown afterwards. Awake caches scene objects by name and copies the gain
 * ratios from the parameter manager. Start fills the labels and shrinks the target icons to zero.
 * The launch coroutine takes the run's results, updates saved counters and the high score, then
 * reveals each result block in turn, waiting for each gain counter to finish before moving on.
 * After the total is awarded, it waits for the videoAvalaible callback before sliding the buttons
 * in; Update then turns a press and release on the same button into buttonAnimation, which blocks
 * input and acts on the button's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class scoreBoard : MonoBehaviour
{
	
	/// <summary>
	/// Supplies sounds, coin crediting and the tripleCoinDestruction flag used when computing the
	/// destruction gain.
	/// </summary>
	private SpriteScript spriteSc;
	private googlePlayInfo GP;
	
	/// <summary>
	/// Duration in seconds given to coroutineAnimator for each category's gain counter, so every
	/// counter takes the same time whatever its size.
	/// </summary>
	public float timerIncremente;
	
	public GameObject pingu;
	public GUIText distance;
	public GUIText txt_vitesse;
	public GUIText txt_altitude;
	public GUIText txt_vol;
	public GUIText txt_destruction;
	public GUIText txt_total;
	
	public GUIText valeur_vitesse;
	public GUIText valeur_altitude;
	public GUIText valeur_vol;
	public GUIText valeur_destruction;
	
	public GUIText gain_vitesse;
	public GUIText gain_altitude;
	public GUIText gain_vol;
	public GUIText gain_destruction;
	public GUIText total_gain;
	
	/// <summary>
	/// One icon per destruction target; the destruction array passed to launch is indexed in
	/// parallel and must have at least this many entries.
	/// </summary>
	public GUITexture[] listCible;
	public Texture2D tildeCible;
	/// <summary>
	/// Full scale of the first target, read in Start before all targets are shrunk; setDestruction
	/// grows every target back to this size.
	/// </summary>
	private Vector3 sizeCible;
	
	public Texture2D textureFondRecord;
	
	public GUIText textTotal;
	
	public GameObject blocDistance;
	public GameObject blocVitesse;
	public GameObject blocAltitude;
	public GameObject blocTime;
	public GameObject blocDestruction;
		
	public GameObject blocTotalDistance;
	public GameObject blocTotalVitesse;
	public GameObject blocTotalAltitude;
	public GameObject blocTotalTime;
	public GameObject blocTotalDestruction;
		
	/// <summary>
	/// These inspector values are overwritten in Awake from parameterManager, so the runtime gains
	/// always use the manager's ratios.
	/// </summary>
	public float ratioGainDistance;
	public float ratioGainVitesse;
	public float ratioGainAltitude;
	public float ratioGainTime;
	public float ratioGainDestruction;
		
	/// <summary>
	/// Floored coin amounts per category, computed in launch and summed into the total.
	/// </summary>
	private float GainDistance;
	private float GainVitesse;
	private float GainAltitude;
	private float GainTime;
	private float GainDestruction;
	
	/// <summary>
	/// Each on* flag records that a press began on that button, so a release only counts if the
	/// press started on the same button.
	/// </summary>
	private GameObject btHome;
	private bool onHome;
	private GameObject btReplay;
	private bool onReplay;
	private GameObject btVideoOptin;
	private bool onVideoOptin;
	private GameObject btMenu;
	private bool onMenu;
	/// <summary>
	/// While true, Update ignores all input; buttonAnimation sets it.
	/// </summary>
	private bool inAnimation;
	
	private GameObject fade;
	
	private GameObject btFacebook;
	private GameObject btTwitter;
	private bool onFacebook;

	private int score;
	
	public GameObject btVideo;
	public GameObject txtVideo;
	
	private localizationManager locaManager;
	private parameterManager paramManager;
	private achievementManager achievManager;
	
	private bool facebookIsLogged;
	
	private facebookAPI scFacebook;
	
	/// <summary>
	/// Read from the saved key playFirstTime; only when it equals 1 are the replay and video
	/// buttons placed and slid in.
	/// </summary>
	private int firstTime;
	private bool newRecord;
	
	/// <summary>
	/// Set by videoAvalaible; launch spins on it before showing the buttons.
	/// </summary>
	private bool checkVideo;
	private bool videoIsAvalaible;
	/// <summary>
	/// The run's floored total, credited again in videoDone.
	/// </summary>
	private int totalPiece;
	
	MainAnalytics mainAnalytics;
	
	/// <summary>
	/// GameObject.Find returns null for a missing name, so any absent object here makes the
	/// following GetComponent call throw.
	/// </summary>
	public virtual void Awake ()
	{
		
		GameObject SS = GameObject.Find ("Sprite");
		fade = GameObject.Find ("fade");
		
		spriteSc = SS.GetComponent (typeof(SpriteScript)) as SpriteScript;
		
		GP = GameObject.Find ("googlePlay").GetComponent (typeof(googlePlayInfo)) as googlePlayInfo;
		
		
		btHome = GameObject.Find ("btHome");
		btReplay = GameObject.Find ("bt_replay");
		btMenu = GameObject.Find ("bt_menu");
		btVideoOptin = GameObject.Find ("bt_video");
		btFacebook = GameObject.Find ("btFacebook");
		btTwitter = GameObject.Find ("btTwitter");
		
		GameObject LM = GameObject.Find ("localizationManager");
		locaManager = LM.GetComponent (typeof(localizationManager)) as localizationManager;
		
		GameObject PM = GameObject.Find ("parameterManager");
		paramManager = PM.GetComponent (typeof(parameterManager)) as parameterManager;

		GameObject AM = GameObject.Find ("achievementManager");
		achievManager = AM.GetComponent (typeof(achievementManager)) as achievementManager;
		
		ratioGainDistance = paramManager.ratioGainDistance;
		ratioGainVitesse = paramManager.ratioGainVitesse;
		ratioGainAltitude = paramManager.ratioGainAltitude;
		ratioGainTime = paramManager.ratioGainTime;
		ratioGainDestruction = paramManager.ratioGainDestruction;
		
		
		
		GameObject FB = GameObject.Find ("FACEBOOK");
		scFacebook = FB.GetComponent (typeof(facebookAPI)) as facebookAPI;
		
		// Connection state is read once here and later tested in buttonAnimation.
		facebookIsLogged = scFacebook.checkConnected();
		
		firstTime = PlayerPrefs.GetInt ("playFirstTime");

	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Looked up in Start, so the analytics calls in Update rely on Start having run.
		mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();
		int unclaimAchievement = 0;
		
		distance.text = paramManager.textDistance;
		textTotal.text = paramManager.textTotal;
		txt_vitesse.text = paramManager.textVitesseMax;
		txt_altitude.text = paramManager.textAltitudeMax;
		txt_vol.text = paramManager.textDureeVol;
		txt_destruction.text = paramManager.textDestruction; 
		
		// Reads the first target before the loop zeroes every scale; an empty listCible throws
		// here.
		sizeCible = listCible[0].transform.localScale;
		for (int i = 0; i < listCible.Length; i++) {
			listCible [i].transform.localScale = Vector3.zero;
		}
		
		// The two counts are summed; any positive total enables every GUITexture child of the home
		// button.
		unclaimAchievement += paramManager.checkAffordable( "all");	
		unclaimAchievement += achievManager.checkUnclaimAchievement();
		if (unclaimAchievement > 0) {
			{foreach(Transform ch in btHome.transform){
				ch.GetComponent<GUITexture>().enabled = true;
			}}
		}
		
		
	}

	
	public virtual IEnumerator animPingu(){
		// Moves to local (0.35, 0.15) over 1.2 s, waits the same 1.2 s so the move completes, then
		// loops y toward 0.6 in ping-pong.
		iTween.MoveTo (pingu, iTween.Hash ("x", 0.35f, "y", 0.15f, "easeType", "easeInOutSine", "islocal", true, "time", 1.2f));
		yield return new WaitForSeconds (1.2f);
		iTween.MoveTo (pingu, iTween.Hash ("y", 0.6f, "easeType", "easeInOutSine", "loopType", "pingPong", "time", 3));
	}
	public virtual void postOnGC(bool b)
	{
		print("post on GC done");	
	}
	
	/// <summary>
	/// The five record flags decide which blocks get the record background and star. destruction
	/// holds one entry per target, where 1 means destroyed.
	/// </summary>
	public virtual IEnumerator launch(int dist, int vitesse, float time, int altitude, int[] destruction, bool recordDist, bool recordVitesse, bool recordTime, bool recordAltitude, bool recordDestruction )
	{
		int nbDestru = 0;
		// Only read here; the leaderboard below receives this cumulative value, not dist.
		int cumulDistance  = PlayerPrefs.GetInt("cumuleDistance");
		int nbLaunchPingu = PlayerPrefs.GetInt ("nbLaunchPingu");
		int nbLaunchPinguTotal = PlayerPrefs.GetInt ("nbLaunchPinguTotal");
		// Both counters are raised and saved before anything else; Update's tutorial analytics
		// compare nbLaunchPinguTotal to 1 and 2.
		nbLaunchPingu++;
		nbLaunchPinguTotal++;
		PlayerPrefs.SetInt ("nbLaunchPingu", nbLaunchPingu);
		PlayerPrefs.SetInt ("nbLaunchPinguTotal", nbLaunchPinguTotal);
		
		// GetInt returns 0 for a missing key, so the first run with a positive distance sets the
		// record.
		if (dist > PlayerPrefs.GetInt ("localHighScore")) {

			PlayerPrefs.SetInt ("localHighScore", dist);
			newRecord = true;
		}
		
		if( GP.authenticated )
		{
			Hashtable fb = new Hashtable ();
			fb.Add ("id", "LEADERBOARD_ID_PLACEHOLDER");
			fb.Add ("score", cumulDistance);
			GameObject.Find ("googlePlay").SendMessage ("ReportScoreGoogle", fb);
		}
		
		StartCoroutine (animPingu());
		
		// Counts only entries equal to 1; for example {1,0,1} gives nbDestru = 2.
		int i = 0;
		while (i < listCible.Length) {
			if (destruction [i] == 1) {
				nbDestru += 1;
			} 
			i++;
		}

		// Each gain is the ratio times the value, floored: a ratio of 0.1 and dist 1234 give
		// floor(123.4) = 123. With tripleCoinDestruction, a ratio of 5 and 2 targets give 30
		// instead of 10.
		GainDistance = Mathf.Floor (ratioGainDistance * dist);
		GainVitesse = Mathf.Floor (ratioGainVitesse * vitesse);
		GainAltitude = Mathf.Floor (ratioGainAltitude * altitude);
		GainTime = Mathf.Floor (ratioGainTime * time);
		if(spriteSc.tripleCoinDestruction){
			GainDestruction = Mathf.Floor (ratioGainDestruction * nbDestru * 3);
		}else{
			GainDestruction = Mathf.Floor (ratioGainDestruction * nbDestru);
		}
		// Children are visited in hierarchy order, and the gain child blocks until its counter
		// finishes, so children after it are handled only once the count ends.
		foreach(Transform ch in blocTotalDistance.transform){
			if(ch.name == "coin"){}
			else if(ch.name == "valeur"){
				ch.GetComponent<GUIText>().text = dist + " m";
			}else if(ch.name == "label"){}
			else if(ch.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainDistance, timerIncremente, "+", ch.GetComponent<GUIText>()));
			}
			else if(ch.name == "bloc"){
				if(recordDist){
					StartCoroutine(setBlocRecord(ch.gameObject));
				}
			}
			else if(ch.name == "record"){
				if(recordDist){
				setStar(ch.gameObject);
				}
			}
			 // Assigned on every child iteration; the value stays dist.
			 score = dist;
		}
		
		foreach(Transform ch in blocTotalVitesse.transform){
			if(ch.name == "coin"){}
			else if(ch.name == "valeur"){
				ch.GetComponent<GUIText>().text = vitesse + " km/h";
			}else if(ch.name == "label"){continue;}
			else if(ch.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainVitesse, timerIncremente, "+", ch.GetComponent<GUIText>()));
			}
			else if(ch.name == "bloc"){
				if(recordVitesse){
					StartCoroutine(setBlocRecord(ch.gameObject));
				}
			}
			else if(ch.name == "record"){
				if(recordVitesse){
				setStar(ch.gameObject);
				}
			}
		}
		
		foreach(Transform ch in blocTotalAltitude.transform){
			if(ch.name == "coin"){}
			else if(ch.name == "valeur"){
				ch.GetComponent<GUIText>().text = altitude + " m";
			}else if(ch.name == "label"){continue;}
			else if(ch.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainAltitude, timerIncremente, "+", ch.GetComponent<GUIText>()));
			}
			else if(ch.name == "bloc"){
				if(recordAltitude){
					StartCoroutine(setBlocRecord(ch.gameObject));
				}
			}
			else if(ch.name == "record"){
				if(recordAltitude){
				setStar(ch.gameObject);
				}
			}
		}
		
		foreach(Transform ch in blocTotalTime.transform){
			if(ch.name == "coin"){}
			else if(ch.name == "valeur"){
				ch.GetComponent<GUIText>().text = time + " s";
			}else if(ch.name == "label"){continue;}
			else if(ch.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainTime, timerIncremente, "+", ch.GetComponent<GUIText>()));
			}
			else if(ch.name == "bloc"){
				if(recordTime){
					StartCoroutine(setBlocRecord(ch.gameObject));
				}
			}
			else if(ch.name == "record"){
				if(recordTime){
				setStar(ch.gameObject);
				}
			}
		}
		
		// All target icons are revealed one by one before the destruction block is filled.
		yield return StartCoroutine (setDestruction (destruction));
		
		foreach(Transform ch in blocTotalDestruction.transform){
			if(ch.name == "coin"){}
			else if(ch.name == "valeur"){
				ch.GetComponent<GUIText>().text = nbDestru + "";
			}else if(ch.name == "label"){continue;}
			else if(ch.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainDestruction, timerIncremente, "+", ch.GetComponent<GUIText>()));
			}
			else if(ch.name == "bloc"){
				if(recordDestruction){
					StartCoroutine(setBlocRecord(ch.gameObject));
				}
			}
			else if(ch.name == "record"){
				if(recordDestruction){
				setStar(ch.gameObject);
				}
			}
		}
		
		
		
		
		// The total counter runs over 1 s alongside the coin effect without waiting. The money is
		// credited at once, truncated to int.
		float tot = GainVitesse + GainDistance + GainAltitude + GainTime + GainDestruction;

		StartCoroutine (coroutineAnimator (tot, 1, "+", total_gain));
		StartCoroutine(moneyAnimation(10, GameObject.Find("coin") ));
		spriteSc.MoneyIncrementation( (int)tot ,Vector3.zero, false );
		totalPiece = (int)Mathf.Floor( tot );
		
		// The loop below waits until videoAvalaible sets checkVideo; if that call never comes, no
		// buttons appear.
		GameObject.Find("unityAds").SendMessage("m_haveVideo", this.gameObject );
		
		while(!checkVideo ){
			yield return null;
		}
		
		
		// The home button slides in whatever firstTime holds.
		iTween.MoveTo(btHome, iTween.Hash("y", 0.125f,"easeType", "easeOutBounce", "time", 0.5f));
		if(firstTime == 1)
		{
			iTween.MoveTo(btHome, iTween.Hash("y", 0.125f,"easeType", "easeOutBounce", "time", 0.5f));
			int nbLaunchDoubleCoin = PlayerPrefs.GetInt("nbLaunchDoubleCoin");
			// With a distance record, the video offer appears whenever the saved counter is
			// non-negative. Otherwise the counter must reach 2 first: values 0 and 1 center replay
			// and increment, and the third such run shows the offer and resets it to 0.
			if(recordDist)
			{
				if(videoIsAvalaible && nbLaunchDoubleCoin >= 0 ){
					btReplay.transform.SetPositionX(0.57f);
					btVideoOptin.GetComponent<GUITexture>().enabled = true;
					btVideoOptin.transform.SetPositionX(0.43f);
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", 0);
				}else{
					btReplay.transform.SetPositionX(0.5f);
					nbLaunchDoubleCoin +=1;
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", nbLaunchDoubleCoin);
				}
			}else
			{
				if(videoIsAvalaible && nbLaunchDoubleCoin >= 2 ){
					btReplay.transform.SetPositionX(0.57f);
					btVideoOptin.GetComponent<GUITexture>().enabled = true;
					btVideoOptin.transform.SetPositionX(0.43f);
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", 0);
				}else{
					btReplay.transform.SetPositionX(0.5f);
					nbLaunchDoubleCoin +=1;
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", nbLaunchDoubleCoin);
				}
			}

		
			// Slides the replay button's parent down to y 0.085, bringing in whichever buttons
			// were placed above.
			iTween.MoveTo(btReplay.transform.parent.gameObject, iTween.Hash("y", 0.085f,"easeType", "easeOutBounce", "time", 0.5f));
		}
		if (newRecord) {
			GameObject.Find ("unityAnalytics").SendMessage ("customEvent", "new_highscore");
		}
	}
		
	/// <summary>
	/// Spawns nb coin prefabs at the total's position, 0.05 s apart, and sends each one launch with
	/// the target object; 10 coins take about 0.5 s, plus a final 1 s wait.
	/// </summary>
	public virtual IEnumerator moneyAnimation( int nb, GameObject ob)
	{
		//Caisse D'or
		GameObject coinTotal = GameObject.Find("coinTotal");
		
		//Position de départ
		Vector3 pos = total_gain.gameObject.transform.position;
		pos.z = 30;
		int i = 0;
		
		//On envoie une pile de nb pièces
		while( i < nb )
		{
			//On en crée une
			GameObject c = Instantiate( 	Resources.Load( "Prefabs/UI/coin2DShop", typeof(GameObject) ) as GameObject, 
										pos, 
										Quaternion.identity );
			
			//On lance la tweening
			c.SendMessage("launch", ob);
			
			//Attente
			yield return new WaitForSeconds( 0.05f );
			i++;
		}
		
		//On attend une seconde à la fin
		yield return new WaitForSeconds( 1 );
	}
	// Update is called once per frame
	public virtual void Update ()
	{
		// Press and release must both hit the same button. Because of the else-if order, the first
		// button in the chain wins where hit areas overlap.
		if (!inAnimation) {
			if (Input.GetMouseButtonDown (0)) {
				if (btHome.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onHome) {
					onHome = true;
				}else if (btReplay.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onReplay) {
					onReplay= true;
				}else if (btMenu.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onMenu) {
					onMenu = true;
				}else if (btFacebook.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onFacebook) {
					onFacebook = true;
				}else if (btVideoOptin.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && !onVideoOptin && btVideoOptin.GetComponent<GUITexture>().enabled) {
					onVideoOptin = true;
				}
				
			}
			else if (Input.GetMouseButtonUp(0)) {
				if (btHome.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onHome) {
					// A total of 2 launches logs which button ended the second run; a total of 1
					// logs the first continue.
					if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 2) {
						Dictionary<string, object> parameters = new Dictionary<string, object> ();
						parameters.Add ("ButtonPress", "Play");
						mainAnalytics.SendAnalyticsEvent ("TutorSecondEndTap", parameters, true, true, true);
					}
					if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 1) {
						mainAnalytics.SendAnalyticsEvent ("TutorFirstContinue", true, true, true);
					}
					StartCoroutine(buttonAnimation (btHome));
					onHome = false;
				}  else if (btReplay.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onReplay) {
					if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 2) {
						Dictionary<string, object> parameters = new Dictionary<string, object> ();
						parameters.Add ("ButtonPress", "Replay");
						mainAnalytics.SendAnalyticsEvent ("TutorSecondEndTap", parameters, true, true, true);
					}
					StartCoroutine(buttonAnimation (btReplay));
					onReplay = false;
				} else if (btMenu.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onMenu) {
					if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 2) {
						Dictionary<string, object> parameters = new Dictionary<string, object> ();
						parameters.Add ("ButtonPress", "Home");
						mainAnalytics.SendAnalyticsEvent ("TutorSecondEndTap", parameters, true, true, true);
					}
					StartCoroutine(buttonAnimation (btMenu));
					onMenu = false;
				} else if (btFacebook.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onFacebook) {
					StartCoroutine(buttonAnimation (btFacebook));
					onFacebook = false;
				} else if (btVideoOptin.GetComponent<GUITexture> ().HitTest (Input.mousePosition) && onVideoOptin && btVideoOptin.GetComponent<GUITexture>().enabled) {
					if (PlayerPrefs.GetInt ("nbLaunchPinguTotal") == 2) {
						Dictionary<string, object> parameters = new Dictionary<string, object> ();
						parameters.Add ("ButtonPress", "Video");
						mainAnalytics.SendAnalyticsEvent ("TutorSecondEndTap", parameters, true, true, true);
					}
					StartCoroutine(buttonAnimation (btVideoOptin));
					onVideoOptin = false;
				}
			}
			
		}
		
	}
		
	/// <summary>
	/// Grows every target back to sizeCible, 0.2 s apart, so 5 targets take about 1 s. For entries
	/// equal to 1, each child is faded to alpha 0.5, given the tilde texture and plays a sound,
	/// once per child.
	/// </summary>
	public virtual IEnumerator setDestruction(int[] ar)
	{
		int i = 0;
		while (i < listCible.Length) {
			if (ar [i] == 1) {
				
				foreach(Transform ch in listCible[i].transform){
					ch.GetComponent<GUITexture>().SetColorAlpha(0.5f);
					ch.GetComponent<GUITexture>().texture = tildeCible;
					spriteSc.playSound(18);
				}
			}
			iTween.ScaleTo(listCible [i].gameObject, iTween.Hash ("x", sizeCible.x, "y", sizeCible.y, "easeType", "spring", "time", 0.3f));
			yield return new WaitForSeconds (0.2f);
			i++;
		}
	}

	/// <summary>
	/// Collapses the block's y scale to 0 over 0.15 s, swaps in the record texture and plays a
	/// sound, then restores the original height over 0.1 s.
	/// </summary>
	public virtual IEnumerator setBlocRecord(GameObject ob)
	{
		float initY = ob.transform.localScale.y;
		iTween.ScaleTo(ob, iTween.Hash("y", 0,"easeType", "linear", "time", 0.15f));
		yield return new WaitForSeconds (0.15f);
		ob.GetComponent<GUITexture>().texture = textureFondRecord;
		spriteSc.playSound(19);
		iTween.ScaleTo(ob, iTween.Hash("y", initY,"easeType", "linear", "time", 0.1f));
	}
	

	/// <summary>
	/// The star is made transparent before being enabled, so it only shows once its launch handler
	/// animates it.
	/// </summary>
	public virtual void setStar (GameObject ob)
	{
		ob.GetComponent<GUITexture>().SetColorAlpha(0);
		ob.GetComponent<GUITexture>().enabled = true;
		ob.SendMessage("launch");
	}
	
	/// <summary>
	/// Counts from 0 to d at the rate d/t: with d = 120 and t = 2 it shows +60 after 1 s. Overshoot
	/// is clamped to d, and the shown value is floored with the prefix in front. If d is 0 or less,
	/// the loop never runs and the text is unchanged.
	/// </summary>
	public virtual IEnumerator coroutineAnimator(float d, float t, string txtToAdd, GUIText textField) {
		float current = 0;
		float incrementPerSecond = d/t;
		
		while ( current < d ) {
			current += incrementPerSecond * Time.deltaTime;
			if(current > d){
				current = d;
			}
			textField.text = txtToAdd + "" +Mathf.Floor(current);
			yield return new WaitForFixedUpdate(); // wait until next fixed update
       	}
	}
	
	/// <summary>
	/// Pulses the button to 110% in ping-pong for 0.2 s, then stops the tween, restores the scale
	/// and acts on the button's name. The three scene-change cases reset timeScale to 1 and leave
	/// inAnimation true, so no further taps count during the fade. The video and Facebook cases
	/// clear it.
	/// </summary>
	public virtual IEnumerator buttonAnimation (GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo (ob, iTween.Hash ("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds (0.2f);
		iTween.Stop (ob);
		ob.transform.localScale = obScale;
		Resources.UnloadUnusedAssets ();
		switch (ob.name) {
		case "btHome":
			Time.timeScale = 1;
			fade.SendMessage ("fadeIn", "newMap");
			break;
		case "bt_replay":
			Time.timeScale = 1;
			fade.SendMessage ("fadeIn", "Game");
			break;
		case "bt_menu":
			Time.timeScale = 1;
			fade.SendMessage ("fadeIn", "intro");
			break;
		case "bt_video":
			GameObject.Find("popupManager").SendMessage("setPopup", "videoDoubleCoin");
			inAnimation = false;
			break;
		case "btFacebook":
			if (facebookIsLogged) {
			}
			inAnimation = false;
			break;
		}
	}

	
	/*FACEBOOK________________________________*/
	
	public virtual void connectionOK ()
	{
	}

	public virtual void postOnWall ()
	{
	}
	

	
	public virtual void postedOnWall (string error, object l)
	{
		print ("post on wall FB done");
	}
	
	public virtual void facebookDone (bool b)
	{
		print ("post score FB done");
	}
	
	/// <summary>
	/// Releases the wait in launch and records whether the video offer may be shown.
	/// </summary>
	public virtual void videoAvalaible( bool b)
	{
		print("VIDEO DISPO, MESSAGE RECU " + b);
		checkVideo = true;
		videoIsAvalaible = b;
	}
	
	/// <summary>
	/// Hides the video button, re-centers replay and credits totalPiece a second time with the coin
	/// effect.
	/// </summary>
	public virtual void videoDone()
	{
		print("VIDEO DONE");
		
		btReplay.transform.SetPositionX(0.5f);
		btVideoOptin.GetComponent<GUITexture>().enabled = false;
		StartCoroutine(moneyAnimation(10, GameObject.Find("coin") ));
		spriteSc.MoneyIncrementation( totalPiece ,Vector3.zero, false );
	}
	
	public virtual void videoFailed()
	{
		print("VIDEO FAILED");
	}
	
}
