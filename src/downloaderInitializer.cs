/*
 * Fetches the localized loading label and passes it by SendMessage to setLocaManager on this
 * GameObject, which starts the downloader; the yield waits one frame first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class downloaderInitializer : MonoBehaviour {
	public virtual IEnumerator Start () {
		GameObject obLoca = GameObject.Find("localizationManager");
		yield return obLoca;
		localizationManager locaScript = (localizationManager)obLoca.GetComponent(typeof(localizationManager));
		string txtLoading = locaScript.getTextLocalized("localization_453");
		print(txtLoading);
		gameObject.SendMessage("setLocaManager",txtLoading);
	}
}
