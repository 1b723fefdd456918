/*
 * Every method follows the same steps of reading, changing and writing back on one engine property
 * of a Transform, ConstantForce, Rigidbody, GUITexture, GUIText or Material, and leaves the other
 * fields as they were read. The write is what makes the engine take the value; editing only the
 * local copy would change nothing.
 */
using UnityEngine;

/// <summary>
/// Set one component of a struct property: copy the struct, change the component, write it back.
/// Called as extensions (t.SetPositionX(v)) or in static form (StructCopyExt.SetPositionZ(t, v)).
/// </summary>
public static class StructCopyExt {

	// Transform.position
	public static void SetPositionX (this Transform t, float v) {
		// position returns a copy, and C# refuses t.position.x = v on it (CS1612), so the local
		// copy is edited and then assigned back whole.
		Vector3 p = t.position;
		p.x = v;
		t.position = p;
	}

	public static void SetPositionY (this Transform t, float v) {
		Vector3 p = t.position;
		p.y = v;
		t.position = p;
	}

	public static void SetPositionZ (this Transform t, float v) {
		Vector3 p = t.position;
		p.z = v;
		t.position = p;
	}

	/// <summary>
	/// Both axes take one read and one write, and z is kept; two single-axis calls would make that
	/// round trip twice.
	/// </summary>
	public static void SetPositionXY (this Transform t, float x, float y) {
		Vector3 p = t.position;
		p.x = x;
		p.y = y;
		t.position = p;
	}

	// Transform.localPosition
	public static void SetLocalPositionX (this Transform t, float v) {
		// This is relative to the parent, so it gives a different place than SetPositionX whenever
		// the parent is moved, rotated or scaled.
		Vector3 p = t.localPosition;
		p.x = v;
		t.localPosition = p;
	}

	public static void SetLocalPositionY (this Transform t, float v) {
		Vector3 p = t.localPosition;
		p.y = v;
		t.localPosition = p;
	}

	public static void SetLocalPositionZ (this Transform t, float v) {
		Vector3 p = t.localPosition;
		p.z = v;
		t.localPosition = p;
	}

	// Transform.localScale
	public static void SetLocalScaleX (this Transform t, float v) {
		Vector3 s = t.localScale;
		s.x = v;
		t.localScale = s;
	}

	public static void SetLocalScaleY (this Transform t, float v) {
		Vector3 s = t.localScale;
		s.y = v;
		t.localScale = s;
	}

	public static void SetLocalScaleZ (this Transform t, float v) {
		Vector3 s = t.localScale;
		s.z = v;
		t.localScale = s;
	}

	// Transform.eulerAngles
	public static void SetEulerAngleX (this Transform t, float v) {
		// eulerAngles is recomputed from the stored rotation, so the kept axes come back
		// normalized: a y set as -90 reads as 270 and is written back as 270.
		Vector3 e = t.eulerAngles;
		e.x = v;
		t.eulerAngles = e;
	}

	public static void SetEulerAngleY (this Transform t, float v) {
		Vector3 e = t.eulerAngles;
		e.y = v;
		t.eulerAngles = e;
	}

	public static void SetEulerAngleZ (this Transform t, float v) {
		Vector3 e = t.eulerAngles;
		e.z = v;
		t.eulerAngles = e;
	}

	// ConstantForce.force and ConstantForce.relativeForce
	public static void SetForceX (this ConstantForce c, float v) {
		Vector3 f = c.force;
		f.x = v;
		c.force = f;
	}

	public static void SetForceY (this ConstantForce c, float v) {
		Vector3 f = c.force;
		f.y = v;
		c.force = f;
	}

	/// <summary>
	/// relativeForce acts along the body's local axes, while force acts along the world axes.
	/// </summary>
	public static void SetRelativeForceX (this ConstantForce c, float v) {
		Vector3 f = c.relativeForce;
		f.x = v;
		c.relativeForce = f;
	}

	public static void SetRelativeForceY (this ConstantForce c, float v) {
		Vector3 f = c.relativeForce;
		f.y = v;
		c.relativeForce = f;
	}

	// Rigidbody.velocity
	public static void SetVelocityX (this Rigidbody r, float v) {
		Vector3 vel = r.velocity;
		vel.x = v;
		r.velocity = vel;
	}

	// color.a, keeping r, g and b
	public static void SetColorAlpha (this GUITexture g, float a) {
		Color c = g.color;
		c.a = a;
		g.color = c;
	}

	public static void SetColorAlpha (this GUIText g, float a) {
		Color c = g.color;
		c.a = a;
		g.color = c;
	}

	public static void SetColorAlpha (this Material m, float a) {
		Color c = m.color;
		c.a = a;
		m.color = c;
	}
}
