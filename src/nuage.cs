/*
 * Gives a cloud a slow, looping pulse and sideways drift while its renderer is seen by a camera,
 * and resets its size when it leaves view.
 */
using UnityEngine;

public class nuage : MonoBehaviour {

  bool visible;
  Vector3 initSize;
  Texture myTexture;


  void Awake(){
    // Saved once so that OnBecameInvisible can undo the size change left by the ping-pong scaling.
    initSize = transform.localScale;
    myTexture = GetComponent<Renderer>().material.mainTexture;
  }

        void OnBecameVisible(){

          float time = Random.Range(3f, 5f);
          float timeMove = Random.Range(3f, 5f);
          float moveRight = Random.Range(0.1f, 0.3f);

          // Targets are 95% of the width and 90% of the height, so a 2x2 cloud pulses to 1.9x1.8
          // and back.
          iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 0.95f, "y", transform.localScale.y * 0.9f, "easeType", "easeInOutSine", "loopType", "pingPong", "time", time));
          iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + moveRight, "easeType", "easeInOutSine", "loopType", "pingPong", "time", timeMove));
        }

        void OnBecameInvisible(){

          iTween.Stop(gameObject);

          transform.localScale = initSize;

        }

}
