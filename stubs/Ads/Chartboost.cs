// Stand-in for the Chartboost plugin (an ad service: not rebuilt). Caching loads a blank ad at
// once; showing it prints it and raises didDisplayInterstitial and didCloseInterstitial, and the ad
// is used up until it is cached again.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static CBLocation Default = new CBLocation("Default");
        public static CBLocation GameScreen = new CBLocation("Game Screen");
        string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    public class Chartboost
    {
        static HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> willDisplayVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
            didCacheInterstitial?.Invoke(location);
        }

        /// <summary>
        /// In this stub, display and close are both raised within this one call. In Chartboost, the
        /// ad appears on screen and didCloseInterstitial is raised only when the player closes it.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location))
            {
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Debug.Log("[chartboost] interstitial shown: " + location);
            didDisplayInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}
