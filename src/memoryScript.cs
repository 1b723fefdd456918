/*
 * Runs a memory minigame on nine mounds hiding four pairs of items and one shoe; matching two
 * reveals keeps a pair, while a mismatch or the shoe breaks one of three shovels. Awake makes sure
 * the shared manager objects exist, and Start waits for parameterManager to finish loading before
 * buildGrid shuffles the items onto cells named "0" to "8". Taps are latched in Update and
 * consumed in FixedUpdate, which starts showObject only when the board is idle. showObject holds
 * inAnimation for its whole run, resolves each turn and calls updatePelle after every loss.
 * createPopupEnd ends the game when all four pairs are found or the shovels run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class memoryScript : MonoBehaviour {

	//scripts
	private parameterManager paramManager;

	//hashtables
	private Hashtable hashGrid = new Hashtable();

	//variables
	private List<string> arItem = new List<string>{"chaussure","coffre","coffre","tasPiece","tasPiece","ticket","ticket","piece","piece"};
	/// <summary>
	/// Next cell name buildGrid assigns, counting up from 0.
	/// </summary>
	private int id = 0;
	public GameObject containerTas;
	public GameObject containerPelle;
	private bool gameReady = false;
	/// <summary>
	/// Mounds revealed in the current turn: 0, then 1 after a first non-shoe reveal, then 2 while
	/// the second reveal is resolved, which blocks taps in FixedUpdate.
	/// </summary>
	private int tasRetourne = 0;
	private bool inAnimation = false;
	private bool tapPending = false;
	private Vector3 tapPosition;
	private string name1;
	private string name2;
	private string id1;
	private string id2;
	/// <summary>
	/// Spare shovels left; each loss subtracts one, and updatePelle ends the game when it reaches
	/// -1, so three losses are allowed.
	/// </summary>
	private int nbCoupDispo = 2;
	public GameObject[] listPelle;
	public Texture2D texturePellePleine;
	public Texture2D texturePelleVide;
	/// <summary>
	/// Pairs found so far; 4 is every pair on the board.
	/// </summary>
	private int currentCoup =0;
	private List<string> arFound = new List<string>();

	public GUIText moneyText;
	private int money;

	public GUIText diamondText;
	private int diamond;

	public Hashtable hashMemory;

	public GameObject animPelle;
	public GameObject pelleDie;
	public Texture2D imgPelleNormal;
	public Texture2D imgPelleCasse;
	private Vector3 PelleSize;

	//sound
	public AudioClip[] tabSound;

	public virtual void Awake(){
		GameObject ag = GameObject.Find ("musicIntro");
		if (ag) {
			Destroy (ag);
		}

		//manager
		GameObject localGo =  GameObject.Find ("localizationManager");
		// Each shared manager is created from its prefab only when the scene lacks one, and
		// renamed so later GameObject.Find calls by name locate it.
		if(!localGo){
			localGo =   Instantiate ((GameObject)Resources.Load ("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			localGo.name="localizationManager";
		}
		
		GameObject popupGo =  GameObject.Find ("popupManager");
		if(!popupGo){
			popupGo =   Instantiate ((GameObject)Resources.Load ("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			popupGo.name="popupManager";
		}
		
		GameObject achGo =  GameObject.Find ("achievementManager");
		if(!achGo){
			achGo =   Instantiate ((GameObject)Resources.Load ("Prefabs/UI/achievementManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			achGo.name="achievementManager";
		}
		
		GameObject paramGo =  GameObject.Find ("parameterManager");
		if(!paramGo){
			paramGo =   Instantiate ((GameObject)Resources.Load ("Prefabs/UI/parameterManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			paramGo.name="parameterManager";
		}
		
		GameObject actionGo =  GameObject.Find ("actionManager");	
		if(!actionGo){
			actionGo =   Instantiate ((GameObject)Resources.Load ("Prefabs/UI/actionManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			actionGo.name="actionManager";
		}
		
		GameObject fbGo =  GameObject.Find ("FACEBOOK");
		if(!fbGo){
			fbGo =   Instantiate ((GameObject)Resources.Load ("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		
		GameObject iapGo =  GameObject.Find ("IAPmanager");
		if(!iapGo){
			iapGo =   Instantiate ((GameObject)Resources.Load ("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			iapGo.name="IAPmanager";
		}
		
		// Relies on the parameterManager object found or created just above.
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		hashMemory = paramManager.hashMemory;

		// Keeps the broken-shovel graphic's scale for updatePelle, then hides the graphic by
		// scaling it to zero.
		PelleSize  = pelleDie.transform.localScale;
		pelleDie.transform.localScale = new Vector3(0,0,0);

		//temps local ->actualisation
		GameObject tm = GameObject.Find("timeManager");
		tm.SendMessage("getTime");
	}
	
	public virtual void playSound(int id){
		if(PlayerPrefs.GetInt("sound")>0){
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
		}
	}

	public virtual IEnumerator Start () {
		if(PlayerPrefs.GetInt("sound")>0){
			GameObject music = Instantiate ((GameObject)Resources.Load ("Prefabs/musicMinigame", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			music.name="musicMinigame";
		}

		//cash
		setMoney(PlayerPrefs.GetInt("money"),true);
		setDiamond(PlayerPrefs.GetInt("diamond"));

		// Until the parameter manager reports everything loaded, buildGrid is not called and
		// gameReady stays false, so taps are ignored.
		while(paramManager.allLoaded == false)
			yield return null;

		buildGrid();
	}

	public virtual string setDiamond(int howMany) {
		diamond += howMany;
		if(diamond <0){
			diamond =0;
		}

		string txt = diamond+"";

		//update text
		diamondText.GetComponent<GUIText>().text = txt;
		foreach (Transform child in diamondText.transform) {
			child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("diamond",diamond);
		return "done";
	}
	
	public virtual string setMoney(int howMany ,bool init) {
		if( init == false && howMany < 0 && money < Mathf.Abs(howMany)){
			return "notEnough";
		}else{
			money += howMany;
			if(money <0){
				money =0;
			}
			
			string txt = arrangeNumber(money+"");

			//update text
			moneyText.GetComponent<GUIText>().text = txt;
			foreach (Transform child in moneyText.transform) {
				child.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
			}
			PlayerPrefs.SetInt("money",money);
			return "done"; 
		}
	}

	public virtual string arrangeNumber(string str){
		
		if(str.Length==4){
			str = str.Insert(1,",");
		}
		else if(str.Length==5){
			str = str.Insert(2,",");
		}
		else if(str.Length==6){
			str = str.Insert(3,",");
		}
		else if(str.Length==7){
			str = str.Insert(1,",");
			str = str.Insert(5,",");
		}
		return str;
	}

	/// <summary>
	/// Shuffles by drawing a random remaining item for each cell in turn: cell "0" gets one of the
	/// nine, cell "1" one of the eight left, and so on. Each pick is stored in hashGrid under the
	/// cell name, its prefab is placed at the cell's x and y with z 4, and it is removed from
	/// arItem so the loop ends after nine cells.
	/// </summary>
	public virtual void buildGrid(){

		while(arItem.Count>0){

			int randomNum = Random.Range(0,arItem.Count);
			hashGrid.Add(""+id,arItem[randomNum]);
			
			GameObject lacase =  GameObject.Find(""+id);
			Vector3 posLacase = lacase.transform.position;

			GameObject tas =  Instantiate ((GameObject)Resources.Load ("prefabs/MEMORY/"+arItem[randomNum], typeof(GameObject)), new Vector3(posLacase.x,posLacase.y,4), Quaternion.identity);
			ObjectsTools.Splice<string>(arItem, randomNum, 1);
			id++;
		}

		gameReady = true;
	}
	
	public virtual void Update () {
		// A button release is reported for one rendered frame only, so it is latched here and
		// picked up by the next FixedUpdate.
		if (Input.GetMouseButtonUp(0)) {
			tapPending = true;
			tapPosition = Input.mousePosition;
		}
	}

	public virtual void FixedUpdate () {
		RaycastHit hit;
		// The tap is cleared even when it is ignored, so taps during an animation or before the
		// board is ready are dropped, not queued.
		bool tapped = tapPending;
		tapPending = false;

		if (gameReady && inAnimation == false && tasRetourne <2) {
			if (tapped) {
				Ray ray = Camera.main.ScreenPointToRay(tapPosition);
				if (Physics.Raycast(ray,out hit, 100)) {
					// Mounds already lifted or paired have their renderer disabled, so they can't
					// be tapped again.
					if(hit.collider.gameObject.GetComponent<Renderer>().enabled==true){
						StartCoroutine(showObject(hit));
					}
				}
			}
		}
	}

	/// <summary>
	/// Pops the broken-shovel graphic, then empties spare shovel icons above nbCoupDispo. Trace: at
	/// 1 icon 2 empties; at 0 icons 1 and 2; at -1 icon 0 as well, and the game ends.
	/// </summary>
	public virtual IEnumerator updatePelle(){

		iTween.ScaleTo(pelleDie,iTween.Hash("x",PelleSize.x,"y",PelleSize.y,"easeType","EaseOutBounce","islocal",true,"time",0.6f));
		yield return new WaitForSeconds(0.4f);
		pelleDie.GetComponent<GUITexture>().texture = imgPelleCasse;
		playSound(3); //sound casse

		yield return new WaitForSeconds(1);
		pelleDie.transform.localScale = new Vector3(0,0,0);
		pelleDie.GetComponent<GUITexture>().texture = imgPelleNormal;

		for(int i = 0 ;i<3;i++){
			if(i>nbCoupDispo){
				listPelle[i].GetComponent<GUITexture>().texture = texturePelleVide;
				if(i==0){
					gameReady = false;
					createPopupEnd();
					break;
				}
			}
		}
	}
	
	public virtual IEnumerator showObject(RaycastHit col){

		inAnimation= true;
		// The collider's name is the cell key used in hashGrid.
		string id = col.collider.name;
		Vector3 posPelle=  col.collider.transform.position;
		posPelle.z = posPelle.z -0.5f;

		GameObject pelle =  Instantiate (animPelle, posPelle, Quaternion.identity);

		playSound(4);//sound tas anim
		GameObject myTas =  GameObject.Find(""+id);
		iTween.FadeTo(myTas,iTween.Hash("alpha",0,"easeType","linear","time",0.2f));
		// The disabled renderer marks this mound as open for the tap check in FixedUpdate.
		myTas.GetComponent<Renderer>().enabled = false;

		yield return new WaitForSeconds(0.21f);

		if(tasRetourne <1){

			name1 = (string)hashGrid[id];


			//check chaussure
			if(name1 == "chaussure"){
				yield return new WaitForSeconds(1);
				print("PERDU");
				nbCoupDispo--;
				tasRetourne =0;
				//update pelle

				yield return StartCoroutine(updatePelle());

				GameObject.Find(""+id).GetComponent<Renderer>().enabled = true;
				iTween.FadeTo(GameObject.Find(""+id),iTween.Hash("alpha",1,"easeType","linear","time",0.2f));

			}else{
				id1 =  ""+id;
				tasRetourne++;
			}

		}else{
			// Holding the counter at 2 blocks further taps until this reveal is resolved and it
			// returns to 0.
			tasRetourne = 2;


			name2 = (string)hashGrid[id];

			// A match leaves both mounds hidden and records the item for the end popup.
			if(name1 == name2){
				playSound(2); //sound win
				print("WIN");
				//cache les 2 tas : trouves

				yield return new WaitForSeconds(1);

				GameObject.Find(""+id).GetComponent<Renderer>().enabled = false;
				GameObject.Find(""+id1).GetComponent<Renderer>().enabled = false;


				arFound.Add(name1);

				currentCoup++;
				// arItem holds four pairs, so reaching 4 means the board is cleared.
				if(currentCoup >=4){
					print("GAME FINISH");
					gameReady= false;
					createPopupEnd();
				}
				tasRetourne=0;

			}else if(name1 == "chaussure" || name2 =="chaussure"){
				print("PERDU");
				//replace les tas

				yield return new WaitForSeconds(0.8f);
				GameObject.Find(""+id1).GetComponent<Renderer>().enabled = true;
				GameObject.Find(""+id).GetComponent<Renderer>().enabled = true;

				iTween.FadeTo(GameObject.Find(""+id),iTween.Hash("alpha",1,"easeType","linear","time",0.2f));
				iTween.FadeTo(GameObject.Find(""+id1),iTween.Hash("alpha",1,"easeType","linear","time",0.2f));

				yield return new WaitForSeconds(0.21f);
				nbCoupDispo -=1;
				tasRetourne=0;
				yield return StartCoroutine(updatePelle());

			}else{
				yield return new WaitForSeconds(0.8f);
				GameObject.Find(""+id1).GetComponent<Renderer>().enabled = true;
				GameObject.Find(""+id).GetComponent<Renderer>().enabled = true;
				
				iTween.FadeTo(GameObject.Find(""+id),iTween.Hash("alpha",1,"easeType","linear","time",0.2f));
				iTween.FadeTo(GameObject.Find(""+id1),iTween.Hash("alpha",1,"easeType","linear","time",0.2f));
				
				yield return new WaitForSeconds(0.21f);
				nbCoupDispo -=1;
				tasRetourne=0;
				yield return StartCoroutine(updatePelle());

			}

		}

		// inAnimation stays true until this pause ends, so taps are ignored until then.
		yield return new WaitForSeconds(0.2f);
		inAnimation= false;
	}

	/// <summary>
	/// Opens the result popup and passes the item name of each matched pair found so far.
	/// </summary>
	public virtual void createPopupEnd(){
		gameReady = false;

		GameObject container = Instantiate((GameObject)Resources.Load("prefabs/UI/popup_memory", typeof(GameObject)),new Vector3(0.5f,0.5f,10), Quaternion.identity);
		container.GetComponentInChildren<popupMemory>().Init(arFound.ToArray());
	}
}
