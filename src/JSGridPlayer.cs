/*
 * Each frame, a left click raycast into the scene sends the hit point and the player position to
 * CallJSPath, then MoveMethod walks Path, advancing Index inside a 0.4 box around each waypoint on
 * x and z.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class JSGridPlayer : JSPath 
{
	public virtual void  Update()
	{
		FindPath();
		MoveMethod();
			}
	
	void  MoveMethod()
	{
		if (Index < Path.Length - 1)
		{ 
		Vector3 newPosition = Path[Index];
			newPosition.y = 0;

			Vector3 look = (newPosition - transform.position).normalized;
		// Moves at most one unit per frame, because the MoveTowards target lies one unit ahead
		// along look.
		transform.position = Vector3.MoveTowards(transform.position, transform.position + look, Time.deltaTime * 14);
		if (transform.position.x < (newPosition.x + 0.4f)){
		if (transform.position.x > (newPosition.x - 0.4f)){
		if (transform.position.z > (newPosition.z - 0.4f)){
		if (transform.position.z < (newPosition.z + 0.4f)){
			Index++;
		}
		}
		}
	}
		}
	}
	
	void  FindPath()
	{
		if (Input.GetButtonDown("Fire1"))
		{ 
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity))
		{ 
			this.CallJSPath(transform.position, hit.point);
		}

		}
	}
}
