/*
 * Sends an Adjust event for a game event name when GetToken maps it to a non-empty token. Names
 * that map to an empty token are dropped without tracking.
 */
using com.adjust.sdk;
using UnityEngine;

public class AdjustManager : MonoBehaviour
{
    public static void LogEvent(string str)
    {
        string token = GetToken(str);

        if (token == string.Empty)
        {
            return;
        }

        Adjust.trackEvent(new AdjustEvent(token));
    
    
    }


    #region Private

    private static string GetToken(string str)
    {
        string result = string.Empty;
        // str must be at least three characters long, because Substring(0, 3) throws otherwise.
        // Only "interstitial-click" gets a non-empty token here.
        if (str.Substring(0, 3) == "lvl")
        {
            int i = int.Parse(str.Remove(0, 3));
            result = string.Empty;
        }
        else if (str == "interstitial-click")
        {
            result = "YOUR_ADJUST_EVENT_TOKEN";
        }
        else
        {
            result = string.Empty;
        }

        return result;
    }

    #endregion
}
