/*
 * Shows an idle prompt. While active, it measures the time since the last left click or
 * activation. Once timerAction seconds pass, it restarts the timer and, in the newMap scene, sends
 * the main camera setPopup("noaction").
 */
using UnityEngine;

[System.Serializable]
public class actionManager : MonoBehaviour {
	
	public float timerAction;
	public float initTime;
	public float currentTime;
	bool activated = true;
	GameObject manager;
	
	// Use this for initialization
	public void Start () {
		DontDestroyOnLoad( gameObject );
		initTime = Time.time;
	}
	
	/// <summary>
	/// Activating restarts the count; deactivating just freezes the checks.
	/// </summary>
	public void setActive( bool b ){
		if(b)
			initTime = Time.time;
		
		activated = b;
	}
	
	// Update is called once per frame
	public void Update () {
		if(activated)
		{
			currentTime = Time.time - initTime;
			if( Input.GetMouseButtonDown(0) ){
				initTime = Time.time;
			}
			if( currentTime >= timerAction ){
				
				// While paused the check returns without resetting, so the prompt fires on the
				// first frame after unpausing.
				if(Time.timeScale == 0.0f){
					return;
				}
				
				
				initTime = Time.time;
				
				if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "newMap"){
				
					Camera.main.SendMessage( "setPopup" , "noaction");
				}
			}
			
		}
	}
}
