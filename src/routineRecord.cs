/*
 * Fades this object to half alpha over 0.3 seconds, holds it, then fades it to 0. restart and
 * relaunch both start that coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class routineRecord : MonoBehaviour
{
	private float timeBetween = 10f;

	private float timeVisible = 3f;

	private float myScaleY;

	public Texture2D whiteScore;

	public virtual void Start()
	{
		myScaleY = base.transform.localScale.y;
	}

	public virtual IEnumerator launch()
	{
		iTween.FadeTo(base.gameObject, iTween.Hash("alpha", 0.5f, "easeType", "linear", "time", 0.3f));
		// The 3 second wait counts from the start of the fade-in, so the object sits at half alpha
		// for about 2.7 seconds.
		yield return new WaitForSeconds(timeVisible);
		iTween.FadeTo(base.gameObject, iTween.Hash("alpha", 0f, "easeType", "linear", "time", 0.3f));
	}

	public virtual void restart()
	{
		relaunch();
	}

	public virtual void relaunch()
	{
		StartCoroutine(launch());
	}
}
