/*
 * Sets this camera's viewport width to the inverse of the main camera's aspect. forceSize toggles
 * two other cameras together and places all three viewports, keeping this camera's viewport
 * centred at x 0.445.
 */
using UnityEngine;

[System.Serializable]
public class cameraSize : MonoBehaviour {

	private float aspect;
	public Camera otherCamera;
	public Camera fullCamera;
	public float sizeOtherCam;
	public float sizeFullCam;
	public float rHeight = 0.7f;
	public float posX ;
	public float posY ;
	
	public void Awake () {
		aspect =  1.0f / Camera.main.aspect;
		GetComponent<Camera>().rect =    new Rect(posX , posY, aspect, rHeight);
	}
	
	public void forceSize(){
		
		// The toggle follows otherCamera's state, so both cameras end up in the same state.
		if(!otherCamera.enabled){
			fullCamera.enabled = true;
			otherCamera.enabled = true;
		}else{
			fullCamera.enabled = false;
			otherCamera.enabled = false;
		}
		
		
		
		// For a 16:9 main camera, aspect is 0.5625 - 0.06 = 0.5025 and posX is 0.445 - 0.25125,
		// about 0.194.
		aspect =  1.0f / Camera.main.aspect  - 0.06f;
		posX = 0.445f - (aspect / 2);
		GetComponent<Camera>().rect =    new Rect(posX , posY, aspect, rHeight);
		otherCamera.rect =    new Rect(posX , 0, aspect , 1);
		// The height works out to 1, and the width is 1.5 times this camera's.
		fullCamera.rect =    new Rect(posX , 0, aspect * 1.5f  , (rHeight + ( 1 - rHeight )));
	}
	
}
