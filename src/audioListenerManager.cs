/*
 * Pauses or resumes all audio through the global AudioListener.pause flag.
 */
using UnityEngine;

[System.Serializable]
public class audioListenerManager : MonoBehaviour {
	
	public void  soundListener( bool b  ){
		AudioListener.pause = b;
	}
}
