/*
 * Cycles listImage on this renderer at fps while Sprite is flying with propellerQuantity above 0;
 * otherwise the last texture stays. totalCells must be above 0 and no larger than listImage.
 */
using System;
using UnityEngine;

[Serializable]
public class propulseur : MonoBehaviour
{
	public Texture2D[] listImage;

	public int fps = 10;

	public int totalCells;

	public bool invisibleWhenStop;

	public bool loop = true;

	private bool firstPlay;

	private SpriteScript scSprite;

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("Sprite");
		scSprite = (SpriteScript)gameObject.GetComponent(typeof(SpriteScript));
	}

	public virtual void Update()
	{
		if (scSprite.fly && scSprite.propellerQuantity > 0f)
		{
			// At fps 10 with 4 cells and 1.25 seconds, 12 % 4 gives frame 0.
			int num = (int)(Time.time * fps);
			num %= totalCells;
			Texture2D mainTexture = listImage[num];
			base.GetComponent<Renderer>().material.mainTexture = mainTexture;
			if (num > 0)
			{
				firstPlay = true;
			}
		}
	}
}
