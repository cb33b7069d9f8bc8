/*
 * Fires a random animation trigger on request, and lifts kinematic non-Prize objects at 3 units
 * per second, destroying them at y 10.
 */
using UnityEngine;

public class CharacterAnimManager : MonoBehaviour {

	int random=0;

	public void PlayRandomAnim()
	{
		// Integer Range excludes 19, giving Anim0 through Anim18.
		random = Random.Range (0, 19);
		gameObject.GetComponent<Animator>().SetTrigger("Anim"+random);
	}
	// Update is called once per frame
	void Update () {
		if(gameObject.tag != "Prize")
		{
		if (GetComponent<Rigidbody>().isKinematic) {
			transform.Translate (0, 3 * Time.deltaTime, 0);
				if (transform.position.y >= 10) {
					Destroy (gameObject);
				}
			}
		}
	}
}
