/*
 * Briefly pulses the object: animate grows it by 40% and tints it toward white over 0.1 seconds,
 * then restores the scale Start saved and sets a mid-grey color.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UIcoinEffect : MonoBehaviour {

	Vector3 size;
	// Use this for initialization
	public virtual void  Start (){
		size = transform.localScale;
	}
	
	public virtual IEnumerator  animate (){
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*1.4f, "y", transform.localScale.y*1.4f, "easeType", "linear", "time", .1f));
		iTween.ColorTo(gameObject, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "time", .1f));
		yield return new WaitForSeconds(.1f);
	
		// Stopping the tweens first keeps unfinished ones from overwriting the restored scale and
		// color; the current alpha is kept.
		iTween.Stop(gameObject);
		GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,GetComponent<GUITexture>().color.a);
		transform.localScale = size;
	
	
	}
}
