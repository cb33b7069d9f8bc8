/*
 * Drives whole Play sessions through text commands and checks ads, free videos, the shop, store
 * purchases and Play Games against the log, the open screens, coin and gem counts, PlayerPrefs and
 * the Social stub's dictionaries. Each test owns a Play in a using block, so the session is
 * disposed when the test ends. Tests that depend on saved values set PlayerPrefs first and then
 * call Launch, so the launch reads them. Log checks either count a substring or read only the text
 * written after a remembered length.
 */
using System;
using ChartboostSDK;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class AdsAndStoreTests
{
    [Fact]
    public void InterstitialsFollowInactivityAndTheTimerChartboostFirstThenAdMob()
    {
        using var play = new Play();
        play.StartPlaying();
        // No interstitial is expected at 59.9 seconds without input; 0.2 seconds later Chartboost
        // shows one, so the period falls between 59.9 and 60.1.
        play.Do("wait 59.9");
        Assert.Equal(0, play.Count("interstitial shown"));
        play.Do("wait 0.2");
        Assert.Equal(1, play.Count("[chartboost] interstitial shown: Default"));

        // The tap restarts the wait: 59.5 seconds later AdMob has shown nothing, and after 0.6
        // more one AdMob interstitial and a second Chartboost one have appeared.
        play.Do("tap 540 900", "wait 59.5");
        Assert.Equal(0, play.Count("[admob] interstitial shown"));
        play.Do("wait 0.6");
        Assert.Equal(1, play.Count("[admob] interstitial shown"));
        Assert.Equal(2, play.Count("[chartboost] interstitial shown: Default"));
        // Another 60 seconds brings a second AdMob interstitial.
        play.Do("wait 60");
        Assert.Equal(2, play.Count("[admob] interstitial shown"));
    }

    [Fact]
    public void NoBannerOrInterstitialOnceAdsAreRemoved()
    {
        using var play = new Play();
        // Written before Launch so that the launch reads ads as removed; 125 seconds of play then
        // pass with no banner and no interstitial in the log.
        PlayerPrefs.SetInt("showAds", 0);
        play.Launch();
        play.Do("wait 6.5", "click UiController.FirstTimePopupPlayGame", "wait 125");
        Assert.Equal(0, play.Count("[admob] banner shown"));
        Assert.Equal(0, play.Count("interstitial shown"));
    }

    [Fact]
    public void AFreeVideoGrantsEightCoinsOrOneGemOnce()
    {
        using var play = new Play();
        play.StartPlaying();
        // The free-coin video pays 8 coins, taking 30 to 38, and leaves the FreeCoins screen open.
        play.Do("click UiController.FreeCoinsDialogue", "click UiController.FreeCoins");
        Assert.True(play.Screen("FreeCoins").activeSelf);
        Assert.Equal(38, play.Coins);
        // The gem video takes gems from 10 to 11 and saves them. Both pressed flags are expected
        // to be false again, and coins stay at 38, so this video paid no coins.
        play.Do("click UiController.ActivateHUD", "click UiController.FreeGemsDialogue", "click UiController.FreeGems");
        Assert.Equal(11, play.Gems);
        Assert.Equal(11, PlayerPrefs.GetInt("gems"));
        Assert.False(Constants._isFreeCoinPressed || Constants._isFreeGemPressed);
        Assert.Equal(38, play.Coins);
    }

    [Fact]
    public void VideosComeFromTheFirstReadyNetworkAndNoneLeavesTheNoVideoMessages()
    {
        using var play = new Play();
        play.StartPlaying();
        // The log text expected after each of seven presses, in order. Bare "[chartboost]" entries
        // match any Chartboost line.
        string[] shown = { "[chartboost] interstitial shown: Game Screen", "[vungle] ad shown", "[chartboost]", "[adcolony] video shown", "[chartboost]", "[unity ads] video shown", "[chartboost]" };
        foreach (var network in shown)
        {
            // Only output written after this point is searched, so an earlier press's line cannot
            // satisfy the check.
            int before = play.Log.ToString().Length;
            play.Do("click UiController.FreeCoins");
            Assert.Contains(network, play.Log.ToString().Substring(before));
        }
        // An eighth press finds no video and opens both no-video screens for coins.
        play.Do("click UiController.FreeCoins");
        Assert.True(play.Screen("NoVideoForCoins").activeSelf);
        Assert.True(play.Screen("NoVideoOutOfCoins").activeSelf);
        // The first gem press still gets a video; only the second opens the no-video screen.
        play.Do("click UiController.FreeGems");
        Assert.False(play.Screen("NoVideoForGems").activeSelf);
        play.Do("click UiController.FreeGems");
        Assert.True(play.Screen("NoVideoForGems").activeSelf);
    }

    [Fact]
    public void TheShopOpensOnEitherTabAndSwitchesBetweenThem()
    {
        using var play = new Play();
        play.StartPlaying();
        // activeInHierarchy also requires the parent shop to be open, not just the panel itself.
        play.Do("click UiController.ActivateCoinAndGem_CoinPressed");
        Assert.True(play.Screen("CoinsPanel").activeInHierarchy);
        Assert.False(play.Screen("GemsPanel").activeSelf);
        play.Do("click UiController.ActivateCoinAndGem_Gem");
        Assert.False(play.Screen("CoinsPanel").activeSelf);
        Assert.True(play.Screen("GemsPanel").activeInHierarchy);
        // Opening from the gem button and then choosing coins shows the coins panel again, with
        // the coins tab set to its pressed sprite.
        play.Do("click UiController.ActivateHUD", "click UiController.ActivateCoinAndGem_GemPressed", "click UiController.ActivateCoinAndGem_Coins");
        Assert.True(play.Screen("CoinsPanel").activeInHierarchy);
        var ui = Play.Find<UiController>();
        Assert.Equal(ui.CoinAndGem_CoinsPressedImg, ui.CoinAndGem_Coins.GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void APurchaseGoesToTheStoreWhichAnswersUnpaidSoNothingIsGranted()
    {
        using var play = new Play();
        play.StartPlaying();
        // Items 1 to 9 plus ad removal are ten purchases. Each is answered unpaid and logs a
        // cancellation, so coins, gems, Prize9 and showAds keep their launch values.
        for (int n = 1; n <= 9; n++)
        {
            play.Do("click IAPManager.buyCoinAndGem " + n);
        }
        play.Do("click IAPManager.buyNoAds");
        Assert.Equal(10, play.Count("OnMarketPurchaseCancelled IAP Manager Event"));
        Assert.Equal(30, play.Coins);
        Assert.Equal(10, play.Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("Prize9"));
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
    }

    [Fact]
    public void APaidPurchaseGrantsItsGoodsAndRemovedAdsAreRestoredAtStart()
    {
        using var play = new Play();
        play.StartPlaying();
        SoomlaStore.AnswerPaid();
        // Items 4, 8 and 9 together take gems from 10 to 110 and coins from 30 to 1030, and item 9
        // also sets Prize9.
        play.Do("click IAPManager.buyCoinAndGem 4", "click IAPManager.buyCoinAndGem 8", "click IAPManager.buyCoinAndGem 9");
        Assert.Equal(110, play.Gems);
        Assert.Equal(1030, play.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Prize9"));
        // There is no item 10, so the call logs an invalid-number line and grants nothing.
        play.Do("click IAPManager.buyCoinAndGem 10");
        Assert.Contains("Invalid Number", play.Log.ToString());

        // Ad removal saves showAds as 0. After forcing it back to 1, a new launch sets it to 0
        // again.
        play.Do("click IAPManager.buyNoAds");
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));
        PlayerPrefs.SetInt("showAds", 1);
        play.Launch();
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));
    }

    [Fact]
    public void PlayGamesSignsInAtStartAndTakesReportsAndShowsBoardsOnlyWhenSignedIn()
    {
        using var play = new Play();
        // LocalPlayer starts signed out, so this holds only if the launch called Authenticate.
        Assert.True(Social.localUser.authenticated);
        var achievements = Play.Find<AchievementManager>();
        // postMyHighScore reports this coin total to the coins board.
        PlayerPrefs.SetInt("totalCoinsCollected", 42);
        achievements.unlockZombieAchievenment();
        play.Do("click UiController.AchievementMenu", "click GoogleLeaderboardd.postMyHighScore");
        Assert.Equal(100.0, Social.achievements["achievement_zombieId"]);
        Assert.Equal(42, Social.scores["leaderboard_coins"]);
        Assert.Contains("[play games] achievements: achievement_zombieId", play.Log.ToString());
        // Collecting one coin and then opening the leaderboard menu reports 1 to the default board
        // and prints the board once.
        play.Do("wait 0.1", "front 1", "click UiController.LeaderboardMenu");
        Assert.Equal(1, Social.scores["YOUR_LEADERBOARD_ID"]);
        Assert.Equal(1, play.Count("[play games] leaderboard"));

        // Signed out since: a new local player who has not signed in.
        typeof(Social).GetProperty("localUser").SetValue(null, Activator.CreateInstance(Social.localUser.GetType()));
        // A fresh LocalPlayer is unauthenticated, so every report below is refused and neither
        // board prints again. The earlier values, such as 42, remain.
        PlayerPrefs.SetInt("totalCoinsCollected", 50);
        achievements.unlockLevel2Achievenment();
        play.Do("click UiController.AchievementMenu", "click UiController.LeaderboardMenu", "click GoogleLeaderboardd.postMyHighScore");
        Assert.False(Social.achievements.ContainsKey("achievement_Level2Id"));
        Assert.Equal(42, Social.scores["leaderboard_coins"]);
        Assert.Equal(1, play.Count("[play games] achievements"));
        Assert.Equal(1, play.Count("[play games] leaderboard"));
    }

    [Fact]
    public void AdsAreRequestedAndShownThroughTheNetworksAndTheHandlersComeOffOnDisable()
    {
        using var play = new Play();
        // Launching alone shows the banner and initializes Unity Ads in test mode.
        Assert.Contains("[admob] banner shown: YOUR_BANNER_AD_UNIT_ID", play.Log.ToString());
        Assert.Contains("[unity ads] initialized: YOUR_ANDROID_GAME_ID (test mode)", play.Log.ToString());
        var adMob = Play.Find<AdMobScript>();
        adMob.HideBannerAd();
        // Each call shows one interstitial, so two calls give two log entries.
        adMob.CallInterstitialAd();
        adMob.CallInterstitialAd();
        Assert.Contains("[admob] banner hidden", play.Log.ToString());
        Assert.Equal(2, play.Count("[admob] interstitial shown: YOUR_INTERSTITIAL_AD_UNIT_ID"));
        AdsControllerScript.RequestVideoInterstitial();
        AdsControllerScript.showInterstitialVideo();
        Assert.Contains("[admob] interstitial shown: YOUR_VIDEO_INTERSTITIAL_AD_UNIT_ID", play.Log.ToString());

        // The free-coin grant is paid once across the disable and re-enable, leaving 38 coins.
        var ads = Play.Find<AdsManager>().gameObject;
        ads.SetActive(false);
        ads.SetActive(true);
        Constants._isFreeCoinPressed = true;
        Chartboost.showInterstitial(CBLocation.GameScreen);
        Assert.Equal(38, Play.Find<CoinManager>().coins);
        // With the object disabled, a cached and shown interstitial with the flag set pays
        // nothing.
        ads.SetActive(false);
        Constants._isFreeCoinPressed = true;
        Chartboost.cacheInterstitial(CBLocation.GameScreen);
        Chartboost.showInterstitial(CBLocation.GameScreen);
        Assert.Equal(38, Play.Find<CoinManager>().coins);
    }
}
