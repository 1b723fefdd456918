/*
 * Keeps spawning one albatross at a time near the object named Sprite. isFlying waits 5 to 24
 * seconds, reads SpriteScript's moreAlbatros flag and starts generateAlbatross. That coroutine
 * spawns a bird only when none exists and the player is above y 10. It then waits until the bird
 * is destroyed, pauses, and starts itself again through relaunch and replay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class albatrossGenerator : MonoBehaviour {
	public GameObject obAlbatross;
	public GameObject obAlbatrossDiamant;
	GameObject sprite;
	GameObject albatross;
	SpriteScript main ; 
	bool moreAlbatros ;
    
	// Use this for initialization
	public virtual void Start () {
		sprite = GameObject.Find ("Sprite");
		main = (SpriteScript)sprite.GetComponent (typeof(SpriteScript));
	}
	
	public virtual IEnumerator isFlying ( bool b  ) {
		yield return new WaitForSeconds (Random.Range (5, 25));
		moreAlbatros = main.moreAlbatros;
		StartCoroutine (generateAlbatross ());
	}

	public virtual IEnumerator generateAlbatross (  ) {
		float posX = 0;


		if (albatross == null) {
			if (sprite.transform.position.y > 10) {
				// Integer Random.Range leaves out the maximum, so the offset runs from -6 to 5,
				// and the height is clamped to at least 10. Example: a player at y 12 with an
				// offset of -5 gives 7, which is raised to 10.
				float ecartY = sprite.transform.position.y + Random.Range (-6, 6);
				posX = -40;
				if (ecartY < 10) {
					ecartY = 10;
				}

				int value = Random.Range (0, 100);
				// value runs from 0 to 99 and the test uses <=. A rate of 0 still gives a 1 in 100
				// chance of the diamond bird, and a rate of 99 or more always gives it.
				if (value <= main.dropRateAblatrosDiamond) {
					albatross = Instantiate (obAlbatrossDiamant, new Vector3 (posX, ecartY, -0.5f), Quaternion.identity) as GameObject;
				} else {
					albatross = Instantiate (obAlbatross, new Vector3 (posX, ecartY, -0.5f), Quaternion.identity) as GameObject;
				}

				albatross.transform.parent = transform;
			}
			
		}
		while (albatross != null) {
			
			yield return null;
		}

		if (moreAlbatros ) {
			// The flag was read once in isFlying. The gap is 15 to 24 seconds with more
			// albatrosses, otherwise 20 to 34 seconds.
			yield return new WaitForSeconds (Random.Range (15, 25));
			
		} else {
			yield return new WaitForSeconds (Random.Range (20, 35));
			
		}
		
	
		relaunch ();
	}

	public virtual void relaunch (  ) {
		replay ();
	}
	public virtual void replay (  ) {
		StartCoroutine (generateAlbatross ());
	}


}
