/*
 * Debug panel that lets UI buttons trigger ad placements and a test notification, and overwrite
 * saved progress values. Start looks up the ad and achievement managers by GameObject name and
 * loads the mission codenames. Input-field handlers parse numbers into fields, and separate apply
 * handlers write those fields into PlayerPrefs, so the matching Set...Input call must run before
 * its apply call for the typed value to be used. The two cycling properties wrap their indexes
 * back to zero so array and list lookups stay in range.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CheatScript : MonoBehaviour {
	public mapScript mapscript;
    private chartboostManager cbM;
    private unityAds uAds;
    private achievementManager aMng;
    public int TotalDistance;
	public InputField inField;
    private int plid = 0;
	public Text plText;
    private int missionId = 0;
    public InputField inputMissionProp;
    public Text missionTypeText;
    private int properetyMission;
    private string[] placementidstr = { "rewardedVideo", "Doublecoins", "Freebooster" };
    private List<string> missionType = new List<string>();


    /// <summary>
    /// Index into placementidstr; any value at or past its length wraps to 0, so repeated +1 steps
    /// cycle 0, 1, 2, 0.
    /// </summary>
    public int plID
    {
        get
        {
            return plid;
        }
        set
        {
            if (value >= placementidstr.Length)
                plid = 0;
            else
                plid = value;
        }
    }

    /// <summary>
    /// Same wrap rule, checked against the codename list loaded in Start.
    /// </summary>
    private int MissionId
    {
        get
        {
            return missionId;
        }
        set
        {
            if (value >= missionType.Count)
                missionId = 0;
            else
                missionId = value;
        }
    }

    // Use this for initialization
    void Start ()
    {
        cbM = GameObject.Find("Chartboost").GetComponent<chartboostManager>();
        uAds = GameObject.Find("unityAds").GetComponent<unityAds>();
        aMng = GameObject.Find("achievementManager").GetComponent<achievementManager>();
        missionType = aMng.getMissionCodename();
	}
    public void testNotification()
	{
        mapscript.prepareNotification (10f, "test", true);
	}

    public void ChartRewarded()
    {
        cbM.showVideo();
    }

    public void ChartInterstitial()
    {
        cbM.showAds();
    }

    public void UnityAdsRewarded()
    {
        uAds.showVideo();
    }

    public void UnityAdsInterstitial()
    {
        uAds.showAds();
    }

    public void SetDistanceInput()
    {
        // int.Parse throws on empty or non-numeric text, which leaves TotalDistance at its
        // previous value.
        TotalDistance = int.Parse(inField.text);
    }

    public void SetDistance()
    {
        PlayerPrefs.SetInt("cumuleDistance", TotalDistance);
    }

    public void ChoosePlacement()
    {
        // Increments before reading, so the first press from the starting index 0 selects index 1.
        plID = plID + 1;

        plText.text = placementidstr[plID];

        GameObject.Find("unityAds").GetComponent<unityAds>().plID = placementidstr[plID];
    }

    public void ChangeMissionType()
    {
        MissionId = MissionId + 1;

        missionTypeText.text = missionType[MissionId];
    }

    public void SetMissionProperetyInput()
    {
        properetyMission = int.Parse(inputMissionProp.text);
    }

    public void SetMissionProperety()
    {
        // The mission codename doubles as the PlayerPrefs key, and Save writes it to disk at once.
        PlayerPrefs.SetInt(missionType[MissionId], properetyMission);
        PlayerPrefs.Save();
    }


}
