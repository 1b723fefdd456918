/*
 * Plays a one-shot badge animation on start. The perk block is moved to x -100 and the shine
 * effect hidden at zero scale. Half a second later, the validation icon fades to half alpha and
 * shrinks while the shine bounces in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class achievementAnimation : MonoBehaviour {
	public GameObject icoValide;
	public GameObject shinyEffect;
	public GUIText txt;
	public GameObject blocPerk;

	public virtual void Start () {
		blocPerk.transform.SetPositionX(-100);
		shinyEffect.transform.localScale = Vector3.zero;
		StartCoroutine(animate());
	}
	
	public virtual IEnumerator animate()
	{
		yield return new WaitForSeconds(0.5f);
		iTween.FadeTo(icoValide, iTween.Hash("alpha",0.5f, "easeType", "linear", "time", 0.3f)); 			
		iTween.ScaleTo(icoValide, iTween.Hash("x",0.056f,"y",0.0864f, "easeType", "linear", "islocal", true, "time", 0.3f)); 
		iTween.ScaleTo(shinyEffect, iTween.Hash("x",0.335f,"y",0.51f, "easeType", "easeOutBounce", "islocal", true, "time", 0.8f)); 
		// The shine stays fully grown for 0.7 s after its 0.8 s bounce finishes, then collapses
		// back to zero.
		yield return new WaitForSeconds(1.5f);
		iTween.ScaleTo(shinyEffect, iTween.Hash("x",0f,"y",0f, "easeType", "linear", "islocal", true, "time", 0.2f)); 
	}
}
