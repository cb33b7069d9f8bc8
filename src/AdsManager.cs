/*
 * Drives several ad networks and turns finished ads into free coins or gems. Start caches
 * Chartboost interstitials at two locations, asks AdsControllerScript for a banner and an
 * interstitial, and sets up AdColony and Vungle. ShowInterstitial and ShowAdMobBanner act only
 * when the showAds preference is nonzero, while ShowVideo tries Chartboost, Vungle, AdColony and
 * Unity Ads in turn. The reward path shares the static flags Constants._isFreeCoinPressed and
 * Constants._isFreeGemPressed with the code that sets them, and the first ad callback that sees a
 * flag grants the reward and clears it. Event handlers are attached in OnEnable and detached in
 * OnDisable.
 */
using System;
using UnityEngine;
using ChartboostSDK;

public class AdsManager : MonoBehaviour {

	/// <summary>
	/// Backing field for Instance, filled on first read by a scene search or by a new GameObject; a
	/// destroyed component compares equal to null and is replaced.
	/// </summary>
	public static AdsManager _instance;
	/// <summary>
	/// Must hold an AudioSource, because ShowVideo mutes it before a Chartboost video and
	/// didCloseRewardedVideo unmutes it, and a null from GetComponent would throw in either place.
	/// </summary>
	public GameObject UIButtonsCall;
	
	public static AdsManager Instance
	{
        get
        {
            //create a new instance if we don't have one
            if (_instance == null)
            {
            //find instance in the game objects
            _instance = FindObjectOfType<AdsManager>();
            //if we still haven't found, create a new Game Object
            if (_instance == null)
                {
                //create new game objet anad add Ad Maanger script to
                var go = new GameObject("AdsManager");
                _instance = go.AddComponent<AdsManager>();
                }
            }
            return _instance;
	   }
	}
	
	// Use this for initialization
	void Start () {
		// Each location is cached only if no interstitial is already held, so a cached ad is not
		// requested again; GameScreen is the slot that ShowVideo plays.
		if(!Chartboost.hasInterstitial(CBLocation.Default))
			Chartboost.cacheInterstitial(CBLocation.Default);
		if(!Chartboost.hasInterstitial(CBLocation.GameScreen))
			Chartboost.cacheInterstitial(CBLocation.GameScreen);
			
		AdsControllerScript.RequestBanner();
		AdsControllerScript.RequestInterstitial();
		// The AdColony callbacks are assigned with =, replacing any earlier handlers, before
		// Configure is called.
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.Configure("version:1.0,store:google","YOUR_ADCOLONY_APP_ID",new string[]{"YOUR_ADCOLONY_ZONE_ID"});
		Vungle.init("YOUR_VUNGLE_APP_ID","Test_iOS");
	}
	
	public void ShowInterstitial()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so ads stay off until something stores a
		// nonzero showAds.
		if(PlayerPrefs.GetInt("showAds") != 0)
		{
			if(Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
			}
			else
			{
				// Falls back to the other network, which is used up once shown and so asks for the
				// next one, and asks Chartboost to cache, so the next call can use Chartboost.
				AdsControllerScript.showInterstitial();
				AdsControllerScript.RequestInterstitial();
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
		}
	}
	
	/// <summary>
	/// Only asks AdsControllerScript to show the banner requested in Start, and only when showAds
	/// is nonzero.
	/// </summary>
	public void ShowAdMobBanner()
	{
		if(PlayerPrefs.GetInt("showAds") != 0)
		{
			AdsControllerScript.showBanner();
		}
	}
	
