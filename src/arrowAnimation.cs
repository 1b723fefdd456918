/*
 * Bobs the object forever, tweening linearly in local space down by amplitude and back, taking
 * timer seconds each way.
 */
using UnityEngine;

[System.Serializable]
public class arrowAnimation : MonoBehaviour {

	
	public float amplitude;
	public float timer = 0.3f;
	public int type ;
	
	// Use this for initialization
	public void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y - amplitude, "easeType", "linear", "loopType", "pingPong", "islocal" , true , "time" , timer));
	}
}
