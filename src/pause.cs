/*
 * Runs the pause menu's GUITexture buttons. OnGUI hit-tests on mouse press and release, and a
 * button counts only when both happen over it. buttonAnimation grows the button by 10%, outButton
 * shrinks it back, and actionBouton then acts on it by its object name. inAnimation blocks input
 * through that chain. Play, help and sound clear inAnimation again, while home and restart leave
 * it set and fade out to another scene. The sound setting is kept in PlayerPrefs under "sound" and
 * sets the global AudioListener volume.
 */
using System;
using UnityEngine;

[Serializable]
public class pause : MonoBehaviour
{
	private SpriteScript mainScript;

	private AudioListener generalSound;

	public GameObject btPlay;

	public GameObject btHome;

	public GameObject btReplay;

	public GameObject btHelp;

	public GameObject btSound;

	public Texture2D soundOff;

	public Texture2D soundOn;

	private bool onPlay;

	private bool onHome;

	private bool onReplay;

	private bool onHelp;

	private bool onSound;

	private bool inAnimation;

	private GameObject currentOb;

	private Vector3 obScale;

	private int sound;

	private GameObject fade;

	private bool pressedEscape;

	public virtual void Start()
	{
		fade = GameObject.Find("fade");
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved value the sound-off
		// texture is shown.
		sound = PlayerPrefs.GetInt("sound");
		GameObject gameObject = GameObject.Find("MusicPlayer");
		generalSound = (AudioListener)gameObject.GetComponent(typeof(AudioListener));
		if (sound == 0)
		{
			btSound.GetComponent<GUITexture>().texture = soundOff;
		}
		else
		{
			btSound.GetComponent<GUITexture>().texture = soundOn;
		}
		mainScript = (SpriteScript)GameObject.Find("Sprite").GetComponent(typeof(SpriteScript));
	}

	public virtual void OnGUI()
	{
		if (!inAnimation)
		{
			// On press, only the first hit button in this order is flagged; on release, a button
			// acts only if its flag is set.
			if (Input.GetMouseButtonDown(0))
			{
				if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onPlay)
				{
					onPlay = true;
				}
				else if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHome)
				{
					onHome = true;
				}
				else if (btReplay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onReplay)
				{
					onReplay = true;
				}
				else if (btHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHelp)
				{
					onHelp = true;
				}
				else if (btSound.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onSound)
				{
					onSound = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlay)
				{
					buttonAnimation(btPlay, true);
					onPlay = false;
				}
				else if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome)
				{
					buttonAnimation(btHome, true);
					onHome = false;
				}
				else if (btReplay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onReplay)
				{
					buttonAnimation(btReplay, true);
					onReplay = false;
				}
				else if (btSound.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSound)
				{
					buttonAnimation(btSound, true);
					onSound = false;
				}
			}
			// Escape resets "initMenu" and the time scale, then runs the play button's animation,
			// which ends by unpausing.
			if (Input.GetKeyDown(KeyCode.Escape) && !pressedEscape)
			{
				PlayerPrefs.SetString("initMenu", "default");
				Time.timeScale = 1f;
				buttonAnimation(btPlay, true);
			}
		}
	}

	public virtual void buttonAnimation(GameObject ob, bool animate)
	{
		currentOb = ob;
		obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.setCallbackItem(base.gameObject);
		// ignoretimescale lets the 0.1 second grow run while the game is paused at time scale 0.
		// On completion outButton restores the scale saved in obScale, and then actionBouton runs.
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "ignoretimescale", true, "time", 0.1f, "oncomplete", "outButton"));
	}

	public virtual void outButton()
	{
		iTween.ScaleTo(currentOb, iTween.Hash("x", obScale.x, "y", obScale.y, "easeType", "linear", "ignoretimescale", true, "time", 0.1f, "oncomplete", "actionBouton"));
	}

	public virtual void actionBouton()
	{
		iTween.setCallbackItem(null);
		// Dispatch matches GameObject names, so the replay and sound buttons must be named
		// "bt_restart" and "bt_son" to act.
		switch (currentOb.name)
		{
		case "bt_play":
			mainScript.unPaused();
			inAnimation = false;
			break;
		case "bt_home":
			PlayerPrefs.SetString("initMenu", "default");
			Time.timeScale = 1f;
			fade.SendMessage("fadeIn", "newMap");
			break;
		case "bt_restart":
			Time.timeScale = 1f;
			fade.SendMessage("fadeIn", "Game");
			break;
		case "bt_help":
			inAnimation = false;
			break;
		case "bt_son":
			// The setting toggles between 0 and 1 and is saved at once; AudioListener.volume mutes
			// or restores all audio.
			if (sound == 0)
			{
				btSound.GetComponent<GUITexture>().texture = soundOn;
				PlayerPrefs.SetInt("sound", 1);
				AudioListener.volume = 1f;
				sound = 1;
			}
			else
			{
				btSound.GetComponent<GUITexture>().texture = soundOff;
				PlayerPrefs.SetInt("sound", 0);
				AudioListener.volume = 0f;
				sound = 0;
			}
			inAnimation = false;
			break;
		}
	}
}
