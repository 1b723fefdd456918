// Replacement of the grid A* pathfinding asset's GridPlayer: a Fire1 click plans a path over x/z around the scene's colliders, then the player walks it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridPlayer : MonoBehaviour
{
	public List<Vector3> Path = new List<Vector3>();

	public void FindPath(Vector3 start, Vector3 end)
	{
		Path = PathGrid.Find(start, end, true, gameObject);
	}

	public void Move()
	{
		if (Path.Count > 0)
			PathGrid.Move(transform, Path);
	}

	void Update()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
				FindPath(transform.position, hit.point);
		}
		Move();
	}
}
