/*
 * Makes a sea highlight fade back and forth between its current and a random opacity while
 * visible, and makes it opaque again once it is off-screen.
 */
using UnityEngine;

public class shinySea : MonoBehaviour {

  bool visible;

  void Awake(){
  }

        void OnBecameVisible(){

          float time = Random.Range(3f, 5f);
          float alpha = Random.Range(0f, 1f);

          iTween.FadeTo(gameObject, iTween.Hash("alpha", alpha, "easeType", "easeInOutSine", "loopType", "pingPong", "time", time));
        }

        void OnBecameInvisible(){

          iTween.Stop(gameObject);
          // A zero-time fade sets alpha back to 1 at once after the loop stops.
          iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "easeType", "easeInOutSine", "time", 0));

        }

}
