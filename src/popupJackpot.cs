/*
 * Shows the result of a three-slot jackpot spin. init takes the three symbol names and scales
 * per-symbol gains from the casino parameters by a multiplier tied to the stored cumulative
 * distance. It shows each symbol's texture and counts the total up on screen, then credits money,
 * plus diamonds only on three matching symbols, through the jackpotScript in the scene.
 * inAnimation blocks input until init ends; afterwards Update tracks a press and release on the
 * home button.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class popupJackpot : MonoBehaviour
{
	private parameterManager paramManager;
	private jackpotScript main;
	public GameObject btHome;
	private bool onHome;
	public GUIText titre;
	public GUIText moneyText;
	public GUIText moneyOmbreText;
	public GUIText diamondText;
	public GUIText diamondOmbreText;
	public GUITexture slot0;
	public GUITexture slot1;
	public GUITexture slot2;
	public Texture2D tasPiece;
	public Texture2D bourse;
	public Texture2D coffre;
	public GameObject blocTune;
	public GameObject blocDiamond;
	private bool allIdentique;
	private bool inAnimation = true;
	public GameObject gfxPiece;
	private Vector3 initPosDiamondBarre;
	private int multiplicateur = 1;

	public popupJackpot()
	{
	}

	public virtual IEnumerator init(object[] ar)
	{
		int moneyToAdd = 0;
		int diamondToAdd = 0;
		// Requires a scene object named "jackpot" carrying jackpotScript.
		main = (jackpotScript) GameObject.Find("jackpot").GetComponent(typeof(jackpotScript));
		main.playSound(1);
		string t1 = (string) ar[0];
		string t2 = (string) ar[1];
		string t3 = (string) ar[2];
		PlayerPrefs.SetInt("casinoDayPlayed", 1);
		// Only three of the same known symbol count as a match; otherwise the diamond block is
		// moved far off to the side at x 1000.
		if (t1 == "piece" && t2 == "piece" && t3 == "piece" || t1 == "bourse" && t2 == "bourse" && t3 == "bourse" || t1 == "coffre" && t2 == "coffre" && t3 == "coffre")
	
		{
			allIdentique = true;
		}
		else
		{
			blocDiamond.transform.SetLocalPositionX(1000f);
		}
		// Multiplier tiers: below 5000 gives 1, 5000 to 49999 gives 2, 50000 and above gives 3. At
		// 12000 with gainBourse 20, each bourse adds 40.
		int i = PlayerPrefs.GetInt("cumuleDistance");
		if (i < 5000)
	
		{
			multiplicateur = 1;
		}
		else if (i >= 5000 && i < 50000)
	
		{
			multiplicateur = 2;
		}
		else
		{
			multiplicateur = 3;
		}
		titre.text = (string) main.hashCasino["textWin"] + string.Empty;
		int gainPiece = (int) main.hashCasino["gainPiece"];
		int gainBourse = (int) main.hashCasino["gainBourse"];
		int gainCoffre = (int) main.hashCasino["gainCoffre"];
		// Each slot adds its own gain independently; an unknown name adds nothing and leaves that
		// slot's texture unchanged.
		if (t1 == "piece")
	
		{
			slot0.texture = tasPiece;
			moneyToAdd += gainPiece * multiplicateur;
		}
		else if (t1 == "bourse")
	
		{
			moneyToAdd += gainBourse * multiplicateur;
			slot0.texture = bourse;
		}
		else if (t1 == "coffre")
	
		{
			moneyToAdd += gainCoffre * multiplicateur;
			slot0.texture = coffre;
		}
		if (t2 == "piece")
	
		{
			moneyToAdd += gainPiece * multiplicateur;
			slot1.texture = tasPiece;
		}
		else if (t2 == "bourse")
	
		{
			moneyToAdd += gainBourse * multiplicateur;
			slot1.texture = bourse;
		}
		else if (t2 == "coffre")
	
		{
			moneyToAdd += gainCoffre * multiplicateur;
			slot1.texture = coffre;
		}
		if (t3 == "piece")
	
		{
			moneyToAdd += gainPiece * multiplicateur;
			slot2.texture = tasPiece;
		}
		else if (t3 == "bourse")
	
		{
			moneyToAdd += gainBourse * multiplicateur;
			slot2.texture = bourse;
		}
		else if (t3 == "coffre")
	
		{
			moneyToAdd += gainCoffre * multiplicateur;
			slot2.texture = coffre;
		}
		// The one-second counter animation finishes before anything is credited.
		yield return StartCoroutine(coroutineAnimator(moneyToAdd, 1f, "+", moneyText, moneyOmbreText));

		if (allIdentique)
	
		{
			diamondText.text = main.hashCasino["gainDiamond"] + string.Empty;
			diamondOmbreText.text = main.hashCasino["gainDiamond"] + string.Empty;
			diamondToAdd = (int) main.hashCasino["gainDiamond"];
		}
		// diamondToAdd stays 0 unless all three symbols matched.
		main.setMoney(moneyToAdd, false);
		main.setDiamond(diamondToAdd);
		StartCoroutine(moneyAnimation(5, gfxPiece));
		// Unlocks the home button only after crediting.
		inAnimation = false;
	}

	public virtual void Update()
	{
		if (!inAnimation)
	
		{
			if (Input.GetMouseButtonDown(0))
	
			{
				// A release counts only if the press also began on the button, tracked by onHome.
				if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHome)
	
				{
					onHome = true;
				}
			}
			else if (Input.GetMouseButtonUp(0) && btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome)
	
			{
				StartCoroutine(buttonAnimation(btHome));
				onHome = false;
			}
		}
	}

	/// <summary>
	/// Pulses the button scale by 10% for 0.2 s and then restores it. inAnimation stays true
	/// afterwards, so no further taps are taken, and only an object named "btYes" triggers a fade
	/// to "newMap".
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		switch (ob.name)
	
		{
		case "btYes":
	
			GameObject gameObject = GameObject.Find("fade");
			gameObject.SendMessage("fadeIn", "newMap");
			break;
		}
	}

	/// <summary>
	/// Counts from 0 to d over t seconds: d 300 and t 1 give 300 per second, and the last step is
	/// clamped so the final text reads exactly "+300". If d is 0 or less, the loop never runs and
	/// the text is left as is.
	/// </summary>
	public virtual IEnumerator coroutineAnimator(float d, float t, string txtToAdd, GUIText textField, GUIText ombretextField)
	{
		float current = 0f;
		float incrementPerSecond = d / t;
		while (current < d)

		{
			current += incrementPerSecond * Time.deltaTime;
			if (current > d)
	
			{
				current = d;
			}
			textField.text = txtToAdd + string.Empty + Mathf.Floor(current);
			ombretextField.text = txtToAdd + string.Empty + Mathf.Floor(current);
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Spawns nb coins 0.05 s apart at ob's position, moved to depth 80, and sends each one toward
	/// "coinBarre".
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		GameObject goTo = GameObject.Find("coinBarre");
		Vector3 pos = ob.transform.position;
		pos.z = 80f;
		int i = 0;
		while (i < nb)

		{
			GameObject coin = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/coin2DJackpot", typeof(GameObject)), pos, Quaternion.identity);
			coin.SendMessage("launch", goTo);
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(1f);
	}
}
