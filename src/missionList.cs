/*
 * Shows a vertically scrolling list of missions taken from the achievement manager, plus a mission
 * button and a row of video buttons. Start looks up shared objects, builds the rows in a
 * coroutine, unlocks video buttons from saved end flags and shifts the tab graphics for the screen
 * aspect. Update turns a press and release over a button into a call to buttonAnimation. It also
 * drags the row container with smoothing, clamped between 0 and lengthScroll, and after a release
 * lets it coast and bounce at the limits. It hides rows that leave the visible band. While
 * inAnimation is set, no new button press is accepted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class missionList :  MonoBehaviour{

	private achievementManager achievManager;
	private mapScript main;

	public GUITexture decoAchievement;
	public GUITexture btMission;
	/// <summary>
	/// Set by a press over btMission; a later release over it fires the button only while this is
	/// true, so a press that started elsewhere does nothing.
	/// </summary>
	private bool onMission = false;
	public GameObject blocOnglet;

	private int	length;

	/// <summary>
	/// Filled from the achievement manager: keys are index strings "0", "1", ... and each value is
	/// a Hashtable read for done, codeName, propertyValue, credit and texte.
	/// </summary>
	private Hashtable	listAchievement;

	public GameObject	planche;
	/// <summary>
	/// Vertical step between rows in viewport units, also used as the hiding margin. With 10 rows
	/// at 0.2, lengthScroll is 10*0.2-1 = 1, so the container moves from y 0 to 1.
	/// </summary>
	public float	heightPlanche = 0.2f;

	public GameObject myCamera;

	public GameObject containerAchievement;

	public Texture2D	doneIcon;
	public Texture2D 	fondDone;
	public Texture2D 	fondInProgress;
	public Texture2D 	fondDiamond;
	public Texture2D 	fondDoneDiamond;
	public Texture2D	medalDone;
	public Texture2D	medalInProgress;

	public GameObject[]	listBtVideo;
	public GameObject	videoIntro;
	public Texture2D	videoLock;
	public Texture2D	videoUnlock;

	private bool	onBtVideo = false;

	private Vector3	scrollPositionText = new Vector3(0.0f,0.0f,0.0f);
	private bool scrolling;
	private float scrollPositionTextDelta = 0.0f;
	private float initScrollY;
	/// <summary>
	/// Smoothed container Y; zVelocity is the SmoothDamp velocity it carries between frames, shared
	/// by dragging and coasting.
	/// </summary>
	private float lissage;
	private float zVelocity;
	private float inDragY;
	private float oldPosY;

	private bool inAnimation = false;

	private Vector3	initClicVector = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// Signed coasting speed, set from the squared pointer movement of the last drag frame and
	/// decayed after release.
	/// </summary>
	private float magnitude = 0.0f;
	private float lengthScroll;
	private Vector3 posEnd;
	/// <summary>
	/// Number of rows; dragging and coasting only run when it is above 5.
	/// </summary>
	private int	lengthScore;

	private	bool scrollable = true;

	private GameObject endInView;

	/// <summary>
	/// Zeroing magnitude stops any coasting at once; while disabled, Update also clears scrolling
	/// and returns early.
	/// </summary>
	public virtual void	scrollEnable(bool b)
	{
		magnitude = 0;
		scrollable = b;
	}

	// Use this for initialization
	public virtual void  Start (){

		// Needs an object named achievementManager and a mapScript on the main camera; otherwise
		// these lookups leave null references that fail later.
		GameObject go = GameObject.Find("achievementManager");
		achievManager = (achievementManager)go.GetComponent(typeof(achievementManager));
		main = (mapScript)Camera.main.GetComponent(typeof(mapScript));

		length = achievManager.getAchievementList_length();

		listAchievement = achievManager.getHashMission();


		myCamera.GetComponent<Camera>().enabled = true;

		myCamera.SendMessage("forceSize");

		StartCoroutine(buildListAchievement(false));

		// Flags 1 to 4 unlock buttons 0 to 3, so listBtVideo needs at least four entries. Update
		// only reacts to buttons whose texture is videoUnlock, so locked ones ignore touches.
		if (PlayerPrefs.GetInt("endEarth") == 1)
		{
			listBtVideo[0].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if (PlayerPrefs.GetInt("endAtlantide") == 1)
		{
			listBtVideo[1].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if (PlayerPrefs.GetInt("endDestruction") == 1)
		{
			listBtVideo[2].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if (PlayerPrefs.GetInt("endDistance") == 1)
		{
			listBtVideo[3].GetComponent<GUITexture>().texture = videoUnlock;
		}

		// Under 1.4 (4:3 gives 1.33) the tabs move to x 0.176. Over 1.6 (16:9 gives 1.78) they
		// move to 0.24. Values in between keep the scene positions.
		float	aspect = Camera.main.aspect;
		if (aspect < 1.4f)
		{
			blocOnglet.transform.SetPositionX(0.176f);
			decoAchievement.transform.SetPositionX(0.199f);
		}
		else
		{
			if (aspect > 1.6f)
			{
				blocOnglet.transform.SetPositionX(0.24f);
				decoAchievement.transform.SetPositionX(0.271f);
			}
		}

	}
	
	// Update is called once per frame
	public virtual void  Update (){

		if (!myCamera.GetComponent<Camera>().enabled)
				return ;

		if (scrollable == false)
		{
			magnitude = 0;
			scrolling = false;
			return;
		}

		if(Input.GetMouseButtonDown(0)) {
			// Viewport coordinates run 0 to 1, so only presses inside the list camera's view start
			// a drag. initScrollY keeps the grab offset: a press at 0.6 with the container at 0.2
			// stores 0.4, and moving the pointer to 0.7 targets 0.3.
			Vector3 touchVector = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			if (touchVector.x > 0 && touchVector.x < 1 && touchVector.y > 0 && touchVector.y < 1)
			{
				Vector3 v = new Vector3(touchVector.x,touchVector.y,transform.position.z);
				initClicVector = v;
				initScrollY = v.y - containerAchievement.transform.position.y;
				magnitude = 0;
				slideLength = 0;
				scrolling = true;
			}

			if (btMission.HitTest(Input.mousePosition) && inAnimation == false && onMission == false)
			{
				onMission = true;
			}

			for (int i = 0; i < listBtVideo.Length; i++)
			{
				if (listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo == false && inAnimation == false && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock)
				{
					onBtVideo = true;
				}
			}



		}
		else if (Input.GetMouseButtonUp(0)){
			// slideLength is the total vertical travel from press to release; coasting later
			// requires more than 0.01, so a tap does not fling the list.
			if (lengthScore > 5)
			{
				if (scrolling == true)
				{
					scrolling = false;
				}
				Vector3 v = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
				Vector3 touchVector = new Vector3(v.x,v.y,transform.position.z);
				slideLength = Mathf.Abs(touchVector.y - initClicVector.y);
				print("slideLength = "+slideLength);
			}

			if (btMission.HitTest(Input.mousePosition) && inAnimation == false && onMission == true)
			{
				StartCoroutine(buttonAnimation(btMission.gameObject));
				onMission = false;
			}

			for (int i = 0; i < listBtVideo.Length; i++)
			{
				if (listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo == true && inAnimation == false && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock)
				{
					onBtVideo = false;
					StartCoroutine(buttonAnimation(listBtVideo[i]));
				}
			}

			scrolling = false;
		}

		if (scrolling == true && lengthScore > 5)
		{
			Vector3 v = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			Vector3 touchVector = new Vector3(v.x,v.y,transform.position.z);
			// Eases toward the pointer target over about 0.1 s, then clamps it into [0,
			// lengthScroll] before moving the container.
			lissage = Mathf.SmoothDamp( lissage , touchVector.y - initScrollY , ref zVelocity , 0.1f);

			if (lissage > lengthScroll)
			{
				lissage = lengthScroll;
				containerAchievement.transform.SetPositionY(lissage);
			}
			else if (lissage < 0)
			{
				lissage = 0;
				containerAchievement.transform.SetPositionY(lissage);
			}
			containerAchievement.transform.SetPositionY(lissage);


			inDragY = touchVector.y - initScrollY;

			// posEnd still holds last frame's pointer position here, so ray2 is this frame's
			// movement. Movement with positive y in ray2 gives negative magnitude, and the other
			// direction gives positive. posEnd is updated at the end for the next frame.
			Vector3 ray = new Vector3(posEnd.x,posEnd.y,transform.position.z);
			Vector3 ray2 = ray - myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);

			if (ray2.y > 0)
			{
				magnitude = -(ray2.sqrMagnitude*5);
			}
			else
			{
				magnitude = ray2.sqrMagnitude*5;
			}
			posEnd = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
		}
		else if (scrolling== false && lengthScore > 5 && Mathf.Abs(magnitude) > 0.0001f && slideLength > 0.01f)
		{
			// Inside the limits the speed shrinks by 1.1 each frame (0.01, then 0.0091, then
			// 0.0083). At or past a limit the container snaps to the edge and the speed is halved
			// and reversed, which makes the bounce. Coasting ends once its size drops to 0.0001.
			if (containerAchievement.transform.position.y < lengthScroll && containerAchievement.transform.position.y>0)
			{
				magnitude = magnitude/1.1f;
			}
			else	//OUT OF LIMITS
			{
				if (containerAchievement.transform.position.y > lengthScroll)
				{
					containerAchievement.transform.SetPositionY(lengthScroll);
				}
				else if (containerAchievement.transform.position.y < 0)
				{
					containerAchievement.transform.SetPositionY(0);
				}
				magnitude = (magnitude/2)*-1;
			}
			
			lissage = Mathf.SmoothDamp( lissage , containerAchievement.transform.position.y + magnitude , ref zVelocity , 0.02f);
				containerAchievement.transform.SetPositionY(lissage);
		}


		// Rows more than one step outside 0..1 are deactivated; with a step of 0.2, a row at 1.25
		// is hidden and one at 1.15 is shown.
		foreach(Transform child in containerAchievement.transform)
		{
			if (child.position.y > (1.0f + heightPlanche) || child.position.y < (0.0f - heightPlanche))
			{
				child.gameObject.SetActive(false);
			}
			else
			{
				child.gameObject.SetActive(true);
			}
		}

	}
	
	public virtual IEnumerator  buildListAchievement ( bool @bool  ){

		bool exist = false;
		bool inProgress = false;
		bool isActive = false;
		bool isActive2 = false;

			// Destroy takes effect later, so the coroutine yields once before counting and
			// rebuilding the rows.
			foreach(Transform child in containerAchievement.transform) {
					GameObject.Destroy(child.gameObject);
					
			   }
			 
	 
			yield return new WaitForFixedUpdate();

			int nb = listAchievement.Count;
			lengthScore = nb ;

			lengthScroll = (heightPlanche*lengthScore)-1;

			List<int>	orderArray = new List<int>();
			List<int>	tabInProgress = new List<int>();

			List<string> arActiveMission = achievManager.getMissionCodename();

			// Expects keys "0" to nb-1. Done missions go to the front, in-progress ones (codeName
			// in the active list) to tabInProgress and the rest to the back. Example: 0 done, 1
			// locked, 2 active, 3 done, 4 active gives [3,0,1] and [2,4]. The front inserts then
			// give [4,2,3,0,1], and the reverse gives [1,0,3,2,4]: locked first, then done, then
			// in-progress.
			for (int i = 0; i < nb ; i++)
			{
				  Hashtable	ach = (Hashtable)listAchievement[i+""];
				  bool done = (bool)ach["done"];
				  string codeName = (string)ach["codeName"];

				  isActive2 = false;
				  for (int j = 0; j < arActiveMission.Count; j++)
				  {
					if (codeName == arActiveMission[j])
					{
						isActive2 = true;
					}
				  }

				  if (done == true)
				  {
					orderArray.Insert(0, i);
				  }
				  else
				  {
					if (isActive2)
					{
						tabInProgress.Add(i);
					}
					else
					{
						orderArray.Add(i);

					}
				  }
			}

			for (int i = 0; i < tabInProgress.Count; i++)
			{
				orderArray.Insert(0, tabInProgress[i]);
			}

			orderArray.Reverse();

			// Row i sits at local y 0.9 - heightPlanche*i, so orderArray[0] is the top row.
			for (int i = nb - 1; i > -1 ; i--)
			{

				int indexAchievement = orderArray[i];


			  Hashtable	ach = (Hashtable)listAchievement[indexAchievement+""];
			  bool done = (bool)ach["done"];
			  string codeName = (string)ach["codeName"];

			  isActive = false;
			  for (int j = 0; j < arActiveMission.Count; j++)
			  {
				if (codeName == arActiveMission[j])
				{
					isActive = true;
				}
				
			  }


			 				System.Int32 level = (System.Int32)ach["propertyValue"];
							GameObject planche2;
							Vector3 pos = new Vector3(0.5f,0.9f+(-heightPlanche*i),0.0f);
							// A row already named plancheMissionN is reused as is, keeping its
							// position; new rows are created away from view, then parented and
							// placed.
							if (!GameObject.Find("plancheMission"+i))
							{

								planche2 = (GameObject)GameObject.Instantiate(planche, new Vector3(100,100,10), Quaternion.identity);
								planche2.name = "plancheMission"+i;
								planche2.transform.parent = containerAchievement.transform;
		
								planche2.transform.localPosition = pos;
							}
							else
							{
								planche2 = GameObject.Find("plancheMission"+i);
		
								exist = true;
							}

							// Saved progress for this mission, read under its codeName key; level
							// is the target it is compared against.
							int value = (System.Int32)PlayerPrefs.GetInt(codeName);

							foreach(Transform child in planche2.transform)
							{

							  if (child.name == "done")
							  {
							  	if (done == true)
								{
										child.GetComponent<GUITexture>().texture = doneIcon;
								} 
							 
							  }

							  if (child.name == "fondJauge")
							  {
							  	if (isActive == false || done == true)
								{
									child.GetComponent<GUITexture>().enabled = false;
								}
							  }

							  if (child.name == "jauge")
							  {
							  		if (isActive && value < level)
									{
										// Works out to value/level: 3 of 12 gives (100/12)*3/100 =
										// 0.25 of the full gauge width.
										float	scale = (100f/level)*value/100;
										child.SetLocalScaleX(scale);
									}
									else
									{
										// Gauge pieces are hidden for locked missions and for ones
										// already at or past their target.
										foreach(Transform jaugeChild in child)
										{
											jaugeChild.GetComponent<GUITexture>().enabled = false;
										}
									}
							  }
							  if (child.name == "fondPlanche")
							  {
							  		if (done)
									{
											child.GetComponent<GUITexture>().texture = fondDone;
									}
									else if (isActive)
									{
										child.GetComponent<GUITexture>().texture = fondInProgress;
									}
							  }

							  if (child.name == "gain")
							  {
							  		if (done)
									{
										child.GetComponent<GUIText>().text = "OK";
									}
									else if (isActive)
									{
										child.GetComponent<GUIText>().text = "+"+arrangeNumber(ach["credit"].ToString());
									}
									else
									{
										child.GetComponent<GUIText>().text = "-";
									}
							  }

							  if (child.name == "nom")
							  {
										if (isActive || done )
										{
											child.GetComponent<GUIText>().text = (String)ach["texte"];
										}
										else
										{
											child.GetComponent<GUIText>().text = "???";
										}
										// When the gauge is shown, the name is moved to local y
										// 0.074.
										if (isActive)
										{
											if (value < level)
											{
												child.SetLocalPositionY(0.074f);
											}
										}
							  }

							  if (child.name == "medal")
							  {
							  	if (done)
								{
									child.GetComponent<GUITexture>().texture = medalDone;
								}
								else if (isActive)
								{
									child.GetComponent<GUITexture>().texture = medalInProgress;
								}
							  }

							  if (child.name == "descr")
							  {
										child.GetComponent<GUIText>().text = "";
							  }
							}
			  exist = false;
			}
			orderArray.Reverse();
	}

	/// <summary>
	/// Vertical viewport distance between the last press and release; reset to 0 on each press.
	/// </summary>
	private float	slideLength;

	/// <summary>
	/// Scales the button up by 1.1 in a 0.1 s ping-pong, stops it after 0.2 s and restores the
	/// saved scale, then acts on the object's name. inAnimation is raised first so Update ignores
	/// other button presses meanwhile.
	/// </summary>
	public virtual IEnumerator  buttonAnimation ( GameObject ob  ){
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x*1.1f, "y", ob.transform.localScale.y*1.1f, "easeType", "linear" , "loopType", "pingPong" , "time" , 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		switch(ob.name)
		{
			case "btMission":
				main.switchAchievement("achievement");
				break;
			case "v0":
				// Loads another scene, replacing this one.
				Application.LoadLevel("Demo_FullScreen");
				inAnimation = false;
				break;
			case "v1":
				main.setInAnimation(true);
				// Spawns an ending prefab and waits each frame until it is destroyed; mapScript's
				// animation flag and this one stay set until then.
				endInView = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/END/end2" ,typeof(GameObject)) , new Vector3 (0,0,0) , Quaternion.identity);
				while (endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
				break;
			case "v2":
				main.setInAnimation(true);
				endInView = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/END/end1" ,typeof(GameObject)) , new Vector3 (0,0,0) , Quaternion.identity);
				while (endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
				break;
			case "v3":
				main.setInAnimation(true);
				endInView = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/END/end3" ,typeof(GameObject)) , new Vector3 (0,0,0) , Quaternion.identity);
				while (endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
				break;
			case "v4":
				main.setInAnimation(true);
				endInView = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/END/end4" ,typeof(GameObject)) , new Vector3 (0,0,0) , Quaternion.identity);
				while (endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Adds thousands commas by string length: "1500" gives "1,500", "12000" gives "12,000",
	/// "250000" gives "250,000". "1234567" gives "1,234567" and then "1,234,567". Other lengths are
	/// returned unchanged.
	/// </summary>
	public virtual string  arrangeNumber ( string str  ){
		if (str.Length == 4)
		{
			str = str.Insert(1 , ",");
		}
		else if (str.Length == 5)
		{
			str = str.Insert(2 , ",");
		}
		else if (str.Length == 6)
		{
			str = str.Insert(3 , ",");
		}
		else if (str.Length == 7)
		{
			str = str.Insert(1 , ",");
			str = str.Insert(5 , ",");
		}
		return str;
	}
}
