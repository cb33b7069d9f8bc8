// Stand-in for the Unity Ads helper (an ad service: not rebuilt). It is compiled with the game's
// scripts, as in Unity, because it reads the project's UnityAdsSettings, which the host registers
// with Resources. Initialize loads a blank ad at once; showing it prints it and uses it up.
using UnityEngine;

public class UnityAdsHelper
{
    static bool ready;

    public static void Initialize()
    {
        var settings = Resources.Load<UnityAdsSettings>("UnityAdsSettings");
        string gameId = Application.platform == RuntimePlatform.IPhonePlayer ? settings.iosGameId : settings.androidGameId;
        Debug.Log("[unity ads] initialized: " + gameId + (settings.enableTestMode ? " (test mode)" : ""));
        ready = true;
    }

    public static bool IsReady()
    {
        return ready;
    }

    public static void ShowAd(string zoneId)
    {
        if (ready)
        {
            ready = false;
            Debug.Log("[unity ads] video shown");
        }
    }
}
