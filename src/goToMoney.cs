/*
 * Animates a spawned object in two iTween steps, a small random hop while growing, then a flight
 * to the object named coin while shrinking, after which it sends coin "animate" and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class goToMoney : MonoBehaviour
{
	public virtual IEnumerator  Start ()
	{
            var goIn = GameObject.Find("coin");
                var game = GameObject.Find("gameContainer");
                var rS = Random.Range(0.1f, 0.3f);
                // Each axis shifts by up to 0.3 units either way, so a start at (1, 1) hops
                // somewhere between (0.7, 0.7) and (1.3, 1.3).
                var randCourbe =  new Vector2(transform.position.x + Random.Range(-0.3f, 0.3f), transform.position.y + Random.Range(-0.3f, 0.3f));
                iTween.MoveTo(gameObject, iTween.Hash("x", randCourbe.x, "y", randCourbe.y, "time", rS, "EaseType", "easeOutCirc"));
                iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 1.5f, "y", transform.localScale.y * 1.5f, "time", rS, "EaseType", "easeOutCirc"));

                yield return new WaitForSeconds(rS);

                var r = Random.Range(0.2f, 0.5f);



				iTween.MoveTo(gameObject, iTween.Hash("x", goIn.transform.position.x, "y", goIn.transform.position.y, "time", r, "EaseType", "easeOutCirc"));
				iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x / 4, "y", transform.localScale.y / 4, "time", r, "EaseType", "easeOutCirc"));
				// Destroying only after waiting r lets the shrink and move finish as the coin is
				// told to animate.
				yield return new WaitForSeconds(r);
				goIn.SendMessage("animate");
                Destroy(gameObject);
	}

}
