/*
 * Builds and drives a scrollable achievement board. Start pulls the achievement table from the
 * achievementManager object, and buildListAchievement fills one row prefab per entry under
 * containerAchievement, with done entries first. Update turns pointer drags into a smoothed
 * vertical scroll with inertia and edge bounce after release, and hides rows outside the visible
 * band. It also pairs presses and releases on the buttons; a release on the same button that was
 * pressed starts buttonAnimation, which pulses the button and then acts on its object name. While
 * inAnimation is set, further button presses are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class achievementList : MonoBehaviour
{
	private int length;
	/// <summary>
	/// Achievement entries keyed by their index as a string ("0", "1", …); each value is a
	/// Hashtable read for codeName, diamond, perkID, credit, name and texte.
	/// </summary>
	private Hashtable listAchievement;
	private bool onClose;
	private bool onGamecenter;
	private bool onBtVideo;
	private bool onMission;

	
	
	private bool scrolling = false;
	private float scrollPositionTextDelta;
	private float initScrollY;
	/// <summary>
	/// Smoothed container Y that SmoothDamp moves toward the drag target; zVelocity is its
	/// SmoothDamp velocity.
	/// </summary>
	private float lissage;
	private float zVelocity;
	private float inDragY;
	private float oldPosY;
	private bool inAnimation=false;
	private Vector3 initClicVector;
	/// <summary>
	/// Signed per-frame scroll speed: measured while dragging, then decayed after release to give
	/// inertia.
	/// </summary>
	private float magnitude;
	/// <summary>
	/// Highest container Y allowed; the lowest is 0.
	/// </summary>
	private float lengthScroll;
	private Vector3 posEnd;
	/// <summary>
	/// Row count; scrolling only runs when there are more than five rows.
	/// </summary>
	private int lengthScore;
	private bool scrollable = true;
	private GameObject endInView;
	private float slideLength;
	
	private achievementManager achievManager;
	private mapScript main;
	private Vector3 scrollPositionText = Vector3.zero;
	/// <summary>
	/// Row height in viewport units, used for row spacing, scroll range and the culling margin.
	/// </summary>
	public float heightPlanche=0.2f;
	public GameObject planche;
	public GameObject myCamera;
	public GameObject containerAchievement;
	public Texture2D doneIcon;
	public Texture2D fondDone;
	public Texture2D fondDiamond;
	public Texture2D fondDoneDiamond;
	public Texture2D medalDone;
	public GUITexture decoAchievement;
	public GameObject blocOnglet;
	public GUITexture btMission;
	public GameObject btClose;
	public GameObject btGameCenter;
	public GameObject[] listBtVideo;
	public GameObject videoIntro;
	public Texture2D videoLock;
	public Texture2D videoUnlock;
	
	/// <summary>
	/// Clearing magnitude stops any inertia still running; Update also drops an active drag while
	/// scrolling is disabled.
	/// </summary>
	public void scrollEnable(bool b){
		magnitude = 0;
		scrollable = b;

	}
	
	public void Start()
	{

		GameObject achievementManagerOb = GameObject.Find("achievementManager");
		achievManager = (achievementManager)achievementManagerOb.GetComponent(typeof(achievementManager));
		main = (mapScript)Camera.main.GetComponent(typeof(mapScript));
		length = achievManager.getAchievementList_length();
		listAchievement = achievManager.getHashAchievement();
		myCamera.GetComponent<Camera>().enabled = true;
		// Sends forceSize to the list camera right after enabling it, before the rows are built.
		myCamera.SendMessage("forceSize");
		StartCoroutine(buildListAchievement(false));
		iTween.MoveTo(btGameCenter.transform.parent.gameObject, iTween.Hash("x", 1.01f, "easeType", "easeOutSine", "time", 0.3f));
		// Each of the four video buttons shows the unlocked texture once its PlayerPrefs flag is
		// 1; only buttons with that texture react to taps in Update.
		if(PlayerPrefs.GetInt("endEarth")==1){
			listBtVideo[0].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if(PlayerPrefs.GetInt("endAtlantide")==1){
			listBtVideo[1].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if(PlayerPrefs.GetInt("endDestruction")==1){
			listBtVideo[2].GetComponent<GUITexture>().texture = videoUnlock;
		}
		if(PlayerPrefs.GetInt("endDistance")==1){
			listBtVideo[3].GetComponent<GUITexture>().texture = videoUnlock;
		}
		// Narrow screens such as 4:3 (aspect 1.33) and wide ones such as 16:9 (1.78) move the tab
		// block and decoration; aspects from 1.4 to 1.6 keep the scene positions.
		float ratio = Camera.main.aspect;
		if(ratio < 1.4f){
			blocOnglet.transform.SetPositionX(0.176f);
			decoAchievement.transform.SetPositionX(0.199f);
		}else if(ratio > 1.6f){
			blocOnglet.transform.SetPositionX(0.24f);
			decoAchievement.transform.SetPositionX(0.271f);
		}
	}
	
	
	public void Update()
	{
		// Nothing is handled while the list camera is off.
		if(!myCamera.GetComponent<Camera>().enabled){
			return;
		}
		if(!scrollable){
			magnitude = 0;
			scrolling = false;
			return;
		}
		
		// A drag only starts when the press lands inside the list camera's viewport (0..1 on both
		// axes).
		if(Input.GetMouseButtonDown(0)){
			
			Vector3 mousePoint = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			if(mousePoint.x>0 && mousePoint.x<1 && mousePoint.y>0 && mousePoint.y<1){
				Vector3 init = new Vector3(mousePoint.x,mousePoint.y,transform.position.z);
				initClicVector = init;
				// Offset between the finger and the container, so the container keeps that offset
				// while the finger moves instead of jumping to it.
				initScrollY = init.y-containerAchievement.transform.position.y;
				magnitude = 0;
				slideLength = 0;
				scrolling = true;
			}
			
			// Only the first matching button in this chain is flagged as pressed; the flag has to
			// match on release for the action to fire.
			if(videoIntro.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtVideo && !inAnimation){
				onBtVideo = true;
			}else if(btGameCenter.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onGamecenter && !inAnimation){
				onGamecenter=true;
			}else if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inAnimation && !onClose){
				onClose=true;
			}else if(btMission.HitTest(Input.mousePosition) && !inAnimation && !onMission){
				onMission=true;
			}
			// Video buttons share the single onBtVideo flag and only respond when they show the
			// unlocked texture.
			for(int i=0;i<listBtVideo.Length;i++){
				if(listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtVideo && !inAnimation && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock){
					onBtVideo  = true;
				}
			}
			
		}else if(Input.GetMouseButtonUp(0)){
			
			// slideLength is how far the finger travelled vertically between press and release;
			// inertia below needs more than 0.01 of it, so a tap does not fling the list.
			if(lengthScore>5){
				if(scrolling){
					scrolling= false;
				}
				Vector3 mousePoint = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
				Vector3 pos = new Vector3(mousePoint.x,mousePoint.y,transform.position.z);
				slideLength = Mathf.Abs(pos.y-initClicVector.y);
				print("slideLength = "+slideLength);
			}
			scrolling = false;
			
			if(videoIntro.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo && !inAnimation){
				StartCoroutine(buttonAnimation(videoIntro));
				onBtVideo = false;
			}else if(btGameCenter.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onGamecenter && !inAnimation){
				StartCoroutine(buttonAnimation(btGameCenter));
				onGamecenter=false;
			}else if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inAnimation && onClose){
				StartCoroutine(buttonAnimation(btClose));
				onClose=false;
			}else if(btMission.HitTest(Input.mousePosition) && !inAnimation && onMission){
				StartCoroutine(buttonAnimation(btMission.gameObject));
				onMission=false;
			}
			for(int i=0;i<listBtVideo.Length;i++){
				if(listBtVideo[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtVideo && !inAnimation && listBtVideo[i].GetComponent<GUITexture>().texture == videoUnlock){
					onBtVideo = false;
					StartCoroutine(buttonAnimation(listBtVideo[i]));
				}
			}
		}
		
		// While dragging, the container eases toward finger Y minus the press offset over 0.1 s
		// and is clamped to the 0..lengthScroll range.
		if(scrolling && lengthScore>5){
			Vector3 mousePoint = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			Vector3 pos = new Vector3(mousePoint.x,mousePoint.y,transform.position.z);
			lissage = Mathf.SmoothDamp(lissage, pos.y-initScrollY,ref zVelocity,0.1f);
			
			if(lissage > lengthScroll){
				lissage = lengthScroll;
				containerAchievement.transform.SetPositionY(lissage);
			}else if(lissage < 0){
				lissage = 0;
				containerAchievement.transform.SetPositionY(lissage);
			}
			containerAchievement.transform.SetPositionY(lissage);
			inDragY = pos.y-initScrollY;
			
			// Speed from the finger's movement since the previous frame: squared distance times 5,
			// negative when the finger moved down. For example, a 0.02 upward move gives 0.0004 ×
			// 5 = 0.002.
			Vector3 magn = new Vector3(posEnd.x,posEnd.y,transform.position.z) - myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			
			if(magn.y > 0) {
				magnitude = -magn.sqrMagnitude * 5;
			}else{
				magnitude = magn.sqrMagnitude * 5;
			}
			
			// Stores this frame's pointer as the reference for the next frame's speed.
			posEnd = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
		}else if(!scrolling && lengthScore>5){
			print("magnitude = "+magnitude);
			// Inertia after release: inside the range the speed decays by 1/1.1 each frame. Past
			// an edge the container snaps to that edge and the speed is halved and reversed, so it
			// bounces back.
			if(Mathf.Abs(magnitude) > 0.0001f && slideLength>0.01f){
				if((containerAchievement.transform.position.y < lengthScroll && containerAchievement.transform.position.y > 0)){
					magnitude = magnitude/1.1f;
				}else{
					if(containerAchievement.transform.position.y > lengthScroll){
						containerAchievement.transform.SetPositionY(lengthScroll);
					}else if(containerAchievement.transform.position.y < 0){
						containerAchievement.transform.SetPositionY(0);
					}
					magnitude = magnitude/2f * -1;
				}
				lissage = Mathf.SmoothDamp(lissage, containerAchievement.transform.position.y+magnitude, ref zVelocity, 0.02f);
				containerAchievement.transform.SetPositionY(lissage);
			}
		}
		
		
		// Deactivates rows more than one row height above or below the 0..1 band, so only rows
		// near the view stay active.
		foreach (Transform child in containerAchievement.transform) {
			if(child.position.y > (1f+heightPlanche) || child.position.y < (0f-heightPlanche)){
				child.gameObject.SetActive(false);
			}else{	
				child.gameObject.SetActive(true);
			}
		}
		
	}
	
	
	/// <summary>
	/// Rebuilds the rows. Done entries (PlayerPrefs value 1) go first in reverse index order, then
	/// the others in index order. With 4 entries where 1 and 3 are done, the order is 3, 1, 0, 2.
	/// </summary>
	public IEnumerator buildListAchievement(bool @bool){
		bool exist = false;
		foreach(Transform child in containerAchievement.transform) {
			Destroy(child.gameObject);
		}
		// Destroy is deferred by Unity, so the coroutine yields once before rows are looked up by
		// name below.
		yield return new WaitForFixedUpdate();
		
		int nb = length;
		lengthScore = nb;
		// With 10 rows at height 0.2 the scroll range is 0.2 × 10 − 1 = 1.0.
		lengthScroll = heightPlanche*lengthScore-1;
		
		List<int> orderArray = new List<int>();
		for(int j=0;j<nb;j++){
			Hashtable temp = (Hashtable)listAchievement[j+""];
			int isDone = PlayerPrefs.GetInt((string)temp["codeName"]);
			if(isDone==1){
				orderArray.Insert(0,j);	
			}else{
				orderArray.Add(j);
			}
		}
		
		for(int i=0;i<nb;i++){
			int idOrder = orderArray[i];
			Hashtable hash = (Hashtable)listAchievement[idOrder+""];
			string isDiamond = (string)hash["diamond"];
			int isDone = PlayerPrefs.GetInt((string)hash["codeName"]);
			// Rows are stacked downward from local Y 0.9, one row height apart.
			Vector3 pos = new Vector3(0.5f,0.9f+(-heightPlanche*i),0);
			string perkID = (string)hash["perkID"];

			
			GameObject plancheInst;
			// An existing row with the same name is reused and only gets its children's contents
			// refreshed.
			if(!GameObject.Find("plancheAchievement"+i)){
				plancheInst= (GameObject)Instantiate(planche, new Vector3(100f,100f,10), Quaternion.identity);
				plancheInst.name = "plancheAchievement"+i;
				plancheInst.transform.parent = containerAchievement.transform;
				plancheInst.transform.localPosition = pos;
			}else{
				plancheInst = GameObject.Find("plancheAchievement"+i);
				exist = true;
			}
			
			foreach(Transform child in plancheInst.transform) {
				if(child.name=="done" && isDone>=1){
					child.GetComponent<GUITexture>().texture = doneIcon;
				}
				if(child.name=="fondPlanche"){
					if(isDiamond=="true"){
						if(isDone>=1){
							child.GetComponent<GUITexture>().texture = fondDoneDiamond;
						}else{
							child.GetComponent<GUITexture>().texture = fondDiamond;
						}
					}else if(isDone>=1){
						child.GetComponent<GUITexture>().texture = fondDone;
					}
				}
				if(child.name=="gain"){
					// A value of 1 shows the credit reward and enables the claim child; values
					// above 1 show "OK"; 0 shows "- ".
					if(isDone>=1){
						if(isDone==1){
							child.GetComponent<GUIText>().text = "+"+arrangeNumber(hash["credit"].ToString());
						}else{
							child.GetComponent<GUIText>().text = "OK";
						}
					}else{
						child.GetComponent<GUIText>().text = "- ";
					}
				}
				if(child.name=="nom"){
					child.GetComponent<GUIText>().text = (string)hash["name"];
				}
				if(child.name=="claim" && isDone==1){
					achievementClaiming a = (achievementClaiming) child.gameObject.GetComponent(typeof(achievementClaiming));
					a.setActive((int)hash["credit"], (string)hash["codeName"], isDiamond, perkID);
				}
				if(child.name=="vignette"){
					if(isDone==1){
						foreach(Transform c in child){
							c.GetComponent<GUIText>().text = achievManager.txtCollecter;
						}
					}else{
						child.GetComponent<GUITexture>().texture = null;
					}
				}
				if(child.name=="medal" && isDone>=1){
					child.GetComponent<GUITexture>().texture = medalDone;
				}
				if(child.name=="descr"){
					child.GetComponent<GUIText>().text = (string)hash["texte"];
				}
			}
			exist = false;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Pulses the button 10% larger in a 0.1 s ping-pong for 0.2 s, restores the scale recorded
	/// first, then acts on the button's object name.
	/// </summary>
	public IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x*1.1f,
				"y", ob.transform.localScale.y*1.1f,
				"easeType", "linear",
				"loopType", "pingPong",
				"time", 0.1f));
		yield return new WaitForSeconds(0.2f);	
		

		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		
		switch(ob.name){
			
			case "gamecenter":
				if ( Social.localUser.authenticated )
				{
					Social.ShowAchievementsUI();
				}
				inAnimation = false;
			break;
			
			case "btClose":	
				main.closeAchievement();
			break;
			
			case "btMission":
				main.switchAchievement("mission");
			break;

			
			case "v0":
				Application.LoadLevel("Demo_FullScreen");
				inAnimation = false;
			break;
			
			case "v1":
				main.setInAnimation(true);
				endInView = (GameObject) Instantiate(Resources.Load( "Prefabs/END/end2", typeof(GameObject) ), Vector3.zero, Quaternion.identity);
				// Waits one frame at a time until the spawned end prefab is destroyed, and keeps
				// the main map in animation mode meanwhile.
				while(endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
			break;
			
			case "v2":
				main.setInAnimation(true);
				endInView = (GameObject) Instantiate(Resources.Load( "Prefabs/END/end1", typeof(GameObject) ), Vector3.zero, Quaternion.identity);
				while(endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
			break;
			
			case "v3":
				main.setInAnimation(true);
				endInView = (GameObject) Instantiate(Resources.Load( "Prefabs/END/end3", typeof(GameObject) ), Vector3.zero, Quaternion.identity);
				while(endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
			break;
			case "v4":
				main.setInAnimation(true);
				endInView = (GameObject) Instantiate(Resources.Load( "Prefabs/END/end4", typeof(GameObject) ), Vector3.zero, Quaternion.identity);
				while(endInView != null){
					yield return null;
				}
				main.setInAnimation(false);
				inAnimation = false;
			break;
			
		}
		
	}
	
	
	/// <summary>
	/// Inserts thousands separators for 4 to 7 characters: "1234" becomes "1,234", and "1234567"
	/// becomes "1,234567" and then "1,234,567". Other lengths are returned unchanged.
	/// </summary>
	public string arrangeNumber(string str){
 		if(str.Length == 4){
			str = str.Insert(1,",");
		}else if(str.Length == 5){
			str = str.Insert(2,",");
		}else if(str.Length == 6){
			str = str.Insert(3,",");
		}else if(str.Length == 7){
			str = str.Insert(1,",");
			str = str.Insert(5,",");
		}
		return str;
	}
	
}
