/*
 * Spawns one mammoth at a time ahead of the player sprite and drives a target marker (cibleur)
 * that follows its height on screen. isFlying waits 10 to 19 whole seconds, samples
 * main.lessMammouth once, then starts generateMammouth. That coroutine spawns only when no mammoth
 * exists and the sprite is alive above y 10. It then waits until the mammoth is destroyed, pauses
 * 15 to 24 or 5 to 9 seconds depending on lessMammouth, and restarts itself through relaunch and
 * replay in an endless loop. FixedUpdate fades the marker out and, on the player's death, destroys
 * the current mammoth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class mammouthGenerator : MonoBehaviour {

public GameObject obMammouth;
private GameObject sprite;
private SpriteScript main;
private GameObject mammouth;

public GameObject cibleur;
private bool cibleurVisible;
private bool lessMammouth;

public virtual void Awake()
{
     // Starts the marker transparent so it stays unseen until a mammoth is spawned.
     iTween.FadeTo(cibleur, iTween.Hash("alpha",0f,"easeType", "linear", "time",0.05f));
}

public virtual void Start () {

    sprite = GameObject.Find("Sprite");
    main = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
      
}

public virtual IEnumerator isFlying(bool b) {
     yield return new WaitForSeconds(UnityEngine.Random.Range(10,20));
     // The flag is read only here, so later changes on main affect the pause length only if
     // isFlying runs again.
     lessMammouth = main.lessMammouth;
     StartCoroutine(generateMammouth());
}

public virtual void FixedUpdate() {
    Vector3 namePos = Vector3.zero;
      if(mammouth != null && cibleur.activeSelf == true)
      {
           // Only the viewport y is copied to the marker, so it slides vertically at the screen
           // edge in line with the mammoth.
           namePos = Camera.main.WorldToViewportPoint (mammouth.transform.position);
           cibleur.transform.SetPositionY(namePos.y);
      }
      // The mammoth spawns off-screen to the right (viewport x above 1), so the marker fades once
      // x drops below 1. namePos left at zero with no mammoth also passes this test.
      if(cibleurVisible == true && namePos.x < 1)
      {
           iTween.FadeTo(cibleur, iTween.Hash("alpha",0f,"easeType", "linear", "time",0.2f));
           cibleurVisible = false;
      }
      if(main.dead == true && cibleurVisible)
      {
           iTween.FadeTo(cibleur, iTween.Hash("alpha",0f,"easeType", "linear", "time",0.2f));
           cibleurVisible = false;
           Destroy(mammouth);
      }
}	
	
public virtual IEnumerator generateMammouth() {
    float posX = 0;
    
    if(mammouth == null)
    {
          if(sprite.transform.position.y > 10 && main.dead == false)
          {
	          // posY is clamped to at least 30, then jittered by an integer from -2 to 1. Example:
	          // a sprite at y 15 gives a final y of 28 to 31, at x 120.
	          mammouth = Instantiate(obMammouth, new Vector3(1000,1000,20), Quaternion.identity) as GameObject;
	          float posY = sprite.transform.position.y;
	          if(posY < 30)
	               posY = 30;
	          posX = 120;
	          Vector3 posMammouth = new Vector3(posX, posY + UnityEngine.Random.Range(-2,2), -0.5f);
	          mammouth.transform.position = posMammouth;
	          mammouth.transform.parent = this.transform;
	          
	          foreach (Transform child in cibleur.transform) {
	               // Any child with alpha below 0.4 triggers a fade of the whole marker to 0.5.
	               if(child.GetComponent<GUITexture>().color.a < 0.4f)
	               {
	                    cibleurVisible = true;
	                    iTween.FadeTo(cibleur, iTween.Hash("alpha",0.5f,"easeType", "linear", "time",0.3f));
	               }
	          }
	          cibleur.SetActive(true);
          }
    }
    
    // Polls each frame until the mammoth is destroyed by mammouthMover or by FixedUpdate.
    while(mammouth != null)
	        yield return null;
    
    if(lessMammouth == true)
    	yield return new WaitForSeconds(UnityEngine.Random.Range(15,25));
    else
        yield return new WaitForSeconds(UnityEngine.Random.Range(5,10));
    relaunch();
}

 	
public virtual void  relaunch (){

     replay();
     
}

public virtual void  replay (){

     StartCoroutine(generateMammouth());
     
}
     
}
