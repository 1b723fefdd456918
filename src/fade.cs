using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Full-screen GUITexture overlay that fades the screen and starts level loads.
/// </summary>
[System.Serializable]
public class fade : MonoBehaviour {
    float progress;
    bool inLoad;
    AsyncOperation async;

    public virtual void Awake () {
      // The overlay is shown from Awake so the first frame stays covered until Start decides
      // whether to fade out.
      GetComponent<GUITexture>().enabled=true;
    }

    // Use this for initialization
    public virtual void Start () {
        // Fades out only when the overlay starts mostly opaque, above 0.2 alpha.
        if(GetComponent<GUITexture>().color.a>0.2f)
        fadeOut();
    }

    // Nouvelle fa?on de fade pour les iphones et les ipads
    // Utilise iTween
    public virtual IEnumerator fadeIn(string goTo){
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "easeType", "linear","time", 0.4f,"ignoretimescale",true));

        // The wait matches the 0.4 s tween so the level load starts with the screen fully black.
        yield return new WaitForSeconds(0.4f);

        GameObject loading = GameObject.Find("loading");

        if(loading)
            loading.transform.SetPositionX(0f);//Pour éviter de voir le chargement qui apparait rapidement qd le temps d'attente n'est pas assez grand

        // Returns without waiting for the load to finish.
        async = Application.LoadLevelAsync(goTo);
    }

    public virtual void fadeInMiddle(){
        // Partial fade to 0.3 alpha in 0.3 s, used to dim rather than hide the screen.
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.3f, "easeType", "linear","time", 0.3f,"ignoretimescale",true));

    }

    public virtual void fadeOut(){
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "easeType", "linear","time", 0.4f,"ignoretimescale",true));

    }

    /// <summary>
    /// Ignoring time scale keeps these fades running while the game is paused at time scale 0.
    /// </summary>
    public virtual IEnumerator fadeInTimed(float t){
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "easeType", "linear","time", t,"ignoretimescale",true));

        yield return new WaitForSeconds(t);
    }

    public virtual IEnumerator fadeOutTimed(float t){
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "easeType", "linear","time", t,"ignoretimescale",true));
        yield return new WaitForSeconds(t);
    }
}
