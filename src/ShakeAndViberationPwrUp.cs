/*
 * On the first collision only, vibrates the device when vibration is enabled and pushes every
 * Rigidbody within radius away from this object.
 */
using UnityEngine;

public class ShakeAndViberationPwrUp : MonoBehaviour {

    public float radius = 5.0F;
    public float power = 10.0F;
    bool isForceAllowed = true;

    void Start()
    {

    }

    public void OnCollisionEnter(Collision collision)
    {
        
        if (isForceAllowed == true)
        {
            // Cleared before the effect and not set again here, so later collisions do nothing.
            isForceAllowed = false;

            if (Constants._isVibEnabled)            
                Handheld.Vibrate();

            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider hit in colliders)
            {
                Rigidbody rb = hit.GetComponent<Rigidbody>();

                if (rb != null)
                    rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
            }
        }       
    }
}
