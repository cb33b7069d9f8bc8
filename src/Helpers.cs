using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class Helpers : MonoBehaviour
{
    public GameObject achievementManagerr;
    private AchievementManager achievementScript;

    public static Helpers _instance;

    /// <summary>
    /// Copies a bundled file into persistent storage. It reads the file through WWW, which can
    /// reach StreamingAssets inside an Android package where File cannot, then writes the text out
    /// and calls fileLoaded. On a WWW error only a log line follows and fileLoaded is never
    /// invoked.
    /// </summary>
    public IEnumerator LoadIntoPersistantDataPathFromLocalPath(string filename, GameManager.FileLoadedIntoPersistant fileLoaded)
    {
        string urlToRead = formatLocalUrlToRead(filename);
        Debug.Log("urlToRead" + urlToRead);
        WWW www = new WWW(urlToRead);
        yield return www;
        if (www.error == null)
        {
            Debug.Log("www.text" + www.text);
            WriteIntoPersistantDataPathFromLocalPath(www.text, filename, fileLoaded);
        }
        else
        {
            Debug.Log("PersistantPathERROR: " + www.error);
        }
    }

    /// <summary>
    /// Checks the same location WriteIntoPersistantDataPath writes to: StreamingAssets in the
    /// editor, persistent data elsewhere.
    /// </summary>
    public bool CheckFileExistance(string filename)
    {
        string urlToWrite;
        if (Application.isEditor)
        {
            urlToWrite = formatLocalUrlToWrite(filename);
        }
        else
        {
            urlToWrite = formatLocalPersistentUrlToWrite(filename);
        }
        bool fileExistance = false;
        if (File.Exists(urlToWrite))
        {
            Debug.Log("~~~~~~~~File Exists : Check File Existance Function~~~~~~~~~" + filename);
            fileExistance = true;
        }
        else
        {
            Debug.Log("~~~~~~~~File Does Not Exists : In Check File Existance Function~~~~~~~~~" + filename);
            fileExistance = false;
        }
        return fileExistance;
    }

    /// <summary>
    /// Always targets persistent data, whatever the platform. An existing file is overwritten with
    /// the exact text, while a new one gets the text plus a line terminator from WriteLine.
    /// fileLoaded runs synchronously once the write returns, and an IO exception skips it.
    /// </summary>
    public void WriteIntoPersistantDataPathFromLocalPath(string dataString, string filename, GameManager.FileLoadedIntoPersistant fileLoaded)
    {
        string urlToWrite = formatLocalPersistentUrlToWrite(filename);
        Debug.Log("urlToWrite" + urlToWrite);
        if (File.Exists(urlToWrite))
        {
            Debug.Log("~~~~File Exists~~~~" + filename);
            File.WriteAllText(urlToWrite, dataString); // to overwright the file
        }
        else
        {
            Debug.Log("~~~~File Does Not Exists~~~~" + filename);
            var sr = File.CreateText(urlToWrite);
            sr.WriteLine(dataString);
            sr.Close();
        }
        fileLoaded(filename);
    }

    /// <summary>
    /// Same write without a callback, except that in the editor it targets StreamingAssets,
    /// matching where formatLocalPersistentUrlToRead reads in the editor.
    /// </summary>
    public void WriteIntoPersistantDataPath(string dataString, string filename)
    {
        string urlToWrite;
        if (Application.isEditor)
        {
            urlToWrite = formatLocalUrlToWrite(filename);
        }
        else
        {
            urlToWrite = formatLocalPersistentUrlToWrite(filename);
        }

        if (File.Exists(urlToWrite))
        {
            Debug.Log("~~~~File Exists~~~~" + filename);
            File.WriteAllText(urlToWrite, dataString); // to overwright the file
        }
        else
        {
            Debug.Log("~~~~File Does Not Exists~~~~" + filename);
            var sr = File.CreateText(urlToWrite);
            sr.WriteLine(dataString);
            sr.Close();
        }

    }

    public delegate void LoadFileDelegate(bool isError, string fileContent);

    /// <summary>
    /// Reads a file through WWW and reports through fileDelegate; isLocalPath picks the bundled
    /// StreamingAssets copy, otherwise the persistent one is read. On error the delegate receives
    /// true and an empty string, so callers must check the flag rather than the text.
    /// </summary>
    public IEnumerator LoadFromFile(string fileName, bool isLocalPath, LoadFileDelegate fileDelegate)
    {
        string filePath = string.Empty;
        if (isLocalPath)
        {
            filePath = formatLocalUrlToRead(fileName);
        }
        else
        {
            filePath = formatLocalPersistentUrlToRead(fileName);
        }

        WWW www = new WWW(filePath);
        yield return www;
        if (www.error == null)
        {
            Debug.Log("JSON -->>" + www.text);
            fileDelegate(false, www.text);
        }
        else
        {
            Debug.Log("filePathError: " + www.error);
            fileDelegate(true, string.Empty);
        }
        yield return null;
    }

    /// <summary>
    /// Finds an existing Helpers in the scene or creates one; a newly created one has none of its
    /// inspector references set.
    /// </summary>
    public static Helpers Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Helpers>();

                if (_instance == null)
                {
                    _instance = new GameObject("Helpers").AddComponent<Helpers>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns a plain filesystem path for File APIs, for example persistentDataPath +
    /// "/CoinPositions.txt"; every platform branch builds the same value.
    /// </summary>
    public static string formatLocalPersistentUrlToWrite(string filename)
    {
        string urlToFormat;
        if (Application.platform == RuntimePlatform.Android)
        {
            urlToFormat = Application.persistentDataPath + "/" + filename;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            urlToFormat = Application.persistentDataPath + "/" + filename;
        }
        else
        {
            urlToFormat = Application.persistentDataPath + "/" + filename;
        }
        return urlToFormat;
    }

    public static string formatLocalPersistentUrlToRead(string filename)
    {
        string urlToFormat;
        if (Application.platform == RuntimePlatform.Android)
        {
            urlToFormat = "file://" + Application.persistentDataPath + "/" + filename;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            urlToFormat = "file://" + Application.persistentDataPath + "/" + filename;
        }
        else if (Application.isEditor)
        {
            // The editor writes the state into StreamingAssets, so it reads it back from there.
            urlToFormat = "file://" + Application.streamingAssetsPath + "/" + filename;
        }
        else
        {
            urlToFormat = "file://" + Application.persistentDataPath + "/" + filename;
        }
        Debug.Log("formatLocalPersistentUrlToRead==" + urlToFormat);
        return urlToFormat;
    }

    public static string formatLocalUrlToRead(string filename)
    {
        string urlToFormat;
        if (Application.platform == RuntimePlatform.Android)
        {
            urlToFormat = "jar:file://" + Application.dataPath + "!/assets/" + filename;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            urlToFormat = "file://" + Application.streamingAssetsPath + "/" + filename;
        }
        else
        {
            urlToFormat = "file://" + Application.streamingAssetsPath + "/" + filename;
        }

        return urlToFormat;
    }

    public static string formatLocalUrlToWrite(string filename)
    {
        string urlToFormat;
        if (Application.platform == RuntimePlatform.Android)
        {
            urlToFormat = "jar:file://" + Application.dataPath + "!/assets/" + filename;
        }
        else
        {
            urlToFormat = Application.streamingAssetsPath + "/" + filename;
        }

        return urlToFormat;
    }

    /// <summary>
    /// Caches the animators used by PerformOperations and Update. All five banner objects and
    /// achievementManagerr must be assigned, and PerformOperations must not run before this.
    /// </summary>
    void Start()
    {
        achievementScript = achievementManagerr.GetComponent<AchievementManager>();
        DoubleCoinAnim = DoubleCoin.GetComponent<Animator>();
        TrippleCoinAnim = TrippleCoin.GetComponent<Animator>();
        GiantCoinAnim = GiantCoin.GetComponent<Animator>();
        SpecialCoinAnim = SpecialCoin.GetComponent<Animator>();
        PrizeCollectedAnim = PrizeCollected.GetComponent<Animator>();
    }

    #region Powerupcode
    /// <summary>
    /// Runs once per collected item. Id 2 and ids 3 to 8 first show their banner. The trigger fires
    /// only when layer 0 is not already playing that clip, so repeated pickups do not restart it;
    /// layer 0 must have a clip or the [0] index throws. Then actionId picks the effect: 1 for
    /// coins, 2 for prizes, and any other value does nothing more.
    /// </summary>
    public void PerformOperations(Item currentItem)
    {
        if (currentItem.id == 2)
        {
            var animInfo = GiantCoinAnim.GetCurrentAnimatorClipInfo(0);
            if (animInfo[0].clip.name != "GiantCoin")
            {
                GiantCoinAnim.SetTrigger("Show");
            }
        }
        else if (currentItem.id >= 3 && currentItem.id <= 8)
        {
            var animInfo = SpecialCoinAnim.GetCurrentAnimatorClipInfo(0);
            if (animInfo[0].clip.name != "SpecialCoin")
            {
                SpecialCoinAnim.SetTrigger("Show");
            }
        }

        if (currentItem.actionId == 1)
        {
            // Each coin id maps to a value added to coins, to level progress and to the power-up
            // window. Ids 1 and 3 give 1, id 4 gives 2, id 5 gives 4, id 6 gives 6, id 7 gives 8,
            // id 8 gives 10 and id 2, the giant coin, gives 5. Only id 1 unlocks the first-coin
            // achievement.
            switch (currentItem.id)
            {
                case 1:
                    CoinManager.Instance.UpdateCoins(1);
                    LevelUpManager.Instance.levelValue(1);
                    CheckSpecialCoin(1);
                    achievementScript.unlockFirstCoinCollectAchievenment();
                    break;
                case 2:
                    CoinManager.Instance.UpdateCoins(5);
                    LevelUpManager.Instance.levelValue(5);
                    CheckSpecialCoin(5);
                    break;
                case 3:
                    CoinManager.Instance.UpdateCoins(1);
                    LevelUpManager.Instance.levelValue(1);
                    CheckSpecialCoin(1);
                    break;
                case 4:
                    CoinManager.Instance.UpdateCoins(2);
                    LevelUpManager.Instance.levelValue(2);
                    CheckSpecialCoin(2);
                    break;
                case 5:
                    CoinManager.Instance.UpdateCoins(4);
                    LevelUpManager.Instance.levelValue(4);
                    CheckSpecialCoin(4);
                    break;
                case 6:
                    CoinManager.Instance.UpdateCoins(6);
                    LevelUpManager.Instance.levelValue(6);
                    CheckSpecialCoin(6);
                    break;
                case 7:
                    CoinManager.Instance.UpdateCoins(8);
                    LevelUpManager.Instance.levelValue(8);
                    CheckSpecialCoin(8);
                    break;
                case 8:
                    CoinManager.Instance.UpdateCoins(10);
                    LevelUpManager.Instance.levelValue(10);
                    CheckSpecialCoin(10);
                    break;
            }

        }
        else if (currentItem.actionId == 2)
        {
            // Each prize id increments its own counter in Constants, saves it under "Prize" plus
            // the id (for example "Prize12"), and unlocks the achievement for its group. Ids
            // outside 9 to 26 only show the banner.
            PrizeCollectedAnim.SetTrigger("Show");
            switch (currentItem.id)
            {
                case 9:
                    Constants._prize9 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize9);
                    achievementScript.unlockHeroesAchievenment();
                    break;
                case 10:
                    Constants._prize10 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize10);
                    achievementScript.unlockCreaturesAchievenment();
                    break;
                case 11:
                    Constants._prize11 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize11);
                    achievementScript.unlockHeroesAchievenment();
                    break;
                case 12:
                    Constants._prize12 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize12);
                    achievementScript.unlockVilansAchievenment();
                    break;
                case 13:
                    Constants._prize13 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize13);
                    achievementScript.unlockVilansAchievenment();
                    break;
                case 14:
                    Constants._prize14 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize14);
                    achievementScript.unlockChristmasAchievenment();
                    break;
                case 15:
                    Constants._prize15 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize15);
                    achievementScript.unlockMonstersAchievenment();
                    break;
                case 16:
                    Constants._prize16 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize16);
                    achievementScript.unlockVilansAchievenment();
                    break;
                case 17:
                    Constants._prize17 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize17);
                    achievementScript.unlockCreaturesAchievenment();
                    break;
                case 18:
                    Constants._prize18 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize18);
                    achievementScript.unlockHeroesAchievenment();
                    break;
                case 19:
                    Constants._prize19 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize19);
                    achievementScript.unlockChristmasAchievenment();
                    break;
                case 20:
                    Constants._prize20 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize20);
                    achievementScript.unlockCreaturesAchievenment();
                    break;
                case 21:
                    Constants._prize21 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize21);
                    achievementScript.unlockCreaturesAchievenment();
                    break;
                case 22:
                    Constants._prize22 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize22);
                    achievementScript.unlockChristmasAchievenment();
                    break;
                case 23:
                    Constants._prize23 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize23);
                    achievementScript.unlockMonstersAchievenment();
                    break;
                case 24:
                    Constants._prize24 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize24);
                    achievementScript.unlockMonstersAchievenment();
                    break;
                case 25:
                    Constants._prize25 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize25);
                    achievementScript.unlockZombieAchievenment();
                    break;
                case 26:
                    Constants._prize26 += 1;
                    PlayerPrefs.SetInt("Prize" + currentItem.id, Constants._prize26);
                    achievementScript.unlockZombieAchievenment();
                    break;
            }
        }
    }
    /// <summary>
    /// Adds the coin's value, not a count of pickups, and opens the window. The timer is not reset
    /// here, so the window runs three seconds from the first pickup after it last closed.
    /// </summary>
    void CheckSpecialCoin(int _coinCount)
    {
        coinCount += _coinCount;
        pwrUpChk = true;
    }

    /// <summary>
    /// Window state shared by CheckSpecialCoin and Update: whether the window is open and the value
    /// summed within it.
    /// </summary>
    bool pwrUpChk = false;
    int coinCount = 0;


    public GameObject DoubleCoin;
    public GameObject TrippleCoin;
    public GameObject GiantCoin;
    public GameObject SpecialCoin;
    public GameObject PrizeCollected;

    Animator DoubleCoinAnim;
    Animator TrippleCoinAnim;
    Animator GiantCoinAnim;
    Animator SpecialCoinAnim;
    Animator PrizeCollectedAnim;

    /// <summary>
    /// Seconds left in the window; set back to 3 whenever the window closes.
    /// </summary>
    float PwrUpTimer = 3f;

    /// <summary>
    /// Lets at most one double or triple banner show per window.
    /// </summary>
    bool playDoubleTripleTextAnim = true;

    /// <summary>
    /// While the window is open, this counts down, and when time runs out it closes the window
    /// without a reward. Before then the running sum decides the outcome. Exactly 2 shows the
    /// double banner and exactly 3 the triple banner, but only the first of these reached in a
    /// window. A sum of 4 or more spawns a special coin. Exactly 3 spawns a giant coin if the
    /// giant-coin flag is set, and clearing that flag blocks further giant coins until GameManager
    /// sets it 15 seconds after one is destroyed.
    /// </summary>
    void Update()
    {
        if (pwrUpChk)
        {
            PwrUpTimer -= Time.deltaTime;
            if (PwrUpTimer <= 0f)
            {
                pwrUpChk = false;
                PwrUpTimer = 3f;
                coinCount = 0;
                playDoubleTripleTextAnim = true;
            }
            if (PwrUpTimer > 0f && PwrUpTimer <= 3f)
            {
                if (coinCount == 3 && playDoubleTripleTextAnim)
                {
                    playDoubleTripleTextAnim = false;
                    var animInfo = TrippleCoinAnim.GetCurrentAnimatorClipInfo(0);
                    if (animInfo[0].clip.name != "TrippleCoin")
                    {
                        TrippleCoinAnim.SetTrigger("Show");
                    }
                }
                else if (coinCount == 2 && playDoubleTripleTextAnim)
                {
                    playDoubleTripleTextAnim = false;
                    var animInfo = DoubleCoinAnim.GetCurrentAnimatorClipInfo(0);
                    if (animInfo[0].clip.name != "DoubleCoin")
                    {
                        DoubleCoinAnim.SetTrigger("Show");
                    }
                }
                // Example: coins worth 1 then 1 make 2 and show the double banner, and a third
                // worth 1 makes 3, showing no triple banner but possibly a giant coin. A single
                // 5-point giant coin gives 5 and spawns a special coin at once.
                if (coinCount >= 4)
                {
                    GameManager.Instance.SpecialCoinSpawner();
                    pwrUpChk = false;
                    coinCount = 0;
                    PwrUpTimer = 3f;
                    playDoubleTripleTextAnim = true;
                }
                else if (coinCount == 3 && Constants._isGiantCoinDestroyed)
                {
                    Constants._isGiantCoinDestroyed = false;
                    GameManager.Instance.BigCoinSpawner();
                    pwrUpChk = false;
                    coinCount = 0;
                    PwrUpTimer = 3f;
                    playDoubleTripleTextAnim = true;
                }
            }
        }
    }

    #endregion
}
