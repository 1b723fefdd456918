// Replacement of the SimpleFracture script: destroyMe breaks the obstacle (its renderers are hidden and its colliders disabled).
using System;
using UnityEngine;

public class SimpleFracture : MonoBehaviour
{
	public void destroyMe(Vector3 point)
	{
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
			r.enabled = false;
		foreach (Collider c in gameObject.GetComponentsInChildren<Collider>())
			c.enabled = false;
	}
}
