/*
 * Moves a shark one unit along x per pass (to the left for the default direction of -1) and half a
 * unit up, then waits 5 to 8 s, jumps back to its start and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class requin : MonoBehaviour {

  public int direction;

  Vector3 initPosition;

  public requin(){
    direction = -1;
  }

	// Use this for initialization
	public void Start () {
    
    initPosition = transform.position;
    moveLeft();

	}

  public void moveLeft(){

    // With RequireReceiver, Unity logs an error if no component on this object handles
    // setAnimation.
    gameObject.SendMessage("setAnimation", SendMessageOptions.RequireReceiver);

    // reInit is named as the oncomplete callback, so a finished move leads into the reset.
    iTween.MoveTo(gameObject, iTween.Hash(
      "x", transform.position.x + direction,
      "y", transform.position.y + 0.5f,
      "easeType", "linear",
      "time", Random.Range(3f,5f),
      "oncomplete", "reInit"));

  }

  public IEnumerator reInit(){

    yield return new WaitForSeconds (Random.Range(5f,8f));

    transform.position = initPosition;

    moveLeft();

  }

}
