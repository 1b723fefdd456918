/*
 * Moves a cloud by (xx, yy) in local space over time seconds, then snaps it back and restores its
 * idle motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class nuageLeave : MonoBehaviour {

  public float xx;
  public float yy;
  public float time;

  Vector3 initSize;
  Vector3 initPos;

  void Awake(){
    initSize = transform.localScale;
    initPos = transform.localPosition;
  }

  public IEnumerator initLeave () {

    // The nuage component is removed so its visibility callbacks cannot start tweens during the
    // exit; a fresh one is added at the end.
    nuage sc = (nuage) gameObject.GetComponent(typeof(nuage));
    Destroy(sc);

    iTween.Stop(gameObject);

    iTween.MoveTo(gameObject, iTween.Hash("x", initPos.x + xx, "y", initPos.y + yy, "easeType", "easeInOutSine", "islocal", true, "time", time));

    // The extra 0.2 s lets the move finish before the reset.
    yield return new WaitForSeconds(time + 0.2f);

    transform.localScale = initSize;
    transform.localPosition = initPos;

    gameObject.AddComponent<nuage>();

  }

}
