/*
 * Initializes the ads helper once, when this component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityAdsExample : MonoBehaviour {
	void Start() {
		UnityAdsHelper.Initialize();
	}
}
