/*
 * Keeps the player's spendable coin count and a lifetime collected total, storing both in
 * Constants and showing them in two Text labels. Instance returns the scene's CoinManager,
 * creating one on a new GameObject if none exists. Start loads the count, fills the labels and
 * then saves the lifetime total to PlayerPrefs every 15 seconds. Every coin change writes through
 * to Constants._coinCount before refreshing the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour {

	public static CoinManager _instance;
	public Text TotalCoins,TotalCoinsTillNow;
    public int coins = 60;

	public static CoinManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<CoinManager>();
				if (_instance == null)
				{
					GameObject container = new GameObject("CoinManager");
					_instance = container.AddComponent<CoinManager>();
				}
			}
			return _instance;
		}
	}								
	
	void Start () {
        coins = Constants._coinCount;

		TotalCoins.text = string.Empty + coins.ToString ();
		TotalCoinsTillNow.text = string.Empty + Constants._totalCoinCollectedTillNow;
		InvokeRepeating ("UpdateCoinCollectedTillNow", 15f,15f);
	}

	void UpdateCoinCollectedTillNow(){
		PlayerPrefs.SetInt("totalCoinsCollected",Constants._totalCoinCollectedTillNow);
	}
		
	public void UpdateCoins(int _coins)
	{
		Constants._totalCoinCollectedTillNow += _coins;
		// The cap is checked before adding, so the count can pass it once: with coins 99, cap 100
		// and 5 added, coins becomes 104. At 100 the lifetime total still grows but coins does
		// not.
		if(coins < Constants._storageCriteria){

			coins += _coins;
			Constants._coinCount = coins;
		}
		TotalCoinsTillNow.text = string.Empty + Constants._totalCoinCollectedTillNow;
		TotalCoins.text = string.Empty + coins.ToString ();
	}

	public void DecCoin(int _coins)
	{
		coins -= _coins;
        Constants._coinCount = coins;
        TotalCoins.text = string.Empty + coins.ToString ();
		
	}
	/// <summary>
	/// Sets the count outright instead of adding, and leaves the lifetime total unchanged.
	/// </summary>
	public void UpdateCoinsINAPP(int _coins){
        coins = _coins;
        Constants._coinCount = coins;
        TotalCoins.text = string.Empty + coins.ToString ();
	}
	public void giveBonusCoins(int _coins ){
		coins += _coins;
		Constants._coinCount = coins;
		TotalCoins.text = string.Empty + coins.ToString ();
	}
}
