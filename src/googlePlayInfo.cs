using UnityEngine;

[System.Serializable]
public class googlePlayInfo : MonoBehaviour {
    public bool authenticated;
	
	/// <summary>
	/// Stores the sign-in state reported to this object.
	/// </summary>
	public virtual void setLogged(bool b) {
		authenticated = b;
	}

}
