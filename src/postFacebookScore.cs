/*
 * Reports the outcome of a Facebook call: completionHandler logs the result or the error, then
 * sends facebookDone to this object, true only when error is null.
 */
using Prime31;
using System.Collections.Generic;
using UnityEngine;

public class postFacebookScore : MonoBehaviour {
    public void postScoreFacebook(string score) {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("score", score);
    }

    void completionHandler(string error, object result) {
        if (error != null) {
            Debug.LogError(error);
            gameObject.SendMessage("facebookDone", false);
        } else {
            Prime31.Utils.logObject(result);
            gameObject.SendMessage("facebookDone", true);
        }
    }
}
