// Stand-in for the Vungle plugin (an ad service: not rebuilt). init loads a blank ad at once;
// playing it prints it and raises onAdStartedEvent and onAdEndedEvent, and the ad is used up.
using System;
using UnityEngine;

public class Vungle
{
    static bool available;

    public static event Action onAdStartedEvent;
    public static event Action onAdEndedEvent;
    public static event Action<double, double> onAdViewedEvent;
    public static event Action onCachedAdAvailableEvent;

    public static void init(string androidAppId, string iosAppId)
    {
        available = true;
        onCachedAdAvailableEvent?.Invoke();
    }

    public static bool isAdvertAvailable()
    {
        return available;
    }

    public static void playAd(bool incentivized, string user, int orientation)
    {
        if (available)
        {
            available = false;
            Debug.Log("[vungle] ad shown");
            onAdStartedEvent?.Invoke();
            onAdEndedEvent?.Invoke();
        }
    }
}
