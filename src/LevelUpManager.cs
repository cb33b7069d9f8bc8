/*
 * Tracks the player's level and progress bar, loading both from Constants in Start and writing the
 * bar back there on each change. levelValue is the entry point: it adds progress and, when the bar
 * crosses Constants._upgradeCriteria, raises the level, reports it to LevelManager and calls
 * ActivateLevelUPPannel. That method fills the regen texts, hides the HUD through its animator,
 * and one second later ShowLevelUpPannel grants a level-specific coin and gem bonus, unlocks the
 * matching achievement and shows the panel. CoinsToThrowAtOnce separately toggles a row of coin
 * objects. Start must run before levelValue, because Start fills HUDAnim and achievementScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; it is public, so other code can also assign it directly.
    /// </summary>
    public static LevelUpManager _instance;

    //Elements of UI 
    public int levelNo = 1;
    /// <summary>
    /// Progress within the current level, held in step with Constants._levelBarVal and the slider.
    /// </summary>
    public int levelBarVal;
    public Slider levelSlider;
    public Text levelUpText;
    int upgradeCriteria;
    public Text SliderCount;


    //Getting Pannel of when level up
    public GameObject LevelUPUI;
    public GameObject HUD;
    private Animator HUDAnim;
    public Text WhileOfflineRegen;
    public Text WhileOnlineRegen;
    public Text RegenLimitCoin;
    public Text BonusCoins;
    /// <summary>
    /// CoinsToThrowAtOnce addresses indices 0 to 5, so it needs at least six entries.
    /// </summary>
    public GameObject[] Coins;


    public GameObject achievementManagerr;
    private AchievementManager achievementScript;
    public GameObject starsOnly;

    /// <summary>
    /// Resolves lazily: it returns the cached instance, otherwise finds one already in the scene,
    /// and only as a last resort creates a new "LevelBar" GameObject carrying this component.
    /// </summary>
    public static LevelUpManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelUpManager>();
                if (_instance == null)
                {
                    var levelManagerObj = new GameObject("LevelBar");
                    _instance = levelManagerObj.AddComponent<LevelUpManager>();
                }
            }
            return _instance;
        }     
    }

    void Start()
    {
        // maxValue is set before value because a Slider clamps its value to the current range, and
        // a saved bar above the default maximum would otherwise be cut down.
        levelSlider.maxValue = Constants._upgradeCriteria;
        levelNo = Constants._levelNo;
        levelBarVal = Constants._levelBarVal;
        levelSlider.value = levelBarVal;
        levelUpText.text = "" + levelNo.ToString();
        HUDAnim = HUD.GetComponent<Animator>();
        achievementScript = achievementManagerr.GetComponent<AchievementManager>();
        // Shows progress as bar over criteria, e.g. "40/100".
        SliderCount.text = "" + levelBarVal + "/" + Constants._upgradeCriteria;
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Adds val to the bar and saves it to Constants. Reaching the criteria levels up once and
    /// resets the bar to 0, dropping any excess. With a criteria of 100, a bar at 90 plus 25 gives
    /// one level-up and a bar of 0, not 15. The level table's last level has no next level, so
    /// there the bar stops at full.
    /// </summary>
    public void levelValue(int val)
    {
        // True when the level table has no entry numbered levelNo + 1. For example, with a table
        // of levels 1 to 15 and levelNo 15, there is no level 16, so this is the last level.
        bool lastLevel = !LevelManager.Instance.allLevelList.Exists(x => x.levelNo == levelNo + 1);
        // Only the last level clamps. On other levels the sum may overshoot briefly, e.g. 90 + 25
        // = 115, before the check below resets it.
        levelBarVal = lastLevel ? System.Math.Min(levelBarVal + val, Constants._upgradeCriteria) : levelBarVal + val;
        // Persisted before the level-up check, so Constants matches the slider even when no
        // level-up happens.
        Constants._levelBarVal = levelBarVal;
        levelSlider.value = levelBarVal;
        if (levelBarVal >= Constants._upgradeCriteria && !lastLevel)
        {
            levelBarVal = 0;
            Constants._levelBarVal = levelBarVal;
            levelSlider.value = levelBarVal;
            levelNo = levelNo + 1;
            levelUpText.text = "" + levelNo.ToString();
            // Runs before maxValue is reassigned on the next line, so if this call changes
            // Constants._upgradeCriteria, the slider picks up the new value.
            LevelManager.Instance.setGameProgressionValue(levelNo);
            levelSlider.maxValue = Constants._upgradeCriteria;
            ActivateLevelUPPannel();
        }
        // Updated on both paths, so after a level-up it reads "0/criteria".
        SliderCount.text = "" + levelBarVal + "/" + Constants._upgradeCriteria;
    }

    void ActivateLevelUPPannel()
    {
        // Set here and not cleared anywhere in this class.
        Constants._isUiActivate = true;
        WhileOfflineRegen.text = Constants._coinRegenLimitOffline + " SECONDS";
        WhileOnlineRegen.text = Constants._coinRegenLimitOnline + " SECONDS";
        RegenLimitCoin.text = Constants._storageCriteria + " COINS";
        // Reads the clip playing on animator layer 0; indexing [0] requires at least one clip to
        // be active on that layer.
        AnimatorClipInfo[] CurrState = HUDAnim.GetCurrentAnimatorClipInfo(0);
        // Fires the trigger only when the HUD is not already in its hide clip, so a second
        // level-up doesn't queue another hide.
        if (CurrState[0].clip.name != "HUD HIDE")
        {
            HUDAnim.SetTrigger("Deactivate");
        }
        // Called by string name after one second, giving the hide animation time to play; renaming
        // ShowLevelUpPannel requires changing this string.
        Invoke("ShowLevelUpPannel", 1);
    }

    void ShowLevelUpPannel()
    {
        // Levels 2 to 15 each grant a fixed coin amount plus gems equal to the level number, e.g.
        // level 7 gives 100 coins and 7 gems. The label text repeats the amounts by hand, so it
        // must change with them. Any other level grants nothing and leaves BonusCoins showing its
        // previous text.
        if (levelNo == 2)
        {
            CoinManager.Instance.giveBonusCoins(5);
            // Gems are added to Constants first, and the new total is then pushed to GemManager
            // for display.
            Constants._gems = Constants._gems + 2;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "5 Coins & 2 Gems";
            achievementScript.unlockLevel2Achievenment();
        }
        else if (levelNo == 3)
        {
            CoinManager.Instance.giveBonusCoins(10);
            Constants._gems = Constants._gems + 3;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "10 Coins & 3 Gems";
            achievementScript.unlockLevel3Achievenment();
        }
        else if (levelNo == 4)
        {
            CoinManager.Instance.giveBonusCoins(15);
            Constants._gems = Constants._gems + 4;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "15 Coins & 4 Gems";
            achievementScript.unlockLevel4Achievenment();
        }
        else if (levelNo == 5)
        {
            CoinManager.Instance.giveBonusCoins(25);
            Constants._gems = Constants._gems + 5;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "25 Coins & 5 Gems";
            achievementScript.unlockLevel5Achievenment();
        }
        else if (levelNo == 6)
        {
            CoinManager.Instance.giveBonusCoins(50);
            Constants._gems = Constants._gems + 6;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "50 Coins & 6 Gems";
            achievementScript.unlockLevel6Achievenment();
        }
        else if (levelNo == 7)
        {
            CoinManager.Instance.giveBonusCoins(100);
            Constants._gems = Constants._gems + 7;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "100 Coins & 7 Gems";
            achievementScript.unlockLevel7Achievenment();
        }
        else if (levelNo == 8)
        {
            CoinManager.Instance.giveBonusCoins(150);
            Constants._gems = Constants._gems + 8;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "150 Coins & 8 Gems";
            achievementScript.unlockLevel8Achievenment();
        }
        else if (levelNo == 9)
        {
            CoinManager.Instance.giveBonusCoins(250);
            Constants._gems = Constants._gems + 9;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "250 Coins & 9 Gems";
            achievementScript.unlockLevel9Achievenment();
        }
        else if (levelNo == 10)
        {
            CoinManager.Instance.giveBonusCoins(500);
            Constants._gems = Constants._gems + 10;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "500 Coins & 10 Gems";
            achievementScript.unlockLevel10Achievenment();
        }
        else if (levelNo == 11)
        {
            CoinManager.Instance.giveBonusCoins(750);
            Constants._gems = Constants._gems + 11;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "750 Coins & 11 Gems";
            achievementScript.unlockLevel11Achievenment();
        }
        else if (levelNo == 12)
        {
            CoinManager.Instance.giveBonusCoins(1000);
            Constants._gems = Constants._gems + 12;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "1000 Coins & 12 Gems";
            achievementScript.unlockLevel12Achievenment();
        }
        else if (levelNo == 13)
        {
            CoinManager.Instance.giveBonusCoins(1500);
            Constants._gems = Constants._gems + 13;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "1500 Coins & 13 Gems";
            achievementScript.unlockLevel13Achievenment();
        }

        else if (levelNo == 14)
        {
            CoinManager.Instance.giveBonusCoins(2000);
            Constants._gems = Constants._gems + 14;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "2000 Coins & 14 Gems";
            achievementScript.unlockLevel14Achievenment();
        }
        else if (levelNo == 15)
        {
            CoinManager.Instance.giveBonusCoins(5000);
            Constants._gems = Constants._gems + 15;
            GemManager.Instance.UpdateGems(Constants._gems);
            BonusCoins.text = "5000 Coins & 15 Gems";
            achievementScript.unlockLevel15Achievenment();
        }
        // Both objects are shown whichever branch ran, including levels with no bonus.
        starsOnly.SetActive(true);
        LevelUPUI.SetActive(true);
    }

    /// <summary>
    /// Activates the first CoinNo entries of Coins and deactivates the rest; for example, 3 turns
    /// on indices 0 to 2 and turns off 3 to 5. Values outside 0 to 6 match no case and change
    /// nothing.
    /// </summary>
    public void CoinsToThrowAtOnce(int CoinNo)
    {
        switch (CoinNo)
        {
            case 0:
                Coins[0].SetActive(false);
                Coins[1].SetActive(false);
                Coins[2].SetActive(false);
                Coins[3].SetActive(false);
                Coins[4].SetActive(false);
                Coins[5].SetActive(false);
                break;
            case 1:
                Coins[0].SetActive(true);
                Coins[1].SetActive(false);
                Coins[2].SetActive(false);
                Coins[3].SetActive(false);
                Coins[4].SetActive(false);
                Coins[5].SetActive(false);
                break;
            case 2:
                Coins[0].SetActive(true);
                Coins[1].SetActive(true);
                Coins[2].SetActive(false);
                Coins[3].SetActive(false);
                Coins[4].SetActive(false);
                Coins[5].SetActive(false);
                break;
            case 3:
                Coins[0].SetActive(true);
                Coins[1].SetActive(true);
                Coins[2].SetActive(true);
                Coins[3].SetActive(false);
                Coins[4].SetActive(false);
                Coins[5].SetActive(false);
                break;
            case 4:
                Coins[0].SetActive(true);
                Coins[1].SetActive(true);
                Coins[2].SetActive(true);
                Coins[3].SetActive(true);
                Coins[4].SetActive(false);
                Coins[5].SetActive(false);
                break;
            case 5:
                Coins[0].SetActive(true);
                Coins[1].SetActive(true);
                Coins[2].SetActive(true);
                Coins[3].SetActive(true);
                Coins[4].SetActive(true);
                Coins[5].SetActive(false);
                break;
            case 6:
                Coins[0].SetActive(true);
                Coins[1].SetActive(true);
                Coins[2].SetActive(true);
                Coins[3].SetActive(true);
                Coins[4].SetActive(true);
                Coins[5].SetActive(true);
                break;
        }
    }


}