	/// <summary>
	/// Returns true when some network was asked to play and false when none had a video ready;
	/// showAds is not checked here. The order fixes priority: a cached Chartboost GameScreen ad
	/// wins, then Vungle, AdColony and Unity Ads. The Chartboost branch is the only one that does
	/// not request a new GameScreen cache.
	/// </summary>
	public bool ShowVideo()
	{
		if(Chartboost.hasInterstitial(CBLocation.GameScreen))
		{
			// Only this branch mutes the UI audio; the other networks play with it unchanged.
			UIButtonsCall.GetComponent<AudioSource>().mute = true;
			Chartboost.showInterstitial(CBLocation.GameScreen);
			return true;
		}
		else if(Vungle.isAdvertAvailable())
		{
			Vungle.playAd(false, string.Empty, 6);
			Chartboost.cacheInterstitial(CBLocation.GameScreen);
			return true;
		}
		else if(AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"))
		{
			AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");
			Chartboost.cacheInterstitial(CBLocation.GameScreen);
			return true;
		}
		else if(UnityAdsHelper.IsReady())
		{
			string surfacing = null;
			UnityAdsHelper.ShowAd(surfacing);
			Chartboost.cacheInterstitial(CBLocation.GameScreen);
			return true;
		}
		// Nothing was ready, so a Chartboost video is requested for a later call, and false lets
		// the caller handle the missing ad.
		Chartboost.cacheInterstitial(CBLocation.GameScreen);
		return false;
	}

	/// <summary>
	/// Subscribing here and removing the same handlers in OnDisable keeps one subscription per
	/// enable, since these static events would otherwise keep calling this object.
	/// </summary>
	void OnEnable()
	{
		SetupDelegates();
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
	}
	
	void OnDisable()
	{
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.willDisplayVideo -= willDisplayVideo;
			
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdEndedEvent -= onAdEndedEvent;
		Vungle.onAdViewedEvent -= onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;
	}

		// Setup Chartboost delegate to recieve callbacks
	private void SetupDelegates()
	{
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.willDisplayVideo += willDisplayVideo;
		
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
	}
	
	#region Chartboost Video Delegate Methods
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log(String.Format("didFailToLoadInterstitial: {0} at location {1}",error,location));
	}
	
	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
	}
	
	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didCloseInterstitial: " + location);
	}
	
	void didClickInterstitial(CBLocation location)
	{
		Debug.Log("didClickInterstitial: " + location);
	}
	
	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);
	}
	
	void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("didDisplayInterstitial: " + location);
		// In this handler, only GameScreen displays, the slot ShowVideo uses, pay out, and the
		// reward is given when the ad appears rather than when it ends. Coins pass a fixed 8 to
		// UpdateCoins; gems raise the shared total first, so with _gems at 4 the call becomes
		// UpdateGems(5). Clearing each flag stops a later callback for the same ad from granting
		// again.
		if(location == CBLocation.GameScreen)
		{
			if(Constants._isFreeCoinPressed == true)
			{
				CoinManager.Instance.UpdateCoins(8);
				Constants._isFreeCoinPressed = false;
			}
			if(Constants._isFreeGemPressed == true)
			{
				Constants._gems+=1;
				GemManager.Instance.UpdateGems(Constants._gems);
				Constants._isFreeGemPressed = false;
			}
		}
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		Debug.Log(String.Format("didFailToLoadRewardedVideo: {0} at location {1}",error,location));
	}
	
	void didDismissRewardedVideo(CBLocation location)
	{
		Debug.Log("didDismissRewardedVideo: " + location);
	}
	
	void didCloseRewardedVideo(CBLocation location)
	{
		Debug.Log("didCloseRewardedVideo: " + location);
		UIButtonsCall.GetComponent<AudioSource>().mute = false;
	}
	
	void didClickRewardedVideo(CBLocation location)
	{
		Debug.Log("didClickRewardedVideo: " + location);
	}
	
	void didCacheRewardedVideo(CBLocation location)
	{
		Debug.Log("didCacheRewardedVideo: " + location);
	}
	
	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("shouldDisplayRewardedVideo: " + location);
		// Returning true lets every rewarded video display at any location.
		return true;
	}
	
	/// <summary>
	/// Grants pending rewards without looking at location or reward, so the payout stays 8 coins or
	/// one gem whatever amount Chartboost reports.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		Debug.Log(String.Format("didCompleteRewardedVideo: reward {0} at location {1}",reward,location));
		if(Constants._isFreeCoinPressed == true)
			{
				CoinManager.Instance.UpdateCoins(8);
				Constants._isFreeCoinPressed = false;
			}
			if(Constants._isFreeGemPressed == true)
			{
				Constants._gems+=1;
				GemManager.Instance.UpdateGems(Constants._gems);
				Constants._isFreeGemPressed = false;
			}
	}
	
	void didDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("didDisplayRewardedVideo: " + location);
	}
	
	void willDisplayVideo(CBLocation location)
	{
		Debug.Log("willDisplayVideo: " + location);
	}
	#endregion
	#region AdColony
	void OnVideoStarted ()
    {
        Debug.Log ("An AdColony video is starting to play.");
    }

    /// <summary>
    /// ad_was_shown is not checked; the grant depends only on the pending flags.
    /// </summary>
    void OnVideoFinished (bool ad_was_shown)
    {
        Debug.Log ("AdColony finished.");
		if(Constants._isFreeCoinPressed == true)
			{
				CoinManager.Instance.UpdateCoins(8);
				Constants._isFreeCoinPressed = false;
			}
			if(Constants._isFreeGemPressed == true)
			{
				Constants._gems+=1;
				GemManager.Instance.UpdateGems(Constants._gems);
				Constants._isFreeGemPressed = false;
			}
    }
	#endregion

	#region Vungle
	void onAdStartedEvent()
	{
		Debug.Log("onAdStartedEvent");
	}

	/// <summary>
	/// A Vungle ad ending grants pending rewards; how much of the ad was watched is only logged in
	/// onAdViewedEvent and not used here.
	/// </summary>
	void onAdEndedEvent()
	{
		if(Constants._isFreeCoinPressed == true)
			{
				CoinManager.Instance.UpdateCoins(8);
				Constants._isFreeCoinPressed = false;
			}
			if(Constants._isFreeGemPressed == true)
			{
				Constants._gems+=1;
				GemManager.Instance.UpdateGems(Constants._gems);
				Constants._isFreeGemPressed = false;
			}
	}

	void onAdViewedEvent(double watched, double length)
	{
		Debug.Log("onAdViewedEvent. watched: " + watched + ", length: " + length);
	}

	void onCachedAdAvailableEvent()
	{
		Debug.Log("onCachedAdAvailableEvent");
	}
	#endregion
	
}
