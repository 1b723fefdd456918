/*
 * Keeps a date string fetched from an online clock and measures hours elapsed since dates saved in
 * PlayerPrefs. getTime must complete before checkInterval, which reads currentDate. The string
 * ERROR marks a missing or failed fetch and makes checkInterval return 0. The object survives
 * scene loads, so the fetched date stays available across scenes.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class timeManager : MonoBehaviour {

    public string currentDate;

    public timeManager()
    {
        // Starts as ERROR so checkInterval returns 0 until getTime succeeds.
        currentDate = "ERROR";
    }


    public void Awake(){
        DontDestroyOnLoad(gameObject);
    }
    //-------------------------------------
    public IEnumerator getTime()
    {
        // No request is made without network reachability. currentDate is set back to ERROR so an
        // earlier date is not reused.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WWW timerOnline = new WWW("http://time.example/clock/clock.php");

            yield return timerOnline;

            if (timerOnline.error == null)
            {
                currentDate = timerOnline.text;
            }
            else
            {
                currentDate = "ERROR";
            }
        }
        else
        {
            currentDate = "ERROR";
        }
    }

    public float checkInterval(string d)
    {
        if (currentDate != "ERROR")
        {
            string buyDate = PlayerPrefs.GetString(d);

            // A key saved as ERROR is fetched again in the background, and 0 is returned for now.
            if (buyDate != "ERROR")
            {
                DateTime cd = DateTime.Parse(currentDate);
                DateTime bd = DateTime.Parse(buyDate);

                TimeSpan diff = cd.Subtract(bd);

                // For example, a current date 30 hours after the saved one returns 30.
                float totalHour = (float)diff.TotalHours;

                return totalHour;
            }
            else
            {
                StartCoroutine(updateObjectDate(d));
                
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }
    //---------------------------------------
    public IEnumerator checkInterval2(string d)
    {
        // Fetches its own date instead of using currentDate. It sends promoActivator to IAPmanager
        // with the hours from now until d, which are positive when d is in the future, and sends
        // nothing if the fetch fails.
        WWW timerOnline = new WWW("http://time.example/clock/clock.php");

        yield return timerOnline;

        string currentDate2="";

        if (timerOnline.error == null)
        {
            currentDate2 = timerOnline.text;
            print("MyLog"+currentDate2);
        }
        else
        {
            currentDate2 = "ERROR";
            print("MyLog" + currentDate2);
        }

        if (currentDate2 != "ERROR")
        {
            DateTime cd = DateTime.Parse(currentDate2);
            DateTime bd = DateTime.Parse(d);

            TimeSpan diff = bd.Subtract(cd);

            float totalHour = (float)diff.TotalHours;

            print("totalHour " + totalHour);
            GameObject.Find("IAPmanager").SendMessage("promoActivator", totalHour);
            print("MyLog" + totalHour);
        }
    }
    //-----------------------------------------
    public IEnumerator updateObjectDate(string t)
    {
        WWW timerOnline = new WWW("http://time.example/clock/clock.php");
        
        yield return timerOnline;

        if (timerOnline.error == null)
        {
            // Stores the fetched date under key t, or ERROR on failure, for checkInterval to read
            // later.
            PlayerPrefs.SetString(t, timerOnline.text);
        }
        else
        {
            PlayerPrefs.SetString(t, "ERROR");
        }
    }
    //-----------------------------------------------------
}
