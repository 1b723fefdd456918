/*
 * Shows the result of a memory minigame. init takes the names of the found items and places each
 * item's graphic at x positions from posObject for that count. It sums tickets and multiplied
 * money from memoryScript's hashMemory, then shows a money block, a ticket block, both, or the
 * lose title. Money is credited through memoryScript after a coin animation starts, tickets go
 * into the spinTicket preference, and the home button is enabled and input unlocked last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class popupMemory : MonoBehaviour
{
	private parameterManager paramManager;
	public GameObject btHome;
	private bool onHome;
	public string[] posObject;
	public GameObject blocMoney;
	public GameObject blocTicket;
	public Hashtable hashItem;
	public GameObject coffre;
	public GameObject piece;
	public GameObject tasPiece;
	public GameObject carte;
	public GUIText titre;
	public GUIText moneyText;
	public GUIText moneyOmbreText;
	public GUIText ticketText;
	public GUIText ticketOmbreText;
	private int nbItemFound;
	private int moneyWin;
	private int ticketWin;
	private GameObject pieceBarre;
	private bool inAnimation;
	public GameObject gfxPiece;
	private int multiplicateur = 1;

	public popupMemory()
	{
		// init adds fixed keys to this table, so it must run only once per instance; Hashtable.Add
		// throws on a key already present.
		hashItem = new Hashtable();
	}

	/// <summary>
	/// Wrapper that starts the init coroutine from a plain method call.
	/// </summary>
	public void Init(string[] ar)
	{
		StartCoroutine(init(ar));
	}

	public virtual IEnumerator init(string[] ar)
	{
		int gain = 0;
		inAnimation = true;
		PlayerPrefs.SetInt("memoryDayPlayed", 1);
		pieceBarre = GameObject.Find("coinBarre");
		memoryScript main = (memoryScript) Camera.main.GetComponent(typeof(memoryScript));
		Hashtable hash = main.hashMemory;
		hashItem.Add("ticket", carte);
		hashItem.Add("piece", piece);
		hashItem.Add("coffre", coffre);
		hashItem.Add("tasPiece", tasPiece);
		// Same tiers as elsewhere: below 5000 is 1, 5000 to 49999 is 2, and above that is 3;
		// tickets are never multiplied.
		int myDist2 = PlayerPrefs.GetInt("cumuleDistance");
		if (myDist2 < 5000)
	
		{
			multiplicateur = 1;
		}
		else if (myDist2 >= 5000 && myDist2 < 50000)
	
		{
			multiplicateur = 2;
		}
		else
		{
			multiplicateur = 3;
		}
		nbItemFound = ar.Length;
		if (nbItemFound > 0)
	
		{
			main.playSound(0);
			titre.text = (string) hash["textWin"] + string.Empty;
			// The entry for the item count holds comma-separated x positions; for two items, an
			// entry like "-0.2,0.2" puts the first at -0.2.
			string[] arrPos = posObject[nbItemFound - 1].Split(new char[]
			{
				','
			});

			for (int i = 0; i < nbItemFound; i++)
	
			{
				string t = ar[i] as string;
				if (t == "ticket")
	
				{
					gain = (int) hash["gainTicket"];
					ticketWin += gain;
				}
				else if (t == "piece")
	
				{
					gain = (int) hash["gainPiece"];
					moneyWin += gain * multiplicateur;
				}
				else if (t == "coffre")
	
				{
					gain = (int) hash["gainCoffre"];
					moneyWin += gain * multiplicateur;
				}
				else if (t == "tasPiece")
	
				{
					gain = (int) hash["gainTasPiece"];
					moneyWin += gain * multiplicateur;
				}
				// Each name maps to one shared object, so two items of the same kind move the same
				// graphic, which ends at the later position.
				GameObject goItem = (GameObject) hashItem[t];
				string mPos = arrPos[i] as string;
				goItem.transform.SetLocalPositionX(UnityBuiltins.parseFloat(mPos));
				goItem.transform.SetLocalPositionY(0f);
				yield return new WaitForSeconds(0.4f);
			}

			// A block is hidden by moving it to y 10. Money only shows the money block, tickets
			// only shows the ticket block, and any other mix shows both stacked.
			if (moneyWin > 0 && ticketWin == 0)
	
			{
				blocTicket.transform.SetLocalPositionY(10f);
				blocMoney.transform.SetLocalPositionY(-0.153f);
				moneyText.text = string.Empty + moneyWin;
				moneyOmbreText.text = string.Empty + moneyWin;
				yield return new WaitForSeconds(1f);
				StartCoroutine(moneyAnimation(5, pieceBarre));
				// Money is credited one second after the amount appears, once the coin flight has
				// begun.
				main.setMoney(moneyWin, false);
			}
			else if (ticketWin > 0 && moneyWin <= 0)
	
			{
				ticketText.text = "+" + ticketWin;
				ticketOmbreText.text = "+" + ticketWin;
				blocMoney.transform.SetLocalPositionY(10f);
				blocTicket.transform.SetLocalPositionY(-0.153f);
			}
			else
			{
				moneyText.text = string.Empty + moneyWin;
				moneyOmbreText.text = string.Empty + moneyWin;
				ticketText.text = "+" + ticketWin;
				ticketOmbreText.text = "+" + ticketWin;
				blocMoney.transform.SetLocalPositionY(-0.153f);
				blocTicket.transform.SetLocalPositionY(-0.24f);
				yield return new WaitForSeconds(1f);
				StartCoroutine(moneyAnimation(5, pieceBarre));
				main.setMoney(moneyWin, false);
			}
		}
		else
		{
			main.playSound(1);
			titre.text = (string) hash["textLose"] + string.Empty;
			blocMoney.transform.SetLocalPositionY(10f);
			blocTicket.transform.SetLocalPositionY(10f);
		}
		// Tickets are added to the stored spinTicket count, whichever branch ran above.
		if (ticketWin > 0)

		{
			int spinTicket = PlayerPrefs.GetInt("spinTicket");
			spinTicket += ticketWin;
			PlayerPrefs.SetInt("spinTicket", spinTicket);
		}
		// The home button appears only after all results are shown and credited.
		btHome.GetComponent<GUITexture>().enabled = true;
		inAnimation = false;
	}

	/// <summary>
	/// Spawns nb shop coins 0.05 s apart from gfxPiece's position at depth 80, each sent toward ob.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		Vector3 pos = gfxPiece.transform.position;
		pos.z = 80f;
		int i = 0;
		while (i < nb)

		{
			GameObject coin = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			coin.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(1f);
	}

	public virtual void Update()
	{
		if (!inAnimation)
	
		{
			if (Input.GetMouseButtonDown(0))
	
			{
				// As in the jackpot popup, a release counts only if the press started on the
				// button.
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
	/// Pulses the button for 0.2 s and restores its scale, leaving inAnimation true; only "btYes"
	/// fades to "newMap".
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
}
