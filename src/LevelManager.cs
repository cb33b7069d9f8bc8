/*
 * Loads saved progress from PlayerPrefs into the static Constants fields when the object wakes,
 * and seeds defaults on a first run. It first picks the GameProgression entry that matches the
 * stored level number and copies its regen, storage and upgrade values. It then loads coins, gems,
 * the level bar and the prize counters. Last, it credits coins earned while away, using the regen
 * rate and storage cap it just loaded. setGameProgressionValue later changes level by saving the
 * new number and copying the same level values again, and Instance returns the LevelManager
 * already in the scene or creates one on a new GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Entries are matched by levelNo, and List.Find returns null when none matches; Awake and
    /// setGameProgressionValue then read fields from that result, so every saved level number needs
    /// a matching entry.
    /// </summary>
    public List<GameProgression> allLevelList;
    GameProgression currentLevel;

    public static LevelManager _instance;

    /// <summary>
    /// The reference is looked up lazily: the first access searches the scene, and only if none is
    /// found adds the component to a new GameObject named LevelManager; later accesses reuse the
    /// cached reference.
    /// </summary>
    public static LevelManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelManager>();
                if (_instance == null)
                {
                    var go = new GameObject("LevelManager");
                    _instance = go.AddComponent<LevelManager>();
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        
        // A missing LevelNo key marks a first launch: level 1 is saved and selected, and
        // _showCoinGained is set false, while any later launch sets it true.
        if (!PlayerPrefs.HasKey("LevelNo"))
        {
            PlayerPrefs.SetInt("LevelNo", 1);
            int lvlNo = 1;
            currentLevel = allLevelList.Find(x => (x.levelNo == lvlNo));
            Constants._showCoinGained = false;
        }
        else
        {
            int lvlNo = PlayerPrefs.GetInt("LevelNo");
            currentLevel = allLevelList.Find(x => (x.levelNo == lvlNo));
            Constants._showCoinGained = true;
        }

        // These must be set before the coin code below, which divides by this level's offline
        // regen value and caps the balance at its storage value.
        Constants._coinRegenLimitOffline = currentLevel.coinRegenOffline;
        Constants._coinRegenLimitOnline = currentLevel.coinRegenOnline;
        Constants._levelNo = currentLevel.levelNo;
        Constants._storageCriteria = currentLevel.storageCriteria;
        Constants._upgradeCriteria = currentLevel.upgradeCriteria;

        // The coins key decides whether the whole economy is seeded; both branches end with the
        // same Constants fields filled from PlayerPrefs.
        if (!PlayerPrefs.HasKey("coins"))
        {
            // The starting balance is 30 coins, 10 gems and an empty level bar; the values are
            // written first and then read back, so Constants matches what is stored.
            PlayerPrefs.SetInt("coins", 30);
            PlayerPrefs.SetInt("levelBarVal", 0);
            PlayerPrefs.SetInt("gems", 10);
            Constants._coinCount = PlayerPrefs.GetInt("coins");
            Constants._levelBarVal = PlayerPrefs.GetInt("levelBarVal");
            Constants._gems = PlayerPrefs.GetInt("gems");


            //Prize
            PlayerPrefs.SetInt("showAds", 1);
            PlayerPrefs.SetInt("totalCoinsCollected", 0);
            PlayerPrefs.SetInt("Prize9", 0);
            PlayerPrefs.SetInt("Prize10", 0);
            PlayerPrefs.SetInt("Prize11", 0);
            PlayerPrefs.SetInt("Prize12", 0);
            PlayerPrefs.SetInt("Prize13", 0);
            PlayerPrefs.SetInt("Prize14", 0);
            PlayerPrefs.SetInt("Prize15", 0);
            PlayerPrefs.SetInt("Prize16", 0);
            PlayerPrefs.SetInt("Prize17", 0);
            PlayerPrefs.SetInt("Prize18", 0);
            PlayerPrefs.SetInt("Prize19", 0);
            PlayerPrefs.SetInt("Prize20", 0);
            PlayerPrefs.SetInt("Prize21", 0);
            PlayerPrefs.SetInt("Prize22", 0);
            PlayerPrefs.SetInt("Prize23", 0);
            PlayerPrefs.SetInt("Prize24", 0);
            PlayerPrefs.SetInt("Prize25", 0);
            PlayerPrefs.SetInt("Prize26", 0);
            PlayerPrefs.SetInt("IsGamePlayedFirstTime", 0);
            


            // This key is written on a first run only and is not read anywhere in this class.
            PlayerPrefs.SetInt("currentPrizeSpawnNo", 8);





            Constants._totalCoinCollectedTillNow = PlayerPrefs.GetInt("totalCoinsCollected");
            Constants._prize9 = PlayerPrefs.GetInt("Prize9");
            Constants._prize10 = PlayerPrefs.GetInt("Prize10");
            Constants._prize11 = PlayerPrefs.GetInt("Prize11");
            Constants._prize12 = PlayerPrefs.GetInt("Prize12");
            Constants._prize13 = PlayerPrefs.GetInt("Prize13");
            Constants._prize14 = PlayerPrefs.GetInt("Prize14");
            Constants._prize15 = PlayerPrefs.GetInt("Prize15");
            Constants._prize16 = PlayerPrefs.GetInt("Prize16");
            Constants._prize17 = PlayerPrefs.GetInt("Prize17");
            Constants._prize18 = PlayerPrefs.GetInt("Prize18");
            Constants._prize19 = PlayerPrefs.GetInt("Prize19");
            Constants._prize20 = PlayerPrefs.GetInt("Prize20");
            Constants._prize21 = PlayerPrefs.GetInt("Prize21");
            Constants._prize22 = PlayerPrefs.GetInt("Prize22");
            Constants._prize23 = PlayerPrefs.GetInt("Prize23");
            Constants._prize24 = PlayerPrefs.GetInt("Prize24");
            Constants._prize25 = PlayerPrefs.GetInt("Prize25");
            Constants._prize26 = PlayerPrefs.GetInt("Prize26");
        }
        else
        {
            Constants._coinCount = PlayerPrefs.GetInt("coins");
            Constants._levelBarVal = PlayerPrefs.GetInt("levelBarVal");
            Constants._gems = PlayerPrefs.GetInt("gems");



            //Prize
            Constants._totalCoinCollectedTillNow = PlayerPrefs.GetInt("totalCoinsCollected");
            Constants._prize9 = PlayerPrefs.GetInt("Prize9");
            Constants._prize10 = PlayerPrefs.GetInt("Prize10");
            Constants._prize11 = PlayerPrefs.GetInt("Prize11");
            Constants._prize12 = PlayerPrefs.GetInt("Prize12");
            Constants._prize13 = PlayerPrefs.GetInt("Prize13");
            Constants._prize14 = PlayerPrefs.GetInt("Prize14");
            Constants._prize15 = PlayerPrefs.GetInt("Prize15");
            Constants._prize16 = PlayerPrefs.GetInt("Prize16");
            Constants._prize17 = PlayerPrefs.GetInt("Prize17");
            Constants._prize18 = PlayerPrefs.GetInt("Prize18");
            Constants._prize19 = PlayerPrefs.GetInt("Prize19");
            Constants._prize20 = PlayerPrefs.GetInt("Prize20");
            Constants._prize21 = PlayerPrefs.GetInt("Prize21");
            Constants._prize22 = PlayerPrefs.GetInt("Prize22");
            Constants._prize23 = PlayerPrefs.GetInt("Prize23");
            Constants._prize24 = PlayerPrefs.GetInt("Prize24");
            Constants._prize25 = PlayerPrefs.GetInt("Prize25");
            Constants._prize26 = PlayerPrefs.GetInt("Prize26");
        }

        //offline coins
        if (PlayerPrefs.HasKey("DateTimeNow"))
        {
            // The timestamp is stored as the decimal text of DateTime.ToBinary, so it is parsed to
            // a long and rebuilt with FromBinary before it is subtracted from the local Now.
            var x = System.Convert.ToInt64(PlayerPrefs.GetString("DateTimeNow"));
            System.DateTime _lastSavedDateTime = System.DateTime.FromBinary(x);
            System.DateTime _newDateTime = System.DateTime.Now;
            double _totalSecondDiff = (_newDateTime - _lastSavedDateTime).TotalSeconds;

            // Whole seconds away divided by seconds per coin, rounded; for example 600 s at 30 s
            // per coin gives 20 coins.
            int offlineCoins = System.Convert.ToInt32(_totalSecondDiff / Constants._coinRegenLimitOffline);
            Constants._offlineCoinsCount = offlineCoins;
        }
        else
        {
            // With no saved time there is nothing to credit; saving the current time gives the
            // next launch a starting point, and _offlineCoinsCount keeps whatever value it already
            // had.
            PlayerPrefs.SetString("DateTimeNow", System.DateTime.Now.ToBinary().ToString());
        }

        // Offline coins are added in full only while the total stays under the storage limit.
        if ((Constants._coinCount + Constants._offlineCoinsCount) < Constants._storageCriteria)
        {
            Constants._coinCount = Constants._coinCount + Constants._offlineCoinsCount;
        }
        else
        {
            // Otherwise the balance fills up to the limit, and the offline count becomes what was
            // gained; for example 40 coins with a limit of 50 gives 50 and 10. A balance already
            // past the limit stays as it is and gains 0.
            int tempCount = Constants._coinCount;
            Constants._coinCount = System.Math.Max(Constants._coinCount, Constants._storageCriteria);
            Constants._offlineCoinsCount = Constants._coinCount - tempCount;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }

    /// <summary>
    /// Saves the new level and refreshes the same five level fields that Awake sets, but leaves the
    /// coins and the offline credit as they are.
    /// </summary>
    public void setGameProgressionValue(int _levelNo)
    {
        PlayerPrefs.SetInt("LevelNo", _levelNo);
        currentLevel = allLevelList.Find(x => (x.levelNo == _levelNo));
        Constants._coinRegenLimitOffline = currentLevel.coinRegenOffline;
        Constants._coinRegenLimitOnline = currentLevel.coinRegenOnline;
        Constants._levelNo = currentLevel.levelNo;
        Constants._storageCriteria = currentLevel.storageCriteria;
        Constants._upgradeCriteria = currentLevel.upgradeCriteria;
    }
}
