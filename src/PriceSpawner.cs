/*
 * Every 30 seconds, checks a static flag that other code can set. When the flag is set, it asks
 * GameManager for one random special item and clears the flag, so each setting yields at most one
 * spawn.
 */
using UnityEngine;
using System.Collections;

public class PriceSpawner : MonoBehaviour
{
    public  static bool InstantiatePize = false;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SpawnPrize());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator SpawnPrize()
    {
        Debug.Log("InstantiatePize = " + InstantiatePize);
        if (InstantiatePize)
        {
            GameManager.Instance.RandomSpecialItemSpawner();
            InstantiatePize = false;
            Debug.Log("Prize instantiated. InstantiatePize = " + InstantiatePize);
        }
        yield return new WaitForSeconds(30);
        StartCoroutine(SpawnPrize());
    }
}
