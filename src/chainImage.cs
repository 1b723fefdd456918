/*
 * Plays one of eight texture lists on a GUITexture, choosing the frame from the time since the
 * last setAnimation call. In loop mode the index wraps, otherwise it stays on the last frame. When
 * the last frame shows after more than randTimer seconds, the component switches lists itself: an
 * object named boss goes to list 1, any other to list 3 or 4 at random. Each switch resets the
 * clock and draws a new timer of 4 to 14 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class chainImage : MonoBehaviour {
	
	public int fps;
	public int totalCells;
	object[] selectedAnimation ;
	float oldTime = 0;
	int currentIndex ;
	public bool loopMode ;
	public bool invert ;
	Vector3 scaleOrigine;
	public Texture[] animation1 ;
	public Texture[] animation2 ;
	public Texture[] animation3 ;
	public Texture[] animation4 ;
	public Texture[] animation5 ;
	public Texture[] animation6 ;
	public Texture[] animation7 ;
	public Texture[] animation8 ;
	public List<Texture[]> listAnimation ;
	
	int lastId = 0 ;
	/// <summary>
	/// Starts at 0, so the first switch happens the first time animation1 reaches its last frame.
	/// </summary>
	float randTimer ;
	public chainImage(){
		fps = 10;
		loopMode = true;
		listAnimation = new List<Texture[]>() ;

	}
	
	// Use this for initialization
	public virtual void Awake () {
		// The lists are added in order, so ids 0 to 7 in setAnimation map to animation1 to
		// animation8.
		listAnimation.Add(animation1);
		
		listAnimation.Add(animation2);
		listAnimation.Add(animation3);
		listAnimation.Add(animation4);
		listAnimation.Add(animation5);
		listAnimation.Add(animation6);
		listAnimation.Add(animation7);
		listAnimation.Add(animation8);
		// oldTime is still 0 here, so frames for the first list count from game start, not from
		// Awake.
		selectedAnimation = animation1;
		totalCells = selectedAnimation.Length;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		SetSpriteAnimation(selectedAnimation , fps);
	}
	public virtual void setFPS ( int  nb)
	{
		fps = nb ;
		
	}
	
	public virtual void setAnimation ( int  id)
	{
		lastId = id ;
		selectedAnimation = listAnimation[id];
		totalCells = selectedAnimation.Length;
		oldTime = Time.time;
		randTimer = Random.Range(4,15);
		
	}
	
	public virtual void setLoopMode ( bool  @bool)
	{
		
		loopMode = @bool ;
		
	}

	public virtual void setInvert ( bool  @bool)
	{
		
		invert = @bool ;
		
	}

	
	/// <summary>
	/// totalCells comes from the field, so the array passed in needs at least that many entries.
	/// Update passes the field.
	/// </summary>
	public virtual void SetSpriteAnimation (  object[] selectedAnimation, int fps){

		int index = (int)((Time.time - oldTime) * fps);
		
		if (loopMode) {
			// Example: 1.25 seconds at 10 fps gives 12. With 8 cells, loop mode shows frame 4 and
			// non-loop mode stays on frame 7.
			index = index % totalCells;
		}else{
			if (index < totalCells) {
				index = index % totalCells;
			} else {
				index  = totalCells -1; 
			}
		} 
		if (index == totalCells -1 && (Time.time - oldTime) > randTimer) {
			if(name != "boss"){
				
				int nbAnimation = Random.Range(0, 10); //  Installation qui crache un peu de feu de temps en temps
				int nbTemp = Random.Range(0, 2); //  Installation qui crache un peu de feu de temps en temps
				if(nbTemp == 0 ){
					setAnimation(3) ;
				}else{
					setAnimation(4) ;
				}
			}else{
				setAnimation(1);
			}
			
			
			
		}
		
		// If a switch happened above, the parameter still holds the old list, so the new list
		// first shows on the next frame.
		Texture image =  (Texture)selectedAnimation[index];
		GetComponent<GUITexture>().texture = image;
		
		
		
	}
}
