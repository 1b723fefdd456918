/*
 * Drives a distance-progress map screen: on start it loads saved money and cumulative distances
 * from PlayerPrefs, labels each numbered plot with its threshold and reward, and hides the
 * progress lines beyond the reached segment. The spritePlacement coroutine then walks a marker
 * segment by segment from the previous visit's distance to the current one, paying each newly
 * passed plot's gain through setMoney and moneyAnimation. Each frame, Update makes the parent
 * object follow the marker until the first drag, scrolls the water textures, handles dragging
 * within fixed bounds, and routes taps on the menu and plus buttons to buttonAnimation. Facebook
 * friends' photos are placed as balloons along the path by placement.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class map : MonoBehaviour
{
	public GameObject water;
	public GameObject water2;
	public GameObject btMenu;
    public GameObject btPlus;
    /// <summary>
    /// Set when a press lands on btPlus, and cleared when the release over it starts its animation.
    /// </summary>
    public bool onPlus;
    public GameObject ballonFB;
    public GameObject moneyText;
    public GUIText totalDistanceText;
    public GUIText totalDistanceTextOmbre;
    private facebookAPI scFacebook;
    /// <summary>
    /// Texture offset added per second; water and water2 receive it with opposite signs, so the two
    /// layers drift apart.
    /// </summary>
    private Vector2 waterScrollVector = new Vector2(0.01f, -0.01f);
	private Vector2 offsetWater;
	public GameObject markerPos;
	GameObject marker;
	public GameObject spritePositionneur;	
	/// <summary>
	/// Threshold labels for plot0 to plot18, kept as strings so arrangeNumber can format them;
	/// entry i belongs to the object named plot plus i and matches tabDist[i].
	/// </summary>
	object[] listDistance = new object[]{
		"0",
		"1000",
		"5000",
		"15000",
		"50000",
		"100000",
		"200000",
		"500000",
		"750000",
		"1000000",
		"1500000",
		"2500000",
		"5000000",
		"6000000",
		"7000000",
		"9000000",
		"11000000",
		"13000000",
		"15000000"
	};	
	/// <summary>
	/// Coins paid once when plot i is passed; a gain of 0 blanks that plot's reward text and hides
	/// its coin.
	/// </summary>
	object[] listGain = new object[]{
		0,
		100,
		500,
		1000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000,
		2000};
	/// <summary>
	/// Full Y scale of each linkDone line, where index i is linkDone plus i, captured in Start
	/// before the lines are collapsed to zero.
	/// </summary>
	List<float> tabOriginalSize = new List<float>();
	/// <summary>
	/// Cumulative distance shown on the previous visit and its segment index; spritePlacement
	/// advances oldPos as the marker travels.
	/// </summary>
	int oldDist = 0;
	int oldPos = 0;
	
	/// <summary>
	/// Current cumulative distance and the index of the segment tabDist[myPos]..tabDist[myPos+1]
	/// that contains it.
	/// </summary>
	int myDist = 0;
	int myPos = 0;
	
	/// <summary>
	/// Numeric segment bounds used for all position math; 19 values give 18 segments, so a segment
	/// index runs from 0 to 17.
	/// </summary>
	object[] tabDist = new object[]{
		0,
		1000,
		5000,
		15000,
		50000,
		100000,
		200000,
		500000,
		750000,
		1000000,
		1500000,
		2500000,
		5000000,
		6000000,
		7000000,
		9000000,
		11000000,
		13000000,
		15000000
	};
	/// <summary>
	/// True while a drag is in progress; init holds the world point where the drag began, and
	/// velocity is the SmoothDamp state carried between frames.
	/// </summary>
	bool scroll;
	Vector3 init;
	Vector3 velocity;
    Hashtable arPublicUserFacebook = new Hashtable();
    List<Texture2D> arPhotoFacebook = new List<Texture2D>();
    GameObject fade;
    /// <summary>
    /// Blocks all mouse handling in Update while a button animation runs.
    /// </summary>
    bool inAnimation = false;
    bool onButton = false;
    int money=0;
    /// <summary>
    /// While true, the parent follows the marker; the first drag sets it to false and nothing sets
    /// it back.
    /// </summary>
    bool tweening = true;
    
    // Use this for initialization
	public virtual IEnumerator  Start ()
	{
        fade = GameObject.Find("fade");

        // money starts at 0, so adding the saved amount loads it; setMoney also refreshes the
        // labels and saves the value back.
        setMoney(PlayerPrefs.GetInt("money"), true);
        
        oldDist = PlayerPrefs.GetInt("cumuleOldDistance");
		myDist = PlayerPrefs.GetInt("cumuleDistance");
		totalDistanceText.text =  arrangeNumber(myDist+"") + " M";
		totalDistanceTextOmbre.text = totalDistanceText.text;
		
		// The label above already shows the stored value; only the segment and offset math below
		// sees 1.
		if (myDist == 0) {
			myDist = 1;
		}

        GameObject music = GameObject.Find("musicIntro");
        if (!music)
        {
            music = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/musicIntro", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            music.name = "musicIntro";
        }

        GameObject FACEBOOK = GameObject.Find("FACEBOOK");
        if (FACEBOOK != null)
        {
            scFacebook = ((facebookAPI)FACEBOOK.GetComponent(typeof(facebookAPI)));
            arPhotoFacebook = scFacebook.arrayPictureFacebook;
            arPublicUserFacebook = scFacebook.listPublicFacebook;
        }

        int sound = PlayerPrefs.GetInt("sound");
        AudioListener generalSound = ((AudioListener)((Component)Camera.main).GetComponent(typeof(AudioListener)));
        AudioListener.volume = sound;
        
        // Finds the segment containing myDist. Both ends are inclusive and the first match wins,
        // so 5000 lands in segment 1 (1000..5000), not segment 2. Past the last bound, the loop
        // reaches its final index, picks the last segment (17) and clamps myDist to 15000000.
        for (int d = 0; d < tabDist.Length; d++) {
            int valDist1 = (int)tabDist[d];
            if (d+1<=tabDist.Length-1)
            {
                int valDist2 = (int)tabDist[d + 1];
                
                if (myDist >= valDist1 && myDist <= valDist2)
                {
                    myPos = d;
                    break;
                }
            }
            else
            {
                myPos = tabDist.Length-2;
                int tabDist2 = (int)tabDist[tabDist.Length - 1];
                if (myDist>=tabDist2)
                {
                    myDist = tabDist2;
                }
                break;
            }
        }
		
        // Same search for the previous visit's distance, which fixes where the marker walk starts.
        for (int o = 0; o < tabDist.Length; o++) {
            int valDist1 = (int)tabDist[o];
            if (o+1<=tabDist.Length-1)
            {
                int valDist2 = (int)tabDist[o + 1];
                
                if (oldDist >= valDist1 && oldDist <= valDist2)
                {
                    oldPos = o;
                    break;
                }
            }
            else
            {
                oldPos = tabDist.Length-2;
                int tabDist2 =(int)tabDist[tabDist.Length - 1];
                if (oldDist >= tabDist2)
                {
                    oldDist = tabDist2;
                }
                break;
            }
        }
     
		// Saving the current distance now means the next visit animates only the progress made
		// after this one.
		PlayerPrefs.SetInt("cumuleOldDistance",myDist);
        
        // Labels every plot: dText gets the formatted threshold, and pText is blank for zero-gain
        // plots, OK when the plot was reached on the previous visit, and otherwise the +gain;
        // flags start hidden.
        for (int i = 0; i < listDistance.Length; i++) {
            GameObject plot = GameObject.Find("plot" + i);
            int g = (int)listGain[i];

            foreach (Transform description in plot.transform) {
                if ((description).name == "dText") {
                    ((TextMesh)((Component)description).GetComponent(typeof(TextMesh))).text = arrangeNumber((string)listDistance[i]) + " M";
                } else if ((description).name == "pText") {
                    if (g == 0) {
                        ((TextMesh)((Component)description).GetComponent(typeof(TextMesh))).text = string.Empty;
                    } else {
                        if (i <= oldPos) {
                            ((TextMesh)((Component)description).GetComponent(typeof(TextMesh))).text = "OK";
                        } else {
                            ((TextMesh)((Component)description).GetComponent(typeof(TextMesh))).text = "+"+arrangeNumber(string.Empty+g);
                        }
                    }
                } else if ((description).name == "flag") {
                    ((Component)description).GetComponent<Renderer>().enabled = false;
                } else if ((description).name == "coinPlot" && g == 0) {
                    ((Component)description).GetComponent<Renderer>().enabled = false;
                }
            }
            // There is one link fewer than plots; each linkDone line's full scale is stored before
            // the line is collapsed.
            if (i<listDistance.Length-1)
            {
            GameObject myLine = GameObject.Find("linkDone" + i);
            tabOriginalSize.Add(myLine.transform.localScale.y);
            myLine.transform.SetLocalScaleY(0);
            }
        }
		
        // Segments wholly below the current one are restored to full length; spritePlacement
        // scales the current one partially.
        for (int u = 0; u < myPos; u++) {
            GameObject myLine = GameObject.Find("linkDone" + u);
            GameObject plot = GameObject.Find("plot" + u);
            myLine.transform.SetLocalScaleY(tabOriginalSize[u]);
            foreach (Transform description in plot.transform) {
                if (description.name == "dText") {
                } else if (description.name == "flag") {
                }
            }
        }
        // Friend k is looked up by the string key k, and the first element of the stored int array
        // is that friend's distance; friends at 1 or less get no balloon.
        for (int k = 0; k < arPhotoFacebook.Count; k++)
        {
            int distance = ((int[])arPublicUserFacebook[k+""])[0];
            if (distance>1)
            {
            GameObject ballon = placement(distance);
                foreach (Transform child in ballon.transform) {
                    if (child.name == "photo") {
                        Texture t = arPhotoFacebook[k];
                        child.gameObject.GetComponent<Renderer>().material.mainTexture =t ;
                    }
                }
            }
        }

        yield return StartCoroutine(spritePlacement());
	}
	
	
	
	/// <summary>
	/// Walks the marker from the previous visit's segment to the current one, one second per
	/// segment, then places it at the exact current distance and grows the current linkDone line to
	/// match.
	/// </summary>
	public virtual IEnumerator  spritePlacement ()
	{
		GameObject plot1 = GameObject.Find("plot" + (myPos));
		GameObject plot2 = GameObject.Find("plot" + (myPos + 1));

		// When oldPos reaches myPos, oldPlot2 is the same object as plot2, so that last pass
		// neither tweens nor pays; it only advances oldPos and shows flags. For example, with
		// oldPos 0 and myPos 2, the first pass tweens to plot1 and pays 100, the second tweens to
		// plot2 and pays 500, and the third only enables the flags of plots 0 to 2.
		while (oldPos <= myPos) {
			GameObject oldPlot1 = GameObject.Find("plot" + (oldPos));
			GameObject oldPlot2 = GameObject.Find("plot" + (oldPos + 1));
			GameObject oldline = GameObject.Find("link" + oldPos);
			GameObject oldmyLine = GameObject.Find("linkDone" + oldPos);
			spritePositionneur.transform.position = oldPlot1.transform.position;
			spritePositionneur.transform.eulerAngles = oldline.transform.eulerAngles;
			float distBetweenPlotold = Vector3.Distance(oldPlot1.transform.position, oldPlot2.transform.position);
			int oldvalDist1 = (int)tabDist[oldPos];
			int oldvalDist2 = (int)tabDist[oldPos + 1];
			int olddiffDist = oldvalDist2 - oldvalDist1;
			
			// Percentage of the segment covered: with oldDist 3000 in segment 1000..5000,
			// (100/4000)*2000 = 50, so the positioner moves half the plot-to-plot distance along
			// the link's up axis.
			float oldmyPourcent = (100f / olddiffDist) * (oldDist - oldvalDist1);
			float oldyPos = (distBetweenPlotold / 100) * oldmyPourcent;
			spritePositionneur.transform.position = spritePositionneur.transform.position + (spritePositionneur.transform.up * oldyPos);
            
			// The marker is created once, at the first computed position; later passes only tween
			// it.
			if (marker == null) {
				marker = (GameObject)GameObject.Instantiate(markerPos, spritePositionneur.transform.position, Quaternion.identity);                
			}
			
			if (plot2 != oldPlot2) {
				iTween.MoveTo(marker, iTween.Hash("x", oldPlot2.transform.position.x, "y", oldPlot2.transform.position.y, "time", 1, "EaseType", "linear"));
				yield return new WaitForSeconds(1);
			}
			
			
			oldPos++;
            // Starts at 1 because plot 0 has no gain; the OK test keeps a plot from being paid
            // twice, including plots already marked OK in Start.
            for (int i = 1; i < listDistance.Length; i++) {
                GameObject plot = GameObject.Find("plot" + i);
                int g = (int)listGain[i];
                foreach (Transform description in plot.transform) {
                    
                        if ((description).name == "pText") {
                            if (i <= oldPos) {
                                if (((TextMesh)((Component)description).GetComponent(typeof(TextMesh))).text != "OK" && plot2 != oldPlot2)
                                {
                                    ((TextMesh)((Component)description).GetComponent(typeof(TextMesh))).text = "OK";
                                    StartCoroutine(moneyAnimation(5,((Component)description).gameObject));
                                    MonoBehaviour.print("MONEY " + g);
                                    setMoney(g,true);
                                }
                            }
                        } else if ((description).name == "flag" && i < oldPos) {
                            ((Component)description).GetComponent<Renderer>().enabled = true;
                        }
                }
            }
		}
		
		foreach (Transform description in plot1.transform) {
			if (description.name == "dText") {
			} else if (description.name == "flag") {
				((Component)description).GetComponent<Renderer>().enabled = true;
			}
		}
		
		GameObject line = GameObject.Find("link" + myPos);
		GameObject myLine = GameObject.Find("linkDone" + myPos);		
		spritePositionneur.transform.position = plot1.transform.position;
		spritePositionneur.transform.eulerAngles = line.transform.eulerAngles;
		float distBetweenPlot = Vector3.Distance(plot1.transform.position, plot2.transform.position);
		int valDist1 = (int)tabDist[myPos];
		int valDist2 = (int)tabDist[myPos + 1];
		int diffDist = valDist2 - valDist1;
		
		// Same percentage math applied to myDist; it also scales the current linkDone line, so at
		// 50 percent the line is half its stored length.
		float myPourcent = (100f / diffDist) * (myDist - valDist1);
		float yPos = (distBetweenPlot / 100) * myPourcent;
		
		spritePositionneur.transform.position = spritePositionneur.transform.position + (spritePositionneur.transform.up * yPos);
		
		float lineSize = (float)tabOriginalSize[myPos];
		float scaleSize = (lineSize / 100) * myPourcent;
		myLine.transform.SetLocalScaleY( scaleSize);
		
		if (marker == null) {
			marker = (GameObject)GameObject.Instantiate(markerPos, spritePositionneur.transform.position, Quaternion.identity);
		}
		
		iTween.MoveTo(marker, iTween.Hash("x", spritePositionneur.transform.position.x, "y", spritePositionneur.transform.position.y, "time", 1, "EaseType", "linear"));
		// The tween drives only x and y, so z is set directly.
		marker.transform.SetPositionZ ( -0.5f);
        

	}
    /// <summary>
    /// Spawns nb coin prefabs 0.05 s apart, each told through launch to head for coinBarre. The
    /// spawn point is ob's viewport position (x and y in 0..1) with z forced to 60.
    /// </summary>
    public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
    {
        //adapt position world to view//
        Vector3 pos = Camera.main.WorldToViewportPoint(ob.transform.position);
        pos.z = 60;

        for (int i = 0; i < nb; i++)
        {
            GameObject coin =(GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
            coin.SendMessage("launch", GameObject.Find("coinBarre"));
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1);
    }
    /// <summary>
    /// Adds howMany to the running total and floors it at 0. It then writes the formatted value to
    /// moneyText and to each child's text, and saves it to PlayerPrefs.
    /// </summary>
    public virtual string setMoney(int howMany, bool init)
    {
        money = money + howMany;
        if (money<0)
        {
            money = 0;
        }
        string moneyStr = arrangeNumber(money+"");
        moneyText.GetComponent<GUIText>().text = moneyStr;
        foreach (Transform child in moneyText.transform)
        {
            child.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
        }
        PlayerPrefs.SetInt("money", money);
        return "done";
    }
	
    /// <summary>
    /// Inserts thousands separators based only on string length, for 4 to 9 characters. For
    /// example, 1500000 (7 characters) gets a comma at 1, giving 1,500000, then at 5, giving
    /// 1,500,000. Shorter or longer strings come back unchanged.
    /// </summary>
    public virtual string arrangeNumber( string str)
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
        else if (str.Length == 8)
        {
            str = str.Insert(2, ",");
            str = str.Insert(6, ",");
        }
        else if (str.Length == 9)
        {
            str = str.Insert(3, ",");
            str = str.Insert(7, ",");
        }
		return  str;
	}
    /// <summary>
    /// Finds the segment with strict bounds, unlike Start, and clamps distances beyond 15000000
    /// onto the last segment. It then instantiates ballonFB at the link's position raised by 0.3
    /// with z -0.6, and shifts it along the link's up axis using the same percentage math as
    /// spritePlacement.
    /// </summary>
    public virtual GameObject placement(int distance)
    {
        int pos = 0;
        Vector3 point = new Vector3();

        for (int d = 0; d < tabDist.Length; d++)
        {
            int valDist1 = (int)tabDist[d];
            if (d + 1 <= tabDist.Length - 1)
            {
                int valDist2 = (int)tabDist[d + 1];

                if (distance > valDist1 && distance < valDist2)
                {
                    pos = d;
                    break;
                }
            }
            else
            {
                pos = tabDist.Length - 2;
                int tabDist2 = (int)tabDist[tabDist.Length - 1];
                if (distance > tabDist2)
                {
                    distance = tabDist2;
                }
                break;
            }
        }

        GameObject line = GameObject.Find("link" + pos);
        GameObject plot1 = GameObject.Find("plot" + (pos));
        GameObject plot2 = GameObject.Find("plot" + (pos + 1));

        GameObject fb = (GameObject)ballonFB;
        point = line.transform.position;

        GameObject itm = (GameObject)GameObject.Instantiate(fb, new Vector3(point.x,
            line.transform.position.y+0.3f , -0.6f), Quaternion.identity);
        float distBetweenPlot = Vector3.Distance(plot1.transform.position, plot2.transform.position);
        int posDist1 = (int)tabDist[pos];
        int posDist2 = (int)tabDist[pos + 1];
        int diffDist = posDist2 - posDist1;

        float myPourcent = (100f / diffDist) * (distance - posDist1);
        float yPos = (distBetweenPlot / 100) * myPourcent;

        itm.transform.position = itm.transform.position + (line.transform.up * yPos);
        return itm;
    }
	// Update is called once per frame
	public virtual void  Update ()
	{

		// Eases the parent toward the marker every frame over 0.3 s until the first drag.
		if (marker != null && tweening) {
			iTween.MoveUpdate(gameObject.transform.parent.gameObject, iTween.Hash("x", marker.transform.position.x, "y", marker.transform.position.y, "time", 0.3f, "EaseType", "easeOutCirc"));
		}
		
        // water animator//
		offsetWater = offsetWater + waterScrollVector * Time.deltaTime;
        // Both layers share one offset, negated for water2, so they scroll in opposite directions.
        water.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetWater);
        water2.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", -offsetWater);
		

        // A press on a button only arms it; a press anywhere else starts a drag and stops
        // following the marker for good.
        if ((Input.GetMouseButtonDown(0))&&!inAnimation)
        {
            if ((btMenu.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onButton)
            {
                onButton = true;
            }
            else if ((btPlus.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onPlus)
            {
                onPlus = true;
            }
            else
            {
                tweening = false;
                iTween.Stop(transform.parent.gameObject);
                Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                init = pos;
                scroll = true;
            }    
                
        }
        else if (Input.GetMouseButtonUp(0) && !inAnimation)
        {
            // A button fires only if released over the same button it was pressed on; any release
            // ends the drag.
            if ((btMenu.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onButton)
            {
                StartCoroutine(buttonAnimation(btMenu));
                onButton = false;
            }
            else if ((btPlus.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onPlus)
            {
                StartCoroutine(buttonAnimation(btPlus));
                onPlus = false;
            }

            scroll = false;
        }
		if (scroll) {
			Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The parent is moved opposite to the pointer's world-space offset from the drag
			// start, eased by SmoothDamp over 0.1 s.
			Vector3 move = new Vector3(mouse.x - init.x, mouse.y - init.y, -0.6f);
            Vector3 desired  = new Vector3(gameObject.transform.parent.gameObject.transform.position.x-move.x, 
                gameObject.transform.parent.gameObject.transform.position.y-move.y, -0.6f);
            Vector3 final = Vector3.SmoothDamp(gameObject.transform.parent.gameObject.transform.position, desired, ref velocity, 0.1f);
            // Keeps the parent within x -1.7..18.5 and y 0..9.
            if (final.x < -1.7f)
            {
                final.x = -1.7f;
            }
            else if (final.x > 18.5f)
            {
                final.x = 18.5f;
            }
            if (final.y < 0)
            {
                final.y = 0;
            }
            else if (final.y > 9)
            {
                final.y = 9;
            }
            gameObject.transform.parent.gameObject.transform.position = final;
		}	
	}
	
	/// <summary>
	/// Pulses the button up to 1.1 times its scale and back for 0.2 s, then restores the saved
	/// scale and acts on the button's name; btPlus pulses its parent instead of itself.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
    {
        Vector3 obScale = new Vector3();
        // inAnimation stays true after bt_menu starts the fade, so input remains blocked; only the
        // btPlus case clears it.
        inAnimation = true;
        if (ob.name != "btPlus")
        {
            obScale = ob.transform.localScale;
            iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f,
                "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
            yield return new WaitForSeconds(0.2f);
            iTween.Stop(ob);
            ob.transform.localScale = obScale;
        }
        else
        {
            obScale = ob.transform.parent.gameObject.transform.localScale;
            iTween.ScaleTo(ob.transform.parent.gameObject, iTween.Hash("x", ob.transform.parent.gameObject.transform.localScale.x * 1.1f, 
                "y", ob.transform.parent.transform.localScale.y * 1.1f,
                "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
            yield return new WaitForSeconds(0.2f);
            iTween.Stop(ob.transform.parent.gameObject);
            ob.transform.parent.transform.localScale = obScale;
        }
        switch (ob.name)
        {
            case "bt_menu":
                fade.SendMessage("fadeIn", "menu");
                break;
            case "btPlus":
                GameObject popups = GameObject.Find("popupManager");
                popups.SendMessage("setPopup", "moremoney_game");
                inAnimation = false;
                break;
        }
    }
}
