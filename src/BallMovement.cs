/*
 * Pushes a ball along negative z each frame after its first collision, pushes nearby rigidbodies
 * outward on every hit, and destroys the ball once z reaches -15 or y falls to -5.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour {

	bool addForce=false;

	public float radius = 5f;
	public float power = 10f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(addForce)
		{
			GetComponent<Rigidbody>().AddForce(0f,0f,-5f);
		}
		if(transform.position.z<=-15f || transform.position.y<=-5f)
		{
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) 
	{
		// Nothing resets this, so the push lasts for the ball's life.
		addForce=true;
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
