/*
 * animate bounces the bubble up to scale 1 over 0.5 seconds, keeps it for 2.5 seconds in all, then
 * hides it by setting its scale to zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bulleChallenge : MonoBehaviour {

	// Use this for initialization




	public bulleChallenge(){
	}
	

	public virtual IEnumerator animate (  ) {
		iTween.ScaleTo (gameObject, iTween.Hash ("x",1, "y", 1, "easeType", "easeOutBounce", "islocal", true,  "time", 0.5f) );
		yield return new WaitForSeconds(2.5f);
		transform.localScale = Vector3.zero ;
	}
}
