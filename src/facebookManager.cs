/*
 * Declares a MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using Facebook.Unity;

public class facebookManager : MonoBehaviour {




	}
