/*
 * Fades the object's alpha linearly to 1 over 0.4 seconds when it starts.
 */
using UnityEngine;

[System.Serializable]
public class fadeIn : MonoBehaviour {

    // Use this for initialization
    public virtual void Start () {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "easeType", "linear","time", 0.4f));

   }
}
