/*
 * Warning indicator: launch starts an endless scale pulse and enables pitch tracking, Update
 * raises the sound's pitch as the object named Sprite drops, and stop undoes both and hides the
 * object.
 */
using UnityEngine;

[System.Serializable]
public class warningAltitude : MonoBehaviour {

	Vector3 initSize;
	GameObject sprite;
	bool playSound = false;
	// Use this for initialization
	public virtual void  Start (){
		initSize = transform.localScale;
		sprite = GameObject.Find("Sprite");
	}
	
	public virtual void  launch (){
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*1.1f, "y", transform.localScale.y*1.1f, "easeType", "linear", "loopType", "pingPong", "time", .1f));
		playSound = true;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(playSound){
			// Pitch is 2 minus y/20: at y 20 it is 1, at y 0 it is 2, and below zero it keeps
			// rising.
			GetComponent<AudioSource>().pitch = 1f + (1f-sprite.transform.position.y/20f);
		}
	}
	
	public virtual void  stop (){
		iTween.Stop(gameObject);
		GetComponent<AudioSource>().pitch = 1f;
		playSound = false;
		// Stopping mid-pulse leaves the object enlarged, so the scale saved in Start is restored.
		transform.localScale = initSize;
		gameObject.SetActive(false);
	}
}
