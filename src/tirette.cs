/*
 * Plays the skeleton's "animation" clip once on track 0 at normal speed.
 */
using UnityEngine;
using Spine.Unity;

public class tirette : MonoBehaviour {
	public SkeletonAnimation skel;
	private void play()
	{
		skel.state.SetAnimation(0, "animation", false);
		skel.timeScale = 1;
	}

}
