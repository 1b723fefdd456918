/*
 * Runs a memory card game: Start builds a pool of face textures with each one added twice, and the
 * distribution coroutine deals a nb_colums by nb_lines grid of tweened cards, drawing one pooled
 * texture per card. Once dealing ends, a click in Update starts flipCard, which raycasts to a
 * card, turns its pivot face-up and, on the second card, calls checkPair. A match plays
 * animationWin and counts a pair; a mismatch shakes both cards and flipBackCards turns them
 * face-down. The flags action_distrib and action_flip, card_flipped and tab_flip are shared by
 * these coroutines to gate input and track the current turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class memory : MonoBehaviour
{
	public GameObject modelCarte;

	public Texture[] textures_char1;
	public Texture textures_dos;

	public Texture[] textures_char2;
	public Texture[] textures_char3;
	public Texture[] textures_char4;
	public Texture[] textures_char5;

	public GUIText score_txt;

	public GameObject fireworks;
	public GameObject finishFX;
	/// <summary>
	/// Grid size; read as doubles, these bound the deal loops and the number of pooled faces.
	/// </summary>
	public double nb_lines;
	public double nb_colums ;

	public GameObject screenEnd;
	public GameObject prefabTuto;
	public Texture textureTuto;

	/// <summary>
	/// Attempt count: checkPair adds one for every revealed pair, matched or not.
	/// </summary>
	uint score ;
	List<Texture> textures = new List<Texture>();
List<GameObject> tab_cards = new List<GameObject>();

	/// <summary>
	/// True until every card is launched; Update ignores clicks meanwhile.
	/// </summary>
	bool action_distrib = true;
	/// <summary>
	/// Set while a flip or flip-back animation runs, so no other card can be clicked.
	/// </summary>
	bool action_flip;
	/// <summary>
	/// Cards revealed in the current turn, 0 to 2; reset by animationWin or flipBackCards.
	/// </summary>
	uint card_flipped ;
	float timer_flip = 0.25f;
	float timer_distrib = 0.35f;
	float timer_see_card = 1.25f;
	/// <summary>
	/// Pivots of the cards revealed this turn, in click order; checkPair reads the first two.
	/// </summary>
	List<GameObject> tab_flip = new List<GameObject>();

	/// <summary>
	/// Pool of paired face textures that distribution draws from, one per card.
	/// </summary>
	private List<Texture> tabTexture = new List<Texture>();
	private string txt_nbcoup = "Nombre de Coups ";
	uint nb_pairs;

	/// <summary>
	/// Clips by index: 0 flip, 1 pair found, 2 mismatch, 3 deal, 4 game finished.
	/// </summary>
	public AudioClip[] mesSons;
	/// <summary>
	/// A value of 1 mutes playSoundFx; set through changeSound.
	/// </summary>
	int mute_sfx;

	bool pause;


	public  virtual void  changeSound(int nb)
	{
		mute_sfx = nb;
	}
	public  virtual void  playSoundFx(uint nb)
	{
		if (mute_sfx != 1)
		{
			GetComponent<AudioSource>().PlayOneShot(mesSons[nb]);
		}
	}

	public  virtual void  unPause()
	{
		this.pause = false;
	}

	public  virtual void  putPause()
	{
		this.pause = true;
	}

	public  virtual void  displayTuto()
	{
		// GUITexture positions use viewport coordinates, so (0.5, 0.5) centres the tutorial on
		// screen.
		GameObject obj = (GameObject)GameObject.Instantiate(prefabTuto, new Vector3(0.5f, 0.5f, 10), Quaternion.identity);
		obj.GetComponent<GUITexture>().texture = textureTuto;
		obj.name = "Tuto";
	}

	public  virtual void  displayEnd()
	{
		// Blocks input and stops scaled time, which also halts any pending WaitForSeconds in
		// running coroutines.
		this.pause = true;
		Time.timeScale = 0;
		GameObject obj = (GameObject)GameObject.Instantiate(screenEnd, new Vector3(0.5f, 0.5f, 10), Quaternion.identity);
		// Each message string must name a method on a component of the spawned end screen.
		obj.SendMessage("displayScore", "" + score + " tentatives");
		obj.SendMessage("changeText1", "Bravo ! tu as réussi à finir\nce memory en :");
		obj.SendMessage("changeText2", "Capable de faire mieux ?");
	}

	public virtual void  Start()
	{
		GameObject camera3D = GameObject.Find("camera3D");
		double hauteur = Screen.height;
		float HOrtho = 2f + 0.5f;
		// The camera found by the name camera3D gets an orthographic half-height of 2.5.
		camera3D.GetComponent<Camera>().orthographicSize = HOrtho;
		// Adds nothing; it only writes the current score into score_txt.
		changeScore(0);
		GetComponent<Camera>().ResetAspect();

		nb_pairs = 0;

		action_distrib = true;

	tab_cards = new List<GameObject>();
	tab_flip = new List<GameObject>();
		tabTexture = new List<Texture>();
		textures = new List<Texture>();

	Texture tex;

		// Without a second character set, every texture of the first set enters the pool;
		// otherwise the pool gets one random texture from each of the five sets, five in all.
		if (textures_char2.Length == 0)
		{ // pas de cartes custom
			for (uint i = 0; i < textures_char1.Length; i++)
			{
				tex = textures_char1[i];
				textures.Add(tex);
			}
		}
		else
		{
			// grouper et melanger les textures dans un seul tableau
			chooseCharacterTexture(textures_char1);
			chooseCharacterTexture(textures_char2);
			chooseCharacterTexture(textures_char3);
			chooseCharacterTexture(textures_char4);
			chooseCharacterTexture(textures_char5);
		}

		// Adds faces two at a time until there is one per card: 4 columns by 3 lines stops at 12,
		// and 3 by 3 stops at 10 because pairs overshoot odd counts.
		while (tabTexture.Count < nb_colums * nb_lines)
		{ // tant que je n'ai pas assez de textures pour toutes les cartes
			// Random.Range with int bounds excludes the upper one, so the index falls inside
			// textures.
			uint aleaTex = (uint)Mathf.Round(UnityEngine.Random.Range(0, textures.Count));
			tex = textures[(int)aleaTex];

			tabTexture.Add(tex); //---> je met ma texture en premier
			tabTexture.Add(tex); //---> je rajoute une deuxieme texture identique a la premiere

			ObjectsTools.Splice(textures, (int)aleaTex, 1);

		}

		// Dealing starts only after the pool is complete, since distribution draws from it.
		startGame();

	}

	public virtual void  startGame()
	{
		StartCoroutine(distribution());
	}

	public  virtual void  chooseCharacterTexture(Texture[] tex)
	{
		// Int bounds exclude tex.Length, so an existing element is chosen at random.
		uint aleaTex = (uint)Mathf.Round(UnityEngine.Random.Range(0, tex.Length));
		Texture texi = tex[aleaTex];
		textures.Add(texi);
	}


	public  virtual void  changeScore(uint nb)
	{
		// Accumulates: the argument is an increment, not a new total.
		score = score + nb;
		score_txt.text = txt_nbcoup + score;
	}


	public  virtual IEnumerator distribution()
	{
		// Gaps between cards, and the scale a card has while it flies in.
		float espacex = 0.07f,espacey = 0.19f;
		float zoomX = 2f, zoomY = 2f;


		playSoundFx(3);

		for (uint j = 0; j < nb_colums; j++)
		{
			for (uint i = 0; i < nb_lines; i++)
			{
				GameObject card = (GameObject)GameObject.Instantiate(modelCarte,new Vector3(0, 0, 0), Quaternion.identity);
				card.name = "cards";

				// Cards shrink as lines grow: 4 lines gives 2.9 / 4 = 0.725, while 2 lines gives
				// 1.45, capped to 1.15.
				float pourc = (float)(2.9f / nb_lines);
				if (pourc > 1.15f)
				{
					pourc = 1.15f;
				}

				float scaleX = card.transform.localScale.x * pourc;
				float scaleY = card.transform.localScale.y * pourc;
				float card_size_x = (float)(scaleX + espacex * pourc);
				float card_size_y = (float)(scaleY + espacey * pourc);
				// Centres the grid on x 0.5 and y 0.65; a scaled card width of 0.8 over 4 columns
				// starts at 0.5 - 0.8 * 4 / 2 = -1.1.
				double startx = 0.5 - card_size_x * nb_colums / 2;
				double starty = 0.3f - card_size_y * nb_lines / 2 + 0.35f;

				// j picks the column and i the line, so cards are dealt column by column with y
				// rising as i grows.
				float posx = (float)(startx + j * card_size_x);
				float posy = (float)(starty + i * card_size_y);

				Vector3 pos = new Vector3(posx, posy, 0);

				// Picks any face still in tabTexture for this card.
				int rand = (int)Mathf.Round(UnityEngine.Random.Range(0, tabTexture.Count));

				Texture tex = tabTexture[rand];

				GameObject pivot = getGameObject(card, "pivot");
				GameObject face = getGameObject(pivot, "face");
				GameObject dos = getGameObject(pivot, "dos");
				face.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
				dos.GetComponent<Renderer>().material.SetTexture("_MainTex", textures_dos);

				// The face's second material is an overlay whose alpha starts at 0 here;
				// clignoteWrong toggles it between 0 and 0.2.
				Color  color = face.GetComponent<Renderer>().materials[1].GetColor("_Color");
				color.a = 0;
				face.GetComponent<Renderer>().materials[1].SetColor("_Color",color);

				ObjectsTools.Splice(tabTexture, rand, 1);

				tab_cards.Add(card);

				// Every card flies in from the same off-screen point at scale 2, then tweens to
				// its slot, a random tilt and its computed scale.
				card.transform.position = new Vector3(-4, -3, -7);
				card.transform.localScale = new Vector3(zoomX, zoomY, 0);
				iTween.MoveTo(card,new Hashtable{ {"y"  , (float)(pos.y)}, {"x", (float)(pos.x)}, {"z", 0}, {"time", this.timer_distrib}, {"easetype", "easeOutSine"} });
				// Int arguments give an integer tilt from -7 to 6 degrees.
				float rotz = UnityEngine.Random.Range(-7,7);
				iTween.RotateTo(card, new Hashtable{ {"z", rotz}, {"time", this.timer_distrib}, {"easetype", "easeOutSine"} });
				iTween.ScaleTo(card, new Hashtable{ {"y", scaleY},{"x", scaleX}, {"time", this.timer_distrib}, {"easetype", "easeOutSine"} });
				// Waiting half the tween time makes consecutive cards overlap in flight.
				yield return new WaitForSeconds(timer_distrib / 2);
			}
		}
		// Reached after the last card is launched; its tween may still be running when clicks are
		// allowed.
		action_distrib = false;
	}

	public virtual void  Update()
	{
		// Set by putPause or displayEnd; unPause resumes input.
		if (this.pause)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			// Clicks are ignored while card_flipped is 2, during the deal or during an animation.
			if (card_flipped < 2 && !action_distrib && !action_flip)
			{
				this.StartCoroutine(flipCard());
			}
		}
	}

	/// <summary>
	/// Pulses the overlay alpha of the face child of the given object three times, 0.2 then 0, 0.1
	/// s apart.
	/// </summary>
	public  virtual IEnumerator clignoteWrong(GameObject card)
	{
		GameObject face = getGameObject(card, "face");

		Color  color = face.GetComponent<Renderer>().materials[1].GetColor("_Color");

		color.a = 0.2f;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0.2f;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0.2f;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
		yield return new WaitForSeconds(0.1f);
		color.a = 0;
		face.GetComponent<Renderer>().materials[1].SetColor("_Color", color);
	}

	public  virtual IEnumerator flipCard()
	{
		RaycastHit hit;
		hit = new RaycastHit();

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		// Hits farther than 100 units are ignored.
		if (Physics.Raycast(ray, out hit, 100f))
		{
			String theName = hit.collider.gameObject.name;

			// Flipping and rotation act on the pivot child, not on the hit object itself.
			GameObject theCard = getGameObject(hit.collider.gameObject, "pivot");

			// Only objects named "cards", as set in distribution, count; the rotation test keeps
			// face-up cards from being flipped again.
			if (theName == "cards")
			{
				Vector3 rot = theCard.transform.rotation.eulerAngles;
				// A pivot y of 180 means face-down; flipBackCards restores that value.
				if ((int)rot.y == 180)
				{
					playSoundFx(0);

					action_flip = true;

					// Counted before the animation, so Update blocks a third click during the
					// flip.
					card_flipped++;
					// agrandir un peu
					iTween.ScaleTo(theCard, new Hashtable{ {"y", 0.8f}, {"x", 0.8f}, {"time", timer_flip / 2}, {"easetype", "easeOutSine"} });
					yield return new WaitForSeconds(timer_flip / 2);

					iTween.ScaleTo(theCard, new Hashtable{ {"y", 1f}, {"x", 1f}, {"time", timer_flip / 2}, {"easetype", "easeOutSine"} });
					yield return new WaitForSeconds(timer_flip / 2);

					// The whole reveal takes two half timer_flip steps plus one timer_flip, 0.5 s
					// with the default 0.25.
					iTween.RotateTo(theCard, new Hashtable{ {"y", 0f}, {"time", timer_flip}, {"easetype", "easeOutSine"} });
					yield return new WaitForSeconds(timer_flip);

					// Brings the revealed card's root to z -8, in front of the rest; putZeroPlan
					// later returns it to 0.
					putFirstPlan(hit.collider.gameObject);
					// Cleared before the pair check; on a mismatch card_flipped stays 2, which
					// still blocks clicks through the timer_see_card wait.
					action_flip = false;
					tab_flip.Add(theCard);

					// checkPair starts its own win or lose coroutine; only a mismatch makes this
					// coroutine wait and flip both cards back.
					if (tab_flip.Count == 2 && !checkPair())
					{
						yield return new WaitForSeconds(timer_see_card);

						this.StartCoroutine(flipBackCards());
					}
				}
			}
		}
	}

	public  virtual void  putFirstPlan(GameObject obj)
	{
		StructCopyExt.SetPositionZ(obj.transform, -8f);
	}

	public  virtual void  putZeroPlan(GameObject obj)
	{
		StructCopyExt.SetPositionZ(obj.transform, 0f);
	}

	public  virtual bool checkPair()
	{
		GameObject obj1 = getGameObject(tab_flip[0], "face");
		GameObject obj2 = getGameObject(tab_flip[1], "face");
		// Cards match when their face textures share a name.
		String id1 = obj1.GetComponent<Renderer>().material.GetTexture("_MainTex").name;
		String id2 = obj2.GetComponent<Renderer>().material.GetTexture("_MainTex").name;

		// Every revealed pair counts as one attempt, whatever the outcome.
		changeScore(1);

		if (id1 == id2)
		{
			nb_pairs++; // bien une paire !
			this.StartCoroutine(animationWin());

			return true;
		}
		else
		{ // c'est pas une paire

			this.StartCoroutine(animationLose());
			return false;
		}
	}

	public  virtual IEnumerator animationWin()
	{
		playSoundFx(1);

		GameObject c1 = tab_flip[0];
		GameObject c2 = tab_flip[1];
		// Pops both pivots to 1.5 and back over two timer_flip periods.
		iTween.ScaleTo(c1, new Hashtable{ {"y", 1.5f}, {"x", 1.5f}, {"time", timer_flip}, {"easetype", "easeOutSine"} });
		iTween.ScaleTo(c2, new Hashtable{ {"y", 1.5f}, {"x", 1.5f}, {"time", timer_flip}, {"easetype", "easeOutSine"} });

		yield return new WaitForSeconds(timer_flip);

		// remettre a taille normale
		iTween.ScaleTo(c1, new Hashtable{ {"y", 1f}, {"x", 1f}, {"time", timer_flip}, {"easetype", "easeOutSine"} });
		iTween.ScaleTo(c2, new Hashtable{ {"y", 1f}, {"x", 1f}, {"time", timer_flip}, {"easetype", "easeOutSine"} });
		yield return new WaitForSeconds(timer_flip);
		// The parent of each pivot is the card root that putFirstPlan lifted.
		putZeroPlan(c1.transform.parent.gameObject);
		putZeroPlan(c2.transform.parent.gameObject);
		action_flip = false;

		// Ends the turn so Update accepts clicks again.
		card_flipped = 0;
		tab_flip = new List<GameObject>();

		// Integer division: 12 cards need 6 pairs.
		if (nb_pairs == tab_cards.Count / 2)
		{
			// Scaled-time delay before the end sound and screen.
			yield return new WaitForSeconds(1.5f);

			playSoundFx(4);

			displayEnd();
		}
	}


	/// <summary>
	/// Shakes the two cards in opposite directions, 0.09 then 0.05 either side, and back to their
	/// start x over 0.5 s, finishing before the 1.25 s wait in flipCard ends.
	/// </summary>
	public  virtual IEnumerator animationLose()
	{
		playSoundFx(2);

		GameObject c1 = tab_flip[0];
		GameObject c2 = tab_flip[1];

		float posx1 = c1.transform.position.x;
		float posx2 = c2.transform.position.x;

		iTween.MoveTo(c1, new Hashtable{ {"x", posx1 + 0.09f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });
		iTween.MoveTo(c2, new Hashtable{ {"x", posx2 - 0.09f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });

		yield return new WaitForSeconds(0.1f);

		iTween.MoveTo(c1, new Hashtable{ {"x", posx1 - 0.09f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });
		iTween.MoveTo(c2, new Hashtable{ {"x", posx2 + 0.09f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });
		
		yield return new WaitForSeconds(0.1f);

		iTween.MoveTo(c1, new Hashtable{ {"x", posx1 + 0.05f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });
		iTween.MoveTo(c2, new Hashtable{ {"x", posx2 - 0.05f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });

		yield return new WaitForSeconds(0.1f);

		iTween.MoveTo(c1, new Hashtable{ {"x", posx1 - 0.05f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });
		iTween.MoveTo(c2, new Hashtable{ {"x", posx2 + 0.05f}, {"time", 0.1f}, {"easetype", "easeOutSine"} });

		yield return new WaitForSeconds(0.1f);

		iTween.MoveTo(c1, new Hashtable{ {"x", posx1}, {"time", 0.1f}, {"easetype", "easeOutSine"} });
		iTween.MoveTo(c2, new Hashtable{ {"x", posx2}, {"time", 0.1f}, {"easetype", "easeOutSine"} });

		yield return new WaitForSeconds(0.1f);

	}

	public  virtual IEnumerator flipBackCards()
	{
		// Blocks clicks while the cards turn back.
		action_flip = true;

		for (int i = 0; i < tab_flip.Count; i++)
		{
			GameObject card = tab_flip[i];
			putZeroPlan(card.transform.parent.gameObject);
			// Returning y to 180 makes flipCard treat the card as face-down again.
			iTween.RotateTo(card, new Hashtable{ {"y", 180}, {"time", timer_flip}, {"easetype", "easeOutSine"} });
		}

		yield return new WaitForSeconds(timer_flip);

		action_flip = false;

		// The turn is cleared only after the rotation, so no click lands mid-turn.
		card_flipped = 0;
		tab_flip = new List<GameObject>();
	}

	/// <summary>
	/// Searches direct children only and returns the first with the given name, or null when none
	/// matches.
	/// </summary>
	public virtual GameObject getGameObject(GameObject go, String childName)
	{
		foreach (Transform child in go.transform)
		{
			if (child.name == childName) return child.gameObject;
		}
		return null;
	}
}
