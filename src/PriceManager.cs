using UnityEngine;

/// <summary>
/// Holds only a price value for other scripts to read.
/// </summary>
public class PriceManager : MonoBehaviour
{
    public int price;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
