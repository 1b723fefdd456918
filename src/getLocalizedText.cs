/*
 * Waits frame by frame until the object named localizationManager reports loaded. It then sets
 * this GUIText to the entry keyed "localization_" plus id, with every | turned into a line break.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class getLocalizedText : MonoBehaviour {
    localizationManager locaManager;
    public int id = 0;

	// Use this for initialization
	public virtual IEnumerator Start () {
        GameObject obLocaManager= GameObject.Find("localizationManager");
        locaManager = ((localizationManager)obLocaManager.GetComponent(typeof(localizationManager)));
		while (!locaManager.loaded) {
            yield return null; // wait until next frame
        }
		GetComponent<GUIText>().text=textSplitter(locaManager.getTextLocalized("localization_"+id));

	}

    public virtual string textSplitter(string t)
    {
        object[] textTab = t.Split("|"[0]);
        string textNew = null;
        // With no |, the text comes back as is; "a|b|c" becomes three lines, and "a||b" keeps an
        // empty middle line.
        if(textTab.Length>1) {
            for (int i = 0; i < textTab.Length; i++)
            {
                string texte=(string)textTab[i];
                if (i > 0)
                {
                    textNew = textNew + "\n" + texte;
                }
                else
                {
                    // Adding the first piece to null gives just that piece, since C# string
                    // concatenation treats null as empty.
                    textNew = textNew + texte;
                }
            }
            return textNew;
        }else {
            return t;
        }
    }
}
