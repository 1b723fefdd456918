/*
 * Destroys its own game object timer seconds after Start runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class autoDestruct : MonoBehaviour {

	public float timer;

	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds (timer);
		Destroy(gameObject);
	}
}
