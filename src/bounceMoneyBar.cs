/*
 * Coroutine that pulses this object 10% larger in a ping-pong scale for 0.2 s, then restores its
 * original scale.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bounceMoneyBar : MonoBehaviour
{
	
	

	public IEnumerator bounce(){
		Vector3 obScale = transform.localScale;
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*1.1f,
				"y", transform.localScale.y*1.1f,
				"easeType", "linear",
				"loopType", "pingPong",
				"time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(gameObject);
		transform.localScale = obScale;
		
	}
	
}
