/*
 * Plays one story image. It fades and spins in, holds for time seconds, then darkens, fades out
 * and moves away, and finally destroys its own object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class story3D : MonoBehaviour {

    public GameObject image1;
    public GameObject mat1;
    
    public float time;

    //-----------------------------
    public IEnumerator Start () {

        // Alpha starts at zero so that the ColorTo to alpha 1 reads as a fade-in.
        StructCopyExt.SetColorAlpha(mat1.GetComponent<Renderer>().material, 0f);

        iTween.RotateTo(image1, iTween.Hash("z", 359, "easeType", "easeOutSine", "time", 1));
        iTween.ColorTo(mat1, iTween.Hash("a", 1, "easeType", "linear", "time", 1));
        iTween.MoveTo(image1, iTween.Hash("x", 0.3f, "y", 0.7f, "z", 19.5f, "easeType", "easeOutSine", "time", 1));

        yield return new WaitForSeconds(time);

        iTween.RotateTo(image1, iTween.Hash("z", 345, "easeType", "easeOutSine", "time", 1));
        iTween.ColorTo(mat1, iTween.Hash("r", 0.3f, "g", 0.3f, "b", 0.3f, "a", 0, "easeType", "linear", "time", 1));
        iTween.MoveTo(image1, iTween.Hash("x", -2.1f, "y", 1.1f, "z", 20.5f, "easeType", "easeOutSine", "time", 1));

        // Waits out the one-second exit tweens before destroying the object.
        yield return new WaitForSeconds(1);

        Destroy(this.gameObject);
	}
}
