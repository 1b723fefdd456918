/*
 * Same endless 10% scale pulse, but each half-cycle lasts timed seconds.
 */
using UnityEngine;

[System.Serializable]
public class animationYoyoTimed : MonoBehaviour {

	// Use this for initialization
	public float timed ;
	public animationYoyoTimed(){
	}
	
	public virtual void Start () {
		iTween.ScaleTo (gameObject, iTween.Hash ("x", (transform.localScale.x * 1.1f), "y", (transform.localScale.y * 1.1f), "easeType", "linear", "loopType", "pingPong", "time", timed) );
	}
}
