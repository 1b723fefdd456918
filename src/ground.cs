/*
 * Scrolls an endless side-view level made of four layers, each kept as a pair of current and next
 * blocks that are spawned ahead, shifted and destroyed as they leave view. An external caller
 * drives everything through scroll(speed), which only acts while the game isn't paused. buildLevel
 * moves the ground layer and accumulates distanceTravelled. From that distance it places
 * obstacles, the record flag, the balloons and the target indicator, then picks music by speed.
 * Distances are kept in travel units and turned into world x by multiplying by gameSpeedRatio.
 * Start must run first, since it finds the scene objects and creates the first block of each
 * layer.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ground : MonoBehaviour {

	/// <summary>
	/// Read for its moreFuel flag in Start and for its Rigidbody speed in speedometer.
	/// </summary>
	public SpriteScript sprite ; 
	
	public GameObject obSprite;
	/// <summary>
	/// Ground block prefabs picked by getRandomBloc; once past flotteDistance an empty ground
	/// prefab loaded from Resources is used instead.
	/// </summary>
	public GameObject[] bloc ;
	public GameObject[] background ; 
	public GameObject[] backgroundM ; 
	public GameObject[] backgroundN ; 
	public GameObject[] obstacles ; 
	public GameObject cibleOb ; 
	/// <summary>
	/// Indexed by the same obstacle index as obstacles and distObstacles, giving the texture shown
	/// on the target indicator.
	/// </summary>
	public Texture2D[] cibleObstacles ; 	
	/// <summary>
	/// Obstacle positions in travel units, compared against distanceTravelled in
	/// checkDistanceObstacle.
	/// </summary>
	public int[] distObstacles ; 
	/// <summary>
	/// One flag per obstacle index, set to 1 by setDestruct; a flagged obstacle is not spawned
	/// again and hides the indicator. It has five slots, so obstacle indices must stay below 5.
	/// </summary>
	private int[] listObstacleDestruct = {0,0,0,0,0} ; 
	public GameObject bidonFuel ; 
	/// <summary>
	/// Width of one ground block in world units; blocks are placed this far apart, and a block
	/// counts as off screen past minus this value.
	/// </summary>
	public int blocWidth ;
	public int bkgWidth ;
	public int bkgWidthM ;
	public int bkgWidthN ;
	public float gameSpeed ; 
	/// <summary>
	/// World units per travel unit: distanceTravelled grows by gameSpeed divided by this, and
	/// travel distances are multiplied by it to get x positions.
	/// </summary>
	public int gameSpeedRatio ; 
	public bool stop ; 
	
	public GUIText compteur ; 
	public GUIText compteurGold ;
	
	public Transform ombre ; 
	/*variable obstacle obstacle generation*/
	public  int idObstacle ;
	public GameObject ballonFB ; 
	private GameObject obstacle ; 
	 
	
	/*variable building level*/
	
	private Vector3 currentBlocVector ;
	/// <summary>
	/// The names "cBloc" and "nBloc" given to this pair matter, because the swap branches in
	/// buildLevel look the old block up by name.
	/// </summary>
	private GameObject  currentBloc ; 
	private GameObject  nextBloc ;
	/*-------------------*/
	
	/*variable building Background*/
	private Vector3 currentBlocVectorBkg ;
	private GameObject  currentBlocBkg ; 
	private GameObject  nextBlocBkg ;
	
	
	
	private Vector3 currentBlocVectorBkgM ;
	private GameObject  currentBlocBkgM ; 
	private GameObject  nextBlocBkgM ;
	
	private Vector3 currentBlocVectorBkgN ;
	private GameObject  currentBlocBkgN ; 
	private GameObject  nextBlocBkgN ;
	/*-------------------*/
	
	public float distanceTravelled ; 
	/// <summary>
	/// Shared by all four random pickers, so each pick avoids the index of the previous pick in any
	/// layer.
	/// </summary>
	private int lastRandom ; 
	/// <summary>
	/// Counts ground blocks spawned forward minus those spawned backward.
	/// </summary>
	private int nbCreatedBloc ; 
	private int currentBlocDist ;
	private int obstaclePos ; 
	
	private GameObject UIcamera ; 
	private GameObject distancer ; 
	private TextMesh textDistancer; 
	
	
	/*-------------------*/
	private GameObject virtualObject ; 
	private GameObject cibleur ; 
	private GameObject objectCibleur ; 
	public bool cibleurIsVisible ; 
	private GameObject musicPlayer;
	private int idMusic=0 ; 
	
	private GameObject speedEffect ; 

	/// <summary>
	/// Travel distance after which ground blocks become empty ground, fuel stops, the shadow is
	/// moved away and sol starts scrolling; a record beyond it also switches to flagFlotte.
	/// </summary>
	private int flotteDistance = 3450 ; 
	/// <summary>
	/// Best stored distance plus 7, in travel units; the flag is placed at this distance.
	/// </summary>
	private float myDistance  ;
	public GameObject flag ; 
	public GameObject flagFlotte ;
	private GameObject flagToMove ;
	
	public GameObject sol ; 
	
	/*paramManager instance*/
	private parameterManager paramManager;
	
	
	/*facebook Instance*/
	private facebookAPI scFacebook ; 
	
	
	

	/*INIT PUBLIC USER*/
	private Hashtable arPublicUserFacebook = new Hashtable() ; 
	
	/*INIT PHOTO FB*/
	private System.Object[] arPhotoFacebook = new System.Object[0] ;
	
	/*INIT BALLON FB*/
	private System.Object[] arBallonFB = new System.Object[0] ;
	
	/// <summary>
	/// Percent chance, 0 to 100, that a newly spawned ground block carries a fuel can.
	/// </summary>
	private int dropRateBidon ; 
	
	
	
	/// <summary>
	/// Index of the obstacle currently within range, or -1 when none is; it drives the target
	/// indicator.
	/// </summary>
	private int idComingObject;
	
	/// <summary>
	/// Unity calls Start before the first frame; every later method relies on the references and
	/// first blocks set up here.
	/// </summary>
	public virtual void  Start (){
		GameObject paramManagerObj =  GameObject.Find("parameterManager");
		paramManager = (parameterManager) paramManagerObj.GetComponent(typeof(parameterManager));
		
		GameObject facebookObj =  GameObject.Find("FACEBOOK") ; 
		scFacebook = (facebookAPI) facebookObj.GetComponent(typeof(facebookAPI)) ; 
		if(sprite.moreFuel){
			dropRateBidon = paramManager.dropBidonBonus ; 
		}else{
			dropRateBidon = paramManager.dropBidon ; 
		}
		
	
		gameSpeedRatio = paramManager.gamespeed ;

		// GetInt returns 0 when no record is stored, so a first run gives myDistance 7.
		myDistance = PlayerPrefs.GetInt("maxDistance") + 7 ;  
		
		UIcamera = GameObject.Find("CameraUI") ; 
		distancer = GameObject.Find("objectDistance") ; 
		cibleur = GameObject.Find("cibleur") ; 
		objectCibleur = GameObject.Find("objectDistance") ; 
		GameObject musicPlayerG =  GameObject.Find("MusicPlayer") ; 
		this.musicPlayer = musicPlayerG  ; 
		
		
		GameObject speedEffectG = GameObject.Find("speedEffect") ; 
		this.speedEffect = speedEffectG  ; 
		
		
		textDistancer = (TextMesh) GameObject.Find("distancerText").GetComponent(typeof(TextMesh)) ; 
		/*init first bloc in the array*/
		currentBloc = (GameObject) Instantiate(bloc[0],new Vector3(0,0,0),Quaternion.identity);
		// The name "cBloc" is what the swap branches in buildLevel search for.
		currentBloc.transform.parent = transform ;
		currentBloc.name = "cBloc" ; 
		
		currentBlocBkg = (GameObject) Instantiate(background[0],new Vector3(0,0,0),Quaternion.identity);
		currentBlocBkg.transform.parent = transform ;
		currentBlocBkg.name = "cBlocBkg" ; 
		
		
		// Layers start at z 0, 3 and 5, so the slower layers sit further back.
		currentBlocBkgM = (GameObject) Instantiate(backgroundM[0],new Vector3(0,0,3),Quaternion.identity);
		currentBlocBkgM.transform.parent = transform ;
		currentBlocBkgM.name = "cBlocBkgM" ; 
		
		currentBlocBkgN = (GameObject) Instantiate(backgroundN[0],new Vector3(0,0,5),Quaternion.identity);
		currentBlocBkgN.transform.parent = transform ;	
		currentBlocBkgN.name = "cBlocBkgN" ; 
		
		/*Init obstacles*/
		obstaclePos = distObstacles[idObstacle] ;
		
		/*-------------------*/
		virtualObject = new GameObject();
		virtualObject.name = "virtualObject" ; 
	
		// Example: with gameSpeedRatio 10 and the first obstacle at distance 500, the virtual
		// marker starts at x 5000.
		virtualObject.transform.SetPositionX(obstaclePos * gameSpeedRatio);
		
		
		flagToMove = flag ;
		/*init flag each time at the same position*/
		if(myDistance > 0){
			// Beyond 3450 the other flag object is moved instead, and the plain flag stays where
			// it is.
			if(myDistance > flotteDistance){
				flagToMove = flagFlotte ;
			}
			flagToMove.transform.SetPositionX(myDistance * gameSpeedRatio);
			flagToMove.transform.SetPositionY(0);
		}
		 
		// Hides the indicator to the side and fully transparent until cibleurLookAt reveals it.
		objectCibleur.transform.SetLocalPositionX(-100);
		
		iTween.FadeTo(objectCibleur,iTween.Hash("alpha",0f,"easeType","linear","time",0.05f));
			
	}
	
	
	public virtual bool dropBidon(){
		// The int overload of Range excludes the max, giving 0 to 99; with dropRateBidon 25,
		// values 0 to 24 drop, a 25 percent chance.
		int randomDroprate = (int) UnityEngine.Random.Range(0,100); 
		if(randomDroprate < dropRateBidon){
			return true ; 
		}else{
			return false ; 
		}
	
	
	}


	public virtual void  scroll ( float speed  ){
		
		// Nothing moves while timeScale is 0, so pausing stops both scrolling and distance
		// counting.
		if(Time.timeScale > 0){
			// Layers move by speed, speed/2, speed/4 and speed/8; e.g. speed 8 moves ground 8,
			// background 4, mountains 2 and clouds 1 per call, giving the parallax. A negative
			// speed runs every layer backward.
			gameSpeed = speed ;
			buildLevel();
			buildBackground();
			buildMountainBackground();
			buildNuageBackground();
			
		}
	}
	
	
	public virtual void  buildNuageBackground (){
		
		if(currentBlocBkgN){
		
			// Moving forward, once the current block's x drops below half a width a replacement is
			// spawned one width ahead; there is at most one next block at a time.
			if(currentBlocBkgN.transform.position.x < bkgWidthN/2 && !nextBlocBkgN && gameSpeed>0){
				nextBlocBkgN =(GameObject) Instantiate(getRandomBkgN(),new Vector3(currentBlocBkgN.transform.position.x+bkgWidthN,0,5),Quaternion.identity);
				nextBlocBkgN.transform.parent = transform ;
				nextBlocBkgN.name = "nBlocBkgN";
			}
		}
		
		if(currentBlocBkgN){
		
			// Moving backward, the replacement is spawned one width behind once the current block
			// is right of 0.
			if(currentBlocBkgN.transform.position.x > 0 && !nextBlocBkgN && gameSpeed<0 ){
				nextBlocBkgN =(GameObject) Instantiate(getRandomBkgN(),new Vector3(currentBlocBkgN.transform.position.x-bkgWidthN,0,5),Quaternion.identity);
				nextBlocBkgN.transform.parent = transform ;
				nextBlocBkgN.name = "nBlocBkgN";
			}
		}
		/*destroy first bloc if exited screen*/
		if(currentBlocBkgN && currentBlocBkgN.transform.position.x < -bkgWidthN && gameSpeed>0){
			// The branches are tried in order. A block more than one full width out on the leaving
			// side is destroyed and its successor promoted. Otherwise, crossing 0 swaps current
			// and next by name lookup.
			Destroy(currentBlocBkgN)  ; 
			currentBlocBkgN = nextBlocBkgN ; 
			currentBlocBkgN.name = "cBlocBkgN";
			nextBlocBkgN = null ;
		}else if(currentBlocBkgN && currentBlocBkgN.transform.position.x > bkgWidthN && gameSpeed<0){
			Destroy(currentBlocBkgN)  ; 
			currentBlocBkgN = nextBlocBkgN ; 
			currentBlocBkgN.name = "cBlocBkgN";
			nextBlocBkgN = null ; 
		}else if(currentBlocBkgN && currentBlocBkgN.transform.position.x > 0 && gameSpeed<0){
			// Find runs before any rename: at this point only the old current block holds
			// "cBlocBkgN", so it becomes next, and both names are then swapped to match.
			currentBlocBkgN = nextBlocBkgN ;
			nextBlocBkgN = GameObject.Find("cBlocBkgN") ;
			nextBlocBkgN.name = "nBlocBkgN";
			currentBlocBkgN.name = "cBlocBkgN";
		}else if(currentBlocBkgN && currentBlocBkgN.transform.position.x < 0 && gameSpeed>0){
			currentBlocBkgN = nextBlocBkgN ;
			nextBlocBkgN = GameObject.Find("cBlocBkgN") ;
			nextBlocBkgN.name = "nBlocBkgN";
			currentBlocBkgN.name = "cBlocBkgN";
		}
	
		if(currentBlocBkgN){
			// The cloud layer moves at one eighth of the ground speed.
			currentBlocBkgN.transform.SetPositionX(currentBlocBkgN.transform.position.x-gameSpeed/8);
		}
		if( nextBlocBkgN){
			nextBlocBkgN.transform.SetPositionX(nextBlocBkgN.transform.position.x-gameSpeed/8);
		
		}
		
		
	}
	
	
	
	public virtual void  buildMountainBackground (){
		
		if(currentBlocBkgM){
		
			// Same current/next scheme as the cloud layer, at z 3 and a quarter of the ground
			// speed.
			if(currentBlocBkgM.transform.position.x < bkgWidthM/2 && !nextBlocBkgM && gameSpeed>0){
				nextBlocBkgM =(GameObject) Instantiate(getRandomBkgM(),new Vector3(currentBlocBkgM.transform.position.x+bkgWidthM,0,3),Quaternion.identity);
				nextBlocBkgM.transform.parent = transform ;
				nextBlocBkgM.name = "nBlocBkgM";
			}
		}
		
		if(currentBlocBkgM){
		
			if(currentBlocBkgM.transform.position.x > 0 && !nextBlocBkgM && gameSpeed<0 ){
				nextBlocBkgM =(GameObject) Instantiate(getRandomBkgM(),new Vector3(currentBlocBkgM.transform.position.x-bkgWidthM,0,3),Quaternion.identity);
				nextBlocBkgM.transform.parent = transform ;
				nextBlocBkgM.name = "nBlocBkgM";
			}
		}
		/*destroy first bloc if exited screen*/
		if(currentBlocBkgM && currentBlocBkgM.transform.position.x < -bkgWidthM && gameSpeed>0){
			Destroy(currentBlocBkgM)  ; 
			currentBlocBkgM = nextBlocBkgM ; 
			currentBlocBkgM.name = "cBlocBkgM";
			nextBlocBkgM = null ;
		}else if(currentBlocBkgM && currentBlocBkgM.transform.position.x > bkgWidthM && gameSpeed<0){
			Destroy(currentBlocBkgM)  ; 
			currentBlocBkgM = nextBlocBkgM ; 
			currentBlocBkgM.name = "cBlocBkgM";
			nextBlocBkgM = null ; 
		}else if(currentBlocBkgM && currentBlocBkgM.transform.position.x > 0 && gameSpeed<0){
			currentBlocBkgM = nextBlocBkgM ;
			nextBlocBkgM = GameObject.Find("cBlocBkgM") ;
			nextBlocBkgM.name = "nBlocBkgM";
			currentBlocBkgM.name = "cBlocBkgM";
		}else if(currentBlocBkgM && currentBlocBkgM.transform.position.x < 0 && gameSpeed>0){
			currentBlocBkgM = nextBlocBkgM ;
			nextBlocBkgM = GameObject.Find("cBlocBkgM") ;
			nextBlocBkgM.name = "nBlocBkgM";
			currentBlocBkgM.name = "cBlocBkgM";
		}
	
		if(currentBlocBkgM){
			currentBlocBkgM.transform.SetPositionX(currentBlocBkgM.transform.position.x-gameSpeed/4);
		}
		if( nextBlocBkgM){
			nextBlocBkgM.transform.SetPositionX(nextBlocBkgM.transform.position.x-gameSpeed/4);
		
		}
		
		
	}
	
	// building background infinitly 
	public virtual void  buildBackground (){
		
		// Same scheme as the other background layers, at z 0 and half the ground speed.
		if(currentBlocBkg){
		
			if(currentBlocBkg.transform.position.x < bkgWidth/2 && !nextBlocBkg && gameSpeed>0){
				nextBlocBkg =(GameObject) Instantiate(getRandomBkg(),new Vector3(currentBlocBkg.transform.position.x+bkgWidth,0,0),Quaternion.identity);
				nextBlocBkg.transform.parent = transform ;
				nextBlocBkg.name = "nBlocBkg";
			}
		}
		
		if(currentBlocBkg){
		
			if(currentBlocBkg.transform.position.x > 0 && !nextBlocBkg && gameSpeed<0 ){
				nextBlocBkg =(GameObject) Instantiate(getRandomBkg(),new Vector3(currentBlocBkg.transform.position.x-bkgWidth,0,0),Quaternion.identity);
				nextBlocBkg.transform.parent = transform ;
				nextBlocBkg.name = "nBlocBkg";
			}
		}
		/*destroy first bloc if exited screen*/
		if(currentBlocBkg && currentBlocBkg.transform.position.x < -bkgWidth && gameSpeed>0){
			Destroy(currentBlocBkg)  ; 
			currentBlocBkg = nextBlocBkg ; 
			currentBlocBkg.name = "cBlocBkg";
			nextBlocBkg = null ;
		}else if(currentBlocBkg && currentBlocBkg.transform.position.x > bkgWidth && gameSpeed<0){
			Destroy(currentBlocBkg)  ; 
			currentBlocBkg = nextBlocBkg ; 
			currentBlocBkg.name = "cBlocBkg";
			nextBlocBkg = null ; 
		}else if(currentBlocBkg && currentBlocBkg.transform.position.x > 0 && gameSpeed<0){
			currentBlocBkg = nextBlocBkg ;
			nextBlocBkg = GameObject.Find("cBlocBkg") ;
			nextBlocBkg.name = "nBlocBkg";
			currentBlocBkg.name = "cBlocBkg";
		}else if(currentBlocBkg && currentBlocBkg.transform.position.x < 0 && gameSpeed>0){
			currentBlocBkg = nextBlocBkg ;
			nextBlocBkg = GameObject.Find("cBlocBkg") ;
			nextBlocBkg.name = "nBlocBkg";
			currentBlocBkg.name = "cBlocBkg";
		}
	
		if(currentBlocBkg){
			currentBlocBkg.transform.SetPositionX(currentBlocBkg.transform.position.x-gameSpeed/2);
		}
		if( nextBlocBkg){
			nextBlocBkg.transform.SetPositionX(nextBlocBkg.transform.position.x-gameSpeed/2);
		
		}
		
		
	}
	
	public virtual void  setDestruct (){
		
		// Marks the obstacle at the current index as destroyed; generateObstacle and cibleurLookAt
		// both check this flag.
		listObstacleDestruct[idObstacle] = 1  ; 
	}
	

	
	public virtual void  generateObstacle (){
		
		
		// Spawns only when no obstacle object exists and the current index isn't marked destroyed,
		// so at most one obstacle is live at once.
		if(obstacle == null && listObstacleDestruct[idObstacle]!=1){
		
			Vector3 newVector = virtualObject.transform.position ; 
			// z 1 puts the obstacle between the ground layer at 0 and the mountains at 3.
			newVector.z = 1 ; 
			obstacle = (GameObject) Instantiate(obstacles[idObstacle],newVector,Quaternion.identity); 
			obstacle.name = obstacles[idObstacle].name;
		
		}
	}
	
	public virtual void  checkDistanceObstacle (){
		
		// The first obstacle whose distance lies within 250 travel units either side wins.
		// Example: for distance 1000 the window is 750 to 1250 exclusive, and exactly 1000 matches
		// neither test.
		for(int i = 0 ; i<distObstacles.Length ; i++){
		
		
			if((distanceTravelled > distObstacles[i]-250 && distanceTravelled <  distObstacles[i] ) 
			||  (distanceTravelled <  distObstacles[i]+250 && distanceTravelled >  distObstacles[i])){
		
				idComingObject = i;
				idObstacle = i;
		    	obstaclePos = distObstacles[idObstacle];
				// Recomputed from distance on each call so the marker stays aligned: with ratio
				// 10, an obstacle at 1000 and 900 travelled, x is 1000.
				virtualObject.transform.SetPositionX((obstaclePos - distanceTravelled)*gameSpeedRatio);
				generateObstacle();
				if(obstacle != null){
					obstacle.transform.SetPositionX(virtualObject.transform.position.x);
				}
				return;
			}
		
		}
		// With no obstacle in range, the live obstacle, if any, is removed and the indicator is
		// told nothing is coming.
		if(obstacle!=null){
			Destroy(obstacle) ; 
		}
		idComingObject = -1;

	}
	
	
	public virtual void  cibleurLookAt (){
		
		if(virtualObject != null){
			// Shows the indicator only on a change from hidden, for an in-range obstacle not yet
			// destroyed. It loads that obstacle's texture and fades in over 0.3 s.
			if(!cibleurIsVisible && idComingObject!=-1 && listObstacleDestruct[idComingObject]!=1 ){
				
				objectCibleur.transform.SetLocalPositionX(0);
				cibleOb.GetComponent<Renderer>().material.mainTexture =cibleObstacles[idComingObject] ; 
				iTween.FadeTo(objectCibleur,iTween.Hash("alpha",1,"easeType","linear","time",0.3f));
				cibleurIsVisible = true ; 
				
			}else if(cibleurIsVisible && idComingObject==-1 || (idComingObject != -1 && listObstacleDestruct[idComingObject]==1 && cibleurIsVisible  )){
				iTween.FadeTo(objectCibleur,iTween.Hash("alpha",0f,"easeType","linear","time",0.2f));
				cibleurIsVisible = false ; 
			}
		
			
			if(cibleurIsVisible){
				// LookAt points at the marker, then Y and Z are forced to 90 when the marker is
				// more than 15 units right, and to 270 otherwise.
				cibleur.transform.LookAt(virtualObject.transform);
				if(virtualObject.transform.position.x > 15){
					cibleur.transform.SetEulerAngleY(90);
					cibleur.transform.SetEulerAngleZ(90);
				}else{
					cibleur.transform.SetEulerAngleY(270);
					cibleur.transform.SetEulerAngleZ(270);
				}
			}
		}
	}


	public virtual void  buildLevel (){
		
		if(currentBloc){
		
			// On a forward spawn the counter rises and currentBlocDist follows; e.g. 3 blocks of
			// width 40 with ratio 10 give 3*40/10 = 12 in integer arithmetic.
			if(currentBloc.transform.position.x < blocWidth/2 && !nextBloc && gameSpeed>0){
			
		
				/*change distance*/
				nbCreatedBloc++;
				
				/*change distance*/
				currentBlocDist = nbCreatedBloc * blocWidth/gameSpeedRatio;
				
				// Before flotteDistance a random block is spawned with a possible fuel can;
				// afterwards empty ground is spawned without fuel.
				if(distanceTravelled < flotteDistance){
				
					nextBloc =(GameObject) Instantiate(getRandomBloc(),new Vector3(currentBloc.transform.position.x+blocWidth,0,0),Quaternion.identity);
					
					/*generate fuel bidon if drop rate ok*/
					if(dropBidon()){
						// The x offset past the new block ranges from 10 to bkgWidth-10. y is 4 or
						// 5, since the int max is excluded, and z -0.1 draws the can in front.
						// Parenting it to nextBloc makes it scroll with that block and be
						// destroyed with it.
						GameObject bidonFuelObj = (GameObject) Instantiate(bidonFuel,new Vector3(currentBloc.transform.position.x+blocWidth+ UnityEngine.Random.Range(10,bkgWidth -10),UnityEngine.Random.Range(4,6),-0.1f),Quaternion.identity);
						bidonFuelObj.transform.parent = nextBloc.transform;
						bidonFuelObj.name = "bidon";
					}
					
				}else{
					nextBloc =(GameObject) Instantiate(Resources.Load("Prefabs/bloc/emptyGround", typeof(GameObject)),new Vector3(currentBloc.transform.position.x+blocWidth,0,0),Quaternion.identity);
				
				
				}
				
				
				
				nextBloc.transform.parent = transform ;
				nextBloc.name = "nBloc";
			}else if(currentBloc.transform.position.x > 0 && !nextBloc && gameSpeed<0 ){
				
				/*change distance*/
				nbCreatedBloc--;
				
				/*change distance*/
				currentBlocDist = nbCreatedBloc * blocWidth/gameSpeedRatio;
			
				if(distanceTravelled < flotteDistance){
					nextBloc =(GameObject) Instantiate(getRandomBloc(),new Vector3(currentBloc.transform.position.x-blocWidth,0,0),Quaternion.identity);
					
					/*generate fuel bidon if drop rate ok*/
					if(dropBidon()){
						// Backward mirror: the can sits bkgWidth plus a 10 to bkgWidth-10 offset
						// left of the current block.
						GameObject bidonFuelObj = (GameObject) Instantiate(bidonFuel,new Vector3(currentBloc.transform.position.x-(bkgWidth +  UnityEngine.Random.Range(10,bkgWidth -10)),UnityEngine.Random.Range(4,6),-0.1f),Quaternion.identity);
						bidonFuelObj.transform.parent = nextBloc.transform ;
						bidonFuelObj.name = "bidon";
					}
				}else{
					nextBloc =(GameObject) Instantiate(Resources.Load("Prefabs/bloc/emptyGround", typeof(GameObject)),new Vector3(currentBloc.transform.position.x-blocWidth,0,0),Quaternion.identity);
				
				}
				
				nextBloc.transform.parent = transform ;
				nextBloc.name = "nBloc";
			}
		}
		
		/*destroy first bloc if exited screen*/
		if(nextBloc && currentBloc && currentBloc.transform.position.x < -blocWidth && gameSpeed>0){
			// Same ordered branches as the background layers, except that every branch here also
			// needs an existing next block.
			Destroy(currentBloc)  ; 
			currentBloc = nextBloc  ; 
			currentBloc.name = "cBloc" ;
			nextBloc = null ;
		}else if(nextBloc && currentBloc && currentBloc.transform.position.x > blocWidth && gameSpeed<0){
			Destroy(currentBloc)  ; 
			currentBloc = nextBloc  ; 
			currentBloc.name = "cBloc" ;
			nextBloc = null ;
		}else if(nextBloc && currentBloc && currentBloc.transform.position.x > 0 && gameSpeed<0){
			currentBloc = nextBloc ;
			// Find("cBloc") is evaluated before any rename, so it returns the old current block,
			// which then becomes next.
			nextBloc = GameObject.Find("cBloc") ;
			nextBloc.name = "nBloc";
			currentBloc.name = "cBloc";
		}else if(nextBloc && currentBloc && currentBloc.transform.position.x < 0 && gameSpeed>0){
			currentBloc = nextBloc ;
			nextBloc = GameObject.Find("cBloc") ;
			nextBloc.name = "nBloc";
			currentBloc.name = "cBloc";
		}
	
		/*move bloc to left*/
		if(currentBloc){
			currentBloc.transform.SetPositionX(currentBloc.transform.position.x-gameSpeed);
		}
		if( nextBloc){
			nextBloc.transform.SetPositionX(nextBloc.transform.position.x-gameSpeed);
		
		}
		

		/*distance Traveled*/
		distanceTravelled =  distanceTravelled + (gameSpeed/gameSpeedRatio);
		// distanceTravelled has just grown by gameSpeed/gameSpeedRatio. The marker shifts by the
		// full gameSpeed so it scrolls with the ground until checkDistanceObstacle repositions it.
		if(virtualObject != null){
			virtualObject.transform.SetPositionX(virtualObject.transform.position.x - gameSpeed);
		}
		checkDistanceObstacle(); 
		// Computed after checkDistanceObstacle so obstaclePos belongs to the obstacle now in
		// range. The flag that follows is placed at (myDistance - distanceTravelled) *
		// gameSpeedRatio.
		int distFinal = (int)(obstaclePos - distanceTravelled);
		/*move flag*/
		
		flagToMove.transform.SetPositionX((myDistance-distanceTravelled)*gameSpeedRatio);
		
		/*move ballonFB*/
		
		for(int i = 0 ; i<arBallonFB.Length; i++){
		
			GameObject ballonFB = (GameObject) arBallonFB[i]; 
			// Keys are balloon indices as strings ("0", "1", ...), and each value must be a boxed
			// int for this cast. Like the flag, each balloon sits 7 units beyond its stored
			// distance, one unit above obSprite.
			int distance = (int) arPublicUserFacebook[i+""] ;
			ballonFB.transform.SetPositionX((distance + 7 - distanceTravelled)*gameSpeedRatio);
			ballonFB.transform.SetPositionY(obSprite.transform.position.y+1);
			
		}
		
		cibleurLookAt();
		if(cibleurIsVisible){
			// Abs keeps the readout positive once the obstacle is behind.
			textDistancer.text = Mathf.Abs(distFinal) +" M" ; 
		}
		if(distanceTravelled > flotteDistance+15){
		
			// Past flotteDistance + 15 the shadow is moved far below once; the y check stops the
			// move from repeating.
			if(ombre.position.y >-5){
				ombre.SetPositionY(-100);
			
			}
		}
		// Past flotteDistance, sol scrolls with the ground and is destroyed once it is a full
		// block width off the left.
		if(sol != null && distanceTravelled > flotteDistance){
		
			sol.transform.SetPositionX(sol.transform.position.x - gameSpeed); 
			
			if(sol.transform.position.x < -blocWidth){
			
				Destroy(sol);
			}
		
		}

		speedometer() ; 



	}

	public virtual void speedometer(){
	
		// Speed magnitude times 3, truncated; e.g. magnitude 40 gives 120, which falls in the
		// middle band.
		int velocity	= (int) (sprite.GetComponent<Rigidbody>().velocity.magnitude * 3) ;   
		
		// Bands: under 90 is 0, 90 to 149 is 1, and 150 and up is 2 with the speed effect on. The
		// idMusic checks send messages only when the band changes.
		if(velocity < 90 && idMusic !=0){
		
			idMusic = 0 ; 
			this.musicPlayer.SendMessage("changeMusic",this.idMusic);
			this.speedEffect.SendMessage("effect",false);
		}else
		if(velocity >= 90 && velocity < 150 && idMusic !=1){
		
			idMusic = 1 ; 
			this.musicPlayer.SendMessage("changeMusic",this.idMusic);
			this.speedEffect.SendMessage("effect",false);
		}else
		if(velocity >= 150 && idMusic !=2){
				
			idMusic = 2 ; 
			this.musicPlayer.SendMessage("changeMusic",this.idMusic);
			this.speedEffect.SendMessage("effect",true);
		}
	}
	
	public virtual void  stopAll (){
		
		stop = true ; 
	}
	
	public virtual void  play (){
	
		stop = false ; 
	}
	
	//get random bloc
	
	public virtual GameObject getRandomBloc (){
		int rBloc = 0 ; 
			// Rerolls until the index differs from lastRandom. Since lastRandom starts at 0, each
			// array needs at least two entries for the loop to end.
			rBloc = UnityEngine.Random.Range(0,bloc.Length) ;
			while(rBloc == lastRandom){
		
				rBloc = UnityEngine.Random.Range(0,bloc.Length) ;
			}
			lastRandom = rBloc ; 
			return bloc[rBloc] ; 
		
		
	}
	
	public virtual GameObject getRandomBkg (){
		int rBkg = 0 ; 
		// Length-0 equals Length, so both draws cover every index.
		rBkg = UnityEngine.Random.Range(0,background.Length-0) ;
			while(rBkg == lastRandom){
		
				rBkg = UnityEngine.Random.Range(0,background.Length) ;
			}
			lastRandom = rBkg ; 
			return background[rBkg] ; 
		
		
	}
	
	
	public virtual GameObject getRandomBkgM (){
		int rBkgM = 0 ; 
		rBkgM = UnityEngine.Random.Range(0,backgroundM.Length-0) ;
			while(rBkgM == lastRandom){
		
				rBkgM = UnityEngine.Random.Range(0,backgroundM.Length) ;
			}
			lastRandom = rBkgM ; 
			return backgroundM[rBkgM] ; 
		
		
	}
	
	public virtual GameObject getRandomBkgN (){
		int rBkgN = 0 ; 
		rBkgN = UnityEngine.Random.Range(0,backgroundN.Length-0);
			while(rBkgN == lastRandom){
		
				rBkgN = UnityEngine.Random.Range(0,backgroundN.Length) ;
			}
			lastRandom = rBkgN ; 
			return backgroundN[rBkgN] ; 
	}
	
	
}
