/*
 * Moves a cloud left every unpaused frame by the player's x speed / 70 plus a fixed random 0.1 to
 * 0.2. It is destroyed outside x -25 to 45.
 */
using UnityEngine;

[System.Serializable]
public class cloudMover : MonoBehaviour {

	GameObject sprite;
	float speedBase;

	// Use this for initialization
	public virtual void Awake () {
		sprite = GameObject.Find ("Sprite");
		speedBase = Random.Range (0.1f, 0.2f);
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (Time.timeScale > 0) {
		
			transform.Translate (-Vector3.right * (sprite.GetComponent<Rigidbody>().velocity.x / 70 + speedBase));
			if (transform.position.x < -25 || transform.position.x > 45) {
			
				Destroy (gameObject);
			}
		}
	}
}
