/*
 * Shows the result of a pickaxe draw. init reads the coin and chest gains from the pickaxeScript
 * on the main camera and scales them by a tier derived from the player's cumulative distance. It
 * then raises the won item's graphic, stores rewards in PlayerPrefs and credits coins through
 * setMoney. While inAnimation is true, Update ignores clicks. Once init ends, a press and release
 * that both land on the home button run buttonAnimation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class popupPickaxe : MonoBehaviour {
	
	private parameterManager paramManager;
	public GameObject btHome;
	private bool onHome;	
	public GameObject blocMoney;
	public GameObject coffre;
	public GameObject piece;
	public GameObject carte;
	public GameObject thermo;
	public GameObject plume;
	public GameObject seche;
	public GUIText titre;
	public GUIText moneyText;
	public GUIText moneyOmbreText;
	private int nbItemFound;
	private int moneyWin;
	private int ticketWin;	

	private GameObject pieceBarre;
	private bool inAnimation;
	
	public GameObject gfxPieceCoffre;
	public GameObject gfxPiece;
	public GUIText txtPiece;
	public GUIText txtOmbrePiece;
	public GUIText txtCoffre;
	public GUIText txtOmbreCoffre;
	/// <summary>
	/// Reward tier from 1 to 3; init sets it before any gain is computed.
	/// </summary>
	private int multiplicateur = 1;
	
	/// <summary>
	/// t names the won item; an empty string takes the losing branch with its own sound and text.
	/// </summary>
	public virtual IEnumerator init (string t, int timeLeft)
	{	
		inAnimation = true;
		// Written before any branch, so the flag is set whether the player wins or loses.
		PlayerPrefs.SetInt("mammuthDayPlayed",1);
		int myDist = PlayerPrefs.GetInt("cumuleDistance");
		
		// Example: a cumulative distance of 12000 gives tier 2, so a gainPiece of 50 adds 100
		// coins.
		if(myDist < 5000)
		{
			 multiplicateur = 1;
		}else if(myDist >= 5000 && myDist < 50000)
		{
			 multiplicateur = 2;
		}else
		{
			 multiplicateur = 3;
		}
		
		pieceBarre = GameObject.Find("coinBarre");
		
		pickaxeScript main = (pickaxeScript)Camera.main.GetComponent(typeof(pickaxeScript));
		Hashtable hash = main.hashPickaxe;
		
		// The hash must hold boxed ints under these keys, or these unboxing casts throw.
		int moneyToAdd =  (int)hash["gainPiece"];
		int coffreToAdd = (int)hash["gainCoffre"];
		
		
		if(t != string.Empty)
		{
			main.playSound(4);
			titre.text  = hash["textWin"]+"";
			
			if(t == "ticket")
			{
				ticketWin = 1;
				
				carte.transform.SetLocalPositionY(-0.06f);
			}else if(t == "piece")
			{
				// moneyWin is a field, so the gain adds to any value this component already holds.
				moneyWin = moneyWin + (moneyToAdd * multiplicateur);
				
				piece.transform.SetLocalPositionY(-0.06f);
				
				txtPiece.text = "+"+moneyWin+"";
				txtOmbrePiece.text = "+"+moneyWin+"";
				
				// Coins fly and the balance is credited only after a one-second pause.
				yield return new WaitForSeconds(1);
				
				StartCoroutine(moneyAnimation(5, gfxPiece));
				
				main.setMoney(moneyWin,false);
				
			}else if(t == "coffre")
			{
				coffre.transform.SetLocalPositionY(-0.06f);
				
				moneyWin = moneyWin +(coffreToAdd * multiplicateur);
				
				txtCoffre.text = "+"+moneyWin+"";
				txtOmbreCoffre.text = "+"+moneyWin+"";
				
				yield return new WaitForSeconds(1);
				
				StartCoroutine(moneyAnimation(5, gfxPieceCoffre));
				
				main.setMoney(moneyWin,false);
				
			}else if(t == "plume")
			{
				plume.transform.SetLocalPositionY(-0.06f);
				
				PlayerPrefs.SetInt("haveBooster1",1);
				
			}else if(t == "seche")
			{
				seche.transform.SetLocalPositionY(-0.06f);
				
				PlayerPrefs.SetInt("haveBooster0",1);
				
			}else if(t == "thermo")
			{
				thermo.transform.SetLocalPositionY(-0.06f);
				
				PlayerPrefs.SetInt("haveBooster2",1);
			}
			
			
			
		}else
		{
			main.playSound(5);
			titre.text  = hash["textLose"]+"";
		}
		
		
		
		// Only the "ticket" branch sets ticketWin, so the stored spinTicket count grows by one
		// only on that win.
		if(ticketWin > 0)
		{
			int myTicket = PlayerPrefs.GetInt("spinTicket");
			myTicket+=ticketWin;
			PlayerPrefs.SetInt("spinTicket",myTicket);
		}	
		// The home button appears and input unlocks only after the chosen branch, including its
		// one-second wait, has run.
		btHome.GetComponent<GUITexture>().enabled = true;
		inAnimation = false;
	}
	/// <summary>
	/// Spawns nb coin prefabs at ob's position with z set to 80, 0.05 s apart. Each coin is sent
	/// "launch" with the coinBarre object as its target. The final one-second wait only delays the
	/// end of the coroutine.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		GameObject goTo = GameObject.Find("coinBarre");
		Vector3 pos = ob.transform.position;
		pos.z = 80;
		for(int i = 0;i < nb;i++)
		{	
			GameObject c = Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2DShop",typeof(GameObject)),pos,Quaternion.identity);
			c.SendMessage("launch",goTo);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1);
	}
	
	public virtual void Update()
	{
		if(!inAnimation)
		{
			if(Input.GetMouseButtonDown(0))
			{
				// onHome records a press that began on the button, so a release counts only when
				// both the press and the release hit it.
				if(btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHome)
				{
					onHome = true;
				}
			}else if(Input.GetMouseButtonUp(0))
			{
				if(btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome)
				{
					StartCoroutine(buttonAnimation(btHome));
					onHome = false;
				}
			}	
		}
		
	}
	
	/// <summary>
	/// Pulses the button 10% larger in a ping-pong loop for 0.2 s. It then stops the tween and
	/// restores the saved scale, so repeated presses never accumulate growth.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x",ob.transform.localScale.x*1.1f,"y",ob.transform.localScale.y*1.1f,"easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		// Only an object named "btYes" triggers the fade to "newMap"; any other button just
		// pulses.
		switch(ob.name)
		{
			case "btYes":
				GameObject fade = GameObject.Find("fade");
				fade.SendMessage("fadeIn","newMap");
			break;
		}
		
	}	
}
