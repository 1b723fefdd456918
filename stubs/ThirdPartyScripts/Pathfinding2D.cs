// Replacement of the grid A* pathfinding asset's Pathfinding2D base: a path over x/y around the scene's colliders, and a step along it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pathfinding2D : MonoBehaviour
{
	public List<Vector3> Path = new List<Vector3>();

	public void FindPath(Vector3 start, Vector3 end)
	{
		Path = PathGrid.Find(start, end, false, gameObject);
	}

	public void Move()
	{
		if (Path.Count > 0)
			PathGrid.Move(transform, Path);
	}
}
