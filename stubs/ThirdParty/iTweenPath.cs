// Replacement of the third-party iTweenPath script (iTween's named paths): a component holding a path name and its nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	// The nodes of the active scene's iTweenPath with that name (case-insensitive), or null.
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in FindObjectsOfType<iTweenPath>())
			if (string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase))
				return p.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
