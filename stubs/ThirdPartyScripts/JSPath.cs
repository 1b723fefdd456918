// Replacement of the grid A* pathfinding asset's JSPath bridge: CallJSPath computes the path at once and sets Path and Index.
using System;
using System.Collections.Generic;
using UnityEngine;

public class JSPath : MonoBehaviour
{
	public Vector3[] Path = new Vector3[0];
	public int Index;
	// false: grid over x/z (3-D players); true: over x/y (2-D players).
	public bool xyGrid;

	public void CallJSPath(Vector3 start, Vector3 end)
	{
		Path = PathGrid.Find(start, end, !xyGrid, gameObject).ToArray();
		Index = 0;
	}
}
