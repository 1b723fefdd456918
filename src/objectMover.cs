/*
 * Scrolls this object left at a rate taken from Sprite's horizontal velocity and destroys it once
 * its x leaves the range -25 to 45. When magnetGold was set at Awake and Sprite is within 5 units,
 * the object instead detaches from its parent and eases toward Sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class objectMover : MonoBehaviour
{
	private GameObject sprite;

	private float speedBase;

	private SpriteScript main;

	private bool magnet;

	private float magnetDistance = 5f;

	private float posX;

	private float posY;

	public virtual void Awake()
	{
		sprite = GameObject.Find("Sprite");
		main = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		magnet = main.magnetGold;
	}

	public virtual void Update()
	{
		// Nothing moves while the time scale is 0, that is, while paused.
		if (!(Time.timeScale <= 0f))
		{
			float num = Mathf.Abs(Vector3.Distance(sprite.transform.position, base.transform.position));
			if (num <= magnetDistance && magnet)
			{
				base.transform.parent = null;
				// The factors are 25 and 15 times deltaTime; at 60 fps they close about 0.42 of
				// the vertical gap and 0.25 of the horizontal gap each frame.
				posY = Mathf.Lerp(posY, sprite.transform.position.y, 25f * Time.deltaTime);
				posX = Mathf.Lerp(posX, sprite.transform.position.x, 15f * Time.deltaTime);
				base.transform.SetPositionX(posX);
				base.transform.SetPositionY(posY);
				return;
			}
			// The step is velocity.x / 60 per frame and does not use deltaTime; a velocity of 30
			// moves the object 0.5 units each frame.
			base.transform.Translate(-Vector3.right * (sprite.GetComponent<Rigidbody>().velocity.x / 60f));
			// Tracking the position here lets the magnet lerp start from where the object actually
			// is.
			posY = base.transform.position.y;
			posX = base.transform.position.x;
			if (base.transform.position.x < -25f || base.transform.position.x > 45f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
