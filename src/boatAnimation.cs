/*
 * Plays frame-based sprite animation by swapping textures on this object's renderer material.
 * Awake gathers the ten serialized arrays into listAnimation in order, so setAnimation(id) selects
 * by zero-based index; it starts the tenth array when that array has frames. Each Update picks a
 * frame from the time elapsed since the last setAnimation call and fps, looping or holding on the
 * last frame depending on loopMode.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class boatAnimation : MonoBehaviour
{	
	public int fps = 10;
	public int totalCells;
	/// <summary>
	/// Holds the current Texture[] through array covariance; entries are cast back to Texture when
	/// they are shown.
	/// </summary>
	private object[] selectedAnimation;
	private float oldTime;
	private int currentIndex;
	public bool loopMode = true;
	public bool invert;
	private Vector3 scaleOrigine;
	public Texture[] animation1;
	public Texture[] animation2;
	public Texture[] animation3;
	public Texture[] animation4;
	public Texture[] animation5;
	public Texture[] animation6;
	public Texture[] animation7;
	public Texture[] animation8;
	public Texture[] animation9;
	public Texture[] animation10;
	public List<Texture[]> listAnimation = new List<Texture[]>();
	private int lastId;
	private float randTimer;
	
	public virtual void  Awake (){
		listAnimation.Add(animation1);
		listAnimation.Add(animation2);
		listAnimation.Add(animation3);
		listAnimation.Add(animation4);
		listAnimation.Add(animation5);
		listAnimation.Add(animation6);
		listAnimation.Add(animation7);
		listAnimation.Add(animation8);
		listAnimation.Add(animation9);
		listAnimation.Add(animation10);
		selectedAnimation = animation1;
		// Until setAnimation runs, oldTime stays 0, so frames are counted from the start of the
		// game.
		totalCells = selectedAnimation.Length;
		if(animation10.Length > 0){
			setAnimation(9);
		}
	}
	
	public virtual void  Update (){
		SetSpriteAnimation(selectedAnimation, fps);
	}
	
	public virtual void  setFPS ( int nb  ){
		fps = nb;
	}
	
	public virtual void  setAnimation ( int id  ){
		lastId= id;
		selectedAnimation = listAnimation[id];
		gameObject.GetComponent<Renderer>().material.mainTexture = (Texture) (selectedAnimation[0]);
		totalCells = selectedAnimation.Length;
		// Resetting the clock makes the new animation begin at its first frame.
		oldTime = Time.time;
	}
	
	public virtual void  setLoopMode ( bool  loopBoolean  ){
		loopMode = loopBoolean;
	}
	
	/// <summary>
	/// true sets local x scale to 1 and false to -1, mirroring the sprite horizontally.
	/// </summary>
	public virtual void  setInvert ( bool  boo  ){
		if(boo){
			transform.SetLocalScaleX(1);
		}else{
			transform.SetLocalScaleX(-1);
		}
	}
	
	public virtual void  SetSpriteAnimation ( object[] selectedAnimation , int fps  ){
		// The parameters shadow the fields of the same name, but totalCells still comes from the
		// field. Elapsed seconds are multiplied by fps, so 0.75 s at 10 fps gives frame 7. Looping
		// wraps with modulo; otherwise frames past the end hold at totalCells - 1.
		int index = (int)((UnityEngine.Time.time - oldTime) * fps);
		if(loopMode){
			index = index % totalCells;
		}else{
			if(index < totalCells){
				index = index % totalCells;
			}else{
				index = totalCells - 1;
			}
		}
		
		Texture tex =  (Texture) (selectedAnimation[index] );
		gameObject.GetComponent<Renderer>().material.mainTexture = tex;
	}
}
