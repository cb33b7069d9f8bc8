/*
 * Reads and writes the saved layout of coins and prizes as JSON shaped
 * {"GameState":{"1":[{x,y,z},...],"2":[...]}}, with key "1" for coins and "2" for prizes.
 * GetGameState starts a coroutine that fetches CoinPositions.txt through a file URL and parses it
 * with MiniJSON. It then passes a GameState holding lists of _mPosition to the caller's delegate.
 * The writing side snapshots the scene by tag, builds the same two-key structure and stores it
 * through Helpers, so a later read restores those positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System.IO;

public class GameStateManager : MonoBehaviour
{
    private GameState gameState = new GameState();

    void Start()
    {
    }

    /// <summary>
    /// The delegate runs later, once the coroutine's read finishes, not during this call.
    /// </summary>
    public void GetGameState(GameManager.GameStateReadDelegate gStateDel)
    {
        StartCoroutine(ReadGameState(gStateDel));
    }
    public IEnumerator ReadGameState(GameManager.GameStateReadDelegate gStateDel)
    {
        string filePath = Helpers.formatLocalPersistentUrlToRead("CoinPositions.txt");
		WWW readData = new WWW(filePath);
		
		yield return readData;
		
		// On a read error only a log line is written and the delegate is never called, so nothing
		// is spawned from the file.
		if (readData.error == null)
		{
			LoadGameStateJson(readData.text, gStateDel);
		}
        else
		{
	  		Debug.Log("ERROR: "+ readData.error);
		} 		
		yield return null;
    }

    public void LoadGameStateJson(string fileText, GameManager.GameStateReadDelegate gStateDel)
    {
        // A root that is not an object, or a missing "GameState" entry, leaves a null here and the
        // next lookup throws.
        var dict = Json.Deserialize(fileText) as IDictionary;
        var gDict = dict["GameState"] as IDictionary;
        var coinList = gDict["1"] as IList;
        var prizeList = gDict["2"] as IList;

        gameState.coinPositionsDictionary = LoadAllCoinPositions(gDict);
        // The same GameState field is reused across reads, so each call replaces its dictionary
        // before handing it out.
        gStateDel(gameState);
    }

    public Dictionary<string, List<_mPosition>> LoadAllCoinPositions(IDictionary gameStateDict)
    {
        var coinPositionsList = gameStateDict["1"] as IList;
        var prizePositionsList = gameStateDict["2"] as IList;

        _mPosition tempMPosition = new _mPosition();

        Dictionary<string, List<_mPosition>> _coinDictType = new Dictionary<string, List<_mPosition>>();

        List<_mPosition> _coinList = new List<_mPosition>();

        foreach (IDictionary p in coinPositionsList)
        {
            tempMPosition.x = (float)Convert.ToDouble(p["x"]);
            tempMPosition.y = (float)Convert.ToDouble(p["y"]);
            tempMPosition.z = (float)Convert.ToDouble(p["z"]);
            _coinList.Add(tempMPosition);
            tempMPosition = null;
            tempMPosition = new _mPosition();
        }

        _coinDictType.Add("1", _coinList);

        _coinList = null;
        _coinList = new List<_mPosition>();

        foreach (IDictionary p in prizePositionsList)
        {
            tempMPosition.x = (float)Convert.ToDouble(p["x"]);
            tempMPosition.y = (float)Convert.ToDouble(p["y"]);
            tempMPosition.z = (float)Convert.ToDouble(p["z"]);
            _coinList.Add(tempMPosition);
            tempMPosition = null;
            tempMPosition = new _mPosition();
        }

        _coinDictType.Add("2", _coinList);

        return _coinDictType;
    }

    public Dictionary<string, List<_mPosition>> LoadAllPrizePostion(IList positionsList)
    {
        _mPosition tempMPosition = new _mPosition();

        Dictionary<string, List<_mPosition>> _coinDictType = new Dictionary<string, List<_mPosition>>();

        List<_mPosition> _coinList = new List<_mPosition>();

        _coinDictType.Add("2", _coinList);

        return _coinDictType;
    }

    public Dictionary<string, List<Dictionary<string, float>>> GetAllCoinPositions()
    {

        Dictionary<string, List<Dictionary<string, float>>> coinPositionsDictionary 
            = new Dictionary<string, List<Dictionary<string, float>>>();
        List<Dictionary<string, float>> coinPositions = new List<Dictionary<string, float>>();

        // Coins are found by their id tag "1" and their own position is recorded.
        var coins = GameObject.FindGameObjectsWithTag("1");
        GameObject[] prizes = GameObject.FindGameObjectsWithTag("Prize");

        _mPosition coinPosition = new _mPosition();
        foreach (var item in coins)
        {
            coinPosition.x = item.transform.position.x;
            coinPosition.y = item.transform.position.y;
            coinPosition.z = item.transform.position.z;
            coinPositions.Add(coinPosition.ToDictionary());
        }
        coinPositionsDictionary.Add("1", coinPositions);

        coinPositions = null;
        coinPositions = new List<Dictionary<string, float>>();

        // Prizes are found by the "Prize" tag, and the parent's position is recorded rather than
        // the tagged object's own.
        foreach (var item in prizes)
        {
            coinPosition.x = item.transform.parent.transform.position.x;
            coinPosition.y = item.transform.parent.transform.position.y;
            coinPosition.z = item.transform.parent.transform.position.z;
            coinPositions.Add(coinPosition.ToDictionary());
        }
        coinPositionsDictionary.Add("2", coinPositions);

        return coinPositionsDictionary;
    }

    /// <summary>
    /// Builds only the "2" prize list, in the same shape GetAllCoinPositions produces for that key.
    /// </summary>
    public Dictionary<string, List<Dictionary<string, float>>> GetAllPrizePositions()
    {

        Dictionary<string, List<Dictionary<string, float>>> coinPositionsDictionary
            = new Dictionary<string, List<Dictionary<string, float>>>();
        List<Dictionary<string, float>> coinPositions = new List<Dictionary<string, float>>();


        GameObject[] prizes = GameObject.FindGameObjectsWithTag("Prize");

        _mPosition coinPosition = new _mPosition();

        foreach (var item in prizes)
        {
            coinPosition.x = item.transform.parent.transform.position.x;
            coinPosition.y = item.transform.parent.transform.position.y;
            coinPosition.z = item.transform.parent.transform.position.z;
            coinPositions.Add(coinPosition.ToDictionary());
        }
        coinPositionsDictionary.Add("2", coinPositions);


        return coinPositionsDictionary;
    }


    public void WriteGameStateJson()
    {
        Debug.Log("Writing File");
        // Wraps the snapshot under "GameState" so the file matches what LoadGameStateJson expects.
        // In the editor Helpers writes it to StreamingAssets, and elsewhere to persistent data.
        string json = "{\"GameState\":" + Json.Serialize(GetAllCoinPositions()) + "}";
        Helpers.Instance.WriteIntoPersistantDataPath(json, "CoinPositions.txt");
    }
}
