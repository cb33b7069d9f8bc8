/*
 * Runs the coin-pusher loop each frame. It adds one coin per regen period and spends a coin to
 * spawn one where a click on this collider hits. Clicks are limited to a burst of six, refilled
 * one per second while coins remain. It also counts down two interstitial-ad timers. It opens a
 * coins-finished dialog at zero coins, and a prize dialog once per install.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinSpawner : MonoBehaviour {
	public Transform Coin;
	float CoinRegenTimeLimit;
	public float CoinSpawnTimer;
	public CoinManager CoinManager;
	public Text SpawnTime;

	bool addCoin;

	public GameObject TapHere,MenuPrizeDialogue,Prize,AdsManagerr;
	/// <summary>
	/// CoinTimer is overwritten in Start from Constants._coinRegenLimitOnline.
	/// </summary>
	public float CoinTimer = 30, adInterstitalTimer = 120;
	float InactiveTime = 60;
	AdsManager AdsScript;
	/// <summary>
	/// Throws left in the current burst. Each click takes one, each coroutine run adds one back,
	/// and it stays between 0 and 6.
	/// </summary>
	int CoinToThrowAtOnceAmount = 6;
	public GameObject CoinsFinishedUI,HUD;
	Animator HUDAnim;
	bool showCoinFinishedDialogue = true;

	void Start ()
	{
		addCoin = false;
		CoinTimer = Constants._coinRegenLimitOnline;
		CoinRegenTimeLimit = CoinTimer;

		AdsScript = AdsManagerr.GetComponent<AdsManager> ();

		HUDAnim = HUD.GetComponent<Animator> ();
	}
	void Update () 
	{
		// The label shows the countdown rounded to whole seconds, and after reaching zero one
		// frame grants the coin and restarts the period.
		if(CoinRegenTimeLimit <= 0){
			CoinTimer = Constants._coinRegenLimitOnline;
			CoinRegenTimeLimit = CoinTimer;
			CoinManager.UpdateCoins (1);
		} else {
			CoinRegenTimeLimit -= Time.deltaTime;
			SpawnTime.text = "Next: " + CoinRegenTimeLimit.ToString ("0");
		}

		// addCoin stays true while a refill coroutine waits, so only one runs at a time.
		if(CoinToThrowAtOnceAmount<6 && !addCoin){
			StartCoroutine (CoinThownConsecutively ());
		}

		// InactiveTime is reset to 60 by each throw, so this ad shows after 60 seconds without a
		// throw while _enableInactivity is set.
		if(InactiveTime <=0){
			
			InactiveTime = 60;
			AdsScript.ShowInterstitial ();
			InactiveTime = 60;
		} else {
			if( Constants._enableInactivity){
				InactiveTime -= Time.deltaTime;
			}
		}

		if(adInterstitalTimer <= 0){
			adInterstitalTimer = 120;

			AdsScript.ShowInterstitial ();

		} else {
			if(Constants._enableInactivity){
				adInterstitalTimer -= Time.deltaTime;
			}
		}

		// showCoinFinishedDialogue makes the dialog open once per drop to zero; any count of 1 or
		// more re-arms it.
		if (CoinManager.coins == 0 && showCoinFinishedDialogue) {
			AnimatorClipInfo[] info = HUDAnim.GetCurrentAnimatorClipInfo (0);
			if (info [0].clip.name != "HUD HIDE") {
				HUDAnim.SetTrigger ("Deactivate");
			}
			Constants._isFreeCoinPressed = true;
			Constants._isUiActivate = true;
			CoinsFinishedUI.SetActive (true);
			showCoinFinishedDialogue = false;
		} else if (CoinManager.coins >= 1) {
			showCoinFinishedDialogue = true;
		}
		// The timer starts at 120, so this fires after about 10 counted seconds. The PlayerPrefs
		// key keeps it from ever firing again.
		if(adInterstitalTimer <= 110 && !PlayerPrefs.HasKey("ShowPrize")){
			PlayerPrefs.SetInt ("ShowPrize", 1);
			AnimatorClipInfo[] info = HUDAnim.GetCurrentAnimatorClipInfo (0);
			if (info [0].clip.name != "HUD HIDE") {
				HUDAnim.SetTrigger ("Deactivate");
			}
			Constants._isUiActivate = true;
			MenuPrizeDialogue.SetActive (true);
			Prize.SetActive (true);
			Prize.transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	void OnMouseOver()
	{
		float mx = Input.mousePosition.x;
		float my = Input.mousePosition.y;
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (mx, my, 0f));
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, 1000f)) {
			Debug.DrawLine (ray.origin, hit.point);
		}
		// A throw needs a fresh left-click, a coin, the 0.1-second cooldown spent, no open UI and
		// a throw left in the burst.
		if (Input.GetMouseButtonDown (0) && CoinManager.coins >= 1 && CoinSpawnTimer <= 0 && !Constants._isUiActivate && CoinToThrowAtOnceAmount>= 1) {

			TapHere.SetActive (false);
			InactiveTime = 60;
			GameManager.Instance.CoinSpawner (hit.point);
			CoinManager.DecCoin (1);
			CoinToThrowAtOnceAmount--;
			LevelUpManager.Instance.CoinsToThrowAtOnce (CoinToThrowAtOnceAmount);
			CoinSpawnTimer = 0.1f;
							
		} else {
			// The cooldown only runs down while the pointer is over this collider and no throw
			// happens that frame.
			CoinSpawnTimer -= Time.deltaTime;
		}
	}

	IEnumerator CoinThownConsecutively(){
		addCoin = true;
		// After one second, one throw is restored only if below six and coins remain.
		yield return new WaitForSeconds (1);

		if (CoinToThrowAtOnceAmount < 6 && CoinManager.coins > 0) {
			CoinToThrowAtOnceAmount++;
			LevelUpManager.Instance.CoinsToThrowAtOnce (CoinToThrowAtOnceAmount);
		}
		addCoin = false;
		}
}
