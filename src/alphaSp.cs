/*
 * Sets the alpha of the attached Spine skeleton to val.
 */
using UnityEngine;
using Spine;

public class alphaSp : MonoBehaviour {




	void  fade( float val  ){

		Skeleton skeleton = GetComponent<Spine.Unity.SkeletonAnimation>().skeleton;
		skeleton.A = val;
		
	}

}
