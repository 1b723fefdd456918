/*
 * Shows a flipbook speed streak that follows the player. effect fades the material in or out and
 * toggles play, and LateUpdate cycles the textures while play is on and keeps parentObject at the
 * player's x and y. While flying, LateUpdate also aims parentObject along the velocity through a
 * helper object.
 */
using UnityEngine;

[System.Serializable]
public class speedEffect : MonoBehaviour {

	public Texture2D[] listImage;
	public int fps = 10;
	public int totalCells;
	public bool play;
	public Transform parentObject;
	private float oldTime;
	private GameObject sprite;
	private SpriteScript scSprite;
	private GameObject velocityPoint;

	public virtual void Start() {
		// velocityPoint serves as the LookAt target, and the material starts fully transparent
		// until effect fades it in.
		velocityPoint = new GameObject();
		velocityPoint.name = "velocityPoint";
		GetComponent<Renderer>().material.SetColorAlpha(0f);
		sprite = GameObject.Find("Sprite");
		scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
	}

	public virtual void LateUpdate() {
		Vector3 speedWorld;
		Vector3 speedLocal;
		speedLocal = new Vector3();
		speedWorld = speedLocal;
		if (play) {
			int index = (int)(Time.time * fps);
			// The frame index wraps over totalCells, which must be between 1 and listImage.Length:
			// at 10 fps, a time of 2.37 s gives 23, and 23 % 8 = 7.
			index = index % totalCells;
			Texture2D image = (Texture2D)listImage[index];
			GetComponent<Renderer>().material.mainTexture = image;
		}

		// On positionne l effet en fonction du joueur
		this.parentObject.SetPositionXY(this.sprite.transform.position.x, this.sprite.transform.position.y);

		if (scSprite.fly == true) {

			// Calcul de la vitesse relative
			Vector3 rSpeed = sprite.transform.InverseTransformDirection(sprite.GetComponent<Rigidbody>().velocity);
			speedLocal = sprite.GetComponent<Rigidbody>().GetPointVelocity(rSpeed);
			velocityPoint.transform.SetPositionZ(0f);
			velocityPoint.transform.SetPositionX(sprite.transform.position.x + speedLocal.x);
			velocityPoint.transform.SetPositionY(sprite.transform.position.y + speedLocal.y);
			// The target sits in the z = 0 plane at the player's position plus the
			// velocity-derived offset.
			this.parentObject.LookAt(velocityPoint.transform);

			// On place l effet sur correctement en alignement avec le joueur
			if (parentObject.position.x < velocityPoint.transform.position.x) {
				this.parentObject.SetEulerAngleY(90f);
			}
			else {
				this.parentObject.SetEulerAngleY(270f);
			}
		}
	}

	public virtual void effect(bool b ) {
		// Acts only on a change of state, so repeated calls with the same value don't restart the
		// 0.3 s fade.
		if (b && !play) {
			this.play = true;
			iTween.Stop(this.gameObject);
            iTween.FadeTo(this.gameObject, iTween.Hash(new object[] { "alpha", 0.5f, "easeType", "linear", "time", 0.3f }));
		}
		else if (!b && this.play) {
			iTween.Stop(this.gameObject);
            iTween.FadeTo(this.gameObject, iTween.Hash(new object[] { "alpha", 0f, "easeType", "linear", "time", 0.3f }));
			this.play = false;
		}
	}
}
