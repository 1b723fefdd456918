/*
 * Moves its object along one spline of splineList at a time, adding deltaTime / duration to
 * progress each frame while moveNow is set. In Once mode, reaching the end calls arrived, which
 * steps id one spline toward idArrived and stops all movement once they match. Loop mode wraps
 * progress, and any other mode bounces between the two ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplineWalker : MonoBehaviour {
	
	public List<BezierSpline> splineList;
	public int id;//id dans la liste des spline
	public float duration;//vitesse
	public bool lookForward;
	
	public SplineWalkerMode mode;
	private float progress;
	private bool goingForward = true;
	private bool moveFinish;
	public bool moveNow = true;
	private GameObject mapNode;
	public int idArrived;//id pour savoir quand il doit s'arreter de bouger
	
	private void Start () {
	}
	
	private void Update () {
		if(!moveFinish && moveNow){
			if (goingForward) {
				// duration is seconds per full traversal; a duration of 2 adds 0.5 per second.
				progress += Time.deltaTime / duration;
				if (progress > 1f) {
					if (mode == SplineWalkerMode.Once) {
						progress = 1f;
						arrived();
						return;
					}
					else if (mode == SplineWalkerMode.Loop) {
						progress -= 1f;
					}
					else {
						// Reflects the overshoot back into range, so 1.1 becomes 0.9, and reverses
						// direction.
						progress = 2f - progress;
						goingForward = false;
					}
				}else{
					inMove();
				}
			}
			else {
				progress -= Time.deltaTime / duration;
				if (progress < 0f) {
					progress = -progress;
					goingForward = true;
				}
			}
			Vector3 position = splineList[id].GetPoint(progress);
			transform.localPosition = position;
		}
	}
	
	/// <summary>
	/// Moving down the list sets progress to 2 - progress, which is 1 after a Once end; moving up
	/// restarts at 0.
	/// </summary>
	private void arrived (){
		if(id > idArrived){
			id --;
		}else{
			id ++;
		}
		
		if(id == idArrived){
			moveFinish = true;
			print("arrived");
		}
		
		if(id > idArrived){
			progress = 2f - progress;
		}else{
			progress = 0;
		}
		
	}
	
	private void inMove (){
		
	}
}
