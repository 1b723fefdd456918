using UnityEngine;

public class BezierSpline : MonoBehaviour {
	
	// Cubic segments joined end to end in local space: 3n+1 points for n curves, point 3i being
	// shared by curve i-1 and curve i.
	public Vector3[] points;
	
	// A looping spline ends where it starts; SplineDecorator then spaces items by 1/n.
	public bool loop;
	
	public bool Loop {
		get {
			return loop;
		}
	}
	
	public int CurveCount {
		get {
			return (points.Length - 1) / 3;
		}
	}
	
	public Vector3 GetPoint (float t) {
		// t 0..1 runs over the whole spline; returns a world position.
		int i = CurveIndex(ref t);
		return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
	}
	
	public Vector3 GetVelocity (float t) {
		// Subtracting position removes the translation, leaving only rotation and scale.
		int i = CurveIndex(ref t);
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
	}
	
	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}
	
	// Index of the first point of the curve that t falls on; t becomes the position on that curve.
	private int CurveIndex (ref float t) {
		if (t >= 1f) {
			t = 1f;
			return points.Length - 4;
		}
		t = Mathf.Clamp01(t) * CurveCount;
		int i = (int)t;
		t -= i;
		return i * 3;
	}
}
