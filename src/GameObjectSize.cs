/*
 * Sets the local x scale once in Awake by comparing the main camera's aspect with baseAspect.
 */
using UnityEngine;

[System.Serializable]
public class GameObjectSize : MonoBehaviour {
	public float baseAspect = 1.5f;
	float aspect;
	public bool mirror=false;

	// Use this for initialization
	public virtual void Awake () {
	    aspect=Camera.main.aspect;
        // With baseAspect 1.5 and aspect 1.8, scale is 120, so x becomes 0.8, or -0.8 when
        // mirrored.
        float scale=100/baseAspect*(aspect);
        if(!mirror)
            transform.SetLocalScaleX(1-(scale-100)/100);
        else
            transform.SetLocalScaleX(-1+(scale-100)/100);
	}
}
