/*
 * Drives the game's overlay UI. It hides the HUD at start, shows a welcome popup six seconds
 * later, and then opens and closes panels (coin and gem shop, menu and prizes, boosts, free
 * rewards, quit) from button callbacks. Opening a panel sets Constants._isUiActivate and fires the
 * HUD animator's "Deactivate" trigger, and ActivateHUD undoes both and hides every panel. Boost
 * purchases spend three gems and show a power-up button that the matching HUDPowerUp method hides
 * again. The Escape, Home or Menu key saves progress to PlayerPrefs, schedules an Android
 * notification and opens the quit dialog.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiController : MonoBehaviour
{
    public GameObject HUD;
    /// <summary>
    /// Animator on HUD, cached in Awake. Opening a panel sets its "Deactivate" trigger, and
    /// ActivateHUD and FirstTimePopupPlayGame set "Activate".
    /// </summary>
    Animator HUDAnim;


    public GameObject CoinAndGem;
    public GameObject CoinAndGem_Coins;
    public Sprite CoinAndGem_CoinsPressedImg;
    public Sprite CoinAndGem_CoinsUnPressedImg;
    public GameObject CoinAndGem_Gem;
    public Sprite CoinAndGem_GemPressedImg;
    public Sprite CoinAndGem_GemUnPressedImg;

    public GameObject FistTimePopup;
    public Text CoinsGained;
    public Text WhileOfflineRegen;
    public Text WhileOnlineRegen;
    public Text RegenLimitCoin;

    public GameObject MenuAndPrizes;
    public GameObject MenuAndPrizes_Menu;
    public Sprite MenuAndPrizes_MenuPressedImg;
    public Sprite MenuAndPrizes_MenuUnPressedImg;
    public GameObject MenuAndPrizes_Prizes;
    public Sprite MenuAndPrizes_PrizesPressedImg;
    public Sprite MenuAndPrizes_PrizesUnPressedImg;

    public GameObject Boost;

    public GameObject HUDPoweUp;
    /// <summary>
    /// Cached in Start, so the Boost and HUDPowerUp methods need Start to have run before they are
    /// pressed.
    /// </summary>
    Animator HUDPowerUpAnim;


    public GameObject PwrUpBallBoost;
    public GameObject PwrUpShake;
    public GameObject PwrUpViberation;
    public GameObject PwrUpGiantDozer;
    public GameObject PwrUpFireBall;
    public GameObject PwrUpStoneWall;
    public GameObject NotEnoughGemText;


    public GameObject LevelUpUI;
    public GameObject NextPrizeUI;

    public GameObject TitleScreen;
    public GameObject QuitScreen;

    public GameObject FreeCoinsScreen;
    public GameObject FreeGemsScreen;
    public GameObject FreeCoinsText;
    public GameObject FreeGemsText;
    public GameObject CoinsFinishedText;

    public GameObject AdsManagerr;
    /// <summary>
    /// The AdsManager component found on AdsManagerr in Start. It shows the banner when play begins
    /// and the reward videos for free coins and gems.
    /// </summary>
    AdsManager AdsScript;

    public GoogleAnalyticsV3 googleAnalytics;
    /// <summary>
    /// Both toggles start true whatever Constants holds, so the first press of each button always
    /// turns its setting off.
    /// </summary>
    private bool isSoundEnable = true;
    private bool isVibEnable = true;
    public GameObject Sound;
    public GameObject Viberation;
    public Sprite SoundDefaultImg;
    public Sprite SoundMuteImg;
    public Sprite VibDefaultImg;
    public Sprite VibMuteImg;

    public GameObject CoinFinishedUI;

    public GameObject StarsOnly;

    /// <summary>
    /// Its WriteGameStateJson runs each time the quit dialog opens.
    /// </summary>
    public GameStateManager _gs;
    void Awake()
    {
        // Keeps the device screen from dimming or locking while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Done in Awake so the animator is ready when Start fires its first trigger.
        HUDAnim = HUD.gameObject.GetComponent<Animator>();
    }

    void Start()
    {


        Constants._isUiActivate = true;
        HUDAnim.SetTrigger("Deactivate");
        // Invoke looks the method up by its string name, so renaming ActivatePopup silently stops
        // the popup from appearing.
        Invoke("ActivatePopup", 6f);
        HUDPowerUpAnim = HUDPoweUp.GetComponent<Animator>();

        AdsScript = AdsManagerr.GetComponent<AdsManager>();
    }

    /// <summary>
    /// Returns to play. It fires the HUD "Activate" trigger, clears the UI flag and hides every
    /// panel, tab page and message. The Boost methods call it after a purchase, so whatever panel
    /// was open closes before the power-up appears.
    /// </summary>
    public void ActivateHUD()
    {
        HUDAnim.SetTrigger("Activate");
        Constants._isUiActivate = false;

        CoinAndGem.SetActive(false);
        Boost.SetActive(false);

        NotEnoughGemText.SetActive(false);

        CoinAndGem_Coins.transform.GetChild(0).gameObject.SetActive(false);
        CoinAndGem_Gem.transform.GetChild(0).gameObject.SetActive(false);

        FistTimePopup.SetActive(false);

        MenuAndPrizes.SetActive(false);
        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(false);
        MenuAndPrizes_Prizes.transform.GetChild(0).gameObject.SetActive(false);

        LevelUpUI.SetActive(false);
        NextPrizeUI.SetActive(false);
        QuitScreen.SetActive(false);

        FreeGemsScreen.SetActive(false);
        FreeCoinsScreen.SetActive(false);
        FreeCoinsText.SetActive(false);
        FreeGemsText.SetActive(false);
        CoinsFinishedText.SetActive(false);
        CoinFinishedUI.SetActive(false);

        // Clears the flags that FreeCoins and FreeGems raise, so each stays set only until the HUD
        // comes back.
        Constants._isFreeCoinPressed = false;
        Constants._isFreeGemPressed = false;

        StarsOnly.SetActive(false);
    }

    /// <summary>
    /// Opens the shop from the HUD on the coins tab. Child 0 of each tab button is that tab's page,
    /// and the pressed sprite marks the selected tab. The gem version below mirrors it.
    /// </summary>
    public void ActivateCoinAndGem_CoinPressed()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("Coin&GemBtn"));
        Constants._isUiActivate = true;

        HUDAnim.SetTrigger("Deactivate");
        CoinAndGem.SetActive(true);
        CoinAndGem_Coins.transform.GetChild(0).gameObject.SetActive(true);
        CoinAndGem_Gem.transform.GetChild(0).gameObject.SetActive(false);
        CoinAndGem_Coins.GetComponent<Image>().sprite = CoinAndGem_CoinsPressedImg;
        CoinAndGem_Gem.GetComponent<Image>().sprite = CoinAndGem_GemUnPressedImg;
    }

    public void ActivateCoinAndGem_GemPressed()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("Coin&GemBtn"));
        Constants._isUiActivate = true;

        HUDAnim.SetTrigger("Deactivate");
        CoinAndGem.SetActive(true);
        CoinAndGem_Coins.transform.GetChild(0).gameObject.SetActive(false);
        CoinAndGem_Gem.transform.GetChild(0).gameObject.SetActive(true);
        CoinAndGem_Coins.GetComponent<Image>().sprite = CoinAndGem_CoinsUnPressedImg;
        CoinAndGem_Gem.GetComponent<Image>().sprite = CoinAndGem_GemPressedImg;
    }

    /// <summary>
    /// Switches to the coins tab inside a shop that is already open. It does not touch the HUD
    /// animator or the panel's active state.
    /// </summary>
    public void ActivateCoinAndGem_Coins()
    {
        Constants._isUiActivate = true;
        CoinAndGem_Coins.GetComponent<Image>().sprite = CoinAndGem_CoinsPressedImg;
        CoinAndGem_Gem.GetComponent<Image>().sprite = CoinAndGem_GemUnPressedImg;
        CoinAndGem_Coins.transform.GetChild(0).gameObject.SetActive(true);
        CoinAndGem_Gem.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ActivateCoinAndGem_Gem()
    {
        Constants._isUiActivate = true;
        CoinAndGem_Coins.GetComponent<Image>().sprite = CoinAndGem_CoinsUnPressedImg;
        CoinAndGem_Gem.GetComponent<Image>().sprite = CoinAndGem_GemPressedImg;
        CoinAndGem_Coins.transform.GetChild(0).gameObject.SetActive(false);
        CoinAndGem_Gem.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Replaces the title screen with the welcome popup. For example, with _showCoinGained true and
    /// 25 offline coins, the first text ends "YOU GAINED 25 COINS."; with it false the text is
    /// blank. The three numbers below only have a unit word appended.
    /// </summary>
    void ActivatePopup()
    {
        Constants._isUiActivate = true;
        TitleScreen.SetActive(false);
        if (Constants._showCoinGained)
        {
            CoinsGained.text = "WHILE YOU WERE OFFLINE\nYOU GAINED " + Constants._offlineCoinsCount + " COINS.";

        }
        else
        {
            CoinsGained.text = string.Empty;

        }
        WhileOfflineRegen.text = Constants._coinRegenLimitOffline + " SECONDS";
        WhileOnlineRegen.text = Constants._coinRegenLimitOnline + " SECONDS";
        RegenLimitCoin.text = Constants._storageCriteria + " COINS";
        FistTimePopup.SetActive(true);
    }

    /// <summary>
    /// Starts play from the welcome popup. It turns on inactivity tracking, shows the banner
    /// through AdsManager, brings the HUD back and clears the UI flag.
    /// </summary>
    public void FirstTimePopupPlayGame()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("PopupPlayBtn"));
        Constants._enableInactivity = true;
        AdsScript.ShowAdMobBanner();
        HUDAnim.SetTrigger("Activate");
        FistTimePopup.SetActive(false);
        Constants._isUiActivate = false;
    }

    /// <summary>
    /// Opens the menu and prizes panel on the menu tab, swapping the two tab sprites and showing
    /// only the menu page.
    /// </summary>
    public void ActivateMenuAndPrizes_MenuBtnPress()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("MenuBtn"));
        Constants._isUiActivate = true;

        HUDAnim.SetTrigger("Deactivate");
        MenuAndPrizes.SetActive(true);
        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(true);
        MenuAndPrizes_Menu.GetComponent<Image>().sprite = MenuAndPrizes_MenuPressedImg;
        MenuAndPrizes_Prizes.GetComponent<Image>().sprite = MenuAndPrizes_PrizesUnPressedImg;

        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(true);
        MenuAndPrizes_Prizes.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as the menu button, but it selects the prizes tab. The prize counts are refreshed
    /// before the panel becomes visible, so the page never shows old counts.
    /// </summary>
    public void ActivateMenuAndPrizes_PrizeBtnPress()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("PrizeBtn"));
        PrizesList.Instance.UpdatePrizeCountText();
        Constants._isUiActivate = true;
        HUDAnim.SetTrigger("Deactivate");
        MenuAndPrizes.SetActive(true);
        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(true);
        MenuAndPrizes_Menu.GetComponent<Image>().sprite = MenuAndPrizes_MenuUnPressedImg;
        MenuAndPrizes_Prizes.GetComponent<Image>().sprite = MenuAndPrizes_PrizesPressedImg;

        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(false);
        MenuAndPrizes_Prizes.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches tabs inside the open panel without the analytics hit or the HUD trigger. The prizes
    /// version below also refreshes the counts first.
    /// </summary>
    public void ActivateMenuAndPrizes_Menu()
    {
        Constants._isUiActivate = true;

        MenuAndPrizes_Menu.GetComponent<Image>().sprite = MenuAndPrizes_MenuPressedImg;
        MenuAndPrizes_Prizes.GetComponent<Image>().sprite = MenuAndPrizes_PrizesUnPressedImg;

        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(true);
        MenuAndPrizes_Prizes.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ActivateMenuAndPrizes_Prizes()
    {
        PrizesList.Instance.UpdatePrizeCountText();
        Constants._isUiActivate = true;
        MenuAndPrizes_Menu.GetComponent<Image>().sprite = MenuAndPrizes_MenuUnPressedImg;
        MenuAndPrizes_Prizes.GetComponent<Image>().sprite = MenuAndPrizes_PrizesPressedImg;

        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(false);
        MenuAndPrizes_Prizes.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles the sound. It mutes or unmutes the AudioSource on this GameObject, mirrors the state
    /// into Constants._isSoundEnabled and swaps the button sprite to match.
    /// </summary>
    public void soundMenu()
    {
        if (!isSoundEnable)
        {
            gameObject.GetComponent<AudioSource>().mute = false;
            Constants._isSoundEnabled = true;
            isSoundEnable = true;
            Sound.GetComponent<Image>().sprite = SoundDefaultImg;

        }
        else if (isSoundEnable)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
            Constants._isSoundEnabled = false;
            isSoundEnable = false;
            Sound.GetComponent<Image>().sprite = SoundMuteImg;
        }
    }



    /// <summary>
    /// Same toggle pattern for vibration, but it only records the state in Constants._isVibEnabled
    /// and the sprite, with no audio component involved.
    /// </summary>
    public void viberationMenu()
    {

        if (!isVibEnable)
        {
            Constants._isVibEnabled = true;
            isVibEnable = true;
            Viberation.GetComponent<Image>().sprite = VibDefaultImg;
        }
        else
        {
            Constants._isVibEnabled = false;
            isVibEnable = false;
            Viberation.GetComponent<Image>().sprite = VibMuteImg;
        }

    }

    /// <summary>
    /// Each link button logs its analytics screen name first and then opens the page outside the
    /// app.
    /// </summary>
    public void FbMenu()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("FbBtn"));
        Application.OpenURL("http://facebook.com/ExampleGamesPage");
    }

    public void TwitterMenu()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("TwiterBtn"));
        Application.OpenURL("http://twitter.com/ExampleGamesPage");
    }

    public void AchievementMenu()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("AchievementBtn"));
        // When no player is signed in, only the analytics hit is recorded.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void LeaderboardMenu()
    {
        // The score goes to a fixed leaderboard ID whether or not a player is signed in, and the
        // callback only logs the result. The UI itself then opens through the GoogleLeaderboardd
        // instance, which checks sign-in.
        Social.ReportScore(Constants._totalCoinCollectedTillNow,
             "YOUR_LEADERBOARD_ID",
              (bool success) =>
              {
                  if (success) { Debug.Log("Score Submitted"); }
                  else
                  {
                      Debug.Log("Score Not Submitted");
                  }
              });
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("LeaderboardBtn"));
        GoogleLeaderboardd._instance.showLeaderboardUI();
    }

    public void MoreGamesMenu()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("MoreGamesBtn"));

        Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");


    }

    public void PrivacyPolicyMenu()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("PrivacyPolicyBtn"));
        Application.OpenURL("http://www.gamestudio.example/privacy-policy");
    }

    /// <summary>
    /// Opens the boost shop from the HUD, hiding the HUD first.
    /// </summary>
    public void ActivateBoost()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostBtn"));
        Constants._isUiActivate = true;
        HUDAnim.SetTrigger("Deactivate");
        Boost.SetActive(true);

    }

    /// <summary>
    /// Opens the boost shop from the coins-finished window. It closes that window and leaves the
    /// HUD animator alone.
    /// </summary>
    public void ActivateBoost_CoinsFinishedWindow()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostBtn"));
        CoinFinishedUI.SetActive(false);
        Constants._isUiActivate = true;
        Boost.SetActive(true);

    }

    public void BoostBallBoost()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostBallBtn"));
        // A boost costs three gems, and the check keeps this path from taking the count below
        // zero. For example, 5 gems becomes 2 and the power-up button appears, while 2 gems only
        // shows the not-enough message and the panel stays open.
        if (Constants._gems >= 3)
        {
            Constants._gems -= 3;
            // GemManager gets the new total right after the subtraction so that its display
            // matches Constants._gems.
            GemManager.Instance.UpdateGems(Constants._gems);
            ActivateHUD();
            PwrUpBallBoost.SetActive(true);
            HUDPowerUpAnim.SetTrigger("Activate");
        }
        else
        {
            NotEnoughGemText.SetActive(true);
        }

    }

    public void BoostShake()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostShakeBtn"));
        // Same three-gem rule and order as BoostBallBoost. Only the power-up button that appears
        // differs, and the same holds for the three methods below.
        if (Constants._gems >= 3)
        {
            Constants._gems -= 3;
            GemManager.Instance.UpdateGems(Constants._gems);
            ActivateHUD();
            PwrUpShake.SetActive(true);
            HUDPowerUpAnim.SetTrigger("Activate");
        }
        else
        {
            NotEnoughGemText.SetActive(true);
        }
    }

    public void BoostViberation()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostViberationBtn"));
        if (Constants._gems >= 3)
        {
            Constants._gems -= 3;
            GemManager.Instance.UpdateGems(Constants._gems);
            ActivateHUD();
            PwrUpViberation.SetActive(true);
            HUDPowerUpAnim.SetTrigger("Activate");
        }
        else
        {
            NotEnoughGemText.SetActive(true);
        }

    }

    public void BoostGiantDozer()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostGiantDozerBtn"));
        if (Constants._gems >= 3)
        {
            Constants._gems -= 3;
            GemManager.Instance.UpdateGems(Constants._gems);
            ActivateHUD();
            PwrUpGiantDozer.SetActive(true);
            HUDPowerUpAnim.SetTrigger("Activate");
        }
        else
        {
            NotEnoughGemText.SetActive(true);
        }

    }

    public void BoostFireBall()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostFireBallBtn"));
        if (Constants._gems >= 3)
        {
            Constants._gems -= 3;
            GemManager.Instance.UpdateGems(Constants._gems);
            ActivateHUD();
            PwrUpFireBall.SetActive(true);
            HUDPowerUpAnim.SetTrigger("Activate");
        }
        else
        {
            NotEnoughGemText.SetActive(true);
        }

    }

    public void BoostStoneWall()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("BoostWallBtn"));
        if (Constants._gems >= 3)
        {
            Constants._gems -= 3;
            GemManager.Instance.UpdateGems(Constants._gems);
            ActivateHUD();
            PwrUpStoneWall.SetActive(true);
            HUDPowerUpAnim.SetTrigger("Activate");
        }
        else
        {
            NotEnoughGemText.SetActive(true);
        }

    }

    public void HUDPowerUpBall()
    {
        // Plays the power-up HUD's hide animation, then clears the buttons two seconds later so
        // they stay visible while it plays.
        HUDPowerUpAnim.SetTrigger("Deactivate");
        Invoke("DeactivatePowerUpChild", 2f);
    }

    public void HUDPowerUpShake()
    {
        HUDPowerUpAnim.SetTrigger("Deactivate");
        Invoke("DeactivatePowerUpChild", 2f);
    }

    public void HUDPowerUpViberation()
    {
        HUDPowerUpAnim.SetTrigger("Deactivate");
        Invoke("DeactivatePowerUpChild", 2f);
    }

    public void HUDPowerUpGiantDozer()
    {
        HUDPowerUpAnim.SetTrigger("Deactivate");
        Invoke("DeactivatePowerUpChild", 2f);
    }

    public void HUDPowerUpFireBall()
    {
        HUDPowerUpAnim.SetTrigger("Deactivate");
        Invoke("DeactivatePowerUpChild", 2f);
    }


    public void HUDPowerUpStoneWall()
    {
        HUDPowerUpAnim.SetTrigger("Deactivate");
        Invoke("DeactivatePowerUpChild", 2f);
    }

    /// <summary>
    /// Hides all six power-up buttons, whichever one was pressed, so each HUDPowerUp method can
    /// share it.
    /// </summary>
    void DeactivatePowerUpChild()
    {
        PwrUpStoneWall.SetActive(false);
        PwrUpFireBall.SetActive(false);
        PwrUpGiantDozer.SetActive(false);
        PwrUpViberation.SetActive(false);
        PwrUpShake.SetActive(false);
        PwrUpBallBoost.SetActive(false);
    }

    /// <summary>
    /// Opens the free-coins offer over a hidden HUD. Nothing is granted here; the reward path
    /// starts from FreeCoins.
    /// </summary>
    public void FreeCoinsDialogue()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("FreeCoinsBtn"));
        Constants._isUiActivate = true;
        HUDAnim.SetTrigger("Deactivate");
        FreeCoinsScreen.SetActive(true);
    }

    public void FreeGemsDialogue()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("FreeGemBtn"));
        Constants._isUiActivate = true;
        HUDAnim.SetTrigger("Deactivate");
        FreeGemsScreen.SetActive(true);
    }

    /// <summary>
    /// Raises the free-coin flag before asking AdsManager for a video. When ShowVideo returns
    /// false, both the free-coins message and the coins-finished message appear; when it returns
    /// true, both are hidden.
    /// </summary>
    public void FreeCoins()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("FreeCoinsWatchVideo"));
        Constants._isFreeCoinPressed = true;
        bool value = AdsScript.ShowVideo();
        if (!value)
        {
            FreeCoinsText.SetActive(true);
            CoinsFinishedText.SetActive(true);
        }
        else if (value)
        {
            FreeCoinsText.SetActive(false);
            CoinsFinishedText.SetActive(false);
        }
    }

    /// <summary>
    /// Same flow for gems, but only the free-gems message is toggled.
    /// </summary>
    public void FreeGems()
    {
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("FreeGemsWatchVideo"));
        Constants._isFreeGemPressed = true;

        bool value = AdsScript.ShowVideo();

        if (!value)
        {
            FreeGemsText.SetActive(true);
        }
        else if (value)
        {
            FreeGemsText.SetActive(false);
        }
    }
    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so a held key saves once.
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // DateTime.ToBinary gives a long, which PlayerPrefs has no setter for, so it is stored
            // as a string.
            PlayerPrefs.SetString("DateTimeNow", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("coins", Constants._coinCount);
            PlayerPrefs.SetInt("levelBarVal", Constants._levelBarVal);
            PlayerPrefs.SetInt("gems", Constants._gems);
            // Each prize counter from 9 to 26 has its own key named after its number.
            PlayerPrefs.SetInt("Prize9", Constants._prize9);
            PlayerPrefs.SetInt("Prize10", Constants._prize10);
            PlayerPrefs.SetInt("Prize11", Constants._prize11);
            PlayerPrefs.SetInt("Prize12", Constants._prize12);
            PlayerPrefs.SetInt("Prize13", Constants._prize13);
            PlayerPrefs.SetInt("Prize14", Constants._prize14);
            PlayerPrefs.SetInt("Prize15", Constants._prize15);
            PlayerPrefs.SetInt("Prize16", Constants._prize16);
            PlayerPrefs.SetInt("Prize17", Constants._prize17);
            PlayerPrefs.SetInt("Prize18", Constants._prize18);
            PlayerPrefs.SetInt("Prize19", Constants._prize19);
            PlayerPrefs.SetInt("Prize20", Constants._prize20);
            PlayerPrefs.SetInt("Prize21", Constants._prize21);
            PlayerPrefs.SetInt("Prize22", Constants._prize22);
            PlayerPrefs.SetInt("Prize23", Constants._prize23);
            PlayerPrefs.SetInt("Prize24", Constants._prize24);
            PlayerPrefs.SetInt("Prize25", Constants._prize25);
            PlayerPrefs.SetInt("Prize26", Constants._prize26);
            PlayerPrefs.SetInt("totalCoinsCollected", Constants._totalCoinCollectedTillNow);

            // The delay is the missing coins times the offline regen seconds. For example, a
            // storage criteria of 100, 40 coins and 30 seconds gives (100 − 40) × 30 = 1800
            // seconds. With more coins than the criteria, the result is negative.
            int timeInSeconds = int.Parse(((Constants._storageCriteria - Constants._coinCount) * Constants._coinRegenLimitOffline).ToString());
            Debug.Log("timeInSeconds: " + timeInSeconds);
            using AndroidJavaObject notifier = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");
            // The Java object is created with a using declaration, so it is disposed at the end of
            // this if block once the notification call returns.
            notifier.CallStatic("sendNotification", "Coin Dozer Halloween", "Coin Dozer Halloween", "Your Coin Pot is full, Play now!", timeInSeconds);

            // Everything is hidden first so that the quit dialog opens alone over the saved state.
            DeactivateAllUI();
            ActivateExitDialogue();
        }
    }

    /// <summary>
    /// Hides the same panels and tab pages as ActivateHUD. It leaves out the HUD animator, the UI
    /// flag, the free-reward flags, the not-enough-gems text and StarsOnly.
    /// </summary>
    public void DeactivateAllUI()
    {
        CoinAndGem.SetActive(false);
        Boost.SetActive(false);


        CoinAndGem_Coins.transform.GetChild(0).gameObject.SetActive(false);
        CoinAndGem_Gem.transform.GetChild(0).gameObject.SetActive(false);

        FistTimePopup.SetActive(false);

        MenuAndPrizes.SetActive(false);
        MenuAndPrizes_Menu.transform.GetChild(0).gameObject.SetActive(false);
        MenuAndPrizes_Prizes.transform.GetChild(0).gameObject.SetActive(false);

        LevelUpUI.SetActive(false);
        NextPrizeUI.SetActive(false);
        QuitScreen.SetActive(false);

        FreeGemsScreen.SetActive(false);
        FreeCoinsScreen.SetActive(false);
        FreeCoinsText.SetActive(false);
        FreeGemsText.SetActive(false);
        CoinsFinishedText.SetActive(false);
        CoinFinishedUI.SetActive(false);
    }

    public void ActivateExitDialogue()
    {
        Constants._isUiActivate = true;


        // Reads the clip now playing on animator layer 0. "Deactivate" is set only when that clip
        // is not "HUD HIDE", so an already hidden HUD does not get the trigger again.
        AnimatorClipInfo[] animationInfo = HUDAnim.GetCurrentAnimatorClipInfo(0);
        if (animationInfo[0].clip.name != "HUD HIDE")
        {
            HUDAnim.SetTrigger("Deactivate");
        }

        // The game state is written to JSON each time the quit dialog opens, before the player
        // chooses whether to quit.
        _gs.WriteGameStateJson();
        QuitScreen.SetActive(true);
    }

    /// <summary>
    /// Confirms the quit dialog and closes the application.
    /// </summary>
    public void ActivateExitDialogue_Yes()
    {
        Application.Quit();
    }
}
