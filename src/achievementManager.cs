/*
 * Loads achievement, mission and challenge definitions from one XML text into Hashtables of
 * per-item attribute tables, and keeps each item's progress in PlayerPrefs under the item's
 * codename. Start gets the text from a download or the bundled resource. It then fills
 * achievements through getAllList, starts the getAllMissions coroutine, and fills challenges
 * through getAllChallenges. Missions keep a short list of active codenames: selectMission refills
 * it, setMissionProgress advances it, and both notify the missionSystem object. Achievement
 * unlocks show a sliding popup one at a time; unlocks that arrive while a popup is showing are
 * queued and replayed by awaitList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class achievementManager : MonoBehaviour
{
	/// <summary>
	/// When true and the network is reachable, Start downloads the XML instead of loading the
	/// bundled copy.
	/// </summary>
	public bool getDataOnline = false;
	private localizationManager locaManager;
	private gameCenter GC;
	private googlePlayInfo GP;

	private XMLParser parser;
	private string achievementData;
	private GameObject popupAchievement;
	/// <summary>
	/// True while an unlock popup is on screen; any unlock requested meanwhile goes to
	/// arAchievementAwaiting.
	/// </summary>
	private bool inAction = false;
	/// <summary>
	/// Codenames waiting for the current popup to finish, handled first-in first-out by awaitList.
	/// </summary>
	private List<string> arAchievementAwaiting = new List<string>();
	
	public GameObject achievementBloc;
	/// <summary>
	/// Achievement attribute tables keyed by codename; hashAchievementId holds the same table
	/// objects keyed by the strings "0" to "nb-1".
	/// </summary>
	public Hashtable hashAchievement = new Hashtable();
	private Hashtable hashAchievementId = new Hashtable();
	private int achievementList_length;
	private string txtPopupAchievement;
	public string txtCollecter;
	
	/// <summary>
	/// Mission tables keyed by codename; hashMissionId holds the same tables keyed by file index as
	/// a string.
	/// </summary>
	private Hashtable hashMission = new Hashtable();
	private Hashtable hashMissionId = new Hashtable();
	private int missiontList_length;
	/// <summary>
	/// Codenames of the missions currently offered, at most three after getAllMissions,
	/// SetActiveMission or selectMission.
	/// </summary>
	private List<string> activeMission = new List<string>();
	public AudioClip soundAchievementDone;
	public AudioClip soundMissionDone;
	/// <summary>
	/// Persisted under "nbAchievementDone" and compared against the analytics milestones in
	/// setAchievement.
	/// </summary>
	private int nbAchievementDone;

	private int challengeList_length;
	/// <summary>
	/// Per-level challenge tables, each keyed "0", "1", ... in file order within that level;
	/// hashAllChallenge keys the same tables by codename.
	/// </summary>
	private Hashtable hashChallengeLVL1 = new Hashtable();
	private Hashtable hashChallengeLVL2 = new Hashtable();
	private Hashtable hashChallengeLVL3 = new Hashtable();
	private Hashtable hashAllChallenge = new Hashtable();


	/// <summary>
	/// Keeps the manager across scene loads, so its tables and active missions persist.
	/// </summary>
	public void Awake () {
		DontDestroyOnLoad( gameObject );
		
	}
	
	/// <summary>
	/// Runs as a coroutine so it can wait for the download. It expects scene objects named
	/// gamecenter, googlePlay and localizationManager; GetComponent on a null Find result throws.
	/// </summary>
	public IEnumerator Start () {
		
		nbAchievementDone = PlayerPrefs.GetInt("nbAchievementDone");
		
		GC = (gameCenter) GameObject.Find( "gamecenter" ).GetComponent(typeof(gameCenter));
		GP = (googlePlayInfo) GameObject.Find( "googlePlay" ).GetComponent(typeof(googlePlayInfo));
		
		GameObject obLocaManager = GameObject.Find("localizationManager");
		locaManager = (localizationManager) obLocaManager.GetComponent(typeof(localizationManager));
	

		
		// Falls back to the bundled resource when online loading is off, there is no network or the
		// download fails.
		if(getDataOnline && Application.internetReachability != NetworkReachability.NotReachable){
			WWW onlineParameter = new WWW("http://www.studio.example/files/monkey/LearnToFlyTemp/achievements.xml");
			yield return onlineParameter;
			achievementData = onlineParameter.text;
			if(!string.IsNullOrEmpty(onlineParameter.error) || string.IsNullOrEmpty(achievementData)){
				TextAsset parameters = (TextAsset)Resources.Load( "XML/achievements" , typeof(TextAsset) );
				achievementData = parameters.text;
			}
		}
		else
		{
			TextAsset parameters = (TextAsset)Resources.Load( "XML/achievements" , typeof(TextAsset) );
			achievementData = parameters.text;
		}
		
		// The parser has to exist before the three loaders, because each of them parses
		// achievementData again.
		parser = new XMLParser();
		
		getAllList();
		// The coroutine runs synchronously only until its first yield, so it has cleared the
		// mission tables but fills them at end of frame, after getAllChallenges has finished.
		StartCoroutine( getAllMissions() );
		
		getAllChallenges();
		
	}
	
	/// <summary>
	/// Reads each challenges item into an attribute table and files it twice: under a running index
	/// in its level's table, and under its codename in hashAllChallenge. Items whose level is not
	/// 1, 2 or 3 go only into hashAllChallenge. Nothing is cleared here, so a repeated call or a
	/// duplicate codename reaches Hashtable.Add with an existing key and throws.
	/// </summary>
	public void getAllChallenges(){
		
		int tmpIndexLVL1 = 0;
		int tmpIndexLVL2 = 0;
		int tmpIndexLVL3 = 0;
		
		XMLNode nodeParams = parser.Parse(achievementData);
		string nbStr =	nodeParams.GetValue("challenges>0>@nb");
		int nb = int.Parse( nbStr );
		challengeList_length = nb;
		for(int i = 0; i < nb; i++){
			Hashtable attributeHash = new Hashtable();
			string codeName = nodeParams.GetValue("challenges>0>item>"+i+">@codename");
			int price = int.Parse( nodeParams.GetValue("challenges>0>item>"+i+">@price") );
			int credit = int.Parse( nodeParams.GetValue("challenges>0>item>"+i+">@credit") );
			int level = int.Parse( nodeParams.GetValue("challenges>0>item>"+i+">@level") );
			string isDiamond = nodeParams.GetValue("challenges>0>item>"+i+">@isDiamond");
			
			string mission1 = nodeParams.GetValue("challenges>0>item>"+i+">@mission1");
			int propertyValue1 = (int) int.Parse( nodeParams.GetValue("challenges>0>item>"+i+">@property_value1") );
			string text1 = locaManager.getTextLocalized( nodeParams.GetValue("challenges>0>item>"+i+">@text1") );
			
			string mission2 = nodeParams.GetValue("challenges>0>item>"+i+">@mission2");
			int propertyValue2 = (int) int.Parse( nodeParams.GetValue("challenges>0>item>"+i+">@property_value2") );
			string text2 = locaManager.getTextLocalized( nodeParams.GetValue("challenges>0>item>"+i+">@text2") );
			
			// A destruction mission carries its target in the codename and needs a count of 1. For
			// example, mission1 "destruction" with property_value1 3 becomes "destruction3" with
			// propertyValue1 1.
			if(mission1 == "destruction")
			{
				mission1 = "destruction"+propertyValue1;
				propertyValue1 = 1;
			}
			
			if(mission2 == "destruction")
			{
				mission2 = "destruction"+propertyValue2;
				propertyValue2 = 1;
			}

			
			attributeHash.Add( "codeName" , codeName );
			attributeHash.Add( "price" , price );
			attributeHash.Add( "level" , level );
			attributeHash.Add( "isDiamond" , isDiamond );
			attributeHash.Add( "credit" , credit );
			
			attributeHash.Add( "mission1" , mission1 );
			attributeHash.Add( "propertyValue1" , propertyValue1 );
			// The texts are stored under "texte1" and "texte2", so readers must use those keys.
			attributeHash.Add( "texte1" , text1 );
			
			attributeHash.Add( "mission2" , mission2 );
			attributeHash.Add( "propertyValue2" , propertyValue2 );
			attributeHash.Add( "texte2" , text2 );
			
			// Done when the codename's stored int is at least 1; a missing key reads 0 and counts
			// as not done.
			if(PlayerPrefs.GetInt( codeName ) >= 1)
				attributeHash.Add( "done" , true );
			else
				attributeHash.Add( "done" , false );

			
			if(level == 1){
				hashChallengeLVL1.Add( ""+tmpIndexLVL1, attributeHash );
				tmpIndexLVL1 ++;
			}
			else if(level == 2){
				hashChallengeLVL2.Add( ""+tmpIndexLVL2, attributeHash );
				tmpIndexLVL2 ++;
			}
			else if(level == 3){
				hashChallengeLVL3.Add( ""+tmpIndexLVL3, attributeHash );
				tmpIndexLVL3 ++;
			}

			
			hashAllChallenge.Add( codeName, attributeHash );
					
		}
		
	}
	
	/// <summary>
	/// Returns the table of the challenge saved in "challengeToDo". It returns null when that
	/// codename is shorter than three characters or is not a key of hashAllChallenge.
	/// </summary>
	public Hashtable getActiveChallenge(){
		string challengeDo = PlayerPrefs.GetString( "challengeToDo" );
		if(challengeDo.Length > 2)
		{
			Hashtable tempHash = (Hashtable) hashAllChallenge[challengeDo];
			return tempHash;
		}
		
		return null;

	}

	
	/// <summary>
	/// Returns the pending challenge if one is kept. Otherwise it picks a random undone challenge
	/// of the given difficulty, saves its codename in "challengeToDo" and returns it, or returns
	/// null if all are done. Codenames of five or more characters count as pending.
	/// </summary>
	public Hashtable getChallenge( int difficulty ){
		
		int tmpIndex = 0;
		
		string challengeDo = PlayerPrefs.GetString( "challengeToDo" );
		
		System.DateTime d = new System.DateTime();
		
		// Only the day of the month is compared; for example, the 5th of one month matches the 5th
		// of the next.
		int dayDate = System.DateTime.Now.Day;
		int dayChallenge = PlayerPrefs.GetInt( "challengeDay" );
		
		// On a new day, an undone pending challenge is dropped and "challengeActif" is reset. A
		// done one is still returned below.
		if(dayDate != dayChallenge && challengeDo.Length > 4 && PlayerPrefs.GetInt(challengeDo) == 0){
			PlayerPrefs.SetString( "challengeToDo" , "" );
			PlayerPrefs.SetInt( "challengeActif" , 0 );
			PlayerPrefs.SetInt( "challengeDay" , dayDate );
			challengeDo = "";
		}
		
		if( challengeDo.Length > 4 ){
			return (Hashtable) hashAllChallenge[challengeDo];
		}else{
			if(dayDate != dayChallenge){
				PlayerPrefs.SetInt( "challengeDay" , dayDate );
			}				
		}
		
		
		Hashtable tempHash = null;
		// The difficulty must be 1, 2 or 3; any other value leaves tempHash null, and
		// tempHash.Count then throws.
		if( difficulty == 1 ){
			tempHash = hashChallengeLVL1;
		}else if( difficulty == 2 ){
			tempHash = hashChallengeLVL2;
		}else if( difficulty == 3 ){
			tempHash = hashChallengeLVL3;
		}
		
		// Copies the undone items under fresh contiguous keys, so a random index maps straight to
		// a key. For example, undone items at level keys "0" and "2" become "0" and "1".
		Hashtable challengeCatHash = new Hashtable();
		
		
		// Relies on the level keys running from "0" to "Count-1" without gaps, as getAllChallenges
		// assigns them.
		for(int i = 0; i < tempHash.Count; i++){
			Hashtable ht = (Hashtable) tempHash[ ""+i ];
			bool done = (bool) ht["done"];
			if( !done ){
				challengeCatHash.Add( tmpIndex + "" , ht );
				tmpIndex ++;
			}
		}
		
		
		if(challengeCatHash.Count >= 1){
			
			// The int overload of Random.Range excludes the upper bound, so rdm always names an
			// existing key.
			int rdm = Random.Range(0, challengeCatHash.Count);
			Hashtable tmpHashChallenge = (Hashtable) challengeCatHash[rdm + ""];
			
						
			PlayerPrefs.SetString( "challengeToDo" , (string) tmpHashChallenge["codeName"] );
			print( tmpHashChallenge["codeName"] );
			return tmpHashChallenge;
		}
			
				
				
		return null;

	}

	
	/// <summary>
	/// Clears both mission tables before waiting, so the tables stay empty until end of frame, when
	/// they are rebuilt and the active list is chosen.
	/// </summary>
	public IEnumerator getAllMissions(){
		
		hashMission.Clear();
		hashMissionId.Clear();
		yield return new WaitForEndOfFrame();
		
		XMLNode nodeParams = parser.Parse(achievementData);
		string nbStr =	nodeParams.GetValue("missions>0>@nb");
		int nb = int.Parse( nbStr );
		missiontList_length = nb;
		
		// Takes undone missions in file order, at most three. Once more than nb-3 missions are
		// done, the cap becomes nb minus the number done so far. For example, with nb 5 and the
		// last three done, the first two missions are taken and the third done item lowers the cap
		// to 2.
		int activeMissionInt = 0;
		int activeMissionInt2 = 3;
		int technicalInt = 0;
		List<string> actmission = new List<string>();
		
		for(int i = 0; i < nb; i++){
			Hashtable attributeHash = new Hashtable();
			string codeName = nodeParams.GetValue("missions>0>item>"+i+">@codename");
			string credit = nodeParams.GetValue("missions>0>item>"+i+">@credit");
			string propertyValue = nodeParams.GetValue("missions>0>item>"+i+">@property_value");
			string texte = locaManager.getTextLocalized( nodeParams.GetValue("missions>0>item>"+i+">_text") );
			int propV = (int) int.Parse( propertyValue );
			
			attributeHash.Add( "codeName" , codeName );
			attributeHash.Add( "credit" , int.Parse( credit ) );
			attributeHash.Add( "propertyValue" , propV );
			attributeHash.Add( "texte" , texte );
			
			// A mission is done once its stored count reaches property_value; a missing key reads
			// 0, so a target of 0 counts as done.
			if(PlayerPrefs.GetInt( codeName ) >= propV){
				attributeHash.Add( "done" , true );
				technicalInt ++;
				if( technicalInt > (nb-3) && technicalInt <= nb)
				{
					activeMissionInt2 = nb - technicalInt;
				}
			}
			else{
				attributeHash.Add( "done" , false );
				
				if(activeMissionInt < activeMissionInt2){
					actmission.Add( codeName );
					activeMissionInt ++;
				}
			}
			
			hashMission.Add( codeName, attributeHash );
			hashMissionId.Add( ""+i, attributeHash );
		}
		
		string strActiveMission = PlayerPrefs.GetString( "activeMission");
		
		activeMission = actmission; 
		
	}
	
	/// <summary>
	/// Recomputes the active list with the same rule as getAllMissions, from a fresh parse and the
	/// current PlayerPrefs, without touching hashMission.
	/// </summary>
	public void SetActiveMission () {
		
		XMLNode nodeParams = parser.Parse(achievementData);
		string nbStr =	nodeParams.GetValue("missions>0>@nb");
		int nb = int.Parse( nbStr );
		
		int activeMissionInt = 0;
		int activeMissionInt2 = 3;
		int technicalInt = 0;
		List<string> actmission = new List<string>();
		
		for(int i = 0; i < nb; i++){
			string codeName = nodeParams.GetValue("missions>0>item>"+i+">@codename");
			string credit = nodeParams.GetValue("missions>0>item>"+i+">@credit");
			string propertyValue = nodeParams.GetValue("missions>0>item>"+i+">@property_value");
			int propV = (int) int.Parse( propertyValue );
			
			if(PlayerPrefs.GetInt( codeName ) >= propV){
				technicalInt ++;
				if( technicalInt > (nb-3) && technicalInt <= nb)
				{
					activeMissionInt2 = nb - technicalInt;
				}
			}
			else{
				if(activeMissionInt < activeMissionInt2){
					actmission.Add( codeName );
					activeMissionInt ++;
				}
			}
			
		}

		
		activeMission = actmission;
		
	}
	
	/// <summary>
	/// Removes active missions whose stored count has reached the target. It then tops the list up
	/// to three with undone missions in file order, skipping any already active. The list is saved
	/// comma-joined under "activeMission" and missionSystem is sent setMission(false). hashMission
	/// must already be filled by getAllMissions.
	/// </summary>
	public void selectMission(){
		
		int compt = 0;
		bool same = false;
		List<string> mission0 = new List<string>();

		
		for(int i = 0; i < activeMission.Count; i++)
		{
			int tmpVar = PlayerPrefs.GetInt( activeMission[i] );
			Hashtable h = (Hashtable) hashMission[ activeMission[i] ];
			// propertyValue is a boxed int; concatenating it with "" and parsing turns it back
			// into an int.
			int pV = (int) int.Parse(  h["propertyValue"] + "" );	
			
			if( tmpVar >= pV ){
			}else
			{
				mission0.Add( activeMission[i] );
			}
		}
		
		activeMission = mission0;
		
		
		int lengthHash = hashMission.Count;
		// For example, if two of three active missions are finished, nbToAdd is 2 and the scan
		// stops after two new undone missions. If fewer remain, the list stays shorter.
		int nbToAdd = 3 - activeMission.Count;
		if( nbToAdd > 0 )
		{
			for(int i = 0; i < lengthHash; i++)
			{
				Hashtable h = (Hashtable) hashMissionId[""+i];
				string codeName = (string) h["codeName"];
				int pV = (int) int.Parse(  h["propertyValue"] + "" );
				
				if( PlayerPrefs.GetInt( codeName ) < pV )
				{
					same = false;
					
					for(int j = 0; j < activeMission.Count; j++){
						if( codeName == activeMission[j] )
						{
							same = true;
						}
					}
					
					if(!same)
					{
						activeMission.Add( codeName );
						compt ++;
					}
					
					if(compt == nbToAdd )
						break;
				}		
			}
		}
		
		PlayerPrefs.SetString( "activeMission", ObjectsTools.Join(activeMission, ",") );
		Debug.LogError( "This my error!!! " + PlayerPrefs.GetString( "activeMission") );
		GameObject missionSystem = GameObject.Find( "missionSystem" );
		missionSystem.SendMessage( "setMission" , false);
	}
	
	/// <summary>
	/// Returns the active missions' tables under the keys "mission0", "mission1", ... in
	/// activeMission order.
	/// </summary>
	public Hashtable getMission(){
		
		Hashtable h = new Hashtable();
		
		for(int i = 0; i < activeMission.Count ; i++){
			h.Add( "mission"+i , hashMission[ activeMission[i] ] );
		}

		return h;
		
	}
	
	/// <summary>
	/// Returns a new list, so changes to it don't alter activeMission.
	/// </summary>
	public List<string> getMissionCodename(){

		List<string> h = new List<string>();
		
		for(int i = 0; i < activeMission.Count ; i++){
			h.Add( activeMission[i] );
		}

		return h;
		
	}
	
	/// <summary>
	/// Loads the popup and collector texts, then one attribute table per achievement, stored both
	/// by codename and by index. Names and descriptions go through textSplitter. The tables are
	/// never cleared, so a second call reaches duplicate keys and Add throws.
	/// </summary>
	public void getAllList(){
		
		XMLNode nodeParams = parser.Parse(achievementData);
		string nbStr =	nodeParams.GetValue("achievements>0>@nb");
		
		txtPopupAchievement = locaManager.getTextLocalized( nodeParams.GetValue("achievements>0>@txtPopupAchievementIG") );
		txtCollecter = locaManager.getTextLocalized( nodeParams.GetValue("achievements>0>@txtCollecter") );
		
		int nb = int.Parse( nbStr );
		achievementList_length = nb;
		for(int i = 0; i < nb; i++){
			Hashtable attributeHash = new Hashtable();
			string codeName = nodeParams.GetValue("achievements>0>item>"+i+">@codename");
			string isDiamond = nodeParams.GetValue("achievements>0>item>"+i+">@diamond");
			string name = textSplitter( locaManager.getTextLocalized( nodeParams.GetValue("achievements>0>item>"+i+">@name") ) );
			string credit = nodeParams.GetValue("achievements>0>item>"+i+">@credit");
			string propertyValue = nodeParams.GetValue("achievements>0>item>"+i+">@property_value");
			string texte = textSplitter( locaManager.getTextLocalized( nodeParams.GetValue("achievements>0>item>"+i+">_text") ) );
			string perkID = nodeParams.GetValue("achievements>0>item>"+i+">@perkID");
			string google_id = nodeParams.GetValue("achievements>0>item>"+i+">@google_id");
			
			
			attributeHash.Add( "codeName" , codeName );
			attributeHash.Add( "name" , name );
			// credit and propertyValue are stored as ints; every other field, including "diamond",
			// stays the raw string.
			attributeHash.Add( "credit" , int.Parse( credit ) );
			attributeHash.Add( "propertyValue" , int.Parse( propertyValue ) );
			attributeHash.Add( "diamond" , isDiamond );
			attributeHash.Add( "texte" , texte );
			attributeHash.Add( "perkID" , perkID );
			attributeHash.Add( "google_id" , google_id );
			
			hashAchievement.Add( codeName, attributeHash );
			hashAchievementId.Add( ""+i, attributeHash );
			
		}
		
	}
	

	
	/// <summary>
	/// Counts achievements whose stored value is exactly 1, which is the value setAchievement
	/// writes on unlock; a value such as 2 is not counted. The count is capped at 99, so 120
	/// matches return 99.
	/// </summary>
	public int checkUnclaimAchievement(){
		int i;
		int counter = 0;
		
		for(i = 0; i < hashAchievementId.Count ; i++)
		{
			Hashtable h = (Hashtable) hashAchievementId[""+i];
			string codeName = (string) h["codeName"];
			
			if( PlayerPrefs.GetInt( (string) h["codeName"] ) == 1)
			{
				counter ++;
			}
		}
		
		if(counter > 99)
			counter = 99;
		
		return counter;
	}
	
	
	/// <summary>
	/// Adds one to the stored count of an active mission and ignores types not in activeMission. A
	/// count already at or past the target is clamped to it, and the done sound plays only if it
	/// was above the target. Both branches send setMission(true) to missionSystem.
	/// </summary>
	public void setMissionProgress( string type ){
		
		bool find = false;
		float progress = 0.0f;
		
		for(int i = 0; i < activeMission.Count ; i++)
		{
			if(type == activeMission[i])
			{
				find = true;
			}
		}
		
		if(find){
			
			Hashtable h = (Hashtable) hashMission[ type ];
			// The direct unbox works because getAllMissions stores propertyValue as an int.
			int requiredValue = (int) h["propertyValue"];
			
			int tmpVar = PlayerPrefs.GetInt( type );
			
			GameObject missionSystem = GameObject.Find( "missionSystem" );
			
			if( tmpVar < requiredValue ){
	
				tmpVar ++;
				PlayerPrefs.SetInt( type , tmpVar );
				progress = 100 / requiredValue * tmpVar;
				missionSystem.SendMessage( "setMission" , true);
	
				
			}
			else
			{
				if(PlayerPrefs.GetInt(type) != requiredValue){
					GetComponent<AudioSource>().PlayOneShot(soundMissionDone);
				}
					
				PlayerPrefs.SetInt( type , requiredValue );
				missionSystem.SendMessage( "setMission" , true);
			}
			
			
			
		}
	}
	
	/// <summary>
	/// Works like setMissionProgress but adds ar[1] to codename ar[0], taking one object array as
	/// SendMessage's single argument. The sum is stored unclamped: a count of 8 with target 10 plus
	/// 5 stores 13, and the next call clamps it to 10 and plays the sound.
	/// </summary>
	public void setMissionProgress2( object[] ar ){
		
		bool find = false;
		float progress = 0.0f;
		string codename = (string) ar[0];
		// The unbox needs an exact boxed int; a boxed long or float throws InvalidCastException.
		int amount = (int) ar[1];
		
		for(int i = 0; i < activeMission.Count ; i++)
		{
			if(codename == activeMission[i])
			{
				find = true;
			}
		}
		
		if(find){
			
			Hashtable h = (Hashtable) hashMission[ codename ];
			int requiredValue = (int) h["propertyValue"];
			
			int tmpVar = PlayerPrefs.GetInt( codename );
			
			GameObject missionSystem = GameObject.Find( "missionSystem" );
			
			if( tmpVar < requiredValue ){
	
				tmpVar += amount;
				PlayerPrefs.SetInt( codename , tmpVar );
				progress = 100 / requiredValue * tmpVar;
				missionSystem.SendMessage( "setMission" , true);
	
				
			}
			else
			{
				if(PlayerPrefs.GetInt(codename) != requiredValue)
					GetComponent<AudioSource>().PlayOneShot(soundMissionDone);
					
				PlayerPrefs.SetInt( codename , requiredValue );
				missionSystem.SendMessage( "setMission" , true);
			}
			
			
			
		}
	}

	
	/// <summary>
	/// Coroutine for StartCoroutine. It unlocks an achievement once: it stores 1, plays the sound,
	/// shows a popup, reports 100 progress to Google Play when signed in and sends analytics
	/// milestones. It does nothing while "equipmentRent" is 1 or if the achievement is already
	/// unlocked.
	/// </summary>
	public IEnumerator setAchievement( string type ){

		if(PlayerPrefs.GetInt("equipmentRent") == 1)
			yield break;
			
		
		if(PlayerPrefs.GetInt( type ) < 1)
		{
			if(!inAction)
			{
				inAction = true;

				// Marking the achievement first makes repeat calls during the popup stop at the
				// check above.
				PlayerPrefs.SetInt( type , 1 );
				
				// type must be a codename in hashAchievement; otherwise myHash is null and the
				// next line throws.
				Hashtable myHash = (Hashtable) hashAchievement[type];
				string name = (string) myHash[ "name" ];
				string perkID = (string) myHash[ "perkID" ];
				string google_id = (string) myHash[ "google_id" ];
				
				GetComponent<AudioSource>().PlayOneShot( soundAchievementDone );
				
				// compteur achievements done //
				nbAchievementDone ++;
				
				popupAchievement = Instantiate( achievementBloc, new Vector3(-0.5f, 0.16f, 0.0f), Quaternion.identity ) as GameObject;
				popupAchievement.name = "popupAchievement";
				
				// Fills the title and txt texts and removes the bkgPerk child. Destroy is deferred
				// to the end of the frame, so it does not disturb this loop.
				foreach (Transform child in popupAchievement.transform)
				{
					
					
					if(child.name == "title"){
						child.GetComponent<GUIText>().text = name;
					}
					else if(child.name == "txt")
					{
						child.GetComponent<GUIText>().text = txtPopupAchievement;
					}
					else if(child.name == "bkgPerk"){
					
						
						Destroy( child.gameObject );
					}
				}
				
				// ENVOI GOOGLE ACHIEVEMENT
				if(GP.authenticated ){
				
						Hashtable myHash2 = new Hashtable();
					
					
						myHash2.Add( "id" , google_id );
						myHash2.Add( "progress" , 100 );
						
						GameObject.Find( "googlePlay" ).SendMessage( "ReportProgressGoogle" , myHash2 );
				}
				
				
				// envoi informations unity analytics
				if(nbAchievementDone == 1)
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "1_achievement_done" );
				if(nbAchievementDone == 5)
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "5_achievement_done" );
				if(nbAchievementDone == 10)
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "10_achievement_done" );
				if(nbAchievementDone == 20)
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "20_achievement_done" );
				if(nbAchievementDone == 30)
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "30_achievement_done" );
				if(nbAchievementDone == 40)
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "40_achievement_done" );
					
					
				if(type == "destruction1")
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "element_1_destroyed" );
				if(type == "destruction2")
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "element_2_destroyed" );
				if(type == "destruction3")
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "element_3_destroyed" );
				if(type == "destruction4")
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "element_4_destroyed" );
				if(type == "destruction5")
					GameObject.Find( "unityAnalytics" ).SendMessage( "customEvent" , "element_5_destroyed" );
					
					
				

				PlayerPrefs.SetInt( "nbAchievementDone" , nbAchievementDone );
				
				
				iTween.MoveTo( popupAchievement, iTween.Hash( "x", 0, "easeType", "easeOutSine", "time", 0.2f ) );
				// The 0.2 s slide-in falls inside the 2.5 s wait, and the 0.2 s slide-out falls
				// inside the 0.3 s wait.
				yield return new WaitForSeconds(2.5f);
				iTween.MoveTo( popupAchievement, iTween.Hash( "x", -0.6f, "easeType", "linear", "time", 0.2f ) );
				yield return new WaitForSeconds(0.3f);
				// Cleared before awaitList so that the next queued unlock can show its own popup.
				inAction = false;
				
				Destroy( popupAchievement );
				
				awaitList();
			}
			else
			{
				// Duplicates can be queued; awaitList drops any that are already unlocked.
				arAchievementAwaiting.Add( type );
				
			}
		}
	}
	
	/// <summary>
	/// Starts the next queued unlock, skipping entries unlocked meanwhile; it begins before
	/// removal, but runs synchronously up to its first yield.
	/// </summary>
	public void awaitList(){
		while( arAchievementAwaiting.Count > 0 && PlayerPrefs.GetInt( arAchievementAwaiting[0] ) >= 1 )
			arAchievementAwaiting.RemoveAt( 0 );
		if( arAchievementAwaiting.Count > 0 )
		{
			StartCoroutine(setAchievement( arAchievementAwaiting[0] ) );
			arAchievementAwaiting.RemoveAt( 0 );
		}
	}

	public int getAchievementList_length(){
		return achievementList_length;
	}
	
	/// <summary>
	/// Returns the index-keyed table, not the codename-keyed hashAchievement.
	/// </summary>
	public Hashtable getHashAchievement(){
		return hashAchievementId;
	}
	
	/// <summary>
	/// Returns the index-keyed mission table, with keys "0" to "nb-1".
	/// </summary>
	public Hashtable getHashMission(){
		return hashMissionId;
	}
	
	/// <summary>
	/// Turns each '|' into a line break, so "Fly|far" becomes "Fly\nfar"; text without '|' is
	/// returned unchanged. t must not be null.
	/// </summary>
	public string textSplitter( string t ){
		string[] ar = t.Split("|"[0]);
		string text = null;
	
	
	
		if( ar.Length > 1 ){
			for(int i = 0 ; i < ar.Length; i ++){
				string tm = (string) ar[i];
				if(i > 0)
					text = text + "\n" + tm;
				else
					text = text + tm;
			}
			
			return text;
		}
		
		return t;
		
		
	}
	
	
}
