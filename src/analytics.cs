/*
 * Survives scene loads and reports a purchase to Unity Analytics from a Hashtable.
 */
using UnityEngine;
using System.Collections;

public class analytics : MonoBehaviour
{

	void Awake()
	{
		
		DontDestroyOnLoad( gameObject );
	}
	
	void customEvent( string t ){
	} 
	
	void trackIAP( Hashtable h ){
		string pri = (string) h["price"];
		// decimal.Parse throws on a missing or malformed price. Every field must be a string, or
		// the casts throw.
		decimal p = decimal.Parse( pri );
		UnityEngine.Analytics.Analytics.Transaction( (string) h["productID"],p , (string) h["devise"], (string) h["order"], (string) h["signature"] );
	}
}
