/*
 * Each frame, a left click raycast into the scene sends the hit point and the player position to
 * CallJSPath, then MoveMethod walks Path toward each waypoint in turn.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class JSGridPlayer2D : JSPath 
{
	public virtual void  Update()
	{
		FindPath();
		MoveMethod();
	}
	
void  MoveMethod()
	{
		if (Index < Path.Length - 1){ // tant que je ne suis pas sur la derniere case
			Vector3 newPosition = Path[Index];
			newPosition.y = 0; // pas sur que ça change quelquechose

            Vector3 look = (newPosition - transform.position).normalized;

            // Heads for the raw waypoint, y included, at up to 14 units per second; the 0.4 test
            // is a 3D distance, so height must match too before Index advances.
            transform.position = Vector3.MoveTowards(transform.position, Path[Index], Time.deltaTime * 14);
            if (Vector3.Distance(transform.position, Path[Index]) < 0.4f)
            {
                Index++;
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
