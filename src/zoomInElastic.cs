/*
 * Pops an object into view: Awake saves its scale and shrinks it to 0.01, then Start springs it
 * back to the saved size with an elastic overshoot over 0.8 s.
 */
using UnityEngine;

public class zoomInElastic : MonoBehaviour {

  Vector3 size;

	// Use this for initialization
	public void Awake () {
    size = transform.localScale;
    transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
	}

  // Use this for initialization
  public void Start () {

    iTween.ScaleTo (gameObject, iTween.Hash ("x", size.x, "y", size.y, "z", size.z, "easeType", "easeOutElastic", "islocal", true, "time", 0.8f));

  }

}
