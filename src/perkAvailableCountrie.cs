using UnityEngine;

[System.Serializable]
public class perkAvailableCountrie:MonoBehaviour
{
public bool available;
  /// <summary>
  /// Sets available when any code in the colon-separated list, such as "US:FR", maps to the device
  /// language. It only ever sets true, so a later call never clears an earlier match.
  /// </summary>
  public virtual void supportedCountries(string str)
    {
        //Takes this string variable and breaks it up into an array of strings with the new specified deliminator
        //This allows us to just specify all the strings manually and it takes care of the rest
        string[] stringArray = str.Split(new[] { ":" }, System.StringSplitOptions.None); //This splits it so it is now an array of strings with each value
        
        SystemLanguage newTimeSeasonShield = Application.systemLanguage;

        // The enum name, such as "English", is what check compares against.
        string locale = newTimeSeasonShield.ToString();

        for(int i = 0; i<stringArray.Length; i++)
        {
            string arrayLocale = (string)stringArray[i];
            
            bool tempCheck = check(arrayLocale,locale);

            if(tempCheck)
            {
                available = true;
                break;
            }
        }
       
    }

    /// <summary>
    /// Exact, case-sensitive match of a country code against a language name, so " us" or "us"
    /// returns false. Several codes share one language.
    /// </summary>
    public virtual bool check(string s, string c)
    {
         if(s == "US" && c == "English")
        {
            return true;
        }
        if(s == "UK" && c == "English")
        {
            return true;
        }
        if(s == "AU" && c == "English")
        {
            return true;
        }
        if(s == "UK" && c == "English")
        {
            return true;
        }
        if(s == "FR" && c == "French")
        {
            return true;
        }
        if(s == "CA" && c == "English")
        {
            return true;
        }
        if(s == "IN" && c == "English")
        {
            return true;
        }
        if(s == "IT" && c == "Italian")
        {
            return true;
        }
        if(s == "ES" && c == "Spanish")
        {
            return true;
        }
        if(s == "PT" && c == "Portuguese")
        {
            return true;
        }
        if(s == "TR" && c == "Turkish")
        {
            return true;
        }
        if(s == "RU" && c == "Russian")
        {
            return true;
        }
        if(s == "PL" && c == "Polish")
        {
            return true;
        }
        if(s == "CN" && c == "Chinese")
        {
            return true;
        }
        if(s == "KR" && c == "Korean")
        {
            return true;
        }
        if(s == "JP" && c == "Japanese")
        {
            return true;
        }
        return false;
    }
}
