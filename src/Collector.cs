/*
 * Trigger volume that collects objects. Ones with CharacterAnimManager count as prizes and request
 * a new spawn; the rest add a coin and their parent is removed.
 */
using UnityEngine;

public class Collector : MonoBehaviour {
	public CoinManager CoinManager;
	public PriceManager PriceManager;

	void Start () {

	}

	void Update () {

	}


	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponent<CharacterAnimManager> () != null) {
			PriceSpawner.InstantiatePize = true;
			PriceManager.price++;
			Debug.Log ("Prize");
			Destroy (other.gameObject);
		} else {
			CoinManager.coins++;
			Debug.Log ("Coin");
			Destroy (other.gameObject.transform.parent.gameObject);

		}


	}
}
