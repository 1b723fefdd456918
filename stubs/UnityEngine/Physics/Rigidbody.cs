// Stand-in for the Unity engine: Rigidbody, RigidbodyConstraints, ForceMode and ConstantForce (plain integration in Physics.Step).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		const float MaxAngularVelocity = 7f;   // Unity's default maxAngularVelocity (rad/s)

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }   // world space, rad/s
		public float mass { get; set; } = 1f;
		public float drag { get; set; } = 0f;
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		// forces waiting for the next step: accelerations (Force/m, Acceleration) and velocity changes (Impulse/m, VelocityChange)
		Vector3 accel, deltaV, angAccel, angDeltaV;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(ref accel, ref deltaV, force, mode); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(ref angAccel, ref angDeltaV, torque, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * torque, mode); }

		// Velocity of a world point moving with the body (centre of mass taken at the transform's position).
		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			Vector3 w = angularVelocity, r = worldPoint - transform.position;
			return velocity + new Vector3(w.y * r.z - w.z * r.y, w.z * r.x - w.x * r.z, w.x * r.y - w.y * r.x);
		}

		void Add(ref Vector3 acc, ref Vector3 dv, Vector3 f, ForceMode mode)
		{
			// the plain inertia used for torques is the mass
			switch (mode) {
				case ForceMode.Force: acc += f / mass; break;
				case ForceMode.Acceleration: acc += f; break;
				case ForceMode.Impulse: dv += f / mass; break;
				default: dv += f; break;
			}
		}

		internal bool Frozen(int axis) { return ((int)constraints & (2 << axis)) != 0; }

		static Vector3 Freeze(Vector3 v, RigidbodyConstraints c, int firstBit)
		{
			int f = (int)c;
			return new Vector3((f & firstBit) != 0 ? 0f : v.x, (f & (firstBit << 1)) != 0 ? 0f : v.y, (f & (firstBit << 2)) != 0 ? 0f : v.z);
		}

		// One fixed step: forces into velocity, drag, constraints, then move the transform.
		internal void Integrate(float dt)
		{
			Vector3 a = accel, dv = deltaV, ta = angAccel, tdv = angDeltaV;
			accel = deltaV = angAccel = angDeltaV = Vector3.zero;
			if (isKinematic) return;
			Transform t = transform;
			if (useGravity) a += Physics.gravity;
			foreach (ConstantForce cf in gameObject.GetComponents<ConstantForce>())
				if (cf != null && cf.enabled) a += (cf.force + t.rotation * cf.relativeForce) / mass;
			velocity = Freeze((velocity + a * dt + dv) * Mathf.Clamp01(1f - drag * dt), constraints, 2);
			Vector3 w = Freeze((angularVelocity + ta * dt + tdv) * Mathf.Clamp01(1f - angularDrag * dt), constraints, 16);
			if (w.magnitude > MaxAngularVelocity) w = w * (MaxAngularVelocity / w.magnitude);
			angularVelocity = w;
			Vector3 v = velocity;
			if (v.x != 0f || v.y != 0f || v.z != 0f) t.position = t.position + v * dt;
			if (w.x != 0f || w.y != 0f || w.z != 0f) t.rotation = Quaternion.Euler(w * (dt * 57.29578f)) * t.rotation;
		}
	}

	// Applied every fixed step by Physics.Step: force in world space, relativeForce in the body's local axes.
	public class ConstantForce : Behaviour
	{
		public Vector3 force { get; set; }
		public Vector3 relativeForce { get; set; }
	}
}
