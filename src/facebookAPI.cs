/*
 * Runs a scoreboard panel drawn by its own camera and kept alive across scene loads under the name
 * FACEBOOK. launchFacebook and launchFacebookEnd open the panel. The offline path seeds ten
 * PlayerPrefs entries, loads them into names and scores, inserts the player's cumulative distance
 * and saves, and then addFakePlanche rebuilds the rows from PlayerPrefs. The online path starts in
 * scoreGetted, which fills arFacebookUser from a score result; addPlanche then downloads each
 * portrait through storePlayersPicture before filling the rows. Update drags containerFacebook
 * while the panel camera is enabled, and closeFacebook disables that camera and resets the scroll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

[System.Serializable]
public class facebookAPI : MonoBehaviour
{
    /// <summary>
    /// Looked up in Start; supplies the localized title and body strings when the panel opens.
    /// </summary>
    private localizationManager locaManager;
    public GUIText titleScoreboard;
    public GUITexture decoTitre;
    public string inviteMessage;
    /// <summary>
    /// Row prefab cloned once per leaderboard row. heightPlanche is the vertical gap between rows
    /// in viewport units and also sets how far the list can scroll.
    /// </summary>
    public GameObject planche;
    public float heightPlanche = 0.2f;

    public GameObject plancheInvitation;
    public GameObject myCamera;
    public GameObject containerFacebook;
    public GameObject obAlpha;
    public GameObject bkg;
    public GameObject btConnexion;
    private bool onConnexion;
    public GameObject btGamecenter;
    private bool onGamecenter;
    bool facebookLoaded;

    /// <summary>
    /// One {score, user id, name} string triple per online row, written by scoreGetted and read by
    /// storePlayersPicture and addPlanche; row i here matches texture i in arrayPictureFacebook.
    /// </summary>
    private List<string[]> arFacebookUser = new List<string[]>();

    ArrayList listFaceBookUser = new ArrayList();
    /// <summary>
    /// Cleared and refilled by scoreGetted: the key is the row index as a string, and the value is
    /// an int pair of the score and the newScore flag as it stands at that row.
    /// </summary>
    public Hashtable listPublicFacebook = new Hashtable();

    /// <summary>
    /// Portraits appended in row order by storePlayersPicture, so addPlanche can read them by row
    /// index.
    /// </summary>
    public List<Texture2D> arrayPictureFacebook = new List<Texture2D>();



    public string idFacebook;
    /// <summary>
    /// Set by completionHandler; scoreGetted finds the player's own entry by comparing against this
    /// display name.
    /// </summary>
    private string myfacebookName;

    private string appAccessToken;

    /// <summary>
    /// Number of rows built by the last redraw; Update scrolls only when it exceeds five.
    /// </summary>
    private  int lengthScore;

    /// <summary>
    /// When true, connection requests are skipped and the opened panel hides the connect button.
    /// </summary>
    public bool logged = false;


    private GameObject buttonFacebook;

    private object[] arLocal = new object[0];

    public Texture2D textureMyRank ;
    public Texture2D textureFondMyRank;
    /// <summary>
    /// Badges for the top three rows, indexed by row, so this array needs at least three entries.
    /// </summary>
    public Texture2D[] rankTexture;

    private Vector3 scrollPositionText = Vector3.zero;

    private bool scrolling;
    private float scrollPositionTextDelta;
    /// <summary>
    /// Offset between the pointer's viewport Y and the container's Y at press time, so dragging
    /// moves the list without making it jump to the pointer.
    /// </summary>
    private float initScrollY;
    /// <summary>
    /// Smoothed container Y, kept between 0 and lengthScroll while dragging; reset to 0 whenever
    /// rows are rebuilt or the panel closes.
    /// </summary>
    private float lissage;
    /// <summary>
    /// Velocity state that Mathf.SmoothDamp carries from one frame to the next.
    /// </summary>
    private float zVelocity;
    private float inDragY;
    private float oldPosY;
    private bool inAnimation;
    private Vector3 initClicVector;
    private float magnitude;
    /// <summary>
    /// Highest container Y: heightPlanche times the row count, minus one. With the default 0.2 and
    /// ten rows it is 1.0.
    /// </summary>
    private float lengthScroll;
    /// <summary>
    /// Pointer viewport position from the previous dragging frame, used to derive magnitude.
    /// </summary>
    private Vector3 posEnd;
    private bool onlyConnection;
    /// <summary>
    /// Button that asked for a connection; scoreGetted replays its animation and clears it in one
    /// case.
    /// </summary>
    private GameObject obToReturnConnection;


    private int maxNameLength = 20;
    /// <summary>
    /// Size of the local leaderboard and of the names and scores arrays.
    /// </summary>
    private int numberOfScores = 10;
    private bool doneSetup;
    /// <summary>
    /// Slot where submitLocalScore places the new score; numberOfScores + 1 means the score was not
    /// placed.
    /// </summary>
    private int rank;
    /// <summary>
    /// Allocated by loadScores, which must run before submitLocalScore or saveScores touch these
    /// arrays; scores are kept in descending order.
    /// </summary>
    private string[] names;
    private int[] scores;

    public GameObject fleches;
    public GUIText texteFacebook;
    public bool loadingFacebook;
    /// <summary>
    /// Set by scoreGetted when the player's fetched score differs from the local cumulative
    /// distance.
    /// </summary>
    bool refreshScore;

    public virtual void Awake()
    {
        // Keeps this object across scene loads.
        DontDestroyOnLoad((UnityEngine.Object) gameObject);
        gameObject.name = "FACEBOOK";
    }

    public virtual void Start()
    {
        // Needs a scene object named localizationManager that carries that component; if none
        // exists, Find returns null and the next line throws.
        GameObject lcManager = GameObject.Find("localizationManager");
        locaManager = (localizationManager) lcManager.GetComponent(typeof (localizationManager));
        if (logged) {
            obToReturnConnection = null;
        }
        // The arrows stay hidden until a launch method opens the panel.
        fleches.SetActive(false);
    }

    /// <summary>
    /// Turns each '|' into a line break: "a|b|c" splits into three pieces, which are rejoined as
    /// "a\nb\nc". Text without '|' comes back unchanged through the else branch.
    /// </summary>
    public virtual string textSplitter(string t)
    {
        object[] ar = t.Split(new[] {"|"[0]});
        string finalResult = null;

        if (ar.Length > 1) {
            for (int i = 0; i < ar.Length; i++) {
                string mysentence = (string) ar[i];
                if (i > 0) {
                    finalResult = finalResult + "\n" + mysentence;
                } else {
                    // finalResult starts as null, and concatenating null with a string yields the
                    // string alone, so the first piece gets no leading newline.
                    finalResult += mysentence;
                }
            }
            return finalResult;
        } else {
            return t;
        }
    }

    /// <summary>
    /// Overwrites all ten slots on every call, so any earlier local board is lost before the
    /// cumulative distance is inserted. Example: a distance of 40000 lands in slot 4 below 75000,
    /// which pushes 30000 and the later entries down one and drops the seeded You 0 row. A distance
    /// of 0 beats nothing, so the seeded You stays at slot 9.
    /// </summary>
    public virtual void buildOfflineLeaderboard()
    {
        PlayerPrefs.SetString("name0", "Dodo");
        PlayerPrefs.SetInt("score0", 500000);
        PlayerPrefs.SetString("name1", "Dodo");
        PlayerPrefs.SetInt("score1", 200000);
        PlayerPrefs.SetString("name2", "Dodo");
        PlayerPrefs.SetInt("score2", 125000);
        PlayerPrefs.SetString("name3", "Dodo");
        PlayerPrefs.SetInt("score3", 75000);
        PlayerPrefs.SetString("name4", "Dodo");
        PlayerPrefs.SetInt("score4", 30000);
        PlayerPrefs.SetString("name5", "Dodo");
        PlayerPrefs.SetInt("score5", 10000);
        PlayerPrefs.SetString("name6", "Dodo");
        PlayerPrefs.SetInt("score6", 5000);
        PlayerPrefs.SetString("name7", "Dodo");
        PlayerPrefs.SetInt("score7", 1000);
        PlayerPrefs.SetString("name8", "Dodo");
        PlayerPrefs.SetInt("score8", 500);
        PlayerPrefs.SetString("name9", "You");
        PlayerPrefs.SetInt("score9", 0);
        // The arrays must be loaded before submitLocalScore reads them.
        loadScores();
        submitLocalScore("You", PlayerPrefs.GetInt("cumuleDistance"));
    }

    /// <summary>
    /// Inserts into the descending board. The first loop ends with rank at the smallest index whose
    /// score is strictly lower, so a tie goes below the existing equal score.
    /// </summary>
    public virtual void submitLocalScore(string playerName, int theScore)
    {
        // Sentinel 11: if nothing is beaten, no index reaches it in the second loop, so the board
        // is copied unchanged, though it is still saved and redrawn.
        rank = numberOfScores + 1;

        for (int i = numberOfScores - 1; i > -1; i--) {
            if (scores[i] < theScore) {
                rank = i;
            }
        }

        int[] newScores = new int[numberOfScores];
        string[] newNames = new string[numberOfScores];

        for (int i = numberOfScores - 1; i > -1; i--) {
            // Entries below the new slot move down one by reading from i - 1, and the old last
            // entry falls off.
            if (i > rank) {
                newScores[i] = scores[i - 1];
                newNames[i] = names[i - 1];
            } else if (i == rank) {
                newScores[i] = theScore;
                newNames[i] = playerName;
            } else {
                newScores[i] = scores[i];
                newNames[i] = names[i];
            }
        }

        // The new arrays are built first so the shift never reads an entry that has already been
        // overwritten; they are then copied back.
        for (int i = 0; i < numberOfScores; i++) {
            names[i] = newNames[i];
            scores[i] = newScores[i];
        }

        saveScores();
    }

    /// <summary>
    /// Persists the board under name{i}/score{i}, the same keys loadScores reads, and then redraws.
    /// addFakePlanche reads PlayerPrefs rather than these arrays, so the save must come first.
    /// </summary>
    public virtual void saveScores()
    {
        for (int i = 0; i < numberOfScores; i++) {
            PlayerPrefs.SetString("name" + i, names[i]);
            PlayerPrefs.SetInt("score" + i, scores[i]);
        }
        StartCoroutine(addFakePlanche(true));
    }

    public virtual void loadScores()
    {
        // Absent keys read as an empty string and 0.
        names = new string[numberOfScores];
        scores = new int[numberOfScores];
        for (int i = 0; i < numberOfScores; i++) {
            names[i] = PlayerPrefs.GetString("name" + i);
            scores[i] = PlayerPrefs.GetInt("score" + i);
        }
        doneSetup = true;
    }

    /// <summary>
    /// Pulses the object to 1.1 times its scale and back for 0.2 seconds, restores the saved scale,
    /// then acts on the object's name. btFacebook starts a connection when not logged in; other
    /// names only pulse.
    /// </summary>
    public virtual IEnumerator buttonAnimation(GameObject ob)
    {
        Vector3 obScale = ob.transform.localScale;
        inAnimation = true;
        iTween.ScaleTo(
            ob,
            iTween.Hash(
                "x", ob.transform.localScale.x * 1.1f,
                "y", ob.transform.localScale.y * 1.1f,
                "easeType", "linear",
                "loopType", "pingPong",
                "time", 0.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(ob);
        // Stopping the tween can leave the object at a mid-pulse scale, hence restoring the saved
        // one.
        ob.transform.localScale = obScale;

        switch (ob.name) {
            case "btFacebook":
                if (!logged) {
                    connectFacebook(ob);
                }
                break;
        }
    }

    public virtual void Update()
    {
        // The panel handles input only while its camera is enabled; the launch methods turn it on,
        // and closeFacebook and the closing launch path turn it off.
        if (!myCamera.GetComponent<Camera>().enabled) {
            return;
        }

        if (Input.GetMouseButtonDown(0)) {
            Vector3 test_mouse = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            // if the touch is valid, start scrolling
            if (test_mouse.x > 0 && test_mouse.x < 1 && test_mouse.y > 0 && test_mouse.y < 1) {
                // z comes from this transform; only x and y matter, as viewport coordinates in the
                // same 0..1 space that GUITexture positions use.
                Vector3 v = new Vector3(test_mouse.x, test_mouse.y, transform.position.z);
                initClicVector = v;
                // Example: pressing at y 0.6 with the container at 0.2 stores 0.4, so when the
                // pointer reaches 0.7 the container is pulled toward 0.3.
                initScrollY = (v.y) - containerFacebook.transform.position.y;
                scrolling = true;
            }
        } else if (Input.GetMouseButtonUp(0)) {
            Vector3 s = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            if (lengthScore > 5 && scrolling) {
                scrolling = false;
            }
            // Any release ends the drag.
            scrolling = false;
        }
        // With five rows or fewer, lengthScroll is 0 or below, so dragging is ignored.
        if (scrolling && (lengthScore > 5)) {
            Vector3 vv = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            Vector3 v = new Vector3(vv.x, vv.y, transform.position.z);
            float NewY = v.y - initScrollY;
            // Smooths toward the target over about 0.1 seconds, then clamps to 0..lengthScroll;
            // with lengthScroll 1.0, a target of 1.3 leaves the container at 1.0.
            lissage = Mathf.SmoothDamp(lissage, NewY, ref zVelocity, 0.1f);
            if (lissage > lengthScroll) {
                lissage = lengthScroll;
                containerFacebook.transform.SetPositionY(lissage);
            } else if (lissage < 0) {
                lissage = 0;
                containerFacebook.transform.SetPositionY(lissage);
            }
            containerFacebook.transform.SetPositionY(lissage);
            inDragY = v.y - initScrollY;
            // Pointer displacement since the previous frame: magnitude is ten times its squared
            // length, made negative when the pointer moved down.
            Vector3 speed = new Vector3(posEnd.x, posEnd.y, transform.position.z) - myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            if (speed.y > 0) {
                magnitude = -speed.sqrMagnitude * 10f;
            } else {
                magnitude = speed.sqrMagnitude * 10f;
            }
            posEnd = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
        }
    }

    /// <summary>
    /// Tweens the container to Y p over 0.2 seconds, then sets lissage to p so the next drag's
    /// smoothing starts from where the tween ended.
    /// </summary>
    public virtual IEnumerator scrollGrappin(float p)
    {
        inAnimation = true;
        iTween.MoveTo(
            containerFacebook,
            iTween.Hash(
                "y", p,
                "easeType", "easeInOutSine",
                "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        lissage = p;
        inAnimation = false;
    }

    /// <summary>
    /// Always reports not connected.
    /// </summary>
    public virtual bool checkConnected()
    {
        return false;
    }

    /// <summary>
    /// Hides the panel. Setting the viewport rect's x to 3 puts the camera's area past the right
    /// edge of the 0..1 range, and disabling the camera stops Update's drag handling. The scroll is
    /// reset to the top for the next opening.
    /// </summary>
    public virtual void closeFacebook()
    {
        fleches.SetActive(false);
        myCamera.SendMessage("forceSize");
        Rect r = myCamera.GetComponent<Camera>().rect;
        r.x = 3;
        myCamera.GetComponent<Camera>().rect = r;

        myCamera.GetComponent<Camera>().enabled = false;
    
        lissage = 0;
        containerFacebook.transform.SetPositionY(0);
    }

    /// <summary>
    /// Only records the requesting button and sets the flag; scoreGetted later uses the button.
    /// </summary>
    public virtual void connectFacebook(GameObject ob)
    {
        onlyConnection = true;
        obToReturnConnection = ob;
    }

    /// <summary>
    /// Sent by the intro's Facebook button: starts the sign-in, as the board's own button does.
    /// </summary>
    public virtual void connexion()
    {
        if (!logged) {
            // btConnexion is recorded as the requester, but scoreGetted replays an animation only
            // for a button named btPouce.
            connectFacebook(btConnexion);
        }
    }

    /// <summary>
    /// Opens the panel in its second layout: the connect button is hidden, the body text sits at x
    /// 0.5, and different localized strings are shown. With online true it only resets the scroll;
    /// with false it rebuilds the offline board.
    /// </summary>
    public virtual void launchFacebookEnd(bool online)
    {
        myCamera.GetComponent<Camera>().enabled = true;
        Camera.main.SendMessage("playSound", 7, SendMessageOptions.DontRequireReceiver);
        myCamera.SendMessage("forceSize");
        // Dims obAlpha to half opacity over 0.4 seconds behind the board.
        iTween.FadeTo(
            obAlpha,
            iTween.Hash(
                "alpha", 0.5f,
                "easeType", "linear",
                "time", 0.4f));
        bkg.GetComponent<GUITexture>().enabled = true;
        titleScoreboard.enabled = true;
        btConnexion.SetActive(false);
        texteFacebook.transform.SetLocalPositionX(0.5f);
        titleScoreboard.text = locaManager.getTextLocalized("localization_467");
        // Each '|' in the localized string becomes a line break.
        texteFacebook.text = textSplitter(locaManager.getTextLocalized("localization_468"));
        fleches.SetActive(true);

        if (online) {
            containerFacebook.transform.SetPositionY(0);
        } else {
            buildOfflineLeaderboard();
        }
    }

    /// <summary>
    /// The flag picks the direction: false opens the panel with the connect prompt, and true closes
    /// it and returns early.
    /// </summary>
    public virtual void launchFacebook(bool online)
    {
        if (!online) {
            myCamera.GetComponent<Camera>().enabled = true;
            Camera.main.SendMessage("playSound", 7, SendMessageOptions.DontRequireReceiver);
            myCamera.SendMessage("forceSize");
            iTween.FadeTo(
                obAlpha,
                iTween.Hash(
                    "alpha", 0.5f,
                    "easeType", "linear",
                    "time", 0.4f));
            bkg.GetComponent<GUITexture>().enabled = true;

            // Places the title decoration by screen aspect: 4:3 (1.33) uses x 0.199 and 16:9
            // (1.78) uses 0.271, while ratios from 1.4 to 1.6, such as 16:10, leave it where it
            // is.
            float t = Camera.main.aspect;
            if (t < 1.4f) {
                decoTitre.transform.SetPositionX(0.199f);
            } else {
                if (t > 1.6f) {
                    decoTitre.transform.SetPositionX(0.271f);
                }
            }
            btConnexion.SetActive(true);
            titleScoreboard.enabled = true;
            texteFacebook.transform.SetLocalPositionX(0.4f);
            titleScoreboard.text = locaManager.getTextLocalized("localization_398");
            decoTitre.enabled = true;
            // When logged is false, the connect prompt and button are shown; when it is true, both
            // are hidden.
            if (!logged) {
                texteFacebook.text = textSplitter(locaManager.getTextLocalized("localization_356"));
            } else {
                btConnexion.SetActive(false);
                texteFacebook.text = string.Empty;
            }
        } else {
            // Closing path: plays sound 1, turns the camera off, fades obAlpha out over 0.1
            // seconds, and hides the background, title and decoration.
            Camera.main.SendMessage("playSound", 1, SendMessageOptions.DontRequireReceiver);
            myCamera.GetComponent<Camera>().enabled = false;
            myCamera.SendMessage("forceSize");
            iTween.FadeTo(
                obAlpha,
                iTween.Hash(
                    "alpha", 0,
                    "easeType", "linear",
                    "time", 0.1f));
            bkg.GetComponent<GUITexture>().enabled = false;
            titleScoreboard.enabled = false;
            decoTitre.enabled = false;
            return;
        }
        // Reached only from the opening path, where online is false, so the offline board is
        // rebuilt.
        fleches.SetActive(true);

        if (online) {
            containerFacebook.transform.SetPositionY(0);
        } else {
            buildOfflineLeaderboard();
        }
    }

    /// <summary>
    /// Redraws ten rows from the PlayerPrefs board that saveScores wrote. Row i sits at Y 0.9 minus
    /// heightPlanche times i, so with 0.2 the rows run from 0.9 down to -0.9 and the lower ones
    /// need scrolling. The row named You is the player's: it gets the own portrait, the highlight
    /// background, a name 1.5 times larger and, below third place, textureMyRank as its badge.
    /// </summary>
    public virtual IEnumerator addFakePlanche(bool @bool)
    {
        bool exist = false;
        bool addFriend = false;
        bool myPosition = false;
        containerFacebook.transform.SetPositionY(0);
        lissage = 0;
        foreach (Transform child in containerFacebook.transform) {
            Destroy(child.gameObject);
        }
        // Destroy takes effect only at the end of the frame; waiting lets the old rows go, so the
        // Find below does not hand back a row that is about to vanish.
        yield return new WaitForFixedUpdate();
        int nb = 10;
        lengthScore = nb;
        lengthScroll = (heightPlanche * lengthScore) - 1;
        for (int i = 0; i < nb; i++) {
            Vector3 positionPlanche = new Vector3(0.5f, 0.9f + (-heightPlanche * i), 0);
            GameObject ob;
            if (!GameObject.Find("planche" + i)) {
                // Spawned away from view, then parented and placed by local position.
                ob = (GameObject) Instantiate(planche, new Vector3(100, 100, 10), Quaternion.identity);
                ob.name = "planche" + i;
                ob.transform.parent = containerFacebook.transform;
                ob.transform.localPosition = positionPlanche;
            } else {
                ob = GameObject.Find("planche" + i);
                exist = true;
            }
            string title = PlayerPrefs.GetString("name" + i);
            int score = PlayerPrefs.GetInt("score" + i);
            if(title == "You") {
                myPosition = true;
            } else {
                myPosition = false;
            }
            foreach (Transform child in ob.transform) {
                if (child.name == "facebook_portrait") {
                    if (myPosition) {
                        child.GetComponent<GUITexture>().texture =
                            (Texture2D) Resources.Load("Images/portraitClassement/portrait_you", typeof (Texture2D));
                    } else {
                        child.GetComponent<GUITexture>().texture =
                            (Texture2D) Resources.Load("Images/portraitClassement/portrait_other", typeof (Texture2D));
                    }
                }
                // The top three rows show a badge from rankTexture; the player's row below third
                // shows textureMyRank instead.
                if (i < 3 || (myPosition && i > 2)) {
                    if (child.name == "fondId") {
                        if (myPosition && i > 2) {
                            child.GetComponent<GUITexture>().texture = textureMyRank;
                        } else {
                            child.GetComponent<GUITexture>().texture = rankTexture[i];
                        }
                    }
                }
                if (child.name == "fondPlanche" && myPosition) {
                    child.GetComponent<GUITexture>().texture = textureFondMyRank;
                }
                if (child.name == "score") {
                    child.GetComponent<GUIText>().text = arrangeNumber(score + string.Empty) + " M";
                }
                if (child.name == "nom") {
                    string s = title;
                    // Names over 18 characters keep their first 17 plus "...", so a 25-character
                    // name shows as 20 characters.
                    if (s.Length > 18) {
                        s = s.Substring(0, 17) + "...";
                    }
                    child.GetComponent<GUIText>().text = s;

                    if (myPosition) {
                        child.localScale = child.localScale * 1.5f ;
                    }
                }
                if (child.name == "id") {
                    // From the fourth row on, the id text shows the 1-based rank (row index 5
                    // shows 6); the top three rows rely on their badge.
                    if (i > 2) {
                        child.GetComponent<GUIText>().text = i + 1 + string.Empty;
                    } else {
                        child.GetComponent<GUIText>().text = string.Empty;
                    }
                }
            }
            exist = false;
        }
    }

    /// <summary>
    /// Online redraw: waits one fixed update for the destroyed rows to go, then waits for
    /// storePlayersPicture to finish so every portrait is ready, and builds at most ten rows from
    /// arFacebookUser. Each row is faded out, filled, placed and faded in over 0.4 seconds, with
    /// 0.02 seconds between rows, so the rows appear in turn.
    /// </summary>
    public virtual IEnumerator addPlanche(bool @bool)
    {
        bool exist = false;
        bool addFriend = false;
        bool myPosition = false;
        containerFacebook.transform.SetPositionY(0);

        lissage = 0;
        foreach (Transform child in containerFacebook.transform) {
            Destroy(child.gameObject);
        }
        yield return new WaitForFixedUpdate();
        // Yielding a started coroutine suspends this one until the download loop has finished.
        yield return StartCoroutine("storePlayersPicture");
        int nb = arFacebookUser.Count;
        if (nb > 10) {
            nb = 10;
        }
        lengthScore = nb;
        // Fewer than six rows leave lengthScroll at 0 or below (3 rows give -0.4), and Update then
        // ignores dragging.
        lengthScroll = (heightPlanche * lengthScore) - 1;
        for (int i = 0; i < nb; i++) {
            Vector3 positionPlanche = new Vector3(0.5f, 0.9f + (-heightPlanche * i), 0);
            GameObject ob;
            if (!GameObject.Find("planche" + i)) {
                ob = (GameObject) Instantiate(planche, new Vector3(100, 100, 10), Quaternion.identity);
                ob.name = "planche" + i;
                ob.transform.parent = containerFacebook.transform;
            } else {
                ob = GameObject.Find("planche" + i);
                exist = true;
            }
            iTween.FadeTo(
                ob,
                iTween.Hash(
                    "alpha", 0,
                    "easeType", "linear",
                    "time", 0.02f));
            yield return new WaitForSeconds(0.02f);

            // The entries are string arrays, and array covariance lets the cast to object[]
            // succeed. Index 0 is the score, 1 the user id and 2 the name.
            object[] dataUser = (object[]) arFacebookUser[i];
            // The player's row is found by the id that completionHandler stored in PlayerPrefs.
            if (PlayerPrefs.GetString("idFacebook") == (string) dataUser[1]) {
                myPosition = true;
            } else {
                myPosition = false;
            }

            foreach (Transform child in ob.transform) {
                // Portraits are set only on newly created rows and are read by row index, relying
                // on the picture list being in arFacebookUser order.
                if (child.name == "facebook_portrait" && !exist) {
                    Texture2D pic = (Texture2D) arrayPictureFacebook[i];
                    child.GetComponent<GUITexture>().texture = pic;
                }
                if (i < 3 || (myPosition && i > 2)) {
                    if (child.name == "fondId") {
                        if (myPosition && i > 2) {
                            child.GetComponent<GUITexture>().texture = textureMyRank;
                        } else {
                            child.GetComponent<GUITexture>().texture = rankTexture[i];
                        }
                    }
                }

                if (child.name == "fondPlanche" && myPosition) {
                    child.GetComponent<GUITexture>().texture = textureFondMyRank;
                }
                if (child.name == "score") {
                    child.GetComponent<GUIText>().text = arrangeNumber((string) dataUser[0]) + " M";
                }
                if (child.name == "nom") {
                    string s = (string) dataUser[2];
                    if (s.Length > 18) {
                        s = s.Substring(0, 17) + "...";
                    }
                    child.GetComponent<GUIText>().text = s;
                    
                }
                if (child.name == "id") {
                    if (i > 2) {
                        child.GetComponent<GUIText>().text = i + 1 + string.Empty;
                    } else {
                        child.GetComponent<GUIText>().text = string.Empty;
                    }
                }
            }
            ob.transform.localPosition = positionPlanche;

            iTween.FadeTo(
                ob,
                iTween.Hash(
                    "alpha", 1,
                    "easeType", "linear",
                    "time", 0.4f));
            exist = false;
        }
        // Only in the newMap scene does the main camera get the addBallon message once the rows
        // are built.
        if (SceneManager.GetActiveScene().name == "newMap") {
            Camera.main.SendMessage("addBallon");
        }
    }

    public virtual void getAppAccessToken(){
    }

    public virtual void getScore()
    {
        if (!logged) {
            return;
        }
    }

    /// <summary>
    /// Handles a score result: a dictionary whose data list holds entries with a score string and a
    /// user dictionary carrying id and name. Up to ten entries fill arFacebookUser, and then the
    /// rows are redrawn.
    /// </summary>
    public virtual void scoreGetted(string error, object l)
    {
        bool isMe = false;
        bool fbNumberTrigger = false;
        bool newScore = false;
        // Clearing first keeps Hashtable.Add below from throwing on the reused row-index keys.
        listPublicFacebook.Clear();
        Dictionary<string, object> panier = new Dictionary<string, object>();
        // The cast runs before the error check, so l must be null or a Dictionary<string, object>
        // even when error is set.
        panier = ((Dictionary<string, object>) l);
        if (error != null) {
           print("error =" + error);
        } else {
            List<object> listeScores = ((List<object>) panier["data"]);
            print("liste.Count = " + listeScores.Count);
            int len = listeScores.Count;
            if (len > 10) {
                len = 10;
            }
            // A changed count drops the cached portraits; storePlayersPicture clears and refills
            // them in any case.
            if (arrayPictureFacebook.Count != len) {
                arrayPictureFacebook.Clear();
            }
            if (len > 0 && len < 2) {
                isMe = true;
            }
            // The row list is resized only when the count changes, using blank triples that the
            // loop then overwrites.
            if (arFacebookUser.Count != len) {
                arFacebookUser.Clear();
                for (int i = 0; i < len; i++) {
                    arFacebookUser.Add(new[] {string.Empty, string.Empty, string.Empty});
                }
                fbNumberTrigger = true; 
            }
            for (int i = 0; i < len; i++) {
                Dictionary<string, object> dic1Score = new Dictionary<string, object>();
                dic1Score = ((Dictionary<string, object>) listeScores[i]);
                // The score value must be a string, or this cast throws.
                string scoreToPost = (string) dic1Score["score"] + string.Empty;

                Dictionary<string, object> dic1User = new Dictionary<string, object>();
                dic1User = ((Dictionary<string, object>) dic1Score["user"]);
                string idUser = (string) dic1User["id"];
                string nameUser = (string) dic1User["name"];

                print("score getted idUser = " + idUser + " idName = " + nameUser + "  score = " + scoreToPost);

                int intScoreToPost = UnityBuiltins.parseInt(scoreToPost);

                // The player's entry is matched by display name. If the fetched score differs from
                // the local cumulative distance, the local one is posted and the method returns at
                // once, leaving later rows as they were and the board not redrawn; on a match the
                // score is stored as myBestScoreFacebook.
                if (nameUser == myfacebookName) {
                    if (intScoreToPost != PlayerPrefs.GetInt("cumuleDistance")) {
                        refreshScore = true;
                        postScoreFacebook(PlayerPrefs.GetInt("cumuleDistance"));
                        return;
                    }
                    PlayerPrefs.SetInt("myBestScoreFacebook", intScoreToPost);
                    newScore = true;
                }
                listPublicFacebook.Add(i + string.Empty, new[] {intScoreToPost, newScore ? 1 : 0});
                string[] infosFacebook = new[] {scoreToPost, idUser, nameUser};
                arFacebookUser[i] = infosFacebook;
            }
            texteFacebook.text = string.Empty;
            btConnexion.SetActive(false);
            StartCoroutine(addPlanche(false));
            // The requesting button is cleared only when it is btPouce in the intro scene, after
            // the main camera replays its animation; any other requester stays recorded.
            if (obToReturnConnection != null) {
                if (obToReturnConnection.name == "btPouce") {
                    if (SceneManager.GetActiveScene().name == "intro") {
                        Camera.main.SendMessage("buttonAnimation", obToReturnConnection);
                        obToReturnConnection = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Downloads one Facebook Graph picture per row, each request waiting for the previous one, and
    /// appends the textures in row order; tempAr[1] is the user id. Both screen-size branches
    /// request the same thumbnail type.
    /// </summary>
    public virtual IEnumerator storePlayersPicture()
    {
        // Cleared first so that list index i matches row i.
        arrayPictureFacebook.Clear();
        for (int i = 0; i < arFacebookUser.Count; i++) {
            object[] tempAr = (object[]) arFacebookUser[i];
            string typePicture = null;
            if (Screen.height < 1000) {
                typePicture = "?type=thumbnail";
            } else {
                typePicture = "?type=thumbnail";
            }
            WWW getPicture = new WWW("https://graph.facebook.com/" + tempAr[1] + "/picture" + typePicture);
            yield return getPicture;
            arrayPictureFacebook.Add(getPicture.texture);
        }
        print("picture ar length = "+arrayPictureFacebook.Count);
    }

    public virtual void inviteLink()
    {
    }

    public virtual void OnInviteCompletedEvent( object o)
    {
        print("INVITE COMPLETE");
    }

    public virtual void OnInviteFailedEvent( P31Error error)
    {
        print("INVITE FAILED");
    }

    public virtual string getToken()
    {
        return null;
    }

    /// <summary>
    /// Only the cached rows are dropped; logged and the stored ids stay as they are.
    /// </summary>
    public virtual void logoutFacebook()
    {
        arFacebookUser.Clear();
    }

    public virtual void OnDialogCompletedEvent( string s)
    {
    }

    public virtual void OnDialogFailedEvent( P31Error error)
    {
    }

    /// <summary>
    /// On success, stores the player's id and name, which addPlanche uses to find the own row by id
    /// and scoreGetted by name, then shows the offline board. As in scoreGetted, result is cast
    /// before the error check.
    /// </summary>
    public virtual void completionHandler(string error, object result)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic = ((Dictionary<string, object>) result);
        if (error != null) {
            print(error);
        } else {
            idFacebook = (string) dic["id"];
            myfacebookName = (string) dic["name"];
            print("result = " + idFacebook + "    " + myfacebookName);
            PlayerPrefs.SetString("idFacebook", idFacebook);
            buildOfflineLeaderboard();
        }
    }

    public virtual void OnEventFacebookLoginFailed( P31Error error)
    {
    }

    public virtual void OnEventFacebookLogin()
    {
    }

    public virtual void OnEventReauthorizationSucceededEvent()
    {
    }

    public virtual void OnEventReauthorizationFailedEvent( P31Error error)
    {
    }

    /// <summary>
    /// Stores the token, then shows the offline board.
    /// </summary>
    public virtual void appAccessTokenGetted(string token)
    {
        appAccessToken = token;
        buildOfflineLeaderboard();
    }

    // Fonction pour ajouter des points dans le gros score
    public virtual string arrangeNumber(string str)
    {
        // Inserts thousands separators by character count: "1234" becomes "1,234", "12345" becomes
        // "12,345" and "123456" becomes "123,456". "1234567" gets a comma at index 1, then at 5,
        // giving "1,234,567". Strings of up to three, or eight or more, characters pass through
        // unchanged.
        if (str.Length == 4) {
            str = str.Insert(1, ",");
        } else {
            if (str.Length == 5) {
                str = str.Insert(2, ",");
            } else {
                if (str.Length == 6) {
                    str = str.Insert(3, ",");
                } else {
                    if (str.Length == 7) {
                        str = str.Insert(1, ",");
                        str = str.Insert(5, ",");
                    }
                }
            }
        }
        return str;
    }

    /// <summary>
    /// Only logs the value; scoreGetted calls it with the local distance when the fetched score
    /// differs.
    /// </summary>
    public virtual void postScoreFacebook(int n)
    {
        print("FACEBOOK POST SCORE : "+n);
    }

    /// <summary>
    /// Logs whether the post succeeded.
    /// </summary>
    public virtual void scorePosted(bool b)
    {
        if (refreshScore) {
        }
        if (b) {
            print("SCORE POST ON FACEBOOK");
        } else {
            print("SCORE NOT POSTED ON FACEBOOK");
        }
    }

    public virtual void shareSomething(string type)
    {
    }

    public virtual void shareDialogSucceeded( object o)
    {
    }
}
