/*
 * Uses the same viewport scheme as cameraSize, with these differences: forceSize divides the width
 * by 1.1, otherCamera's height is rHeight + 0.1 + sizeOtherCam, and fullCamera keeps posY.
 */
using UnityEngine;

[System.Serializable]
public class cameraSizeAchievement : MonoBehaviour {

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
		
		if(!otherCamera.enabled){
			fullCamera.enabled = true;
			otherCamera.enabled = true;
		}else{
			fullCamera.enabled = false;
			otherCamera.enabled = false;
		}
		
		
		
		// For a 16:9 main camera, aspect is 0.5625 / 1.1, about 0.511, so posX is about 0.189.
		aspect =  (1.0f / Camera.main.aspect) / 1.1f ;
		posX = 0.445f - (aspect / 2);
		GetComponent<Camera>().rect =    new Rect(posX , posY, aspect, rHeight);
		// For example, with rHeight 0.7 and sizeOtherCam 0 the height is 0.8.
		otherCamera.rect =    new Rect(posX , 0, aspect , rHeight+0.1f+sizeOtherCam);
		fullCamera.rect =    new Rect(posX , posY, aspect * 1.5f  , (rHeight + ( 1 - rHeight )));
	}
	
}
