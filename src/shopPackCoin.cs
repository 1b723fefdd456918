/*
 * Shows a shop page of packs paid for with diamonds. Start fills each pack button's price and
 * title labels from the parameterManager pack table, then fades in a backdrop. Update records a
 * press and a release on the same button, and only then runs buttonAnimation. That coroutine
 * pulses the button, picks the pack from the button's name, charges diamonds through mapScript and
 * grants coins or revive cards. The inAnimation flag is held for the whole coroutine and blocks
 * further input until it ends, and an active object named popup also blocks clicks and Escape.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shopPackCoin : MonoBehaviour {

    parameterManager paramManager;
    mapScript main;
    popupManager popManager;

    /// <summary>
    /// Pack table keyed by the index as a string ("0", "1", ...). Each value is an object array
    /// holding the price at index 0 and the gain at index 1, and Start and buttonAnimation both
    /// read it this way.
    /// </summary>
    System.Collections.Hashtable myHash;

    public GameObject btClose;
    /// <summary>
    /// Set when a press starts on the close button. A release closes only if this is set, so a
    /// press that began elsewhere and is released on the button does nothing.
    /// </summary>
    bool onClose;

    /// <summary>
    /// Start pairs entry i with table key i, while buttonAnimation picks the key from the button's
    /// name, bt1 to bt6, so the array order and the names must agree.
    /// </summary>
    public GameObject[] btPack;

    public GameObject obAlpha;
    /// <summary>
    /// True while buttonAnimation runs, including the coin and diamond animations it waits on.
    /// Update ignores clicks and Escape meanwhile.
    /// </summary>
    bool inAnimation;

    /// <summary>
    /// Index of the pack button the current press started on, or -1 when there is none.
    /// </summary>
    int onBt = -1;

    /// <summary>
    /// Shows the revive count from the PlayerPrefs key revival, and the Ombre text always mirrors
    /// it.
    /// </summary>
    public GUIText txtCardRevive;
    public GUIText txtCardReviveOmbre;

    public AudioClip soundCash;

    //----------------------------------------------------------
    public void Start()
    {
        // Collaborators are found by name and type each time the page opens. Start throws if the
        // parameterManager or popupManager objects are absent.
        main = ((mapScript)Camera.main.GetComponent(typeof(mapScript)));
        paramManager = ((parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager)));
        popManager = ((popupManager)GameObject.Find("popupManager").GetComponent(typeof(popupManager)));
        myHash = paramManager.hashPackPiece;

        for (int i=0;i<btPack.Length;i++)
        {
            GameObject ob = btPack[i];

            // The key is the index as a string, so i = 2 reads "2". A missing key gives null, and
            // the indexing below then throws.
            object[] arTemp = (object[])myHash[i+string.Empty];

            foreach (Transform child in ob.transform) 
            {
                // Only children named price and title are filled; any other children are left
                // untouched.
                if(child.name == "price")
                {
                    int price = (int)arTemp[0];
                    child.GetComponent<GUIText>().text = price + string.Empty;
                }
                else if(child.name == "title")
                {
                    int gain = (int)arTemp[1];
                    // The gain goes through arrangeNumber, so 25000 shows as 25,000, while the
                    // price is shown unformatted.
                    child.GetComponent<GUIText>().text = arrangeNumber(gain+string.Empty);
                }
            }
        }

        //revive
        txtCardRevive.text = string.Empty+PlayerPrefs.GetInt("revival");
        txtCardReviveOmbre.text = txtCardRevive.text;

        // Reports the page opening to the object named unityAnalytics.
        GameObject.Find("unityAnalytics").SendMessage("customEvent", "open_coins_page");

        // Fades the backdrop to half opacity over 0.3 seconds.
        iTween.FadeTo(obAlpha, iTween.Hash("alpha", 0.5f, "easeType", "linear", "time", 0.3f));
	}
    //----------------------------------------------------------
    public void Update()
    {
        // All input, including Escape, is ignored while the map is in its tutorial.
        if (main.inTutorial) { return; }

        // A press only records which button it started on; the action itself waits for the
        // release.
        if (Input.GetMouseButtonDown(0) && !inAnimation && !checkIfPopup())
        {
            if (!onClose)
            {
                if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition))
                {
                    onClose = true;
                }
            }
            
            for (int i=0;i<btPack.Length;i++)
            {
                // The onBt check keeps the first hit button if several overlap.
                if (btPack[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt==-1)
                {
                    onBt = i;
                }   
            }
        }
        else if (Input.GetMouseButtonUp(0) && !inAnimation)
        {
            // Closing runs through buttonAnimation like a purchase, and its btClose case tells the
            // camera to close the shop.
            if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose)
            {
                StartCoroutine(buttonAnimation(btClose));
                onClose = false;
            }

            for (int i=0;i<btPack.Length;i++)
            {
                // A pack is bought only when the release lands on the same button the press
                // started on.
                if (btPack[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && i == onBt)
                {
                    StartCoroutine(buttonAnimation(btPack[i]));
                    onBt = -1;
                }
            }
            // Cleared on every release, so releasing away from the pressed button cancels it.
            onBt = -1;
        }

        // Escape acts as the close button, under the same animation and popup guards as clicks.
        if (Input.GetKeyDown(KeyCode.Escape) && !inAnimation && !checkIfPopup())
        {
            StartCoroutine(buttonAnimation(btClose));
        }
	}
    //----------------------------------------------------------
    public bool checkIfPopup()
    {
        // Any active object named popup counts as an open popup, because GameObject.Find does not
        // return inactive objects.
        GameObject poup = GameObject.Find("popup");
        if (poup != null) { return true; }

        return false;
    }
    //----------------------------------------------------------
    public IEnumerator buttonAnimation(GameObject ob)
    {
        int price=0, gain=0;


        // Saved so the exact scale can be restored after the pulse.
        Vector3 obScale = ob.transform.localScale;
        inAnimation = true;

        // Grows to 110% in a 0.1-second ping-pong, so within the 0.2-second wait it grows and
        // shrinks once. The tween is then stopped and the saved scale restored, in case it stopped
        // partway.
        iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, 
                                              "y", ob.transform.localScale.y * 1.1f, 
                                              "easeType", "linear", "loopType", "pingPong", "time", 0.1f));

        yield return new WaitForSeconds(0.2f);

        iTween.Stop(ob);
        ob.transform.localScale = obScale;

        object[] arTemp=null;
        string buyReturn=null;

        // The button's name picks the pack: btN reads table key N-1, so bt1 uses "0".
        switch (ob.name)
        {
            case "bt1":
                {
                    arTemp = (object[])myHash["0"];
                    price = (int)arTemp[0];
                    gain = (int)arTemp[1];

                    // Charges the price as a negative diamond change. Only the string "done"
                    // counts as success; any other result opens the morediamant popup and grants
                    // nothing.
                    buyReturn = main.setDiamond(-price, false);
                    if (buyReturn == "done")
                    {
                        if(PlayerPrefs.GetInt("sound") > 0){ GetComponent<AudioSource>().PlayOneShot(soundCash); }

                        GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_coin_pack_1");

                        // Coins are granted before the animations start, so the animations only
                        // show the change.
                        main.setMoney(gain, false);
                        // The diamond animation runs alongside. Waiting on the coin animation
                        // keeps inAnimation set for about 1.25 seconds (five coins 0.05 s apart
                        // plus a one-second wait).
                        StartCoroutine(diamondAnimation(5, ob));
                        yield return StartCoroutine(moneyAnimation(5, ob));
                        // Broadcast to MAP and its children only once the coin animation has
                        // finished.
                        GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
                    }
                    else
                    {
                        StartCoroutine(popManager.setPopup("morediamant"));
                    }

                    
                    break;
                }
            // The cases bt2 to bt5 repeat bt1 with the next table key and their own analytics
            // event name.
            case "bt2":
                {
                    arTemp = (object[])myHash["1"];
                    price = (int)arTemp[0];
                    gain = (int)arTemp[1];

                    buyReturn = main.setDiamond(-price, false);
                    if (buyReturn == "done")
                    {
                        if(PlayerPrefs.GetInt("sound") > 0){ GetComponent<AudioSource>().PlayOneShot(soundCash); }

                        GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_coin_pack_2");

                        main.setMoney(gain, false);
                        StartCoroutine(diamondAnimation(5, ob));
                        yield return StartCoroutine(moneyAnimation(5, ob));
                        GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
                    }
                    else
                    {
                        StartCoroutine(popManager.setPopup("morediamant"));
                    }

                    
                    break;
                }
            case "bt3":
                {
                    arTemp = (object[])myHash["2"];
                    price = (int)arTemp[0];
                    gain = (int)arTemp[1];

                    buyReturn = main.setDiamond(-price, false);
                    if (buyReturn == "done")
                    {
                        if(PlayerPrefs.GetInt("sound") > 0){ GetComponent<AudioSource>().PlayOneShot(soundCash); }

                        GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_coin_pack_3");

                        main.setMoney(gain, false);
                        StartCoroutine(diamondAnimation(5, ob));
                        yield return StartCoroutine(moneyAnimation(5, ob));
                        GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
                    }
                    else
                    {
                        StartCoroutine(popManager.setPopup("morediamant"));
                    }

                    
                    break;
                }
            case "bt4":
                {
                    arTemp = (object[])myHash["3"];
                    price = (int)arTemp[0];
                    gain = (int)arTemp[1];

                    buyReturn = main.setDiamond(-price, false);
                    if (buyReturn == "done")
                    {
                        if(PlayerPrefs.GetInt("sound") > 0){ GetComponent<AudioSource>().PlayOneShot(soundCash); }

                        GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_coin_pack_4");

                        main.setMoney(gain, false);
                        StartCoroutine(diamondAnimation(5, ob));
                        yield return StartCoroutine(moneyAnimation(5, ob));
                        GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
                    }
                    else
                    {
                        StartCoroutine(popManager.setPopup("morediamant"));
                    }

                    
                    break;
                }
            case "bt5":
                {
                    arTemp = (object[])myHash["4"];
                    price = (int)arTemp[0];
                    gain = (int)arTemp[1];

                    buyReturn = main.setDiamond(-price, false);
                    if (buyReturn == "done")
                    {
                        if(PlayerPrefs.GetInt("sound") > 0){ GetComponent<AudioSource>().PlayOneShot(soundCash); }

                        GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_coin_pack_5");

                        main.setMoney(gain, false);
                        StartCoroutine(diamondAnimation(5, ob));
                        yield return StartCoroutine(moneyAnimation(5, ob));
                        GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
                    }
                    else
                    {
                        StartCoroutine(popManager.setPopup("morediamant"));
                    }

                    
                    break;
                }
            case "bt6":
                {
                    // The sixth pack grants revive cards instead of coins. The gain is added to
                    // the revival count in PlayerPrefs, and both labels are refreshed.
                    arTemp = (object[])myHash["5"];
                    price = (int)arTemp[0];
                    gain = (int)arTemp[1];

                    buyReturn = main.setDiamond(-price, false);
                    if (buyReturn == "done")
                    {
                        if(PlayerPrefs.GetInt("sound") > 0){ GetComponent<AudioSource>().PlayOneShot(soundCash); }

                        GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_revive_pack");

                        int revival = PlayerPrefs.GetInt("revival");
                        revival = revival + gain;
                        PlayerPrefs.SetInt("revival", revival);

                        txtCardRevive.text = string.Empty+revival;
                        txtCardReviveOmbre.text = txtCardRevive.text;

                        // Only the diamond animation is waited on here, since no coins fly.
                        yield return StartCoroutine(diamondAnimation(5, ob));
                        GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
                    }
                    else
                    {
                        StartCoroutine(popManager.setPopup("morediamant"));
                    }
                    
                    break;
                }
            case "btClose":
                {
                    // Closing is handed to the camera's closeShopCoin handler; this coroutine does
                    // not destroy the page itself.
                    Camera.main.SendMessage("closeShopCoin");
                    break;
                }
        }


        // Reset after every case, including a failed purchase, so input resumes.
        inAnimation = false;
    }
    //-----------------------------------------
    public IEnumerator moneyAnimation(int nb, GameObject ob)
    {
        // Coins start at the pack button with z set to 59, and each is sent launch with the
        // coinBarre object as its target.
        Vector3 pos = ob.transform.position;
        pos.z = 59;
        // Spawns nb coins 0.05 seconds apart, then waits one more second, so nb = 5 lasts about
        // 1.25 seconds.
        for (int i = 0; i < nb; i++)
        {
            GameObject temp = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
            temp.SendMessage("launch", GameObject.Find("coinBarre"));
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1);
    }
    //-----------------------------------------
    public IEnumerator diamondAnimation(int nb, GameObject ob)
    {
        // Diamonds travel the other way: they spawn at diamondBarre with z set to 60 and are
        // launched toward the pack button.
        Vector3 pos = GameObject.Find("diamondBarre").transform.position;
        pos.z = 60;
        for (int i = 0; i < nb; i++)
        {
            GameObject temp = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
            temp.SendMessage("launch", ob);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1);
    }
    //-----------------------------------------------------------
    //arrange l'affichage de chiffre a l'anglaise: commence a separer par des virgules les millers
    public string arrangeNumber(string str)
    {
        // Commas are placed by string length alone, for 4 to 7 characters: 1234 gives 1,234, and
        // 123456 gives 123,456. Other lengths come back unchanged.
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
            // The second insert counts the first comma: 1234567 becomes 1,234567 and then
            // 1,234,567.
            str = str.Insert(5, ",");
        }

        return (str);
    }
}
