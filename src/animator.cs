/*
 * Flipbook animation that puts textures from listImage, and later listImage2, on the material or a
 * GUITexture at fps frames per second. The frame is worked out from the time since startTime, so
 * changeAnimation resets the clock and the new list starts at frame 0. playAnimation shows or
 * hides the renderer. For an object named fxMissile with a clip, it also starts or stops the
 * looping sound added in Start.
 */
using UnityEngine;
using System;

[System.Serializable]
public class animator : MonoBehaviour
{

	public Texture2D[] listImage ;
	public Texture2D[] listImage2 ;
	Texture2D[] currentAnimation ;
	public int fps ;
	/// <summary>
	/// For the first list this comes from the Inspector, not from listImage. changeAnimation sets
	/// it to listImage2.Length.
	/// </summary>
	public int totalCells ;
	public bool play ;
	public bool invisibleWhenStop ;
	public bool loop; 
	bool firstPlay = false ;
	public bool is3D;
	private float startTime;
	public AudioClip mySound ;
	AudioSource obSound ;
	
	public  animator()
	{
		fps = 10;
		invisibleWhenStop = true;
		loop = true;
		is3D = true;
	}
	
	public virtual void  Start()
	{
		startTime = Time.time;
		currentAnimation = listImage ;
		Texture2D image = currentAnimation [0];
		if (is3D) {
			GetComponent<Renderer>().material.mainTexture = image;
		} else {
			GetComponent<GUITexture>().texture = image;
		}

		if (name == "fxMissile" && mySound != null ) {
			obSound = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
			obSound.volume = 1f;
			obSound.loop = true;
			obSound.clip = mySound;
		}
		
	}

	public virtual void playAnimation ( bool  b){
		play = b;
		if (play) {
			GetComponent<Renderer>().enabled =true;
			if (name == "fxMissile" && mySound != null ) {
				obSound.Play();
			}
		}
		if ((!play) && invisibleWhenStop) {
			if (name == "fxMissile" && mySound != null ) {
				obSound.Stop();
			}
			GetComponent<Renderer>().enabled = false ;
		}
	}

	public virtual void changeAnimation (  ){
		startTime = Time.time;
		currentAnimation = listImage2 ;
		totalCells = currentAnimation.Length ;

	}
	
	
	public virtual void  Update()
	{
	
		// fxMissile steps through frames only while play is true. Other objects also animate
		// whenever their renderer is enabled.
		if ((play == true && fps > 0) || (bool)GetComponent<Renderer>() && GetComponent<Renderer>().enabled == true && fps > 0 
			&& name != "fxMissile") {
			
			// Example: 0.35 seconds at 10 fps gives index 3. With 4 cells, 0.45 seconds gives 4 %
			// 4 = 0.
			int index = (int)((Time.time - startTime) * fps);
			
			index = index % totalCells ;
			// firstPlay becomes true once a later frame has shown. A non-looping,
			// hide-when-stopped animation therefore destroys itself when the index wraps back to
			// 0, not on its first frame.
			if (index == 0 && !loop && firstPlay && invisibleWhenStop) {
				Destroy (gameObject) ;
			}
			
			Texture2D image =currentAnimation [index];
			if (is3D) {
				GetComponent<Renderer>().material.mainTexture = image;
			} else {
				GetComponent<GUITexture>().texture = image;
			}
			if (index > 0) {
				firstPlay = true ;
			}
		}
	}
}
