/*
 * Flipbook animator that swaps the renderer's main texture. In fixed mode it cycles listImageFixe.
 * setFPSpingu switches to listImage with 13 frames and a requested rate, and a new non-zero rate
 * applied while running waits until the cycle wraps to frame 0. setFixe returns to fixed mode with
 * fps 0, showing the first fixed frame.
 */
using System;
using UnityEngine;

[Serializable]
public class pinguAnimator : MonoBehaviour
{
	public Texture2D[] listImage;

	public Texture2D[] listImageFixe;

	public int fps = 12;

	private int nextFPS;

	public int totalCells;

	public bool play;

	public bool invisibleWhenStop;

	public bool loop = true;

	private bool firstPlay;

	private bool fixe = true;

	private GUIText debugTxt;

	public virtual void Start()
	{
		// totalCells begins as the fixed frame count; setFPSpingu sets it to 13, so listImage
		// needs at least 13 textures.
		totalCells = listImageFixe.Length;
	}

	public virtual void playAnimation(bool b)
	{
		play = b;
		if (play)
		{
			base.GetComponent<Renderer>().enabled = true;
		}
		else if (!play && invisibleWhenStop)
		{
			base.GetComponent<Renderer>().enabled = false;
		}
	}

	public virtual void setFixe()
	{
		fps = 0;
		Texture2D mainTexture = listImageFixe[0];
		base.GetComponent<Renderer>().material.mainTexture = mainTexture;
		fixe = true;
	}

	public virtual void setFPSpingu(int v)
	{
		totalCells = 13;
		fixe = false;
		nextFPS = v;
		// A rate is applied at once only when starting from a stop or when stopping; otherwise it
		// waits in nextFPS.
		if (fps == 0 || v == 0)
		{
			fps = v;
		}
	}

	public virtual void Update()
	{
		if (!fixe)
		{
			if ((play && fps > 0) || (base.GetComponent<Renderer>().enabled && fps > 0))
			{
				// The frame comes from the global Time.time rather than a start time; at fps 12
				// and 2.5 seconds, 30 % 13 gives frame 4.
				int frame = (int)(Time.time * fps);
				// A waiting rate (nextFPS) is applied when the cycle comes back to its first frame.
				frame %= totalCells;
				if (frame == 0 && firstPlay)
				{
					fps = nextFPS;
				}
				Texture2D mainTexture = listImage[frame];
				base.GetComponent<Renderer>().material.mainTexture = mainTexture;
				// firstPlay records that a non-zero frame was shown, so the next frame 0 marks a
				// wrap.
				if (frame > 0)
				{
					firstPlay = true;
				}
			}
		}
		else
		{
			// With fps 0 set by setFixe, this always yields frame 0.
			int frame = (int)(Time.time * fps);
			frame %= totalCells;
			Texture2D mainTexture = listImageFixe[frame];
			base.GetComponent<Renderer>().material.mainTexture = mainTexture;
		}
	}
}
