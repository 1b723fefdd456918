using UnityEngine;
using System.IO;

public class GridPlayer2D : Pathfinding2D 
{
	/// <summary>
	/// A Fire1 press plans a path from the current position to the clicked surface point.
	/// </summary>
	void FindPath()
	{	
		//if left mouse button is down
		if(Input.GetButtonDown("Fire1"))
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			RaycastHit hit;	
			if(Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				FindPath(transform.position, hit.point);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		FindPath();
		if(Path.Count > 0)
		{
			Move();
		}
	}	
}
