/*
 * Resizes the GUITexture's x scale from the camera aspect, in Awake or whenever RefreshAspect is
 * called.
 */
using UnityEngine;

[System.Serializable]
public class guiAutoSize : MonoBehaviour {

    // Use this for initialization
    public virtual void Awake () {
        RefreshAspect();
	}
    public virtual void RefreshAspect()
    {
        float aspect = 1/Camera.main.aspect;
        if (GetComponent<GUITexture>().texture)
        {
            if (transform.localScale.x < 1)
            {
                // For a 200x100 texture at camera aspect 2, this gives y times 0.5 times 2, so x
                // equals y.
                transform.SetLocalScaleX(transform.localScale.y * aspect * GetComponent<GUITexture>().texture.width / GetComponent<GUITexture>().texture.height);
            }else if(aspect>1.4f){
                transform.SetLocalScaleX(transform.localScale.x + 0.1f);
            }
        }
    }
}
