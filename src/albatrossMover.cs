/*
 * Flies a spawned albatross in two phases relative to the object named Sprite. First it stays
 * small at z 1, darkened and with its colliders off, while it eases toward 6 units ahead of the
 * player. Once it is more than 4 units ahead of a living player, goBehond doubles its scale,
 * brings it to z -0.1 and lightens it over 1.3 seconds, then turns its colliders on. After that
 * its offset xx drifts, and the bird is destroyed once it leaves x 0 to 30.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class albatrossMover : MonoBehaviour {

	GameObject sprite;
	SpriteScript spriteSc;
	float speedBase;
	public GameObject albatrossMaterial ;
	bool dead = false ;
	float posY  ;
	float posX ;
	private bool behind;
	public Collider colliderMouette ;
	public Collider colliderCarte ;
	float xx;
	float baseSpeed ;
	// Use this for initialization

	public albatrossMover(){
		behind = true;
	}
	public virtual void Awake () {
		sprite = GameObject.Find ("Sprite");
		spriteSc = (SpriteScript)sprite.GetComponent (typeof(SpriteScript));
		speedBase = Random.Range (0.1f, 0.2f);
		posY = sprite.transform.position.y + 5;
		posX = transform.position.x;
		transform.SetLocalScaleX (transform.localScale.x / 1.5f);
		transform.SetLocalScaleY (transform.localScale.y / 1.5f);
		transform.SetPositionZ(1) ;
		iTween.ColorTo (albatrossMaterial, iTween.Hash ("r", 0.3f, "g", 0.35f, "b", 0.38f,"easeType", "easeOutSine","time",0.1f));
		colliderMouette.enabled = false ;
		colliderCarte.enabled = false ;
		xx = 6 ;
	}
	
	public virtual void fallDown (  ) {
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		

		if (Time.timeScale > 0 && !dead) {
			if (sprite.transform.position.y > 10) {
				// Above y 10 the height eases toward the player's height plus 0 to 2 of jitter.
				// Otherwise it eases toward 10, which matches the generator's spawn floor.
				posY = Mathf.Lerp (posY, sprite.transform.position.y + Random.Range (0, 2), 1 * Time.deltaTime);
			
			} else {
				posY = Mathf.Lerp (posY, 10, 1 * Time.deltaTime);
			}
			if (behind) {
				if (spriteSc.dead) {
					baseSpeed = 0.5f;

				} else {
					// baseSpeed is only updated in the behind phase and stays fixed after the
					// switch. Example: a player x speed of 60 gives 0.5, the same value used when
					// the player is dead.
					baseSpeed = Mathf.Abs (sprite.GetComponent<Rigidbody> ().velocity.x) / 120;

				}
				posX = Mathf.Lerp (posX, sprite.transform.position.x + 6, 0.5f * Time.deltaTime);

			} else {
				xx = xx + baseSpeed;
				// Each frame adds the fixed baseSpeed and subtracts the player's current speed /
				// 119.8. A player faster than at the switch therefore pulls the bird back.
				xx = xx - (sprite.GetComponent<Rigidbody> ().velocity.x / 119.8f);
				posX = Mathf.Lerp (posX, sprite.transform.position.x + xx, 1 * Time.deltaTime);

				if (transform.position.x > 30) {
					Destroy (gameObject);

				
				} else if (transform.position.x < 0) {
					Destroy (gameObject);

				}
			
			}

			// A bird never crosses to the front after the player dies. Clearing behind first means
			// the coroutine starts only once.
			if (posX > sprite.transform.position.x + 4 && behind && !spriteSc.dead) {
				behind = false;
				StartCoroutine (goBehond ());
			}

			transform.SetPositionY (posY);
			transform.SetPositionX (posX);

		}
	}

	public virtual IEnumerator goBehond (  ) {
		iTween.ScaleTo (gameObject, iTween.Hash ("x", transform.localScale.x * 2, "y", transform.localScale.y * 2, "easeType", "easeOutSine", "time", 1.3f));
		transform.SetPositionZ(-0.1f) ;
		iTween.ColorTo (albatrossMaterial, iTween.Hash ("r", 0.5f, "g", 0.5f, "b", 0.5f,"easeType", "easeOutSine","time",1.3f));
		yield return new WaitForSeconds (1.3f);
		// The colliders turn on only after the 1.3-second transition, so nothing collides with the
		// bird while it grows.
		colliderMouette.enabled = true ;
		colliderCarte.enabled = true ;

	}
}
