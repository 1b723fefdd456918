/*
 * Bobs the object 0.3 units up and down in local space forever, 3 seconds each way.
 */
using UnityEngine;

[System.Serializable]
public class bidon : MonoBehaviour {

	// Use this for initialization

	public bidon(){
	}
	
	public virtual void Start () {
		iTween.MoveTo (gameObject, iTween.Hash ("y", (transform.localPosition.y + 0.3f), "easeType", "easeInOutSine", "islocal", true,  "loopType", "pingPong", "time", 3) );
	}
}
