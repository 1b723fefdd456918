/*
 * Ping-pongs the object on local z with sine easing. The target z is the starting local y plus
 * amplitude: for example, y 1 and amplitude 0.5 give z 1.5.
 */
using UnityEngine;

[System.Serializable]
public class ballonAnimation : MonoBehaviour {

	
	public float amplitude;
	public float timer = 0.3f;
	public int type ;
	
	// Use this for initialization
	public void Start () {
		
		Vector3 thisPos = transform.localPosition;
		iTween.MoveTo(gameObject, iTween.Hash("z", thisPos.y + amplitude, "easeType", "EaseInOutSine", "loopType", "pingPong", "islocal" , true , "time" , timer));
	}
}
