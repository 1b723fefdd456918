// Stand-in for the Unity engine: Physics (gravity, Raycast, the fixed step with trigger/collision messages), RaycastHit, Collision.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint, hitNormal;
		internal float hitDistance;
		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get { return hitPoint; } }
		public Vector3 normal { get { return hitNormal; } }
		public float distance { get { return hitDistance; } }
		public Rigidbody rigidbody { get { return hitCollider != null ? hitCollider.attachedRigidbody : null; } }
		public Transform transform
		{
			get { Rigidbody rb = rigidbody; return rb != null ? rb.transform : (hitCollider != null ? hitCollider.transform : null); }
		}
	}

	/// <summary>
	/// Carries only the other collider, its body and the relative velocity. Unity's Collision also
	/// gives contact points and the impulse.
	/// </summary>
	public class Collision
	{
		internal Collision(Collider other, Rigidbody otherBody, Vector3 relative) { collider = other; rigidbody = otherBody; relativeVelocity = relative; }
		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		const int IgnoreRaycastLayer = 2;
		const float ContactOffset = 0.01f;   // solid pairs closer than this stay in contact (Unity's default contact offset)

		// Nearest hit along the ray. As in Unity, triggers are hit, a collider containing the origin is not,
		// nor one on the Ignore Raycast layer.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float len = direction.magnitude;
			if (len == 0f) return false;
			Vector3 d = direction / len;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders(null)) {
				if (c.gameObject.layer == IgnoreRaycastLayer) continue;
				Vector3 center, half;
				c.Box(out center, out half);
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				int axis = 0;
				float sign = 0f;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					float o = Get(origin, i), di = Get(d, i), lo = Get(center, i) - Get(half, i), hi = Get(center, i) + Get(half, i);
					if (Math.Abs(di) < 1e-9f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / di, t2 = (hi - o) / di;
					float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
					if (near > tmin) { tmin = near; axis = i; sign = t1 < t2 ? -1f : 1f; }
					if (far < tmax) tmax = far;
				}
				if (miss || tmin > tmax || tmin < 0f || tmin > best) continue;
				best = tmin;
				found = true;
				hitInfo.hitCollider = c;
				hitInfo.hitDistance = tmin;
				hitInfo.hitPoint = origin + d * tmin;
				hitInfo.hitNormal = Axis(axis, sign);
			}
			return found;
		}

		// Every enabled collider of an active scene object; with a list, also collects the Rigidbodies of active objects.
		static List<Collider> Colliders(List<Rigidbody> bodies)
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in GameObject.SceneObjects()) {
				if (go == null || !go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c != null && c.enabled) all.Add(c);
				if (bodies != null)
					foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
						if (rb != null) bodies.Add(rb);
			}
			return all;
		}

		class Contact { public Collider a, b; public bool trigger, seen; }
		static readonly List<Contact> contacts = new List<Contact>();

		// One fixed step: integrate the bodies, then find the pairs that start, keep or stop touching.
		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Collider> all = Colliders(bodies);
			foreach (Rigidbody rb in bodies) rb.Integrate(dt);
			foreach (Collider c in all) c.body = c.attachedRigidbody;
			foreach (Contact k in contacts) k.seen = false;

			List<Action> messages = new List<Action>();
			foreach (Rigidbody rb in bodies) {
				foreach (Collider a in all) {
					if (a.body != rb) continue;
					foreach (Collider b in all) {
						if (b.body == rb) continue;
						Contact k = Find(a, b);
						if (k != null && k.seen) continue;   // the pair was handled from the other body
						bool trigger = a.isTrigger || b.isTrigger;
						Rigidbody other = b.body;
						// solid pairs need a body that is not kinematic
						if (!trigger && rb.isKinematic && (other == null || other.isKinematic)) continue;
						if (!Overlap(a, b, trigger ? 0f : ContactOffset)) continue;
						Vector3 rel = rb.velocity - (other != null ? other.velocity : Vector3.zero);
						if (!trigger) {
							// Only one body is moved, and only its velocity toward the other is
							// removed, with no bounce, friction or spin. Unity's solver shares the
							// response between two dynamic bodies by mass.
							if (!rb.isKinematic) PushOut(rb, a, b);
							else PushOut(other, b, a);
						}
						Collider ca = a, cb = b;
						if (k == null) {
							k = new Contact { a = a, b = b, trigger = trigger };
							contacts.Add(k);
							// Trigger pairs get OnTriggerEnter only. This step never sends
							// OnTriggerStay, which Unity sends each step while they overlap.
							if (trigger) messages.Add(delegate { TriggerEnter(ca, cb); TriggerEnter(cb, ca); });
							else messages.Add(delegate { Collide("OnCollisionEnter", ca, cb, rel); });
						}
						else if (!trigger) messages.Add(delegate { Collide("OnCollisionStay", ca, cb, rel); });
						k.seen = true;
					}
				}
			}
			// A trigger pair that stops overlapping is dropped with no message, whereas Unity
			// sends OnTriggerExit.
			for (int i = contacts.Count - 1; i >= 0; i--) {
				Contact k = contacts[i];
				if (k.seen) continue;
				contacts.RemoveAt(i);
				// a pair ends quietly when one side was destroyed, disabled or deactivated
				if (k.trigger || !all.Exists(c => ReferenceEquals(c, k.a)) || !all.Exists(c => ReferenceEquals(c, k.b))) continue;
				Vector3 rel = (k.a.body != null ? k.a.body.velocity : Vector3.zero) - (k.b.body != null ? k.b.body.velocity : Vector3.zero);
				messages.Add(delegate { Collide("OnCollisionExit", k.a, k.b, rel); });
			}
			foreach (Action m in messages) m();
		}

		static Contact Find(Collider a, Collider b)
		{
			foreach (Contact k in contacts)
				if ((ReferenceEquals(k.a, a) && ReferenceEquals(k.b, b)) || (ReferenceEquals(k.a, b) && ReferenceEquals(k.b, a))) return k;
			return null;
		}

		static bool Overlap(Collider a, Collider b, float offset)
		{
			Vector3 ca, ha, cb, hb;
			a.Box(out ca, out ha);
			b.Box(out cb, out hb);
			for (int i = 0; i < 3; i++)
				if (Math.Abs(Get(ca, i) - Get(cb, i)) >= Get(ha, i) + Get(hb, i) + offset) return false;
			return true;
		}

		// Moves the body out of the other collider along the shallowest free axis; its velocity into the other is zeroed.
		static void PushOut(Rigidbody rb, Collider mine, Collider other)
		{
			Vector3 ca, ha, cb, hb;
			mine.Box(out ca, out ha);
			other.Box(out cb, out hb);
			int axis = -1;
			float depth = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float d = Get(ha, i) + Get(hb, i) - Math.Abs(Get(ca, i) - Get(cb, i));
				if (!rb.Frozen(i) && d < depth) { depth = d; axis = i; }
			}
			if (axis < 0) return;
			Vector3 n = Axis(axis, Get(ca, axis) >= Get(cb, axis) ? 1f : -1f);
			if (depth > 0f) rb.transform.position = rb.transform.position + n * depth;
			Vector3 v = rb.velocity;
			float into = v.x * n.x + v.y * n.y + v.z * n.z;
			if (into < 0f) rb.velocity = v - n * into;
		}

		// OnTriggerEnter(other) to the collider's object and to its Rigidbody's object.
		static void TriggerEnter(Collider c, Collider other)
		{
			foreach (GameObject go in Receivers(c)) go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}

		static void Collide(string message, Collider a, Collider b, Vector3 rel)
		{
			Collision toA = new Collision(b, b.body, rel), toB = new Collision(a, a.body, -rel);
			foreach (GameObject go in Receivers(a)) go.SendMessage(message, toA, SendMessageOptions.DontRequireReceiver);
			foreach (GameObject go in Receivers(b)) go.SendMessage(message, toB, SendMessageOptions.DontRequireReceiver);
		}

		static List<GameObject> Receivers(Collider c)
		{
			List<GameObject> list = new List<GameObject>();
			if (c == null) return list;
			list.Add(c.gameObject);
			if (c.body != null && !ReferenceEquals(c.body.gameObject, c.gameObject)) list.Add(c.body.gameObject);
			return list;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }
		static Vector3 Axis(int i, float s) { return new Vector3(i == 0 ? s : 0f, i == 1 ? s : 0f, i == 2 ? s : 0f); }
	}
}
