/*
 * Keeps an attention pulse on its object. launch grows and shrinks it by 10% for four seconds,
 * then restores the scale captured in Awake. standBy then waits a random pause and relaunch starts
 * the cycle again, endlessly.
 */
using UnityEngine;
using System.Collections;
 

[System.Serializable]
 public class notificationAnimation : MonoBehaviour {

	public Vector3 s;
 
	public virtual void Awake () 
	{
	s=transform.localScale;
 	}
	
	public virtual void initSize()
	{
	transform.localScale=s;
	}
	
 
 	public virtual IEnumerator launch()
	{
	
	iTween.Stop(gameObject);
	 
	transform.localScale=s;
	iTween.ScaleTo(gameObject,iTween.Hash("x",transform.localScale.x*1.1f,"y",transform.localScale.y*1.1f,"easeType", "linear", "loopType", "pingPong", "time", 0.1f));
	
	//===================================================================
	yield return new WaitForSeconds(4);
	iTween.Stop(gameObject);
	
	transform.localScale=s;
	StartCoroutine(standBy());
		
	}
	
	public virtual IEnumerator standBy()
 	{
 	// Integer Range excludes its upper bound, so the pause is 8 to 16 whole seconds.
 	int timer=Random.Range(8,17);
 	yield return new WaitForSeconds(timer);
 	relaunch();
 	}
 
 	public virtual void relaunch()
 	{
 	StartCoroutine(launch());
	}
	
}
