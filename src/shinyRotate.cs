/*
 * Spins its object about the z axis at speed degrees per second, independent of frame rate through
 * deltaTime.
 */
using UnityEngine;

[System.Serializable]
public class shinyRotate : MonoBehaviour
{	
	public float speed;
	
	public virtual void  Update (){
		transform.Rotate(Vector3.forward * Time.deltaTime * speed);
	}
}
