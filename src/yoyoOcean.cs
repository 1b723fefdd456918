/*
 * Rocks the object endlessly about its local x axis, swinging 15 degrees below its starting angle
 * and back every 5 seconds.
 */
using UnityEngine;

public class yoyoOcean : MonoBehaviour {

	Vector3 initRotation;

	// Use this for initialization
	public void Start () {
    
    initRotation = transform.localEulerAngles;

    iTween.RotateTo(gameObject, iTween.Hash("x", initRotation.x - 15, "easeType", "EaseInOutSine", "loopType", "pingPong", "islocal", true, "time", 5));

	}
	
}
