/*
 * Runs a claim button for an achievement reward. Once setActive arms it, a press inside the
 * button's GUITexture locks scrolling of the achievement list. A release inside the button then
 * pays out coins or diamonds, marks the achievement as claimed in PlayerPrefs and plays a burst of
 * flying icons. onBt carries the press state over to the release, so only a press that started on
 * the button can claim, and releasing elsewhere just turns scrolling back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class achievementClaiming : MonoBehaviour {

  GameObject cam;

  bool activate;
  bool onBt;

	mapScript main;

  int money;

  public GUIText myText;
  public GUITexture vignette;
  public GUIText txtVignette;

  private string myName;

  private achievementList achievement;

	public string isDiamond;

  private string perkID;

	// Use this for initialization
	void Awake () {

    main = (mapScript)Camera.main.GetComponent (typeof(mapScript));

    cam = GameObject.Find ("CameraAchievement");

    achievement = (achievementList) GameObject.Find("achievement").GetComponent(typeof(achievementList));

	}

  /// <summary>
  /// Arms the button: gain is the amount paid, n is the PlayerPrefs key, and diamond picks diamonds
  /// only when it is exactly "true".
  /// </summary>
  public void setActive (int gain, string n, string diamond, string perk) {

    activate = true;
    money = gain;
    myName = n;
		isDiamond = diamond;

    perkID = perk;

  }

	// Update is called once per frame
	void Update () {

    if(!activate)
      return;

    if(Input.GetMouseButtonDown(0)){

      Vector2 mp_curr = cam.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
      // Viewport coordinates run from 0 to 1, so scaling by the screen size gives pixels for
      // HitTest; for example, (0.5, 0.5) on a 1024x768 screen becomes (512, 384).
      Vector3 sp_curr = new Vector3(mp_curr.x * Screen.width, mp_curr.y * Screen.height, transform.position.z);

      if(GetComponent<GUITexture>().HitTest(sp_curr) && !onBt){
            achievement.scrollEnable(false);
            onBt = true;
      }

    }else if(Input.GetMouseButtonUp(0)){

      Vector2 mp_curr = cam.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
      Vector3 sp_curr = new Vector3(mp_curr.x * Screen.width, mp_curr.y * Screen.height, transform.position.z);

      if(GetComponent<GUITexture>().HitTest(sp_curr) && onBt){
				if(isDiamond != "true")
	   			main.setMoney (money, false);
				else
					main.setDiamond (money, false);

        myText.text = "OK";

        vignette.texture = null;
        txtVignette.text = string.Empty;

        // Storing 2 under the achievement's name records it as claimed.
        PlayerPrefs.SetInt (myName, 2);

				Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

				StartCoroutine(moneyAnimation(5, pos));

        main.updateAchievementNotification ();

        onBt = false;
        // Clearing activate makes Update ignore clicks until setActive is called again.
        activate = false;

        achievement.scrollEnable(true);

				GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");

      }else if(onBt){

        achievement.scrollEnable(true);
        onBt = false;

      }

    }

	}

	/// <summary>
	/// Spawns nb coin or diamond prefabs at v, 0.05 s apart, and sends each one "launch" with the
	/// matching counter bar as its target; with nb at 5, the spawns span about 0.2 s before a final
	/// one-second wait.
	/// </summary>
	public IEnumerator moneyAnimation (int nb, Vector3 v) {

		Vector3 pos = v;
		pos.z = 52;

		for(int i = 0; i < nb ; i++){

			GameObject effect = null;

			if(isDiamond != "true"){

				effect = Object.Instantiate (Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
				effect.SendMessage("launch", GameObject.Find("coinBarre"));

			}else{

				effect = Object.Instantiate (Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
				effect.SendMessage("launch", GameObject.Find("diamondBarre"));

			}

			yield return new WaitForSeconds (0.05f);
		}

		yield return new WaitForSeconds (1f);

	}

}
