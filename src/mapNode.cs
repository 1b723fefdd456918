/*
 * Records which collider the pointer ray hits on press and compares it with the one hit on
 * release; checkPath searches mainWayID for an id, and inAnimation gates both clicks.
 */
using System;
using UnityEngine;

[Serializable]
public class mapNode : MonoBehaviour
{
	public int[] mainWayID;

	bool inAnimation = false;

	string islandPressed;

	object[] tabPathID = new object[0];
	public int currentPosition = 0;

	public virtual void  Start ()
	{}
	
	public virtual void  Update ()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        
		if ((Input.GetMouseButtonDown(0)) && !inAnimation) {
			if (Physics.Raycast(ray, out hit, 100)) {
				islandPressed = hit.collider.name.ToString();
			}
		} else if ((Input.GetMouseButtonUp(0)) && !inAnimation) {
			if (Physics.Raycast(ray, out hit, 100)) {
				if (islandPressed == hit.collider.name.ToString()) {
				}
			}
		}
	}
	
	public virtual void  checkPath (int id)
	{
		bool find = false;
		
		// Scans mainWayID with an early exit, leaving find true only if id occurs in it.
		for (int u = 0; u < mainWayID.Length; u++) {
			if (id == mainWayID[u]) {
				find = true;
				break;
			}
		}
	}
}
