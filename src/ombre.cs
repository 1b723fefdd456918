/*
 * Scales this object from Sprite's height, moved to z 1 at Start: it shrinks as Sprite rises while
 * flying and stays at 0.1 when not flying.
 */
using System;
using UnityEngine;

[Serializable]
public class ombre : MonoBehaviour
{
	private SpriteScript scSprite;

	private GameObject sprite;

	public virtual void Start()
	{
		sprite = GameObject.Find("Sprite");
		scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		base.transform.SetPositionZ(1f);
	}

	public virtual void FixedUpdate()
	{
		// Sprite at y 4 gives 6, so the scale is 0.6. At y 10 or above the scale is left as it
		// was, and below y 0 the value is capped at 10, a scale of 1.
		float num = 10f - sprite.transform.position.y;
		if (scSprite.fly)
		{
			if (num > 0f)
			{
				if (num / 10f > 1f)
				{
					num = 10f;
				}
				base.transform.localScale = new Vector3(num / 10f, num / 10f, base.transform.localScale.z);
			}
		}
		else
		{
			num = 1f;
			base.transform.localScale = new Vector3(num / 10f, num / 10f, base.transform.localScale.z);
		}
	}
}
