using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

/// <summary>
/// Loads the banner and interstitial at startup and offers wrappers that game code can call through
/// an instance.
/// </summary>
public class AdMobScript : MonoBehaviour
{
    public static AdMobScript instance = null;

    void Awake()
    {
    }

    void Start()
    {
        AdsControllerScript.RequestBanner();
        AdsControllerScript.RequestInterstitial();

        // The banner is shown straight after the request, so it appears once it has loaded; it
        // goes through AdsManager for the same "showAds" gate as every other banner.
        AdsManager.Instance.ShowAdMobBanner();
    }

    IEnumerator showAds()
    {
        yield return new WaitForSeconds(5);
        AdsControllerScript.showInterstitial();
    }

    //Function to call Request intersitial from Game
    public void RequestInterstitial()
    {
        print("Requesting Interstitial Ad");
        AdsControllerScript.RequestInterstitial();


    }
    //Function to call Request Banner from Game
    public void RequestBanner()
    {
        print("Requesting Banner Ad");
        AdsControllerScript.RequestBanner();


    }
    //Function to Hide Banner Ad
    public void HideBannerAd()
    {

        print("Please Hide the Banner Ad");
        AdsControllerScript.hideBanner();


    }

    public void CallInterstitialAd()
    {
        CallInterstitialAdShow();
    }

    /// <summary>
    /// The shown interstitial cannot be used again, so a new one is requested straight away. If
    /// none had loaded yet, the show call does nothing and the request still runs.
    /// </summary>
    public void CallInterstitialAdShow()
    {
        print("Calling Interstitial Ad");
        AdsControllerScript.showInterstitial();
        AdsControllerScript.RequestInterstitial();
    }
}
