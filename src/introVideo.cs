/*
 * On Start, plays a bundled movie full screen on a handheld device over black, letting any input
 * cancel it.
 */
using UnityEngine;

[System.Serializable]
public class introVideo : MonoBehaviour
{	
	public float duration;
	private GameObject obVideo;
	
	public virtual void  Awake (){
	}
	
	public virtual void  Start (){
		Handheld.PlayFullScreenMovie("story_L2F.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}
}
