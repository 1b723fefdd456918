/*
 * Pulses the object forever between its start size and 10% larger, each way taking 0.1 seconds.
 */
using UnityEngine;

[System.Serializable]
public class animationYoyo : MonoBehaviour {

	// Use this for initialization

	public animationYoyo(){
	}
	
	public virtual void Start () {

		iTween.ScaleTo (gameObject, iTween.Hash ("x", (transform.localScale.x * 1.1f), "y", (transform.localScale.y * 1.1f), "easeType", "linear", "loopType", "pingPong", "time", 0.1f) );
	}
	

	public virtual void Update () {
	
	}
}
