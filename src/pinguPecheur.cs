/*
 * Plays a fishing mini-game on a GUITexture sprite. Start casts with peche, which ends in the
 * waiting idle loop that Update draws. launch then waits 5 to 10 s, and caMord shows a bite and
 * makes the fishing button pressable for two seconds. A tap in that window rolls a catch in loot
 * and reels in with tirLigne, which casts again; with no tap, louper runs lacher, which returns to
 * waiting and relaunches. Caught items are thrown with physics and reset by Update once they fall
 * below the screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class pinguPecheur : MonoBehaviour
{
	
	parameterManager paramManager;
	menu mainMenuScript;
	public GameObject btPeche;
 	public GameObject obFishing;
	public Texture2D chaussure;
	public Texture2D poisson;
 	public Texture2D piece;
	public Texture2D coffre;
	public Texture2D coffreOuvert;
	bool onPeche;
	Vector3 initPositionObFishing;
	
	public Texture2D[] imgWaiting;
	public Texture2D[] imgBouchonPlouf;
	public Texture2D[] imgPeche;
	
	public Texture2D[] imgligneAleau;
	
	
	
	public float timerAnimation;
	bool pressed;
	bool pressable;
	bool onMove;
	public int fps=8;
	public int totalCells;
	bool waiting;
	
	Vector3 iniScaleLoot;
	public GameObject exlamation;
	float dropRate;
	public AudioClip[] soundTab;
 
	public virtual void Start ()
	{
	
	iniScaleLoot = obFishing.transform.localScale;
	GameObject obParam = GameObject.Find("parameterManager");
	
	paramManager = (parameterManager)obParam.GetComponent (typeof(parameterManager));
	mainMenuScript= (menu)Camera.main.GetComponent (typeof(menu));
	obFishing.GetComponent<GUITexture>().texture=null;
	 
	initPositionObFishing= obFishing.transform.position;
		
		// A stored bonus.coffrenemo of at least 1 switches to the bonus drop rate.
		if(PlayerPrefs.GetInt("bonus.coffrenemo")<1)
		{
		dropRate = paramManager.dropratePeche;
		}
		else
		{
		dropRate = paramManager.dropRateWithBonus;
		}
 		
		StartCoroutine(peche());
	}
	
	public virtual void playSound(int id)
	{
	
	GetComponent<AudioSource>().PlayOneShot(soundTab[id]);
 
 }

	public virtual int dropping()
	{
		// dropRate is a percent chance: r runs from 0 to 99 and hits when below it. A hit becomes
		// a chest when a second roll falls under half the rate, rounded. With dropRate 40, 40% of
		// bites hit and about 20% of those are chests. Returns 0 for a miss, 1 for a coin and 2
		// for a chest, playing sound 0 on a miss or a random one of sounds 1 to 4 on a hit.
		int r = Random.Range(0,100);
		if(r<dropRate)
		{
		int sound=Random.Range(1,5);
		playSound(sound);
	  		int rMoney = Random.Range(0,100);
			if(rMoney< Mathf.Round(dropRate/2))
			{
				
			return 2;
			}
			else
			{
			return 1;
			}
		
		}
		else
		{
		playSound(0);
		return 0;
		}
	}
	
	public virtual IEnumerator caMord()
	{
	// Bite frames play forward. pressable then opens a two-second window in which Update accepts a
	// tap.
	int i=0;
	 while(i<imgBouchonPlouf.Length)
	 {
		GetComponent<GUITexture>().texture=imgBouchonPlouf[i];
 		yield return new WaitForSeconds(timerAnimation);
 		i++;
 	}
	
	exlamation.GetComponent<GUITexture>().enabled=true;
	Vector3 s=exlamation.transform.localScale;
	iTween.ScaleTo(exlamation,iTween.Hash("x",exlamation.transform.localScale.x*1.1f,"y",exlamation.transform.localScale.y*1.1f,"easeType", "linear", "loopType", "pingPong", "time", 0.3f));
	 pressable=true;
	
	yield return new WaitForSeconds(2);
	iTween.Stop(exlamation);
	exlamation.transform.localScale=s;
 	exlamation.GetComponent<GUITexture>().enabled=false;
	
		// Without a tap the fish escapes. A tap has already started tirLigne, so only pressed is
		// reset here.
		if(!pressed)
		{
		louper();
		playSound(6);
		}
		else
		{
		pressed=false;
		}
	
	
	}
	
	public virtual void louper()
	{
	StartCoroutine(lacher());
	}
	
	public virtual IEnumerator lacher()
	{
	pressable=false;
 	 // Plays the bite frames backward down to index 1, then shows an idle frame and returns to the
 	 // waiting loop.
 	 int i=imgBouchonPlouf.Length-1;
 	 while(i>0)
	 {
		GetComponent<GUITexture>().texture=imgBouchonPlouf[i];
 		yield return new WaitForSeconds(timerAnimation);
 		i--;
 	}
	 GetComponent<GUITexture>().texture=imgWaiting[1];
	 waiting=true;
	 yield return new WaitForSeconds(1);
	 relaunch();
	
	}
	
	public virtual IEnumerator tirLigne()
	{
	pressable=false;
 	 // Reels in by stepping imgPeche back from Length-3 to index 1, then casts anew with peche.
 	 int i=imgPeche.Length-3;
 	 while(i>0)
	 {
		GetComponent<GUITexture>().texture=imgPeche[i];
 		yield return new WaitForSeconds(timerAnimation);
 		i--;
 	}
	 yield return new WaitForSeconds(0.1f);
	    StartCoroutine(peche()); 
	
	}

	
	
	
	
	public virtual IEnumerator peche()
	{
	playSound(5);
	int i=0;
 	 while(i<imgPeche.Length)
	 {
		GetComponent<GUITexture>().texture=imgPeche[i];
 		yield return new WaitForSeconds(timerAnimation);
 		i++;
 	}
   
   	 waiting=true;
   	 yield return new WaitForSeconds(1);
  
	 relaunch();
	
 	}
 	
 	
 	
 	public virtual void relaunch()
 	{
 	StartCoroutine(launch());
 	}
 	
	public virtual IEnumerator launch()
	{
 	float timerBetween=Random.Range(5f,10f);
 	yield return new WaitForSeconds(timerBetween);
 	waiting=false;
 	StartCoroutine(caMord());

	} 
	
	public virtual void Update ()
	{
	
	
	 	
		if(waiting)
		{
		// Picks the idle frame from the clock. At fps 8 and Time.time 2.3 this gives frame 18
		// modulo totalCells, so totalCells must not exceed imgWaiting.Length.
		int spriteNumber = (int)( (Time.time * fps));
		    spriteNumber %= totalCells;
		   GetComponent<GUITexture>().texture = imgWaiting[spriteNumber];
		}
		
		if(pressable)
		{
 			if (Input.GetMouseButtonDown(0))
			{
				if (btPeche.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onPeche) 
				{
 				onPeche=true;
				}
 	
			}
			 
			else if (Input.GetMouseButtonUp(0))
			{
				if (btPeche.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPeche) 
				{
				pressed=true;
				Vector3 s=exlamation.transform.localScale;
				iTween.Stop(exlamation);
				exlamation.transform.localScale=s;
				exlamation.GetComponent<GUITexture>().enabled=false;
				StartCoroutine(loot());
			
				StartCoroutine(tirLigne());
				onPeche=false;
 				}
			}
		} 
		
		// Once a thrown catch drops below y 0, it is hidden, made kinematic again and put back at
		// its start position for the next throw.
		if(obFishing.transform.position.y<0 && onMove)
		{
		obFishing.GetComponent<GUITexture>().texture=null;
		obFishing.GetComponent<Rigidbody>().useGravity=false;
		obFishing.GetComponent<Rigidbody>().isKinematic=true;
		obFishing.transform.position=initPositionObFishing;
		onMove=false;
		}
 	}
	
	public virtual IEnumerator loot()
	{
	// Chests are drawn at double size. A miss shows a fish or a shoe with equal odds.
	int roll= dropping();
 		if(roll==1)
 		{
 		obFishing.transform.localScale=iniScaleLoot;
		obFishing.GetComponent<GUITexture>().texture=piece;
 		}
 		else if(roll==2)
 		{
 		obFishing.transform.localScale=iniScaleLoot*2;
		obFishing.GetComponent<GUITexture>().texture=coffre;
 		}
 		else
 		{
 		int rand = Random.Range (0,2);
 		
 		obFishing.transform.localScale=iniScaleLoot;
			if(rand<1)
			{
			obFishing.GetComponent<GUITexture>().texture=poisson;
			}
			else
			{
			obFishing.GetComponent<GUITexture>().texture=chaussure;
			}
		}
		
		
		obFishing.GetComponent<Rigidbody>().useGravity=true;
		obFishing.GetComponent<Rigidbody>().isKinematic=false;
		
		obFishing.GetComponent<Rigidbody>().AddForce(Random.Range(0.2f, 0.8f),Random.Range(3f, 4f),0,ForceMode.Impulse);
		
		// The texture identifies the roll. A coin adds 1 money after 0.5 s; a chest opens after
		// 0.3 s and adds 20 to 99 money with five flying coins.
		if(obFishing.GetComponent<GUITexture>().texture==piece)
		{
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(moneyAnimation(1,GameObject.Find("coin")));
		obFishing.GetComponent<GUITexture>().texture=null;
		mainMenuScript.setMoney(1,false);
		}
		
		else if(obFishing.GetComponent<GUITexture>().texture==coffre)
		{
		yield return new WaitForSeconds(0.3f);
		obFishing.GetComponent<GUITexture>().texture=coffreOuvert;
		int howMany = Random.Range(20,100);
		StartCoroutine(moneyAnimation(5,GameObject.Find("coin")));
		mainMenuScript.setMoney(howMany,false);
 		}
 		
 		
 		// Only from this point does Update's fall check apply to this throw.
 		onMove=true;
 	}
 	
 	
 	public virtual IEnumerator moneyAnimation(int nb,GameObject ob)
	{
	 // Coins start at the catch's position at z 30 and fly to coinBarre.
	 Vector3	pos=obFishing.transform.position;
		pos.z=30;
		for(int i=0;i<nb;i++)
		{
		GameObject coin2D = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/coin2DShop", typeof(GameObject)),pos,Quaternion.identity);
		coin2D.SendMessage("launch",GameObject.Find("coinBarre"));
		yield return new WaitForSeconds(0.05f);
		}
 		yield return new WaitForSeconds(1);
		
 	}
 	
}
