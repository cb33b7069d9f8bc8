/*
 * Spawns coins, giant coins, special coins and prizes from allItemsList, and scores whatever
 * enters this object's trigger. Start either copies the bundled CoinPositions.txt into persistent
 * storage on a device's first run or asks GameStateManager directly. Either way, GameStateLoaded
 * then places a coin at each saved "1" position and a prize at each "2" position. Coins use item
 * index 0, giant coins index 1 and special coins indices 2 to 7, while prizes rotate from index 8
 * with the current index kept in PlayerPrefs. Each spawned piece is tagged with its item id, which
 * OnTriggerEnter parses to find the item it hands to Helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class GameManager : MonoBehaviour
{

    public List<Item> allItemsList;
    private GameState _gameState;

    public static GameManager _instance;
    List<_mPosition> coinPositions;
    List<_mPosition> prizePositions;

    public delegate void GameStateReadDelegate(GameState _gameState);
    public GameStateManager _gsManager;

    /// <summary>
    /// Needs both the "1" and "2" keys; prizes spawn in list order, and each one advances
    /// tempCount.
    /// </summary>
    public void GameStateLoaded(GameState _gs)
    {
        coinPositions = _gs.coinPositionsDictionary["1"];

        foreach (_mPosition p in coinPositions)
        {
            CoinSpawner(new Vector3(p.x,p.y,p.z));
        }

        prizePositions = _gs.coinPositionsDictionary["2"];
        foreach (_mPosition p in prizePositions)
        {
            RandomSpecialItemSpawner(new Vector3(p.x, p.y, p.z));
        }
    }
    /// <summary>
    /// Lazy lookup: the cached field first, then any GameManager in the scene, and only if none
    /// exists a new GameObject carrying one.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();

                if (_instance == null)
                {
                    _instance = new GameObject("GameManager").AddComponent<GameManager>();
                }
            }
            return _instance;
        }
    }

    public int tempCount = 8;

    void Start()
    {
        tempCount = PlayerPrefs.GetInt("currentPrizeSpawnNo", tempCount);
        // 0 is also what PlayerPrefs returns when the key is unset, so on a device's first run the
        // bundled file is copied first; the editor always reads directly.
        if (PlayerPrefs.GetInt("IsGamePlayedFirstTime") == 0 && !Application.isEditor)
        {
            StartCoroutine(Helpers.Instance.LoadIntoPersistantDataPathFromLocalPath("CoinPositions.txt", OnFileWritten));
        }
        else
        {
            _gsManager.GetGameState(GameStateLoaded);
        }
        // After two seconds, if no object tagged Prize exists, one prize spawns at a fixed point.
        Invoke("CheckIfPrizeIsInstantiated", 2);
    }

    void CheckIfPrizeIsInstantiated()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("Prize");
        if (obj == null)
        {
            RandomSpecialItemSpawner();
        }
    }

    public delegate void FileLoadedIntoPersistant(string fileName);

    public void OnFileWritten(string name)
    {
        // Set before loading so that later launches take the direct-load branch in Start.
        PlayerPrefs.SetInt("IsGamePlayedFirstTime", 1);
        _gsManager.GetGameState(GameStateLoaded);
    }

    public GameObject LoadFromResources(string path)
    {
        return Resources.Load(path) as GameObject;
    }

    public void RandomSpecialItemSpawner(Vector3 point)
    {
        var currentPrize = allItemsList[tempCount];

        var itemObj = InstantiateObject(LoadFromResources("SpecialItems/" + currentPrize.name), point, Quaternion.Euler(0, 180, 0));
        itemObj.tag = currentPrize.id.ToString();

        // The stored value is the index just spawned, not the next one, so a later Start begins at
        // this same prize. Example with 12 items: spawning index 11 raises tempCount to 12, which
        // equals Count, so it returns to 8 and 8 is stored.
        PlayerPrefs.SetInt("currentPrizeSpawnNo", tempCount);
        tempCount++;
        if (tempCount == allItemsList.Count)
        {
            tempCount = 8;
            PlayerPrefs.SetInt("currentPrizeSpawnNo", tempCount);
        }
        
    }

    public void RandomSpecialItemSpawner()
    {
        var currentPrize = allItemsList[tempCount];
        
            var itemObj = InstantiateObject(LoadFromResources("SpecialItems/" + currentPrize.name), new Vector3(0, 8f, -8.13f), Quaternion.Euler(0, 180, 0));
            itemObj.tag = currentPrize.id.ToString();

            PlayerPrefs.SetInt("currentPrizeSpawnNo", tempCount);
            tempCount++;
            if (tempCount == allItemsList.Count)
            {
                tempCount = 8;
                PlayerPrefs.SetInt("currentPrizeSpawnNo", tempCount);
            }
        
    }

    public void CoinSpawner(Vector3 point)
    {
        var item = allItemsList[0];
        var itemObj = InstantiateObject(LoadFromResources("Coin/" + item.name), point, Quaternion.identity);
        // The id tag goes on the first child; OnTriggerEnter reads the collider's tag and destroys
        // that object's parent.
        itemObj.transform.GetChild(0).tag = item.id.ToString();
    }

    public void BigCoinSpawner()
    {
        var item = allItemsList[1];
        var itemObj = InstantiateObject(LoadFromResources("GiantCoin/" + item.name), new Vector3(0, 8f, -6f), Quaternion.Euler(80, 0, 0));
        itemObj.tag = item.id.ToString();
    }

    public void SpecialCoinSpawner()
    {
        // Integer Random.Range excludes its upper bound, so the index is 2 to 7.
        var rndNum = UnityEngine.Random.Range(2, 8);
        var item = allItemsList[(rndNum)];
        var itemObj = InstantiateObject(LoadFromResources("SpecialCoin/" + item.name), new Vector3(0, 8f, -8), Quaternion.identity);
        itemObj.tag = item.id.ToString();
    }

    public GameObject InstantiateObject(GameObject itemObject, Vector3 position = new Vector3(), Quaternion rotation = new Quaternion())
    {
        return Instantiate(itemObject, position, rotation) as GameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        // Every object entering the trigger must have a numeric tag, or Convert.ToInt32 throws.
        var id = Convert.ToInt32(other.tag);
        var item = allItemsList.Find(x => x.id == id);
        Helpers.Instance.PerformOperations(item);
        // Character pieces are frozen and parked at a fixed point rather than destroyed, and the
        // PriceSpawner flag is set.
        if (other.gameObject.GetComponent<CharacterAnimManager>() != null)
        {
            PriceSpawner.InstantiatePize = true;
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            other.gameObject.GetComponent<Rigidbody>().useGravity = false;
            other.gameObject.transform.position = new Vector3(0f, -5.37f, -13.18f);
        }
        else
        {
            // A giant coin (tag "2") re-arms Helpers' giant-coin spawn 15 seconds later through
            // GiantCoinnDestroyed.
            if(other.gameObject.CompareTag("2"))
            {
                Invoke("GiantCoinnDestroyed", 15);
            }
            Destroy(other.gameObject.transform.parent.gameObject);
        }
    }


    void GiantCoinnDestroyed()
    {
        Constants._isGiantCoinDestroyed = true;
    }

    void Update()
    {

    }
}
