/*
 * Plays the bubble clip at index id in sonsBulle on this object's AudioSource.
 */
using UnityEngine;

public class soundBubbleBoat : MonoBehaviour {

	public AudioClip[] sonsBulle;

	public void playSound(int id){

		GetComponent<AudioSource>().clip = sonsBulle[id];
		GetComponent<AudioSource>().Play();

	}

}
