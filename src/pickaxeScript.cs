/*
 * Runs a tap-to-break block minigame. Awake makes sure the shared manager objects exist. Start
 * waits for the parameters, draws a hidden prize with setItem and arms tapToStart. The first tap
 * runs startMessage, which sets gameReady and the start time. From then on, Update runs countdown
 * every frame, and each tap on the block raises speed, swapping crack textures at thresholds. The
 * timer reaching zero (empty item) or speed passing 16 (drawn prize) clears gameReady and starts
 * endGame, which opens the result popup. Money and diamond totals are mirrored to PlayerPrefs and
 * on-screen text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class pickaxeScript : MonoBehaviour
{
	private parameterManager paramManager;
	private localizationManager locaManager;
	public GUIText timerText;
	public GUIText timerOmbreText;
	public Hashtable hashPickaxe;
	public GameObject objectPlacement;
	public GUIText diamondText;
	private int diamond;
	public GUIText moneyText;
	private int money;
	public Texture2D[] etatCube;
	private bool gameReady;
	public GameObject BLOC;
	public GameObject ombreCube;
	/// <summary>
	/// Added to speed on each tap on the block: at 0.35, about 9 taps reach 3 (first crack stage)
	/// and 46 taps pass 16 and break it.
	/// </summary>
	private float speedInc = 0.35f;
	private float speed;
	public GameObject cubeExplode;
	private float time;
	private float initTime;
	private float timeTotal;
	private bool tapToStart;
	private string objectName;
	private GameObject objectToWin;
	/// <summary>
	/// Last positive second count seen by countdown, handed to the result popup by endGame.
	/// </summary>
	private int timeLeft;
	public AudioClip[] tabSound;
	/// <summary>
	/// Index of the next crack sound. Each stage plays tabSound[idCrack] once and advances it, so
	/// sounds 0 to 3 play in order, each only on the first tap that enters its stage.
	/// </summary>
	private int idCrack;
	
	public pickaxeScript()
	{
	}

	public virtual void Awake()
	{
		// Stops the intro music object if it is still present.
		GameObject gameObject = GameObject.Find("musicIntro");
		if (gameObject)
			UnityEngine.Object.Destroy(gameObject);
		// Each manager is looked up by name and loaded from Resources only when absent, then
		// renamed so later Find calls match it.
		GameObject popupObject = GameObject.Find("popupManager");
		if (!popupObject)
	
		{
			popupObject = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
			popupObject.name = "popupManager";
		}
		GameObject achievementObject = GameObject.Find("achievementManager");
		if (!achievementObject)
	
		{
			achievementObject = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
			achievementObject.name = "achievementManager";
		}
		GameObject parameterObject = GameObject.Find("parameterManager");
		if (!parameterObject)
	
		{
			parameterObject = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
			parameterObject.name = "parameterManager";
		}
		GameObject actionObject = GameObject.Find("actionManager");
		if (!actionObject)
	
		{
			actionObject = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/actionManager", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
			actionObject.name = "actionManager";
		}
		GameObject facebookObject = GameObject.Find("FACEBOOK");
		if (!facebookObject)
	
		{
			facebookObject = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
		GameObject iapObject = GameObject.Find("IAPmanager");
		if (!iapObject)
	
		{
			iapObject = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
			iapObject.name = "IAPmanager";
		}
		// These lookups rely on the objects ensured above; localizationManager is not created here
		// and must already be in the scene.
		paramManager = (parameterManager) GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		locaManager = (localizationManager) GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		// Asks the timeManager object to run its getTime method through SendMessage.
		GameObject.Find("timeManager").SendMessage("getTime");
	}

	/// <summary>
	/// Plays only while the "sound" preference is positive; id indexes tabSound.
	/// </summary>
	public virtual void playSound(int id)
	{
		if (PlayerPrefs.GetInt("sound") > 0)
	
		{
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
		}
	}

	public virtual IEnumerator Start()
	{
		if (PlayerPrefs.GetInt("sound") > 0)
	
		{
			GameObject music = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("Prefabs/musicMinigame", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
			music.name = "musicMinigame";
		}
		// With init true the stored balance is added to money, which starts at 0, and shown.
		setMoney(PlayerPrefs.GetInt("money"), true);
		setDiamond(PlayerPrefs.GetInt("diamond"));
		// Waits one frame at a time until the parameter manager reports allLoaded, since
		// hashPickaxe and the drop rates come from it.
		while (!paramManager.allLoaded)

		{
			yield return null;
		}
		hashPickaxe = paramManager.hashPickaxe;
		timeTotal = (float) hashPickaxe["timer"];
		// One second is added so the truncation in countdown shows the configured value first:
		// with timer 30, timeTotal is 31, and 0.5 s in the display reads 30s.
		timeTotal++;
		timerText.text = locaManager.getTextLocalized("localization_412");
		timerOmbreText.text = timerText.text;
		setItem();
		// Arms the first tap, which Update turns into startMessage.
		tapToStart = true;
	}

	/// <summary>
	/// Shows two messages over 2.5 s before play starts; initTime is set only here, so the
	/// countdown excludes this intro.
	/// </summary>
	public virtual IEnumerator startMessage()
	{
		timerText.text = locaManager.getTextLocalized("localization_413");
		timerOmbreText.text = timerText.text;
		yield return new WaitForSeconds(1.5f);
		timerText.text = "Go!";
		timerOmbreText.text = timerText.text;
		playSound(6);
		yield return new WaitForSeconds(1f);
		gameReady = true;
		initTime = Time.time;
	}

	public virtual void countdown()
	{
		// Whole seconds left, truncated: with timeTotal 31 and 12.4 s elapsed, 18.6 becomes 18.
		int secondsLeft = (int) (timeTotal - (Time.time - this.initTime));
		if (secondsLeft < 0)
	
		{
			secondsLeft = 0;
		}
		timerText.text = secondsLeft + "s";
		timerOmbreText.text = secondsLeft + "s";
		if (secondsLeft <= 0)
	
		{
			// Clearing gameReady stops Update from calling countdown again, so endGame is started
			// once; the empty item means no prize.
			gameReady = false;
			StartCoroutine(endGame(string.Empty));
		}
		else
		{
			timeLeft = secondsLeft;
		}
	}

	/// <summary>
	/// After one second, spawns the result popup and runs its init with the prize name and the
	/// seconds left.
	/// </summary>
	public virtual IEnumerator endGame(string item)
	{
		yield return new WaitForSeconds(1f);
		GameObject popup = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("prefabs/UI/popup_pickaxe", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity);
		popupPickaxe scPopup = (popupPickaxe) popup.GetComponent(typeof(popupPickaxe));
		StartCoroutine(scPopup.init(item, timeLeft));
	}

	public virtual void Update()
	{
		RaycastHit raycastHit = new RaycastHit();
		if (gameReady)
		{
			countdown();
			if (Input.GetMouseButtonUp(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// Only a hit within 100 units on a collider named "BLOC" counts as a tap on the
				// block.
				if (Physics.Raycast(ray, out raycastHit, 100f) && raycastHit.collider.name == "BLOC")
				{
					speed += speedInc;
					// Stages by speed: [3,6) uses texture 0, [6,11) texture 1, [11,16) texture 2,
					// and above 16 the block breaks; every tap inside a stage also shakes the
					// block.
					if (speed >= 3f && speed < 6f)
	
					{
						BLOC.GetComponent<Renderer>().material.mainTexture = etatCube[0];
						if (idCrack == 0)
	
						{
							playSound(idCrack);
							idCrack = 1;
						}
						iTween.ShakePosition(BLOC, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
					}
					else if (speed >= 6f && speed < 11f)
	
					{
						BLOC.GetComponent<Renderer>().material.mainTexture = etatCube[1];
						if (idCrack == 1)
	
						{
							playSound(idCrack);
							idCrack = 2;
						}
						iTween.ShakePosition(BLOC, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
					}
					else if (speed >= 11f && speed < 16f)
	
					{
						BLOC.GetComponent<Renderer>().material.mainTexture = etatCube[2];
						if (idCrack == 2)
	
						{
							playSound(idCrack);
							idCrack = 3;
						}
						iTween.ShakePosition(BLOC, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
					}
					else if (speed > 16f && gameReady)
	
					{
						// Clearing gameReady first stops further taps and the countdown, so the
						// timer cannot start a second endGame.
						gameReady = false;
						GameObject gameObject = (GameObject) UnityEngine.Object.Instantiate(cubeExplode, new Vector3(-0.21f, -0.85f, -3.4f), Quaternion.identity);
						if (idCrack == 3)
	
						{
							playSound(idCrack);
							idCrack = 4;
						}
						// The block and its shadow are hidden, and the explosion prefab is placed
						// at a fixed position in their stead.
						ombreCube.GetComponent<Renderer>().enabled = false;
						BLOC.GetComponent<Renderer>().enabled = false;
						StartCoroutine(endGame(objectName));
					}
				}
			}
		}
		else if (tapToStart && Input.GetMouseButtonUp(0))
	
		{
			// Reached only before play starts, so the intro runs once.
			tapToStart = false;
			StartCoroutine(startMessage());
		}
	}

	public virtual void setItem()
	{
		// The roll from 0 to 100 is matched against cumulative drop rates. With dropPiece 40 and
		// dropCoffre 30, a roll of 55 is above 40 and at most 70, so "coffre" is chosen.
		float roll = UnityEngine.Random.Range(0f, 100f);
		float dropPiece = (float) hashPickaxe["dropPiece"];
		float dropCoffre = (float) hashPickaxe["dropCoffre"];
		float dropTicket = (float) hashPickaxe["dropTicket"];
		float dropThermo = (float) hashPickaxe["dropThermo"];
		float dropPlume = (float) hashPickaxe["dropPlume"];
		float dropSeche = (float) hashPickaxe["dropSeche"];
		if (roll <= dropPiece)

		{
			objectName = "piece";
		}
		else if (roll > dropPiece && roll <= dropPiece + dropCoffre)

		{
			objectName = "coffre";
		}
		else if (roll > dropPiece + dropCoffre && roll <= dropPiece + dropCoffre + dropTicket)

		{
			objectName = "ticket";
		}
		else if (roll > dropPiece + dropCoffre + dropTicket && roll <= dropPiece + dropCoffre + dropTicket + dropThermo)

		{
			objectName = "thermo";
		}
		else if (roll > dropPiece + dropCoffre + dropTicket + dropThermo && roll <= dropPiece + dropCoffre + dropTicket + dropThermo + dropPlume)

		{
			objectName = "plume";
		}
		else if (roll > dropPiece + dropCoffre + dropTicket + dropThermo + dropPlume && roll <= dropPiece + dropCoffre + dropTicket + dropThermo + dropPlume + dropSeche)

		{
			objectName = "seche";
		}
		// The prize prefab is loaded by the chosen name from prefabs/PICKAXE and placed at
		// objectPlacement.
		objectToWin = (GameObject) UnityEngine.Object.Instantiate((GameObject) Resources.Load("prefabs/PICKAXE/" + objectName, typeof(GameObject)), objectPlacement.transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Adds howMany (negative subtracts), floors the total at 0, copies the text to every child
	/// GUIText, and saves the "diamond" preference.
	/// </summary>
	public virtual string setDiamond(int howMany)
	{
		diamond += howMany;
		if (diamond < 0)
	
		{
			diamond = 0;
		}
		string str = string.Empty + diamond;
		diamondText.GetComponent<GUIText>().text = str;
		foreach (Transform transform in diamondText.transform)
	
		{
			transform.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("diamond", diamond);
		return "done";
	}

	/// <summary>
	/// Outside init, a spend larger than the balance is refused. With init true the stored value is
	/// added to the field, which starts at 0.
	/// </summary>
	public virtual string setMoney(int howMany, bool init)
	{
		// With money 50 and howMany -80, 50 < 80, so "notEnough" is returned and nothing changes.
		if (!init && howMany < 0 && (int) money < Mathf.Abs((float) howMany))
	
		{
			return "notEnough";
		}
		money += howMany;
		if (money < 0)
	
		{
			money = 0;
		}
		// The total is shown with thousands separators, and the same text is copied to child
		// GUITexts.
		string str = arrangeNumber(string.Empty + money);
		moneyText.GetComponent<GUIText>().text = str;
		foreach (Transform transform in moneyText.transform)
	
		{
			transform.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", (int) money);
		return "done";
	}

	/// <summary>
	/// Inserts commas only for 4 to 7 character strings; "1234567" becomes "1,234567" and then
	/// "1,234,567", while shorter or longer strings are returned unchanged.
	/// </summary>
	public virtual string arrangeNumber(string str)
	{
		if (str.Length == 4)
	
		{
			str = str.Insert(1, ",");
		}
		else if (str.Length == 5)
	
		{
			str = str.Insert(2, ",");
		}
		else if (str.Length == 6)
	
		{
			str = str.Insert(3, ",");
		}
		else if (str.Length == 7)
	
		{
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
		return str;
	}
}
