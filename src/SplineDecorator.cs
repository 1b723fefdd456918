/*
 * On Awake, takes the BezierSpline on the same object and places copies of the item prefabs at
 * evenly spaced parameters along it. It cycles through items frequency times, optionally facing
 * each copy along the curve, and parents each copy to this object.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {
	
	public BezierSpline spline;
	
	public int frequency;
	
	public bool lookForward;
	
	public Transform[] items;
	
	private void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		spline = gameObject.GetComponent<BezierSpline>();
		// A looped spline divides 1 by the copy count so the last copy doesn't repeat the start;
		// an open one divides by count - 1 so both ends get a copy. For example, 2 × 3 = 6 copies
		// on an open spline gives a step of 0.2.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int i = 0;
		for (int p = 0; p < frequency; p++) {
			for (int j = 0; j < items.Length; j++) {
				Transform item = Instantiate(items[j]);
				item.name = "waypoint_pathfinding";
				Vector3 position = spline.GetPoint(i * stepSize);
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(i * stepSize));
				}
				item.transform.parent = transform;
				i += 1;
			}
		}
	}
}
