/*
 * Sets up shared managers and shows a looping or one-shot image animation. Start stores a release
 * or development suffix in PlayerPrefs, then finds or instantiates the Facebook, localization,
 * popup, parameter, achievement, action and in-app purchase objects by name. It waits frame by
 * frame until localization and then parameters report loaded, seeds default item preferences and
 * shows the first image. Update cycles listImage by time and fps. When a non-looping cycle wraps
 * back to frame 0, iTween shrinks the object, and the completion callback asks the fade object to
 * fade in to intro.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadingScreen : MonoBehaviour
{
	public bool releaseVersion;
	public Texture2D[] listImage;
	public int fps = 10;
	public int totalCells;
	public bool play;
	public bool invisibleWhenStop;
	public bool loop = true;
	private bool firstPlay;
	public bool is3D = true;
	private GameObject fade;
	private bool end;
	public bool chartboostOn;
	private GameObject paramManager;
	
	public virtual void  cheat (){
		PlayerPrefs.SetInt("cheatMode", 1);
		PlayerPrefs.SetInt("money", 500000);
		PlayerPrefs.SetInt("diamond", 1000);
	}
	
	/// <summary>
	/// Each manager is looked up by name first, so an existing instance is reused rather than
	/// duplicated. New copies are renamed so later Find calls by the same name match them.
	/// </summary>
	public virtual IEnumerator  Start (){
		if(releaseVersion){
			PlayerPrefs.SetString("releaseVersion", string.Empty);
		}else{
			PlayerPrefs.SetString("releaseVersion", "_dev");
		}
		fade = GameObject.Find("fade");
		
		GameObject fb = GameObject.Find("FACEBOOK");
		if(!fb){
			fb = (GameObject) Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		
		
		GameObject locaManager = GameObject.Find("localizationManager");
		if(!locaManager){
			locaManager = (GameObject) Instantiate(Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			locaManager.name = "localizationManager";
		}
		localizationManager locaScript = (localizationManager) locaManager.GetComponent(typeof(localizationManager));
		// Yields one frame at a time; the later managers are not created until localization
		// reports loaded.
		while (!(locaScript.loaded)){
			yield return null;
		}
		
		GameObject popupManager = GameObject.Find("popupManager");
		if(!popupManager){
			popupManager = (GameObject) Instantiate(Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			popupManager.name = "popupManager";
		}
		
		paramManager = GameObject.Find("parameterManager");
		if(!paramManager){
			paramManager = (GameObject) Instantiate(Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			paramManager.name = "parameterManager";
		}
		parameterManager paramScript = (parameterManager) paramManager.GetComponent(typeof(parameterManager));
		while (!paramScript.allLoaded){
			yield return null;
		}
		
		GameObject achievementManager = GameObject.Find("achievementManager");
		if(!achievementManager){
			achievementManager = (GameObject) Instantiate(Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			achievementManager.name = "achievementManager";
		}
		
		GameObject actionManager = GameObject.Find("actionManager");
		if(!actionManager){
			actionManager = (GameObject) Instantiate(Resources.Load("Prefabs/UI/actionManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			actionManager.name = "actionManager";
		}
		
		GameObject inAppManager = GameObject.Find("IAPmanager");
		if(!inAppManager){
			inAppManager = (GameObject) Instantiate(Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			inAppManager.name = "IAPmanager";
		}
		
		
		// The five betterItem keys are seeded with -1 only when betterItem_0 is absent, which
		// happens on the first run.
		if(!PlayerPrefs.HasKey("betterItem_0")){
			PlayerPrefs.SetInt("betterItem_0", -1);
			PlayerPrefs.SetInt("betterItem_1", -1);
			PlayerPrefs.SetInt("betterItem_2", -1);
			PlayerPrefs.SetInt("betterItem_3", -1);
			PlayerPrefs.SetInt("betterItem_4", -1);
		}
		
		Texture2D tex = listImage[0];
	
		// is3D picks either the Renderer material or a GUITexture as the display target; Update
		// makes the same choice.
		if(is3D){
			GetComponent<Renderer>().material.mainTexture = tex;
		}else{
			GetComponent<GUITexture>().texture = tex;
		}
	}
	
	public virtual void  checkBadge (){
	}
	
	public virtual void  playAnimation ( bool  b  ){
		play = b;
		if(play){
			GetComponent<Renderer>().enabled = true;
		}else if(!play && invisibleWhenStop){
			GetComponent<Renderer>().enabled =false;
		}
	}
	
	public virtual void  Update (){
		// && binds tighter than ||, so this runs while play is set, or while the renderer is
		// enabled even with play false. In both cases fps must be positive.
		if (play && fps > 0 || GetComponent<Renderer>() && GetComponent<Renderer>().enabled && fps > 0)
		{
			// The frame comes from total game time, not from when play began, so playback can
			// start mid-cycle; Time.time 2.35 at 10 fps gives 23, which is then wrapped by the
			// serialized totalCells.
			var index = (int)(Time.time * fps);
			index = index % totalCells;
			
			// firstPlay is only set after a nonzero frame has shown, so frame 0 at startup doesn't
			// end playback. The next return to 0 on a non-looping animation triggers a single
			// zoomOut, and end then stops further texture changes.
			if(index == 0 && !loop && firstPlay && !end){
				end = true;
				zoomOut();
			}
			if(!end){
				var tex = listImage[index];
			
				if(is3D){
					GetComponent<Renderer>().material.mainTexture = tex;
				}else{
					GetComponent<GUITexture>().texture = tex;
				}
			}
			if(index > 0){
				firstPlay = true;
			}
		}
	}

	public virtual void  zoomOut (){
		// Scales x and y to 0 over 0.4 seconds, after which iTween calls actionloading on this
		// object by name.
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.4f, "oncomplete", "actionloading"));
	}
	
	public virtual void  actionloading (){
		// Sends fadeIn with the argument "intro" to the object that Start found as fade.
		fade.SendMessage("fadeIn", "intro");
	}
}
