/*
 * Plays a looping slide sound whose volume follows the sprite. While actived is set, the volume
 * comes from horizontal velocity; while on a ramp, it comes from SpriteScript.speed.
 */
using UnityEngine;

[System.Serializable]
public class sliding : MonoBehaviour {
		
		
		public  Rigidbody sprite;
		public SpriteScript scSprite;
		bool actived;
		bool inRampe;

	public virtual void Start () {
		scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		GetComponent<AudioSource>().loop = true;
	}
	
	
	
	public virtual void slidingRampe (bool b) {

		GetComponent <AudioSource> ().volume = 0;

		inRampe = b;
		if (b) {
			GetComponent<AudioSource>().Play();
		} else {
			GetComponent<AudioSource>().Stop();
		}
	}
	
	public virtual void slidingFX () {
		actived = true;
		GetComponent<AudioSource>().Play();
	}

	public virtual void stopSlidingFX () {

		actived = false;
		GetComponent<AudioSource>().Stop();
	}
	
	public virtual void Update () {
		if (actived){
			// For example, velocity x of -10 gives volume 0.5.
			GetComponent<AudioSource>().volume = Mathf.Abs(sprite.velocity.x)/20;
		}
		// When both flags are set, this later assignment wins.
		if (inRampe) {
			GetComponent<AudioSource>().volume = scSprite.speed/40;
		}
	}


}
