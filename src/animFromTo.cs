/*
 * Puts the object at from, waits startAt seconds, then eases it to to over animationLength; when
 * that move finishes, iTween calls firstAnimation, which may start an endless ping-pong move.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animFromTo : MonoBehaviour {

	public float startAt;
	public Vector3 from;
	public Vector3 to;
	public bool endLoop;
	public float animationLength;
	public float loopLength;
	public float loopX;
	public float loopY;
	
	public virtual IEnumerator  launch (){
		transform.position = from;
		yield return new WaitForSeconds(startAt);
		iTween.MoveTo(gameObject, iTween.Hash("x", to.x, "y", to.y,"z", to.z, "easeType", "easeInOutSine", "time", animationLength, "oncomplete", "firstAnimation"));
	}
	
	public virtual void  firstAnimation (){
		if(endLoop){
			// Only x and y are given, so the loop swings between to and to minus (loopX, loopY);
			// for example, with to.x 5 and loopX 1, x moves between 5 and 4.
			iTween.MoveTo(gameObject, iTween.Hash("x", to.x-loopX, "y", to.y-loopY, "easeType", "easeInOutSine", "loopType", "pingPong", "time", loopLength));
		
		}
	}
}
