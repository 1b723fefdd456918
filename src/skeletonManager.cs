/*
 * Starts or stops the Spine animation on the ile object by setting the SkeletonAnimation's
 * animation name to "animation" or to an empty string.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class skeletonManager : MonoBehaviour {

    SkeletonAnimation skeletonAnimation;
    public GameObject ile;

    void Awake () {
        skeletonAnimation = ile.GetComponent<SkeletonAnimation>();
    }

    void playAnimation(bool b)
    {
        if (b)
        {
            skeletonAnimation.AnimationName = "animation";
        }
        else
        {
            skeletonAnimation.AnimationName = string.Empty;
        }
    }
}
