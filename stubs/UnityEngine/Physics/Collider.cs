// Stand-in for the Unity engine: Collider, BoxCollider, SphereCollider (world-axis boxes: centre/size scaled by lossyScale, rotation ignored).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal Rigidbody body;   // attachedRigidbody, cached by Physics for the current step

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// A plain Collider acts as a unit box.
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalHalf(Vector3 scale) { return new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)) * 0.5f; }

		// World centre and half extents of the box.
		internal void Box(out Vector3 center, out Vector3 half)
		{
			Vector3 s = transform.lossyScale, lc = LocalCenter;
			center = transform.position + new Vector3(lc.x * s.x, lc.y * s.y, lc.z * s.z);
			half = LocalHalf(s);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalHalf(Vector3 s) { return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f; }
	}

	// Treated as the box around the sphere.
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalHalf(Vector3 s)
		{
			float r = Mathf.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Vector3(r, r, r);
		}
	}
}
