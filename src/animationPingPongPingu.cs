using UnityEngine;

/// <summary>
/// Start is empty, so this component adds no animation.
/// </summary>
[System.Serializable]
public class animationPingPongPingu : MonoBehaviour {

	// Use this for initialization

	public animationPingPongPingu(){
	}
	
	public virtual void Start () {

	
	}
	

}
