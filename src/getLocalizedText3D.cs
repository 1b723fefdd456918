/*
 * Waits frame by frame until the object named localizationManager reports loaded. It then writes
 * the entry keyed "localization_" plus id into this object's TextMesh, with every | turned into a
 * line break.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class getLocalizedText3D : MonoBehaviour
{
    localizationManager locaManager;
    public int id = 0;

	// Use this for initialization
	public virtual IEnumerator Start() {
		GameObject obLocaManager= GameObject.Find("localizationManager");
        locaManager = ((localizationManager)obLocaManager.GetComponent(typeof(localizationManager)));
		while (!locaManager.loaded) {
			yield return null; // wait until next frame
		}
        TextMesh txt = (TextMesh)(gameObject.GetComponent(typeof(TextMesh)));
        txt.text = textSplitter(locaManager.getTextLocalized("localization_" + id));
	}

    public virtual string textSplitter(string t)
    {
        object[] textTab = t.Split("|"[0]);
        string textNew = null;
        // Text with no | is returned untouched; "a|b" becomes "a", a newline, then "b".
        if (textTab.Length > 1)
        {
            for (int i = 0; i < textTab.Length; i++)
            {
                string texte = (string)textTab[i];
                if (i > 0)
                {
                    textNew = textNew + "\n" + texte;
                }
                else
                {
                    // Concatenating onto the starting null yields the first piece alone.
                    textNew = textNew + texte;
                }
            }
            return textNew;
        }
        else
        {
            return t;
        }
    }
}
