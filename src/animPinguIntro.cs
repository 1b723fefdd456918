/*
 * Plays an intro: the object is set at a fixed point, then after 0.3 seconds eases to another
 * fixed point over half a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animPinguIntro : MonoBehaviour {
	Vector3 endSize;
	
	public virtual IEnumerator Start() {
		transform.position = new Vector3(.34f,-.38f,1);
		yield return new WaitForSeconds(.3f);
		iTween.MoveTo(gameObject, iTween.Hash("x", .71f, "y",.54f, "easeType", "easeOutSine", "time", .5f));
	
	}
}
