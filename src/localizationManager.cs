/*
 * Builds a table of localized strings for the system language and answers lookups from it. Awake
 * sets the language and keeps the object alive across scene loads. The Start coroutine takes XML
 * from a download when that is enabled and the network is reachable, and from bundled resources
 * otherwise. It parses the XML into the hash and then sets loaded. Callers should wait for loaded
 * before calling getTextLocalized.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class localizationManager : MonoBehaviour
{
    private string language;
    private string localizationData;
    private XMLParser parser;
    private Hashtable localizationHash;
    public bool getDataOnline;
    public bool loaded;

    public localizationManager()
    {
        // Awake overwrites this with the system language name, for example "English".
        language = "French";
        localizationHash = new Hashtable();
    }

    public virtual void Awake()
    {
        language = Application.systemLanguage.ToString();
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }
    public virtual IEnumerator Start()
    {
        print("LANGUAGE SELECTED : " + language);
        if (getDataOnline && Application.internetReachability != NetworkReachability.NotReachable)
        {
            WWW onlineParameter = new WWW("http://www.studio.example/files/game/localization_" + language + ".xml");
            yield return onlineParameter;
            // On any download error, falls back to the English file; if that also fails, the
            // bundled file is used.
            if (onlineParameter.error != null)
            {
                onlineParameter = new WWW("http://www.studio.example/files/game/localization_English.xml");
                yield return onlineParameter;
            }

            // A failed fallback download leaves this null, so the bundled resource is used
            // instead.
            localizationData = onlineParameter.error == null ? onlineParameter.text : null;
        }
        if (localizationData == null)
        {
            TextAsset textAssetResource = (TextAsset)Resources.Load("XML/localization_" + language, typeof(TextAsset));
            if (textAssetResource == null)
            {
                textAssetResource = (TextAsset)Resources.Load("XML/localization_English", typeof(TextAsset));
            }

            localizationData = textAssetResource.text;
        }

        parser = new XMLParser();
        XMLNode rootNode = parser.Parse(localizationData);

        // The root's nb attribute gives the entry count. With nb of 3, the loop reads
        // localization_1, localization_2 and localization_3.
        string strNb = rootNode.GetValue("localization>0>@nb");
        int nb = UnityScript.Lang.UnityBuiltins.parseInt(strNb);

        for (int i = 0; i < nb; i++)
        {
            string value = rootNode.GetValue("localization>0>localization_" + (i + 1) + ">0>_text");
            localizationHash.Add("localization_" + (i + 1), value);
        }
        loaded = true;
    }

    public virtual string getTextLocalized(string type)
    {
        // The Hashtable indexer returns null for a key that is missing or not loaded yet.
        return (string)localizationHash[type];
    }
}
