/*
 * Every 0.1 to 0.3 seconds, while the Sprite object moves right faster than 5, spawns a random
 * cloud prefab ahead of it as a child of this object. Clouds at negative z get alpha 0.8, and each
 * is scaled 1 to 2.5 times. Each isFlying call starts another loop that keeps itself going through
 * reload and launch.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cloudGenerator : MonoBehaviour {
	public GameObject[] cloud;
	GameObject sprite;

	// Use this for initialization
	public virtual void Start () {
		sprite = GameObject.Find ("Sprite");
	}
	
	public virtual void isFlying ( bool  b  ) {
		StartCoroutine (generateCloud ());
	}
	
	public virtual IEnumerator generateCloud (  ) {
		float posX = 0;
		if (sprite.GetComponent<Rigidbody>().velocity.x > 5) {
			int ecart = Random.Range(0,cloud.Length);

			// The cloud is created far away and moved into place only after its position is worked
			// out.
			GameObject temp = Instantiate(cloud[ecart], new Vector3(1000,1000,20), Quaternion.identity)as GameObject ;
			float posY = sprite.transform.position.y;
			if(posY < 30){
				posY = 30 ;
			}
			if(sprite.GetComponent<Rigidbody>().velocity.x > 0){
				posX = 40;
			}else{
				posX = -20;
			}
			Vector3 posNuage = new Vector3( posX,Random.Range(posY - 20,posY + 20),Random.Range(-20,20)) ;
			// Pushes z out of the band between -2 and 2, except exactly 0. Example: 1.3 becomes 2
			// and -0.4 becomes -2.
			if(posNuage.z > 0 && posNuage.z < 2 ){
				posNuage.z = 2;
			}else if(posNuage.z < 0 && posNuage.z > -2 ){
				posNuage.z = -2;
			}
			temp.transform.position = posNuage;
			temp.transform.parent = transform;
			if(posNuage.z < 0){
				temp.GetComponent<Renderer>().material.SetColorAlpha(0.8F);
			}
			temp.transform.localScale = temp.transform.localScale * Random.Range(1,2.5f);
		}
		yield return new WaitForSeconds (Random.Range (0.1f, 0.3f));
		reload ();
	}
	
	public virtual void reload (  ) {
		launch ();
	}
	public virtual void launch (  ) {
		StartCoroutine (generateCloud ());
	}
	

}
