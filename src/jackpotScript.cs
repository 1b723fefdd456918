/*
 * Runs a three-reel slot minigame. A downward drag on the pull handle starts the reels, each later
 * click stops the next reel and snaps it to a slot angle, and a second after the third stop the
 * items under three colliderJack probes go to a result popup. angleRef, one slot's angle, is
 * derived in Start from tabItem and reused by parseTab for snapping. Money and diamond counts are
 * loaded from PlayerPrefs at start, shown in GUIText labels and saved back on each change.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class colliderJack : MonoBehaviour {

	/// <summary>
	/// Name of the last object this collider stayed in contact with; endGame parses it as an
	/// integer index into tabItem, so the touched objects must be named with numbers.
	/// </summary>
	public string nameCol;

	public virtual void OnCollisionStay(Collision col){
		if(nameCol != col.gameObject.name)
			nameCol =col.gameObject.name;
	}

}

[System.Serializable]
public class jackpotScript : MonoBehaviour {

	private localizationManager locaManager;

	//scripts
	private parameterManager paramManager;

	public GameObject doigt;
	//hashtables
	public Hashtable hashCasino;

	//variables
	public float speed0; 
	public float speed1;
	public float speed2;
	public GameObject[] jackpot;
	public string[] tabItem;
	private float angleRef;
	/// <summary>
	/// Index of the next reel a click stops: 0, 1, 2, then 3 starts endGame and becomes 4.
	/// </summary>
	private int id;
	private int idEnd0;
	private int idEnd1;
	private int idEnd2;

	private Vector3 v0;
	private Vector3 v1;
	private Vector3 v2;

	public colliderJack col1;
	public colliderJack col2;
	public colliderJack col3;

	public Camera myCam;

	//cash then diamonds
	public GUIText moneyText;
	private int money;

	public GUIText diamondText;
	private int diamond;

	//tire
	private float initTimerSwipe;
	private float timerSwipe;
	private float distanceSwipe;
	private Vector3 directionSwipe;
	private float velocitySwipe;
	private bool inSwipe;
	private Vector3 swipeStartPosition;
	private Vector3 swipeEndPosition;

	private bool launched;

	//info jackpot
	public TextMesh txtPieceInfo;
	public TextMesh txtBourseInfo;
	public TextMesh txtCoffreInfo;
	public TextMesh txtDiamondInfo;

	//sound
	public AudioClip[] tabSound;
	/// <summary>
	/// Interval in seconds between ticking sounds while any reel still spins.
	/// </summary>
	private float soudTime = 0.05f;
	private float initSoundTime;

	public virtual void Awake(){
		GameObject ag = GameObject.Find ("musicIntro");
		if (ag) {
			Destroy (ag);
		}
	}

	public virtual void playSound(int id){
		if(PlayerPrefs.GetInt("sound")>0){
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
		}
	}

	public virtual void Start () {
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));

		//scripts
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));

		hashCasino = paramManager.hashCasino;
		txtPieceInfo.text = "+"+hashCasino["gainPiece"];
		txtBourseInfo.text = "+"+hashCasino["gainBourse"];
		txtCoffreInfo.text = "+"+hashCasino["gainCoffre"];
		txtDiamondInfo.text = "+"+hashCasino["gainDiamond"];

		// Angle covered by one item on a reel; with 8 items each slot spans 45 degrees.
		angleRef = 360f/tabItem.Length;

		// Random.Range with ints excludes the upper bound, so each start slot lies between 1 and
		// tabItem.Length-2; with 8 items that is 1 to 6.
		int num1 = Random.Range(1,tabItem.Length-1);
		int num2 = Random.Range(1,tabItem.Length-1);
		int num3 = Random.Range(1,tabItem.Length-1);

		v0 = new Vector3 (angleRef*num1,0,0);
		v1 =new Vector3 (angleRef*num2,0,0);
		v2 =new Vector3 (angleRef*num3,0,0);
		jackpot[0].transform.localEulerAngles = v0;
		jackpot[1].transform.localEulerAngles = v1;
		jackpot[2].transform.localEulerAngles = v2;

		//cash
		setMoney(PlayerPrefs.GetInt("money"),true);
		setDiamond(PlayerPrefs.GetInt("diamond"));

		if(PlayerPrefs.GetInt("sound")>0){
			GameObject music = Instantiate ((GameObject)Resources.Load ("Prefabs/musicMinigame", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			music.name="musicMinigame";
		}
	}

	public virtual void Update () {
		RaycastHit hit;
		float pos_0 = 0;
		float pos_1 = 0;
		float pos_2 = 0;

		if (launched == false) {
			if (Input.GetMouseButtonDown(0)) {
				Ray ray = myCam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit, 100)) {
					string nameObj =hit.collider.gameObject.name;
					print(nameObj);

					if(nameObj =="tirette"){
						// Only the screen y is used; x is pinned to 0 so the swipe is compared
						// vertically.
						swipeStartPosition= myCam.ScreenToWorldPoint(new Vector3 (0, Input.mousePosition.y,0));
						inSwipe =true;
					}
				}
			}
			else if (Input.GetMouseButtonUp(0)){
				if (inSwipe ==true) {

					timerSwipe = Time.time - initTimerSwipe;
					swipeEndPosition = myCam.ScreenToWorldPoint(new Vector3 (0, Input.mousePosition.y, 0));

					// Only a release below the press point launches; an upward drag or a press off
					// the handle just leaves inSwipe reset to false.
					if(swipeStartPosition.y >  swipeEndPosition.y){
						launched =true;
						GameObject.Find("tirette").SendMessage("play");
						doigt.GetComponent<Renderer>().enabled=true;

						initSoundTime = Time.time;
						playSound(2);
					}
				}
				inSwipe =false;
			}

		} else {
			if (Input.GetMouseButtonDown(0)) {
				// Each click stops one reel in order: read its current angle, snap it through
				// parseTab and set its speed to 0 so the Rotate calls below leave it still.
				if(id ==0){
					doigt.GetComponent<Renderer>().enabled=false;
					pos_0 = jackpot [0].transform.localEulerAngles.x;
					idEnd0 = parseTab(pos_0,0);
					speed0=0;
					id=1;
				}else if(id ==1){
					pos_1 = jackpot [1].transform.localEulerAngles.x;
					idEnd1 = parseTab(pos_1,1);
					speed1 =0;
					id=2;
				}else if(id ==2){
					pos_2 = jackpot [2].transform.localEulerAngles.x;
					idEnd2 = parseTab(pos_2,2);
					speed2 = 0;
					id=3;
				}
			}

			// Moving id on to 4 keeps endGame from being started again on later frames.
			if(id ==3){
				StartCoroutine(endGame());
				id=4;
			}
			// Stopped reels have speed 0, so only reels still running turn, at speed degrees per
			// second about the local x axis.
			jackpot[0].transform.Rotate(-Vector3.right*Time.deltaTime*speed0);
			jackpot[1].transform.Rotate(-Vector3.right*Time.deltaTime*speed1);
			jackpot[2].transform.Rotate(-Vector3.right*Time.deltaTime*speed2);

			if(Time.time-initSoundTime > soudTime && id<3 ){
				playSound(0);
				initSoundTime = Time.time;
			}
		}
	}
	
	public virtual IEnumerator endGame(){
		// Waits past the 0.3 s snap tweens started in parseTab so the probes report the final
		// items.
		yield return new WaitForSeconds(1);
		int id0 = UnityScript.Lang.UnityBuiltins.parseInt(col1.nameCol);
		int id1 = UnityScript.Lang.UnityBuiltins.parseInt(col2.nameCol);
		int id2 = UnityScript.Lang.UnityBuiltins.parseInt(col3.nameCol);

		launched = false;
		print(tabItem[id0]+"  "+tabItem[id1]+"  "+tabItem[id2]);

		GameObject popup = Instantiate((GameObject)Resources.Load("prefabs/UI/popup_jackpot", typeof(GameObject)),new Vector3(0.5f,0.5f,10), Quaternion.identity);
		popupJackpot scPopup = (popupJackpot)popup.GetComponent(typeof(popupJackpot));
		object[] arResult = new object[]{tabItem[id0],tabItem[id1],tabItem[id2]};
		StartCoroutine(scPopup.init(arResult));
	}
	
	/// <summary>
	/// Rounds an angle up to the next slot boundary and tweens the reel there. With 8 items
	/// (angleRef 45): 100 lies in [90,135), so i is 2, the result is 3 and the reel snaps to 135;
	/// 320 is at least 315, so the result is 0 and the reel snaps to 0.
	/// </summary>
	public virtual int parseTab(float myPos, int id){
		int tempRes = 0 ;
		for(int i=0; i<tabItem.Length-1; i++){
			if(myPos >= angleRef*i && myPos < angleRef*(i+1)){
				tempRes = i+1;
				break;
			}else if(myPos >= angleRef*(tabItem.Length-1)){
				tempRes=0;
				break;
			}
		}
		iTween.RotateTo(jackpot[id],iTween.Hash("x",(angleRef*tempRes),"easeType","EaseOutSine","time",0.3f));
		return tempRes;
	}

	public virtual string setDiamond(int howMany) {
		diamond += howMany;
		if(diamond <0){
			diamond =0;
		}

		string txt = diamond+"";

		//update text
		diamondText.GetComponent<GUIText>().text = txt;
		// Every child GUIText gets the same text as the label itself.
		foreach (Transform child in diamondText.transform) {
			child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("diamond",diamond);
		return "done";
	}

	//cash
	public virtual string setMoney(int howMany ,bool init) {
		// Outside init, a spend larger than the balance is refused and leaves money as it was.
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

	/// <summary>
	/// Inserts thousands separators for 4 to 7 digit strings: "12345" becomes "12,345", and
	/// "1234567" gets a comma at 1 and then at 5, giving "1,234,567". Other lengths come back
	/// unchanged.
	/// </summary>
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
}
