/*
 * Picks one of seven music sets at random and plays every clip in it at once on looping,
 * non-spatial AudioSources that start silent. Only the current track is made audible. source and
 * sourceOb are parallel lists indexed by track id, filled in Start, which must run before
 * changeMusic. changeMusic crossfades from the current track to another with iTween, and inFade
 * makes crossfades run one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class musicPlayer : MonoBehaviour
{
	private SpriteScript main;

	public AudioClip[] music1;

	public AudioClip[] music2;

	public AudioClip[] music3;

	public AudioClip[] music4;

	public AudioClip[] music5;

	public AudioClip[] music6;

	public AudioClip[] music7;

	public float volume;

	public float speedCrossFade;

	private List<AudioSource> source = new List<AudioSource>();

	private List<GameObject> sourceOb = new List<GameObject>();

	private int idMusic;

	private string typeFly;

	private AudioClip[] selectedMusic;

	private bool inFade;

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("Sprite");
		main = (SpriteScript)gameObject.GetComponent(typeof(SpriteScript));
		typeFly = main.flyType;
		// The integer range 0 to 6 maps to music1 through music7; each branch and the line after
		// it set the same 0.6 volume.
		int num = UnityEngine.Random.Range(0, 7);
		if (num == 0)
		{
			selectedMusic = music1;
			volume = 0.6f;
		}
		else if (num == 1)
		{
			selectedMusic = music2;
			volume = 0.6f;
		}
		else if (num == 2)
		{
			selectedMusic = music3;
			volume = 0.6f;
		}
		else if (num == 3)
		{
			selectedMusic = music4;
			volume = 0.6f;
		}
		else if (num == 4)
		{
			selectedMusic = music5;
			volume = 0.6f;
		}
		else if (num == 5)
		{
			selectedMusic = music6;
			volume = 0.6f;
		}
		else if (num == 6)
		{
			selectedMusic = music7;
			volume = 0.6f;
		}
		volume = 0.6f;
		// Each clip gets its own child object and source, and all start playing muted. Switching
		// tracks then only changes volumes, so the tracks stay in step with each other.
		for (int i = 0; i < selectedMusic.Length; i++)
		{
			GameObject sourceObject = new GameObject();
			sourceObject.name = "source" + i;
			sourceObject.transform.parent = base.transform;
			AudioSource audioSource = (AudioSource)sourceObject.AddComponent(typeof(AudioSource));
			audioSource.volume = 0f;
			audioSource.spatialBlend = 0f;
			audioSource.clip = selectedMusic[i];
			audioSource.loop = true;
			source.Add(audioSource);
			sourceOb.Add(sourceObject);
			audioSource.Play();
		}
		// idMusic is still 0 here, so the first clip of the set is heard; the chosen set needs at
		// least one clip.
		AudioSource audioSource2 = source[idMusic];
		audioSource2.volume = volume;
	}

	public virtual IEnumerator changeMusic(int id)
	{
		int prevId = idMusic;
		// Polls once per frame until a running crossfade has finished.
		while (inFade)
		{
			yield return null;
		}
		inFade = true;
		idMusic = id;
		AudioSource s = source[idMusic];
		AudioSource s2 = source[prevId];
		// The old source fades to 0 while the new one rises to volume, both linearly over
		// speedCrossFade seconds. inFade is cleared after the same time.
		iTween.AudioTo(sourceOb[prevId], iTween.Hash("audiosource", s2, "volume", 0, "easeType", "linear", "time", speedCrossFade));
		iTween.AudioTo(sourceOb[idMusic], iTween.Hash("audiosource", s, "volume", volume, "easeType", "linear", "time", speedCrossFade));
		yield return new WaitForSeconds(speedCrossFade);
		inFade = false;
	}
}
