/*
 * Plays sounds on collisions and pushes objects resting on tagged water sideways at one unit per
 * second. When an object leaves, it is destroyed. Characters also trigger a new prize spawn.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
	public AudioClip[] Sounds;
	int temp;
	void Start () {
	}

	void Update () {
	}



	void OnCollisionEnter (Collision collisionInfo)
	{
		// The counter grows on every collision, so a sound plays on each fifth one, or on the
		// first collision after sound is re-enabled past five.
		temp++;
		if(Constants._isSoundEnabled){
			if(temp >= 5){
				if (collisionInfo.collider.gameObject.GetComponent<CharacterAnimManager> () != null) {
                    GetComponent<AudioSource>().PlayOneShot (Sounds [1]);
				} else {
					
					GetComponent<AudioSource>().PlayOneShot (Sounds [0]);

				}
				temp = 0;
			}
		}
	}

	void OnCollisionStay(Collision collisionInfo)
	{

		if (this.gameObject.CompareTag ("RightSideWater")) {
			collisionInfo.collider.gameObject.transform.Translate (1 * Time.deltaTime, 0, 0);
		}
		if (this.gameObject.CompareTag ("LeftSideWater")) {
			collisionInfo.collider.gameObject.transform.Translate (-1 * Time.deltaTime, 0, 0);
		}

	}


	void OnCollisionExit (Collision collisionInfo)
	{
		// Objects leaving a "Wall" collider are kept. Coins are destroyed through their parent,
		// and one tagged "2" sets _isGiantCoinDestroyed 15 seconds later.
		if (!collisionInfo.collider.gameObject.CompareTag ("Wall")) {

			if (collisionInfo.collider.GetComponent<CharacterAnimManager> () != null) {
				Destroy (collisionInfo.collider.gameObject);
                PriceSpawner.InstantiatePize = true;
            } else {
				if(collisionInfo.collider.gameObject.CompareTag("2")){
					Invoke("GiantCoinnDestroyed",15);
				}

				Destroy (collisionInfo.collider.transform.parent.gameObject);
			}
		}
	}

	void GiantCoinnDestroyed(){
		Constants._isGiantCoinDestroyed = true;
	}
}
