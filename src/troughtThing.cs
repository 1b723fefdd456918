using UnityEngine;

/// <summary>
/// Marker component on SpriteScript's spritePivot; it carries no data or behaviour.
/// </summary>
[System.Serializable]
public class troughtThing : MonoBehaviour {
}
