/*
 * Deletes the "musicIntro" object if one exists. The init coroutine also waits for the end of the
 * frame and then loads the "Demo_FullScreen" scene.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class killMusicForVideo : MonoBehaviour
{
    public virtual IEnumerator init()
    {
        GameObject music = GameObject.Find("musicIntro");
        if (music)
        {
            UnityEngine.Object.Destroy(music);
        }
        yield return new WaitForEndOfFrame();
        Application.LoadLevel("Demo_FullScreen");
    }

    public virtual void killMusic()
    {
        GameObject music = GameObject.Find("musicIntro");
        if (music)
        {
            UnityEngine.Object.Destroy(music);
        }
    }
}
