/*
 * Plays one coin clip on the first collision while sound is enabled; later hits stay silent.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {

    public AudioClip[] CoinSound;
    int range;
    bool playSound = true;
	void Start () {
	
	}
	
    void OnCollisionEnter(Collision collision)
    {
        if (playSound == true && Constants._isSoundEnabled)
        {
            playSound = false;
            // Integer Range excludes its upper bound, so only clips 0 and 1 are picked.
            range = Random.Range(0, 2);
            GetComponent<AudioSource>().PlayOneShot(CoinSound[range]);
        }
    }

}
