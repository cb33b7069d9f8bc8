// Stand-in for the AdColony plugin (an ad service: not rebuilt). Configure loads a blank video for
// each zone at once; showing one prints it and raises OnVideoStarted and OnVideoFinished, and the
// video is used up.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdColony
{
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    static HashSet<string> videos = new HashSet<string>();

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
        videos.UnionWith(zoneIds);
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return videos.Contains(zoneId);
    }

    public static void ShowVideoAd(string zoneId)
    {
        if (videos.Remove(zoneId))
        {
            Debug.Log("[adcolony] video shown: " + zoneId);
            OnVideoStarted?.Invoke();
            OnVideoFinished?.Invoke(true);
        }
    }
}
