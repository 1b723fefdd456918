/*
 * On Start, finds the musicIntro object or instantiates it from Resources under that name, then
 * mutes its AudioSource by setting the volume to 0.
 */
using UnityEngine;

[System.Serializable]
public class video : MonoBehaviour
{
	public virtual void  Start (){
		GameObject mus = GameObject.Find("musicIntro");
		if(!mus){
			mus = (GameObject) Instantiate(Resources.Load("Prefabs/musicIntro", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			mus.name = "musicIntro";
		}
		mus.GetComponent<AudioSource>().volume = 0;
	}
	
	public virtual void  Update (){
	}
}
