/*
 * Turns a press-and-release on a map balloon into opening the social shop. clickMe polls mouse
 * state, so it only reacts when called on the frames where the button goes down or up. A press on
 * the balloon's collider locks map scrolling, and a release on the same collider opens the shop
 * unless a popup is showing.
 */
using UnityEngine;

[System.Serializable]
public class clickOnBallon : MonoBehaviour {
	private mapScript mainMap;
	private bool onBt;
	private Collider myCollider;
	// Use this for initialization
	public virtual void Awake () {
		mainMap = (mapScript)Camera.main.GetComponent (typeof(mapScript));
		foreach (Transform child in transform) {
			// Only direct children are searched; if several are named contentBallon, the last one
			// found wins.
			if(child.name == "contentBallon"){
				myCollider = (Collider)child.gameObject.GetComponent(typeof(Collider));
			}
		}
	}
	public virtual void clickMe () {
		RaycastHit touch;
		RaycastHit ray;
		if (mainMap.shopOpen || mainMap.onEquip != -1 || mainMap.inscreenName == "achievement") {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			Ray rayon = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (rayon, out ray, 20f) && ray.collider == myCollider && onBt == false) {
				onBt = true;
				mainMap.enableScroll (false);
			}
		} else if (Input.GetMouseButtonUp (0)) {
			Ray rayon = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (rayon, out touch, 20f) && touch.collider == myCollider && popupExist () == false && onBt) {
				StartCoroutine (mainMap.openShop ("social", "social", false, "social"));
				onBt = false;
			}
			onBt = false;
			mainMap.enableScroll (true);
		}
	}
	public virtual bool popupExist(){
		GameObject ob = GameObject.Find ("popup");
		if (ob != null) {
			return true;
		} else {
			return false;
		}
	}
}
