/*
 * Draws the path of the Player-tagged object's GridPlayer with this object's LineRenderer: each
 * frame the vertex count is set to Path.Count and every point is copied, and an empty path clears
 * the line.
 */
using UnityEngine;
using System;
using System.Linq;

public class Lines : MonoBehaviour 
{

	private LineRenderer lineRenderer;
	private GridPlayer playerScript;

	void Start () 
	{
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<GridPlayer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		DrawPath();
	}

	private void DrawPath()
	{
		
		if(playerScript.Path.Count > 0) // To prevent errors			
		{
			lineRenderer.SetVertexCount(playerScript.Path.Count);
			
			for(int i = 0; i < playerScript.Path.Count; i++)
			{	
				lineRenderer.SetPosition(i, playerScript.Path[i] + Vector3.up); // raise 1 unit above ground
			}
		}	
		else
		{
			lineRenderer.SetVertexCount(0);
		}
	}
}
