using UnityEngine;

[System.Serializable]
public class soleil : MonoBehaviour {

	private GameObject sprite;
	private float posY;

	public virtual void Start() {
		// Initialisation des variables
		sprite = GameObject.Find("Sprite");
	}

	// Appele a interval regulier, essentiellement utilise avec Rigidbody
	public virtual void FixedUpdate() {
		// Ajustement du soleil en fonction du joueur (lerp)

		if (sprite.transform.position.y > 20f) {
			// Lerping with 0.2 times deltaTime closes only a small share of the gap each step, so
			// the sun lags behind the player's height.
			posY = Mathf.Lerp(posY, sprite.transform.position.y, 0.2f * Time.deltaTime);
			transform.SetPositionY(posY);
		}
	}
}
