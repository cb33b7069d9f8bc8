using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Holds static ad objects for the whole app. Each Request call replaces the object stored before
/// it.
/// </summary>
public class AdsControllerScript
{
    public static BannerView bannerView;
    public static InterstitialAd interstitial;
    public static InterstitialAd interstitialVideo;

    public static void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
    //Requesting Interstitial
    public static void RequestInterstitial()
    {
        string AdUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // A new InterstitialAd is created on every request, and the old reference is dropped.
        interstitial = new InterstitialAd(AdUnitID);
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);


    }

    //Show Interstitial    
    public static void showInterstitial()
    {
        // Only shows an interstitial that has finished loading, otherwise the call is silently
        // ignored.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();

        }
        else { }

    }

    //Requesting Video Interstitial
    public static void RequestVideoInterstitial()
    {
        string AdUnitID = "YOUR_VIDEO_INTERSTITIAL_AD_UNIT_ID";
        interstitialVideo = new InterstitialAd(AdUnitID);
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialVideo.LoadAd(request);

    }

    //Show Video Interstitial    
    public static void showInterstitialVideo()
    {

        // Unlike showInterstitial, this does not check loading first, and RequestVideoInterstitial
        // must have been called or the field is null.
        interstitialVideo.Show();


    }

    //hide Banner
    public static void hideBanner()
    {
        // hideBanner and showBanner both need RequestBanner to have run first, because bannerView
        // starts null.
        bannerView.Hide();
    }

    //Show Banner
    public static void showBanner()
    {
        bannerView.Show();
    }

}
