/*
 * die plays the splash clip, removes the child's collider and swaps the child's texture to
 * brokenImage.
 */
using UnityEngine;

[System.Serializable]
public class snowman : MonoBehaviour {

	public Texture2D brokenImage;
	public GameObject children;
	public ParticleEmitter particle;
	public AudioClip soundSplash;

	public virtual void die() {
		GetComponent<AudioSource>().PlayOneShot(soundSplash);
		Destroy(children.GetComponent<Collider>());
		children.GetComponent<Renderer>().material.mainTexture = brokenImage;
	}
}
