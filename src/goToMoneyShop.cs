/*
 * Flies this object toward a target in two legs, then destroys it. First it jumps to a random
 * point within ±0.3 while growing 1.5×, over 0.1–0.3 s. Then it moves to the target's position
 * while shrinking to a quarter of its scale at that moment, over 0.2–0.5 s. For the coin or
 * diamond bars, or a "coin" target in the Game scene, the money sound plays as the second leg
 * starts and again on arrival, when the target is also sent "animate".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class goToMoneyShop : MonoBehaviour
{
	public  AudioClip soundMoney;
	public IEnumerator launch(GameObject goTo){
		GameObject goIn = goTo;
		float rS = Random.Range(0.1f,0.3f);
		Vector2 randCourbe = new Vector2((transform.position.x+Random.Range(-0.3f,0.3f)),(transform.position.y+Random.Range(-0.3f,0.3f)));
		iTween.MoveTo(gameObject, iTween.Hash("x", randCourbe.x,
				"y", randCourbe.y,
				"time", rS,
				"EaseType", "easeOutCirc"));
		
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x*1.5f,
				"y", transform.localScale.y*1.5f, 
				"time", rS, "EaseType", "easeOutCirc"));
		
		yield return new WaitForSeconds(rS);
		float r = Random.Range(0.2f,0.5f);
		
		iTween.MoveTo(gameObject, iTween.Hash("x", goIn.transform.position.x,
				"y", goIn.transform.position.y,
				"time", r,
				"EaseType", "easeOutCirc"));
		
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x/4f,
				"y", transform.localScale.y/4f, 
				"time", r, "EaseType", "easeOutCirc"));
		
		if(goTo.name=="diamondBarre" || goTo.name=="coinBarre" || (goTo.name=="coin" && SceneManager.GetActiveScene().name=="Game")){
			GetComponent<AudioSource>().PlayOneShot (soundMoney);
		}
		
		yield return new WaitForSeconds(r);
		// The target may have been destroyed during the flight, so it is checked before the
		// arrival effects.
		if(goTo!=null){
			if(goTo.name=="diamondBarre" || goTo.name=="coinBarre" || (goTo.name=="coin" && SceneManager.GetActiveScene().name=="Game")){
				GetComponent<AudioSource>().PlayOneShot (soundMoney);
				goTo.SendMessage("animate");
			}
		}
		
		Destroy(gameObject);
		
	}
}
