/*
 * Moves a spawned mammoth leftward at a speed tied to the sprite's horizontal velocity, easing its
 * height toward the sprite's height with a floor of 10. It destroys itself past x -30. fallDown
 * switches it, once, to a physics fall, after which it is destroyed once it is more than 20 units
 * below the sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class mammouthMover : MonoBehaviour {

GameObject sprite;
float speedBase;
bool dead = false;
float posY;

public AudioClip soundMammuth;

public virtual void Awake()
{
     sprite = GameObject.Find("Sprite");
     speedBase = UnityEngine.Random.Range(0.1f,0.2f);
     posY = sprite.transform.position.y;
}

public virtual void fallDown () {  
      
    if(dead == true)
          return;
    
     GetComponent<AudioSource>().PlayOneShot(soundMammuth);
     dead = true;
     this.gameObject.AddComponent(typeof(Rigidbody));
     GetComponent<Rigidbody>().isKinematic = false;
     GetComponent<Rigidbody>().AddForce(Vector3.up * -200);
     GetComponent<Rigidbody>().AddTorque(Vector3.forward * -160,ForceMode.Impulse);

}


public virtual void Update () {
     
     if(Time.timeScale > 0 && dead == false)
     {
	     // Step is per frame, not scaled by deltaTime. Example: sprite velocity.x 30 gives 30/150
	     // = 0.2, plus speedBase 0.15, which is 0.35 units each frame.
	     transform.Translate(-Vector3.right * (sprite.GetComponent<Rigidbody>().velocity.x/150 + speedBase));
	     if(sprite.transform.position.y > 10)
	          posY = Mathf.Lerp(posY,sprite.transform.position.y,0.8f * Time.deltaTime);
	     else
	          posY = Mathf.Lerp(posY,10,0.8f * Time.deltaTime);
	     transform.SetPositionY(posY);
	     if(transform.position.x < -30)
	           Destroy(this.gameObject);
     }
     
     if(dead == true){
          if(sprite.transform.position.y - transform.position.y > 20)
                Destroy(this.gameObject);
     }
     
}

     
}
