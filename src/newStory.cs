/*
 * Animates a story image in, holds it, animates it out, and then destroys its own object. The
 * material starts transparent and fades in while the image moves and turns over one second. After
 * time seconds, the image moves away, and the material darkens and fades out. One second later the
 * object is removed.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class newStory : MonoBehaviour
{
    public GameObject image1;
    public GameObject mat1;
    public float time;
    public virtual IEnumerator Start()
    {
        mat1.GetComponent<Renderer>().material.SetColorAlpha(0f);

        iTween.MoveTo(image1, iTween.Hash("x", 0.3f, "y", 0.7f, "z", 19.5f, "easeType", "easeOutSine", "time", 1));
        iTween.RotateTo(image1, iTween.Hash("z", 359, "easeType", "easeOutSine", "time", 1));
        iTween.ColorTo(mat1, iTween.Hash("a", 1, "easeType", "linear", "time", 1));

        // time is counted from the start of the one-second intro tweens, so the intro takes up
        // part of it.
        yield return new WaitForSeconds(time);

        iTween.MoveTo(image1, iTween.Hash("x", -2.1f, "y", 1.1f, "z", 20.5f, "easeType", "easeOutSine", "time", 1));
        iTween.RotateTo(image1, iTween.Hash("z", 345, "easeType", "easeOutSine", "time", 1));
        iTween.ColorTo(mat1, iTween.Hash("r", 0.3f, "g", 0.3f, "b", 0.3f, "a", 0, "easeType", "linear", "time", 1));

        yield return new WaitForSeconds(1);
        UnityEngine.Object.Destroy(gameObject);
    }
}
