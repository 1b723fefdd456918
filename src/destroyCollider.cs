/*
 * A coroutine Start waits 1.5 seconds, then destroys the assigned collider and this object's
 * Rigidbody.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class destroyCollider : MonoBehaviour
{
	public Collider col;
	
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(1.5f);
		
		Destroy(col);
		Destroy(GetComponent<Rigidbody>());
	}
}
