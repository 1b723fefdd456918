/*
 * Sets up a launch run when the component starts, then plays the intro sequence that hands control
 * to the player. Start reads saved settings, records and the comma-separated equipment string from
 * PlayerPrefs, and finds scene managers by object name. It fills achievement threshold lists,
 * spawns the chosen glider, sled, booster and costumed character, and sizes the pillars and ramp
 * from upgrade values. The startAnimation coroutine pans clouds and camera for two seconds, queues
 * first-time help topics, and either shows the interface at once or starts helpAuto;
 * popupTutoAnimation grows a tutorial popup and springs open its bulle child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SpriteScript : MonoBehaviour
{
    /// <summary>
    /// Order matters here: achievManager is fetched before the distance lists are filled, and
    /// arStuff is split before any equipment is spawned. The accessory switch sets the costume
    /// flags that the chain right after it reads. Only musicIntro's Find result is checked, so
    /// every other named object must exist in the scene.
    /// </summary>
    public virtual void Start()
    {
        mainAnalytics = GameObject.Find("AnalyticsGO").GetComponent<MainAnalytics>();
        RaycastHit hit = new RaycastHit();
        // SendMessage defaults to requiring a receiver, so Unity logs an error if nothing on
        // timeManager has a getTime method.
        GameObject.Find("timeManager").SendMessage("getTime");
        // A stored 0, which is also what GetInt returns for a key never saved, turns accelerometre
        // on; any other value turns it off.
        int isAcceleroOn = PlayerPrefs.GetInt("accelero");
        if (isAcceleroOn == 0)
        {
            accelerometre = true;
        }
        else
        {
            accelerometre = false;
        }
        GameObject.Find("unityAds").SendMessage("getAds");

        obJoystick.SetActive(false);
        //récup des scores et achievement
        achievAlti1 = PlayerPrefs.GetInt("altitude_1");
        achievAlti2 = PlayerPrefs.GetInt("altitude_2");
        achievAlti3 = PlayerPrefs.GetInt("altitude_3");
        achievAlti4 = PlayerPrefs.GetInt("altitude_4");
        achievAlti5 = PlayerPrefs.GetInt("altitude_5");

        // The sound value is applied further down, after the achievement lists are filled, through
        // the static AudioListener.volume.
        int volumeMusic = PlayerPrefs.GetInt("sound");
        GameObject musicIntro = GameObject.Find("musicIntro");
        // The null check lets the scene start whether or not a musicIntro object exists.
        if (musicIntro)
        {
            Destroy(musicIntro);
        }
        GameObject musicPlayer = GameObject.Find("MusicPlayer");

        //récup de l'achievement
        achievementManagerOB = GameObject.Find("achievementManager");

		GameObject OpersistantManager = GameObject.Find("parameterManager");
		// paramManager supplies the albatros diamond drop rate below and the tap prompt text that
		// startAnimation shows.
		paramManager =  (parameterManager)OpersistantManager.GetComponent(typeof(parameterManager));
		
        achievManager = (achievementManager)achievementManagerOB.GetComponent(typeof(achievementManager));
        popManager = (popupManager)GameObject.Find("popupManager").GetComponent(typeof(popupManager));

        //faire en sorte que le inapp du résurect soit dispo
        inAppManager = (IAPmanager)GameObject.Find("IAPmanager").GetComponent(typeof(IAPmanager));
        // The label gets the price string as it stands when Start runs and does not follow later
        // changes to it.
        priceReviveIAP.text = inAppManager.IAPinGamePrice;

        //drop rate
        dropRateAblatrosDiamond = paramManager.dropRateAblatrosDiamond;

        //chargement des distances achiev
        Hashtable propertyHash = (Hashtable)achievManager.hashAchievement["distance_1"];
        // Each hashAchievement entry is itself a Hashtable whose propertyValue is unboxed as int,
        // so a missing key throws a null reference and a non-int value an invalid cast. Lists fill
        // in key order: index 0 holds distance_1 and index 4 holds distance_5.
        distanceAchievementFly.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["distance_2"];
        distanceAchievementFly.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["distance_3"];
        distanceAchievementFly.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["distance_4"];
        distanceAchievementFly.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["distance_5"];
        distanceAchievementFly.Add((int)propertyHash["propertyValue"]);

        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_distance_1"];
        // inverse_distance has three levels, so this list gets three entries, while each slide
        // list below gets five.
        distanceAchievementFlyInvert.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_distance_2"];
        distanceAchievementFlyInvert.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_distance_3"];
        distanceAchievementFlyInvert.Add((int)propertyHash["propertyValue"]);

        propertyHash = (Hashtable)achievManager.hashAchievement["slide_1"];
        distanceAchievementSlide.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["slide_2"];
        distanceAchievementSlide.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["slide_3"];
        distanceAchievementSlide.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["slide_4"];
        distanceAchievementSlide.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["slide_5"];
        distanceAchievementSlide.Add((int)propertyHash["propertyValue"]);

        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_slide_1"];
        distanceAchievementSlideInvert.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_slide_2"];
        distanceAchievementSlideInvert.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_slide_3"];
        distanceAchievementSlideInvert.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_slide_4"];
        distanceAchievementSlideInvert.Add((int)propertyHash["propertyValue"]);
        propertyHash = (Hashtable)achievManager.hashAchievement["inverse_slide_5"];
        distanceAchievementSlideInvert.Add((int)propertyHash["propertyValue"]);

        AudioListener _volumeprincipal = (AudioListener)musicPlayer.GetComponent(typeof(AudioListener));
        // Casting the int preference to float makes the volume a whole number, so a stored 0
        // silences every listener and 1 gives full volume.
        AudioListener.volume = (float)volumeMusic;//volume
        actionManager = GameObject.Find("actionManager");
        // startAnimation switches actionManager back on itself only when no help topic is queued.
        actionManager.SendMessage("setActive", false);

        obSol = GameObject.Find("solCollider"); slidingFX = (sliding)obSol.GetComponent(typeof(sliding));

        string itemtostring = PlayerPrefs.GetString("stuff");

        // The stuff string is split on commas into slots read by position: 0 names the glider
        // prefab, 1 the puppet texture, 2 the sled, 3 the accessory and 4 the booster. Fewer than
        // five fields makes a later index read throw; an unsaved key gives one empty field.
        arStuff = itemtostring.Split(","[0]);
        string defineStuff = (string)arStuff[1];
        // A name of one character or less counts as no item, so an empty slot 1 loads
        // Images/item/stuff/puppets/default.
        if (defineStuff.Length > 1)
        {
            gfxPuppet.GetComponent<Renderer>().material.mainTexture = Resources.Load("Images/item/stuff/puppets/" + defineStuff, typeof(Texture2D))as Texture2D;
        }
        else
        {
            gfxPuppet.GetComponent<Renderer>().material.mainTexture = Resources.Load("Images/item/stuff/puppets/default", typeof(Texture2D))as Texture2D;
        }
        flyType = PlayerPrefs.GetString("type");
        // Types shorter than three characters, an empty or unsaved value included, become nothing.
        // That value later decides whether a glider is spawned and whether the glider help is
        // queued.
        if (flyType.Length < 3)
        {
            flyType = "nothing";
        }

        if (flyType != "nothing")
        {
            // The prefab is named by slot 0 of arStuff, not by flyType. Like each spawned item, it
            // is created at 1000,1000, reparented to spritePivot and moved to its local origin.
            plane = Instantiate(Resources.Load("Prefabs/equipement/planeurs/" + arStuff[0], typeof(GameObject)), new Vector3(1000, 1000, 0), Quaternion.identity) as GameObject;
            plane.transform.parent = spritePivot.transform;
            plane.transform.localPosition = new Vector3(0, 0, 0);
            plane.name = "Plane";
        }
        string defineStuffSlider = (string)arStuff[2];
        string defineStuffBooster = (string)arStuff[4];



        //equipement luge
        if (defineStuffSlider.Length > 1)
        {
            slider = Instantiate(Resources.Load("Prefabs/equipement/luges/" + defineStuffSlider, typeof(GameObject)), new Vector3(1000, 1000, 0), Quaternion.identity) as GameObject;
            slider.transform.parent = spritePivot.transform;
            slider.transform.localPosition = new Vector3(0, 0, 0);
            slider.name = "slider";
            withSlider = true;
        }
        else
        {
            withSlider = false;
        }

        //equipement Booster
        if (defineStuffBooster.Length > 1)
        {
            boosterObject = Instantiate(Resources.Load("Prefabs/equipement/boosts/" + defineStuffBooster, typeof(GameObject)), new Vector3(1000, 1000, 0), Quaternion.identity) as GameObject;
            boosterObject.transform.parent = spritePivot.transform;
            boosterObject.transform.localPosition = new Vector3(0, 0, 0);
            boosterObject.name = "missile";
            withBooster = true;
            GameObject missileGFX = GameObject.Find("missileGFX");
            // Only the direct children of missileGFX are gathered, and that object must exist
            // whenever a booster is equipped.
            foreach (Transform child in missileGFX.transform)
            {
                boosterFxObject.Add(child.gameObject);
            }
        }
        else
        {
            withBooster = false;
        }
        string defineStuffa = (string)arStuff[3];
        if (defineStuffa.Length > 1)
        {
            // Slot 3 holds one accessory, so one case runs, and only bigaimant sets two flags
            // (magnetGold and doubleGold). An unknown name matches no case and leaves every flag
            // as it was.
            switch (defineStuffa)
            {
                case "pluspiece":
                    filondor = true;
                    break;
                case "bigaimant":
                    magnetGold = true;
                    doubleGold = true;
                    break;
                case "aimant":
                    magnetGold = true;
                    break;
                case "x2":
                    doubleGold = true;
                    break;
                case "spray":
                    lessMammouth = true;
                    break;
                case "parfum":
                    moreAlbatros = true;
                    break;
                case "parachuteor":
                    mammouthCash = true;
                    break;
                case "swimming":
                    swimmingMoney = true;
                    break;
                case "fuel":
                    moreFuel = true;
                    break;
                case "terminator":
                    tripleCoinDestruction = true;
                    break;
                case "ticketor":
                    goldenTicket = true;
                    break;
                case "panic":
                    panicButton = true;
                    break;
                case "jerricane":
                    jerricane = true;
                    break;
                case "panda":
                    costumePanda = true;
                    break;
                case "troll":
                    costumeTroll = true;
                    break;
                case "pig":
                    costumePig = true;
                    break;
                case "super":
                    costumeSuper = true;
                    break;
                case "dodo":
                    costumeDodo = true;
                    break;
                case "sushi":
                    costumeSushi = true;
                    break;
            }
        }

        // Costume flags are tested in a fixed order, so if several are already true the first in
        // this chain wins; with none set, the plain pingu prefab is used.
        if (costumePanda)
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pinguPanda", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        else if (costumeTroll)
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pinguTroll", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        else if (costumePig)
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pinguPig", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        else if (costumeSuper)
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pinguSuper", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        else if (costumeDodo)
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pinguDodo", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        else if (costumeSushi)
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pinguSushi", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        else
        {
            pingu = (GameObject)Instantiate(Resources.Load("Prefabs/pinguGame/pingu", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
        }

        // Renaming replaces the "(Clone)" suffix Unity appends, so name lookups can find pingu.
        pingu.name = "pingu";

        pingu.transform.parent = transform;
        // Position and scale are set after parenting, so they are measured in this sprite's local
        // space.
        pingu.transform.localPosition = new Vector3(-1.05f, 0.18f, 0.06f);
        pingu.transform.localScale = new Vector3(2f, 2f, 1);


        leftPillarHeight = PlayerPrefs.GetFloat("powerRampeLeft");
        // The raise is a fifth of the saved upgrade, clamped to 0..20: a stored 60 gives 12, and
        // 150 gives 30, cut to 20.
        leftPillarHeight = 0.2f * leftPillarHeight;
        if (leftPillarHeight > 20f)
        {
            leftPillarHeight = 20f;
        }
        else if (leftPillarHeight < 0f)
        {
            leftPillarHeight = 0f;
        }

        rampeSize = PlayerPrefs.GetFloat("powerRampeRight");//l'utilisateur va chercher a influencer la vitesse initiale
        // The saved value is read as a percentage and clamped to 0..1: 45 becomes 0.45, and 130
        // becomes 1. The same value stretches the tremplin's Y scale further down.
        rampeSize = rampeSize/100;
        if (rampeSize > 1f)
        {
            rampeSize = 1f;//Mais on gere ici
        }
        else if (rampeSize < 0f)
        {
            rampeSize = 0f;
        }

        // launchPower is increased rather than replaced, so its prior field value is kept as the
        // base.
        launchPower += rampeSize ;//on fait etat de l'influence
		
	//Fuel
	fuelComsuption = 1.1f - PlayerPrefs.GetFloat("fuelQuantity")/150;//le fuel est de base(perso non up) à 1.1f, le up va jusqu'à 0.1f, d'apres l'équationf(x) = 1.1-x/150;

        //si le joueur n'a pas de fusée, on masque l'interface.
        btBoost.GetComponent<GUITexture>().enabled = false;
        // Without a booster, the boost button and the boost and heat blocks go off screen. The
        // button's GUITexture, disabled just above, is turned back on further down either way.
        if (!withBooster)
        {
            btBoost.transform.SetPositionY(1000f);
            blocBoost.transform.SetLocalPositionX(-1000f);
            blocHeat.transform.SetLocalPositionX(-1000f);
        }
        // applyStatItem runs after every equipment flag above is set and before isOneshotBooster
        // is read below.
        applyStatItem();


        // Only the propulseur type keeps the propeller block on screen. When there is no booster,
        // or isOneshotBooster is true, it is lowered to local Y -0.39.
        if (flyType != "propulseur")
        {
            blocPropeller.transform.SetLocalPositionX(-1000f);
        }
        else if (flyType == "propulseur")
        {
            if (!withBooster || isOneshotBooster)
            {

                blocPropeller.transform.SetLocalPositionY(-0.39f);

            }
        }

        nbSpinCard = PlayerPrefs.GetInt("spinTicket");
        setFuel();

        // inAnimation stays true until startAnimation ends with an empty help list; the interface
        // is hidden at once, without tweening.
        inAnimation = true;
        hideInterfaceWithoutAnimation();

        maxDistance = PlayerPrefs.GetInt("maxDistance");
        maxVitesse = PlayerPrefs.GetInt("maxVitesse");
        maxAltitude = PlayerPrefs.GetInt("maxAltitude");
        maxDestruction = PlayerPrefs.GetInt("maxDestruction");
        maxVol = PlayerPrefs.GetInt("maxVol");
        trought = (troughtThing)spritePivot.GetComponent(typeof(troughtThing));

        // Offsets are added to the pillars' placed heights. rightPillarHeight is not read from
        // PlayerPrefs here and keeps its field value.
        leftPillar.transform.SetPositionY(leftPillar.transform.position.y + leftPillarHeight);
        rightPillar.transform.SetPositionY(rightPillar.transform.position.y + rightPillarHeight);
        tremplin.transform.SetLocalScaleY(tremplin.transform.localScale.y + rampeSize);


        // Setting parent to null keeps the sprite's current world transform while detaching it.
        gameObject.transform.parent = null;

        GameObject cameraFol = GameObject.Find("scrambleCamera");
        Camera.main.transform.parent = cameraFol.transform;

        moneyText = GameObject.Find("moneyText");

        // Money and diamonds start from the saved totals and go through the same routines used
        // during play.
        this.MoneyIncrementation(PlayerPrefs.GetInt("money"), Vector3.zero, false);
        this.setDiamond(PlayerPrefs.GetInt("diamond"));
        UIaiguille = GameObject.Find("aiguilleUI");
        blocUI = GameObject.Find("blocUI");
        altimetre = GameObject.Find("altimetre");

        warningAltitude = GameObject.Find("warningAltitude");
        // The reference is taken before deactivating, since GameObject.Find only returns active
        // objects and could not fetch it later.
        warningAltitude.SetActive(false);


        //camera pos
        Camera.main.transform.SetPositionY(Camera.main.transform.position.y + 6f);

        // The launch bar stays off screen until startAnimation places it at 0,1,7.2 on the path
        // with no pending help.
        barLaunch.transform.SetLocalPositionY(1000f);




        this.btBoost.GetComponent<GUITexture>().texture = null;


        btBoost.GetComponent<GUITexture>().enabled = true;

        //on controle si le joueur peut accéder au menu
        if (PlayerPrefs.GetInt("playFirstTime") == 0)
        {
            // On a first play, while playFirstTime is still 0, the pause button moves to X 10.
            // Money only becomes clickable in startAnimation once that value is above 0.
            btPause.transform.SetPositionX(10f);
		}

        // A one-unit ray straight down finds the ground. On a hit, the pivot goes to the contact
        // point, the sprite takes the z component of the pivot's rotation quaternion and moves to
        // spriteFixation. With no hit, the sprite keeps its pose.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 1))
        {
            Quaternion dirpiquet;
            dirpiquet = Quaternion.FromToRotation(Vector3.up, hit.normal);
			pivot.transform.SetPositionZ(0f);

            pivot.transform.rotation = new Quaternion(pivot.transform.rotation.x, pivot.transform.rotation.y, dirpiquet.z, pivot.transform.rotation.w);
            pivot.transform.position = hit.point;

            transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, pivot.transform.rotation.z, transform.rotation.w);
            transform.position = spriteFixation.position;
        }
        setMoneyClikable(false);


    }

    /// <summary>
    /// Run as a coroutine: the first two seconds are the cloud and camera tweens, then the mission
    /// panel closes and either the interface opens or the first help topic starts.
    /// </summary>
    public virtual IEnumerator startAnimation()
    {


        addBonusEffect();

        //on applique le parallax des nuages
        GameObject cloud1 = GameObject.Find("cloud0");
        GameObject cloud2 = GameObject.Find("cloud2");

        // Clouds drop by twice the camera's Ydecalage while the camera rises to the sprite's
        // height plus one Ydecalage. With Ydecalage 3, clouds move down 6 and the camera goes to
        // sprite y plus 3. All three tweens last 2 seconds.
        iTween.MoveTo(cloud1, iTween.Hash("y", cloud1.transform.position.y - ((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).Ydecalage * 2, "easeType", "easeInOutSine", "time", 2));
        iTween.MoveTo(cloud2, iTween.Hash("y", cloud2.transform.position.y - ((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).Ydecalage * 2, "easeType", "easeInOutSine", "time", 2));


        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", -18.46569f, "y", transform.position.y + ((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).Ydecalage, "easeType", "easeInOutSine", "time", 2));
        // The wait matches the tween time, so the mission panel closes only after the camera
        // arrives.
        yield return new WaitForSeconds(2);

        StartCoroutine(missionSystemScript.close());

        // A topic is queued for each feature whose firstTime key is still 0, in the order glider,
        // boost, rebond, boost2. Entries are appended to arListHelp, which is not cleared here.
        if (flyType != "nothing" && PlayerPrefs.GetInt("firstTimeGlider") == 0)
        {
            arListHelp.Add("glider");
        }
        if (withBooster && PlayerPrefs.GetInt("firstTimeBoost") == 0)
        {
            arListHelp.Add("boost");
        }
        if (statRebond > 0 && PlayerPrefs.GetInt("firstTimeRebond") == 0)
        {
            arListHelp.Add("rebond");
        }

        // This topic depends on the saved fuelQuantity upgrade reaching 30, not on any equipped
        // item.
        if (PlayerPrefs.GetFloat("fuelQuantity") >= 30  && PlayerPrefs.GetInt("firstTimeHeat") == 0)
        {
            arListHelp.Add("boost2");
        }

        if (arListHelp.Count == 0)
        {
            Camera.main.SendMessage("enabled", true);
            barLaunch.transform.localPosition = new Vector3(0f, 1f, 7.2f);
            txtTapote.GetComponent<GUIText>().text = paramManager.textTapote;
            showInterface();
            inAnimation = false;
            actionManager.SendMessage("setActive", true);
        }
        else
        {
            // Only arListHelp[0] is started. On this path, inAnimation stays true and
            // actionManager stays off.
            StartCoroutine(helpAuto(arListHelp[0]));
        }

        // This check runs on both paths, right after help starts rather than after it ends.
        if (PlayerPrefs.GetInt("playFirstTime") > 0)
        {
            setMoneyClikable(true);
        }


    }

   
    /// <summary>
    /// Places o at world X and Y from v and shrinks it from double size to its own scale over 0.2
    /// s. It then tweens the bulle child's Y scale from 0 back to its saved value with a spring
    /// ease over 0.4 s.
    /// </summary>
    public virtual IEnumerator popupTutoAnimation(GameObject o, Vector2 v)
    {
        Vector3 scaleBubble = new Vector3();
        Vector3 initScale = o.transform.localScale;
        o.transform.localScale = o.transform.localScale * 2f;


        GameObject bubble = null;
        // If several children are named bulle, the last in child order is the one animated and its
        // scale the one restored.
        foreach (Transform child in o.transform)
        {
            if (child.name == "bulle")
            {
                scaleBubble = child.localScale;
                child.SetLocalScaleY(0f);
                bubble = child.gameObject;
            }
        }

        // Only X and Y move; the popup keeps its Z.
        o.transform.SetPositionX(v.x);
        o.transform.SetPositionY(v.y);

        iTween.ScaleTo(o, iTween.Hash("x", initScale.x, "y", initScale.y, "easeType", "EaseOutSine", "time", 0.2f));
        // The wait matches the first tween's 0.2 s, so the bubble opens once the popup has reached
        // its size.
        yield return new WaitForSeconds(0.2f); iTween.ScaleTo(bubble, iTween.Hash("y", scaleBubble.y, "easeType", "spring", "time", 0.4f));

    }
}
