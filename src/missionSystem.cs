/*
 * Runs the in-game missions and challenge panel. Start shows a random tip and, when playFirstTime
 * is above 0, a shop overlay. It fills missions from achievementManager and sets up the active
 * challenge unless none exists or it is already completed. After the shop closes, it animates the
 * panel to the side, reveals the open buttons, and finally starts main.startAnimation. setMission
 * reads mission stats from PlayerPrefs; when called with boolIG true, it pays each newly finished
 * mission once. updateChallenge consumes progress events for the two challenge goals. OnGUI pairs
 * a press and a release on a button to call buttonAnimation, which opens the panel and pauses
 * time, or closes it and resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class missionSystem : MonoBehaviour {

public SpriteScript main;

public GameObject btOpen;
public GameObject	btOpenChallenge;
public Texture2D	txChallengeDone;

public GameObject blocMissions;
public GameObject blocChallenge;
public Texture2D imgOpen;
public Texture2D imgClose;
public GameObject[] blocs;
public GameObject[]	jauges;
public GameObject[]	blocBarreChallenge;
public GameObject[]	jaugesChallenge;

public GameObject missionText;
public Texture2D imgNotDone;
public Texture2D imgDone;

public GameObject blocScale;
public GameObject blocCentered;
private bool onBtOpen;
private bool onBtOpenChallenge;
private bool itsOpen;
private bool inAnimation;
private float initPos;
private Vector3 initPosCentered;
private achievementManager achievManager;
private parameterManager paramManager;
private Hashtable hashMissions;
private Hashtable hashChallenge;
private GameObject obShopIG;
private GameObject popInfoOb;
public 	GameObject popInfo;
private GameObject tips;
private string textTips = "";
public GameObject fadeIG;
private int nbMissionDone;
private string screen;
private string	activeChallenge1 = "";
private string	activeChallenge2 = "";
private float currentProgressChallenge1;
private float currentProgressChallenge2;
private bool challenge1Done;
private bool challenge2Done;
private bool noChallenge;
public string challengeDoneToValid = "";
public GameObject bulleChallenge;
public Texture2D texBulle;
public GUIText texteBulle;
public GUITexture bulle;
private int etatAnimationBulle;


public virtual void Awake()
{
     // The challenge bubble stays invisible at zero scale until it receives an "animate" message.
     bulleChallenge.transform.localScale = Vector3.zero;
}

public virtual IEnumerator  Start ()
{

     
     // Within this class only buttonAnimation and close reset inAnimation. Until one of them runs,
     // OnGUI ignores clicks.
     inAnimation = true;
     
     nbMissionDone = PlayerPrefs.GetInt("nbMissionDone");
     
     paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
     
     Hashtable hashTips = paramManager.getShopData("tips");
     int lTips = hashTips.Count;
     
     // Players under 1000 cumulative distance never get the highest-index tip. Example: with 5
     // tips, r ranges 0 to 3 instead of 0 to 4.
     if(PlayerPrefs.GetInt("cumuleDistance") < 1000)
           lTips -= 1;
           
     int r = UnityEngine.Random.Range(0,lTips);
     // Tips are looked up by the index turned into a string key.
     string selectedTips = (string)hashTips[r+""];
     
     
     // Without the shop, obShopIG stays null and the wait loop further down passes at once.
     if(PlayerPrefs.GetInt("playFirstTime") > 0)
     	obShopIG = Instantiate(Resources.Load("Prefabs/UI/shopIG", typeof(GameObject)),new Vector3(0.46f,0.495f,0),Quaternion.identity) as GameObject;
     	
     tips = Instantiate(Resources.Load("Prefabs/UI/tipsZone", typeof(GameObject)),new Vector3(0.5f,0,0),Quaternion.identity) as GameObject;
     
     foreach (Transform child in tips.transform) {    
    	    if(child.name == "tips")
    	    {
    	    	child.GetComponent<GUIText>().text = selectedTips;
    	    }
	}
     
     var initPosBloc = this.transform.parent.gameObject.transform.position;
     initPosCentered = blocCentered.transform.position;
     var initPos2 = blocScale.transform.position;
     blocScale.transform.localScale = Vector3.zero;
     
     GameObject obAchievManager = GameObject.Find("achievementManager");
     achievManager = (achievementManager)obAchievManager.GetComponent(typeof(achievementManager));
     // Mission activation and selection must run before setMission reads getMission. Passing false
     // displays progress without paying rewards.
     achievManager.SetActiveMission();
     achievManager.selectMission();
     setMission(false);
     
     btOpen.GetComponent<GUITexture>().enabled = false;
     btOpenChallenge.GetComponent<GUITexture>().enabled = false;
     blocCentered.transform.SetPositionX(0.5f);
     blocCentered.transform.SetPositionY(0.55f);
     
     string challengeExist = PlayerPrefs.GetString("challengeToDo");

     // With no stored challenge or the flag below 1, the panel is parked at x 1000. noChallenge
     // later keeps the challenge button hidden. activeChallenge1 stays empty, so updateChallenge
     // ignores every event.
     if(challengeExist.Length < 2 || PlayerPrefs.GetInt("challengeActif") < 1)
     {
       blocChallenge.transform.SetLocalPositionX(1000);
       noChallenge = true;
     }
     else
     {
       hashChallenge = achievManager.getActiveChallenge();
       print("hashChallenge = "+hashChallenge["codeName"]);
       // A nonzero PlayerPrefs entry under the challenge's codeName marks it completed. It is
       // hidden, but setChallenge still fills it, and updateChallenge returns early on the same
       // test.
       if(PlayerPrefs.GetInt((string)hashChallenge["codeName"]) > 0)
       {
          blocChallenge.transform.SetLocalPositionX(1000);
          noChallenge = true;
       }
       setChallenge(false);       
     }
       
     // The intro animation waits until the shop overlay has been destroyed.
     while(obShopIG != null)
          yield return null;
     
     iTween.MoveTo(tips, iTween.Hash("y",-0.2f,"easeType", "linear", "time",0.3f));
     iTween.ScaleTo(blocScale, iTween.Hash("x",1.5f,"y",1.5f,"easeType", "easeOutBounce", "time",0.8f));
     
     yield return new WaitForSeconds(2);
     Destroy(tips);
     iTween.ScaleTo(blocScale, iTween.Hash("x",1,"y",1,"easeType", "easeOutSine", "time",0.5f));
     iTween.MoveTo(blocCentered, iTween.Hash("x",initPosCentered.x,"y",initPosCentered.y,"easeType", "easeOutSine", "time",0.5f));
     
     yield return new WaitForSeconds(0.5f);
     // Detaching from the parent makes later MoveTo calls use this object's own coordinates.
     // initPos is the closed x used by buttonAnimation and close. Example: a scale of 1 gives
     // 1.295.
     this.transform.parent = null;
     initPos = 1 + (0.295f * this.transform.localScale.x);
     var initScale = btOpen.transform.localScale;
     // The button is shown at three times its size, then bounces back to its original scale.
     btOpen.transform.SetLocalScaleX(btOpen.transform.localScale.x * 3);
     btOpen.transform.SetLocalScaleY(btOpen.transform.localScale.y * 3);
	btOpen.GetComponent<GUITexture>().enabled = true;  
	iTween.ScaleTo(btOpen, iTween.Hash("x",initScale.x,"y",initScale.y,"easeType", "easeOutBounce", "time",0.5f));
	
	if(!noChallenge)
	{
	     yield return new WaitForSeconds(0.4f);
	     
		btOpenChallenge.transform.SetLocalScaleX(btOpenChallenge.transform.localScale.x * 3);
		btOpenChallenge.transform.SetLocalScaleY(btOpenChallenge.transform.localScale.y * 3);
		btOpenChallenge.GetComponent<GUITexture>().enabled = true;  
		iTween.ScaleTo(btOpenChallenge, iTween.Hash("x",initScale.x,"y",initScale.y,"easeType", "easeOutBounce", "time",0.5f));
	}	
     
     StartCoroutine(main.startAnimation());
     
}

public virtual IEnumerator setPopMission(string v){

     // Popups are queued: each waits until the previous one is gone. It slides in from x 1.35 to
     // 1, stays 2.5 seconds, slides out and is destroyed.
     while(popInfoOb != null)
	yield return null;	
	
	popInfoOb = Instantiate(popInfo,new Vector3(1.35f,0.07f,0),Quaternion.identity) as GameObject;
	
	foreach (Transform child in popInfoOb.transform) {    
	    if(child.name == "descr")
	    {
	    	child.GetComponent<GUIText>().text = v;
	    }
	}
	
	// These null checks are needed because buttonAnimation destroys the popup when the panel
	// opens.
	if(popInfoOb != null)
		iTween.MoveTo(popInfoOb, iTween.Hash("x",1,"easeType", "easeOutSine", "time",0.3f));		
	
	yield return new WaitForSeconds(2.5f);
	
	if(popInfoOb != null)
		iTween.MoveTo(popInfoOb, iTween.Hash("x",1.35f,"easeType", "easeOutSine", "time",0.3f));	
	
	yield return new WaitForSeconds(0.3f);
	
	if(popInfoOb != null)
		Destroy(popInfoOb);
}

/// <summary>
/// type[0] is the event name; for altitude, distance, speed and duration, type[1] is an int
/// measurement. Counted events add one each. Example: a goal of 4 gives 25 per event, and the
/// fourth event reaches 100 and marks the goal done. Measured events are all-or-nothing: a value at
/// or above the goal gives 100, anything else gives 0.
/// </summary>
public virtual void updateChallenge(object[] type){
     
     if(activeChallenge1 != "")
     {
          
          string mission = (string)type[0];
          // Stops once the challenge is stored as completed.
          if(PlayerPrefs.GetInt((string)hashChallenge["codeName"]) > 0)
               return;
          
          // If both goals share one event name, the else-if means only the first goal advances.
          if(mission == activeChallenge1 && !challenge1Done)
          {
               float progress;                    
               float propertyGoal = System.Convert.ToSingle((int)hashChallenge["propertyValue1"]);
               
               if(mission != "altitude" && mission != "distance" && mission != "speed" && mission != "duration")
               {
                    currentProgressChallenge1 += 1;
                    progress = (100/propertyGoal) * currentProgressChallenge1;
                    
                     if(progress >= 100)
                     {
                          progress = 100;
                          challenge1Done = true;
                     }
               }
               else
               {
                    int value = (int)type[1];
                    float initialValue = System.Convert.ToSingle((int)hashChallenge["propertyValue1"]);
                    
                    if(value >= initialValue)
                    {
                         progress = 100;
                          challenge1Done = true;
                    }
                    else
                         progress = 0;
               }
               
               // The gauge width is the progress fraction, 0 to 1.
               jaugesChallenge[0].transform.SetLocalScaleX(progress/100);
                                   
          }
          else if(mission == activeChallenge2 && !challenge2Done)
          {
               float progress;                    
               float propertyGoal = System.Convert.ToSingle((int)hashChallenge["propertyValue2"]);
               
               if(mission != "altitude" && mission != "distance" && mission != "speed" && mission != "duration")
               {
                    currentProgressChallenge2 += 1;
                    progress = (100/propertyGoal) * currentProgressChallenge2;
                    
                     if(progress >= 100)
                     {
                          progress = 100;
                          challenge2Done = true;
                     }
               }
               else
               {
                    int value = (int)type[1];
                    float initialValue = System.Convert.ToSingle((int)hashChallenge["propertyValue2"]);
                    
                    if(value >= initialValue)
                    {
                         progress = 100;
                          challenge2Done = true;
                    }
                    else
                         progress = 0;
               }
               jaugesChallenge[1].transform.SetLocalScaleX(progress/100);
               
          }
          
          //ANIMATION BULLE
          if(challenge1Done && !challenge2Done && etatAnimationBulle == 0)
          {
               bulleChallenge.SendMessage("animate");
               etatAnimationBulle = 1;
               main.playSound(12);
          }
          else if(challenge2Done && !challenge1Done && etatAnimationBulle == 0)
          {
               bulleChallenge.SendMessage("animate");
               main.playSound(12);
               etatAnimationBulle = 1;
          }
          
          // Both goals done: the button gets the done texture and the codeName is stored in
          // challengeDoneToValid. The bubble plays once more showing "2/2".
          if(challenge1Done && challenge2Done && etatAnimationBulle == 1)
          {
               main.playSound(13);
               string codeNameChallenge = (string)hashChallenge["codeName"];
     	    	btOpenChallenge.GetComponent<GUITexture>().texture = txChallengeDone;
     	    	challengeDoneToValid = codeNameChallenge;
     	    	bulle.texture = texBulle;
     	    	texteBulle.text = "2/2";
     	    	bulleChallenge.SendMessage("animate");
     	    	print("CHALLENGE DONE");
     	    	etatAnimationBulle = 2;     	    	
          }
          
     }

}

/// <summary>
/// Both goals read the same hashChallenge through keys suffixed 1 and 2. Counters reset to zero, so
/// the gauges start empty and the event names match for updateChallenge.
/// </summary>
public virtual void setChallenge(bool boolIG) {
     
     //1
     Hashtable hashChallenge1 = hashChallenge;
     string texteChallenge1 = (string)hashChallenge1["texte1"];
     currentProgressChallenge1 = 0;
     float propertyGoal = System.Convert.ToSingle((int)hashChallenge1["propertyValue1"]);
     activeChallenge1 = (string)hashChallenge1["mission1"];
     float progress = (100/propertyGoal) * currentProgressChallenge1;
     
     foreach (Transform child in blocBarreChallenge[0].transform) {    
		if(child.name == "descr")
		{
		     child.GetComponent<GUIText>().text = texteChallenge1;		     
		}
    }	
	jaugesChallenge[0].transform.SetLocalScaleX(progress/100);
		    		
     //2
     Hashtable hashChallenge2 = hashChallenge;
     string texteChallenge2 = (string)hashChallenge2["texte2"];
     currentProgressChallenge2 = 0;
     float propertyGoal2 = System.Convert.ToSingle((int)hashChallenge2["propertyValue2"]);
     activeChallenge2 = (string)hashChallenge2["mission2"];
     float progress2 = (100/propertyGoal2) * currentProgressChallenge2;
     
     foreach (Transform child in blocBarreChallenge[1].transform) {    
		if(child.name == "descr")
		{
		     child.GetComponent<GUIText>().text = texteChallenge2;		     
		}
    }
    
	jaugesChallenge[1].transform.SetLocalScaleX(progress/100);

}

/// <summary>
/// Missions are keyed "mission0", "mission1" and so on. Progress is the PlayerPrefs stat over the
/// goal, times 100. Example: a goal of 500 and a stat of 250 give 50, and the gauge scale is 0.5.
/// </summary>
public virtual void setMission(bool boolIG) {

     hashMissions = achievManager.getMission();

     for(int i=0; i < hashMissions.Count;i ++)
	{
          Hashtable _hashMission = (Hashtable)hashMissions["mission"+i];
          string texteMission = (string)_hashMission["texte"];
          float missionStat = System.Convert.ToSingle(PlayerPrefs.GetInt((string)_hashMission["codeName"]));
          float propertyGoal = System.Convert.ToSingle((int)_hashMission["propertyValue"]);
          int rewardMission = (int)_hashMission["credit"];
          
          float progress = (100/propertyGoal) * missionStat;
          
          foreach (Transform child in blocs[i].transform) {    
		    if(child.name == "descr")
		    {
		     	child.GetComponent<GUIText>().text = texteMission;
		     }
		    else if(child.name == "p")
		    {	     
		        	if(progress >= 100)
		        	{
		        	     // The popup fires only when the texture first switches to imgDone, so
		        	     // repeated calls do not repeat it.
		        	     if(child.GetComponent<GUITexture>().texture != imgDone)
		        	     {
		        	          StartCoroutine(setPopMission(texteMission));
		        	     }
		        	     child.GetComponent<GUITexture>().texture = imgDone;
		        	}
		             else
		             {
		             	child.GetComponent<GUITexture>().texture = imgNotDone;
		             }
		    }
		    else if(child.name == "gainMission")
		    {	     
		       	if(progress >= 100)
		       	{
		       	     // A reward is paid only when the label is not yet "OK" and boolIG is true.
		       	     // Missions already finished when Start runs become "OK" without payment.
		       	     // Setting "OK" afterwards stops a second payment.
		       	     if(child.GetComponent<GUIText>().text != "OK" && boolIG)
		       	     {
		       	          StartCoroutine(moneyAnimation(5, child.position));
		       	          nbMissionDone ++;
		       	          main.playSound(17);
		       	          main.MoneyIncrementation(rewardMission,Vector3.zero,false);
		       	          
		       	          // Analytics events fire at fixed counts of completed missions, and the
		       	          // count persists in PlayerPrefs.
		       	          if(nbMissionDone == 1)
	        	                GameObject.Find("unityAnalytics").SendMessage("customEvent", "1_mission_done");
	        	          else if(nbMissionDone == 5)
	        	                GameObject.Find("unityAnalytics").SendMessage("customEvent", "5_missions_done");
	        	          else if(nbMissionDone == 10)
	        	                GameObject.Find("unityAnalytics").SendMessage("customEvent", "10_missions_done");
	        	          else if(nbMissionDone == 15)
	        	                GameObject.Find("unityAnalytics").SendMessage("customEvent", "21_missions_done");
	        	                    
	        	          PlayerPrefs.SetInt("nbMissionDone",nbMissionDone);
	        	     }
		        	     child.GetComponent<GUIText>().text = "OK";
		        	}
		             else
		             {
		             	child.GetComponent<GUIText>().text = "+"+rewardMission;
		             }
		    }          
	    }
	    
	    jauges[i].transform.SetLocalScaleX(progress/100);
     }
     
     // Unused blocks are hidden. Example: 1 mission disables blocks 1 and 2.
     if(hashMissions.Count < 3)
     {
          int nbBlocRemoved = 3 - hashMissions.Count;
          for(int j=3 - nbBlocRemoved;j < 3;j ++)
          {
               blocs[j].SetActive(false);
          }
     }
}

/// <summary>
/// Spawns nb coins 0.05 seconds apart at p, moved to z 30, and sends each one toward the object
/// named "coin".
/// </summary>
public virtual IEnumerator moneyAnimation(int nb, Vector3 p)
{

	var pos = p;
	pos.z = 30;
	
	for(int i=0;i<nb;i++)
	{

		var coin = Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
        	coin.SendMessage("launch",GameObject.Find("coin"));

		yield return new WaitForSeconds(0.05f);
	}
	
	
		
	yield return new WaitForSeconds(1); 

}
/// <summary>
/// A press only arms a flag. The action runs when the release lands on the same button. Buttons
/// dimmed to 0.3 alpha fail the 0.4 test, so the inactive tab cannot be clicked while the panel is
/// open.
/// </summary>
public virtual void  OnGUI (){
     
     if(Input.GetMouseButtonDown(0))
     {
     	if(btOpen.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtOpen && !main.dead)
          {
          	if(btOpen.GetComponent<GUITexture>().color.a > 0.4f && !inAnimation)
          	{
          	     onBtOpen = true;
          	     // Returning here keeps one press from arming both buttons when they overlap.
          	     return;
          	}
          }
          
           if(btOpenChallenge.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtOpenChallenge && !main.dead)
          {
          
          	if(btOpenChallenge.GetComponent<GUITexture>().color.a > 0.4f && btOpenChallenge.GetComponent<GUITexture>().enabled && !inAnimation)
          	{
          	     onBtOpenChallenge = true;
          	}
          }
     }
     else if(Input.GetMouseButtonUp(0))
     {
          if(btOpen.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtOpen && !main.dead)
          {
          	if(btOpen.GetComponent<GUITexture>().color.a > 0.4f && !inAnimation)
          	{
	               StartCoroutine(buttonAnimation(btOpen));
	               onBtOpen = false;
	               return;
	             }
          }
          if(btOpenChallenge.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtOpenChallenge && !main.dead)
          {
          	if(btOpenChallenge.GetComponent<GUITexture>().color.a > 0.4f && btOpenChallenge.GetComponent<GUITexture>().enabled && !inAnimation)
          	{
	               StartCoroutine(buttonAnimation(btOpenChallenge));
	               		      
	               onBtOpenChallenge = false;
	             }
          }
     }
}

/// <summary>
/// Toggles the panel. Opening slides it to x 1, fades the overlay to 0.4, shows the chosen block
/// and dims the other button. Closing slides it back to initPos and restores both buttons to 0.5
/// alpha.
/// </summary>
public virtual IEnumerator buttonAnimation(GameObject ob){

   inAnimation = true;
   if(!itsOpen)
   {
   
		if(popInfoOb != null)
			Destroy(popInfoOb);
   
        	// ignoretimescale is needed because time is paused while the panel is open.
        	iTween.MoveTo(this.gameObject, iTween.Hash("x",1,"easeType", "easeOutBounce","ignoretimescale",true, "time",0.4f));
        	iTween.FadeTo(fadeIG, iTween.Hash("alpha",0.4f,"easeType", "linear","ignoretimescale",true, "time",0.3f));
        	     	
	if(ob.name == "btMission")
	{
		btOpen.GetComponent<GUITexture>().texture = imgClose;	
		blocMissions.transform.SetLocalPositionX(0);
		blocChallenge.transform.SetLocalPositionX(1000);	
		
		btOpenChallenge.GetComponent<GUITexture>().SetColorAlpha(0.3f);
		screen = "mission";
	}
	else
	{
		blocMissions.transform.SetLocalPositionX(1000);
		blocChallenge.transform.SetLocalPositionX(0);
		
		btOpen.GetComponent<GUITexture>().SetColorAlpha(0.3f);
		screen = "challenge";
	}	
	
	itsOpen = true;
   }
   else
   {

        	iTween.MoveTo(this.gameObject, iTween.Hash("x",initPos,"easeType", "easeOutBounce","ignoretimescale",true, "time",0.4f));
        	iTween.FadeTo(fadeIG, iTween.Hash("alpha",0f,"easeType", "linear","ignoretimescale",true, "time",0.3f));
        	            	
        	if(ob.name == "btMission")
		{
			btOpen.GetComponent<GUITexture>().texture = imgOpen;
     	    	
     	    	btOpen.GetComponent<GUITexture>().SetColorAlpha(0.5f);
     	    	btOpenChallenge.GetComponent<GUITexture>().SetColorAlpha(0.5f);
     	    
			blocMissions.transform.SetLocalPositionX(0);
			blocChallenge.transform.SetLocalPositionX(1000);		
		}
		else
		{
			blocMissions.transform.SetLocalPositionX(1000);
			blocChallenge.transform.SetLocalPositionX(0);		
			
			btOpen.GetComponent<GUITexture>().SetColorAlpha(0.5f);
     	    	btOpenChallenge.GetComponent<GUITexture>().SetColorAlpha(0.5f);
     	    
		}	     	       	        	
		itsOpen = false;
   }
   
   inAnimation = false;
   
   if(!itsOpen)
   	Time.timeScale = 1;
   else
   {
   	// Waiting for the frame's end lets this frame finish before time stops.
   	yield return new WaitForEndOfFrame();
        	Time.timeScale = 0;
   }
   
}
   
/// <summary>
/// Slides the panel closed and resets its icon. Time scale and the overlay are left as they are,
/// and inAnimation clears only after the 0.4-second move.
/// </summary>
public virtual IEnumerator close(){

   	iTween.MoveTo(this.gameObject, iTween.Hash("x",initPos,"easeType", "easeOutBounce","ignoretimescale",true, "time",0.4f));
   	btOpen.GetComponent<GUITexture>().texture = imgOpen;
   	itsOpen = false;
   	
   	yield return new WaitForSeconds(0.4f); 
   	
   	inAnimation = false;
}

     
}
