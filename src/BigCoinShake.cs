/*
 * Plays a coin sound on each collision when sound is enabled. Only the first collision also
 * vibrates and pushes rigidbodies within radius outward.
 */
using UnityEngine;

public class BigCoinShake : MonoBehaviour {


	public AudioClip CoinSound;
	public float radius = 5f;
	public float power = 10f;

	private bool isForceAllowed = true;

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision) 
	{
		if(Constants._isSoundEnabled)
		{
			GetComponent<AudioSource>().PlayOneShot(CoinSound);
		}

		if(isForceAllowed)
		{
			// Cleared before the blast, so later hits only play the sound.
			isForceAllowed = false;
			if(Constants._isVibEnabled)
			{
				Handheld.Vibrate ();
			}

			var explosionPos = transform.position;
			var colliders = Physics.OverlapSphere (explosionPos, radius);
			foreach (var hit in colliders) {
				var rb = hit.GetComponent<Rigidbody>();
				if(rb!=null)
					rb.AddExplosionForce (power, explosionPos, radius, 3f);
			}
		}
	   }


}
