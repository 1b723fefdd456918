/*
 * Spawns rows of coin objects ahead of the "Sprite" object while it moves fast, and keeps
 * repeating on a random delay. Start caches Sprite and its filondor flag, which sets how many
 * coins a row can hold. isFlying starts generateCoin only when Sprite's x velocity is positive.
 * Each generateCoin run ends with reload, which calls launch, which starts generateCoin again, so
 * every such start begins a chain that keeps itself going. Coins are parented to this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class moneyGenerator : MonoBehaviour
{
	public GameObject coin;

	private GameObject sprite;

	private bool filondor;

	public virtual void Start()
	{
		sprite = GameObject.Find("Sprite");
		SpriteScript spriteScript = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		filondor = spriteScript.filondor;
	}

	public virtual void isFlying(bool b)
	{
		if (sprite.GetComponent<Rigidbody>().velocity.x > 0f)
		{
			StartCoroutine(generateCoin());
		}
	}

	public virtual IEnumerator generateCoin()
	{
		int r = 0;
		// Coins are placed only above an x velocity of 5; slower runs just wait and reschedule.
		if (sprite.GetComponent<Rigidbody>().velocity.x > 5f)
		{
			float num = sprite.transform.position.y;
			// Clamping the base height to 15 keeps the row between y 5 and 25 at the lowest; for
			// example, Sprite at y 3 still draws y from 5 to 25.
			if (num < 15f)
			{
				num = 15f;
			}
			float y = UnityEngine.Random.Range(num - 10f, num + 10f);
			if (filondor)
			{
				// The integer Random.Range excludes its maximum, so a row holds 1 to 11 coins with
				// filondor and 1 to 3 without.
				r = UnityEngine.Random.Range(1, 12);
			}
			else
			{
				r = UnityEngine.Random.Range(1, 4);
			}
			// Two equal rows are built, the second 1.3 higher, with coins 2 units apart from x 30;
			// r = 3 gives x 30, 32 and 34 in both rows.
			for (int i = 0; i < r; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(coin, new Vector3(1000f, 1000f, 20f), Quaternion.identity) as GameObject;
				Vector3 position = new Vector3(30 + i * 2, y, 0f);
				gameObject.name = "coin";
				gameObject.transform.position = position;
				gameObject.transform.parent = base.transform;
			}
			for (int j = 0; j < r; j++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(coin, new Vector3(1000f, 1000f, 20f), Quaternion.identity) as GameObject;
				Vector3 position = new Vector3(30 + j * 2, y + 1.3f, 0f);
				gameObject.name = "coin";
				gameObject.transform.position = position;
				gameObject.transform.parent = base.transform;
			}
		}
		// The float Random.Range includes both ends, so each wait lasts 0.6 to 0.9 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 0.9f));
		reload();
	}

	public virtual void reload()
	{
		launch();
	}

	public virtual void launch()
	{
		StartCoroutine(generateCoin());
	}
}
