/*
 * Plays power-up effects on request: a dozer animation sequence run from Update, a wall Animator
 * trigger, physics shakes that push nearby rigidbodies outward, a three-pulse vibration loop, and
 * particle prefabs spawned at fixed points. Start caches the Dozer's Animation and the Wall's
 * Animator, so both objects need those components before the effect methods are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    public GameObject Dozer;
    Animation DozerAnim;
    /// <summary>
    /// GiantDozer sets this flag, and Update clears it once the GiantDozer clip is playing.
    /// </summary>
    bool isDozerIdle;
    public GameObject Wall;
    Animator WallAnim;
    /// <summary>
    /// Counts the pulses of the vibration coroutine.
    /// </summary>
    private int i;


    public float shakeRadius = 5f;    //radius of vibration
    public float shakePower = 10f;    //power of vibration

    public float viberationRadius = 5f;    //radius of vibration
    public float ViberationPower = 10f;    //power of vibration

    // Start is called before the first frame update
    void Start()
    {
        DozerAnim = Dozer.gameObject.GetComponent<Animation>();
        WallAnim = Wall.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
       
        if (isDozerIdle)
        {
            if (!DozerAnim.isPlaying)
            {
                // CompleteOthers starts the queued clip only after the clips already playing
                // finish; once GiantDozer is running, blok is queued after it and the flag is
                // cleared.
                DozerAnim.PlayQueued("GiantDozer", QueueMode.CompleteOthers);
            }
            if (DozerAnim.isPlaying)
            {
                if (DozerAnim.IsPlaying("GiantDozer"))
                {
                    isDozerIdle = false;
                    DozerAnim.PlayQueued("blok", QueueMode.CompleteOthers);
                }
            }
        }
        else
        {
            if (!DozerAnim.isPlaying)
            {
                // With no request pending, blok is queued again whenever the dozer stops, which
                // keeps it looping.
                DozerAnim.PlayQueued("blok", QueueMode.CompleteOthers);
            }
        }
    }

    public void GiantDozer()
    {
        Debug.Log("Hello giant Dozer");
        isDozerIdle = true;
    }

    public void WallPwrUP()
    {
        WallAnim.SetTrigger("Active");
    }

    public void Shake()
    {
        if (Constants._isVibEnabled == true)
        Handheld.Vibrate();

        Vector3 explosionPos = transform.position;
        // Finds every collider within shakeRadius of this object; each one with a Rigidbody gets
        // an explosion force that weakens with distance and is lifted by an upward modifier of
        // 0.5.
        Collider[] colliders = Physics.OverlapSphere(explosionPos, shakeRadius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(shakePower, explosionPos, shakeRadius, 0.5f);
        }
    }

    public void Viberation()
    {
         i = 0;
         StartCoroutine("ViberaionAndShakeForLonger");
    }

    /// <summary>
    /// Starts itself again after each half-second wait until i reaches 3: at i=1 and i=2 it
    /// restarts, and at i=3 it resets the counter and stops, giving three pulses over about 1.5
    /// seconds.
    /// </summary>
    IEnumerator ViberaionAndShakeForLonger()    {
        i = i + 1;
        if (Constants._isVibEnabled == true)
        Handheld.Vibrate();
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, viberationRadius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(ViberationPower, explosionPos, viberationRadius, 0.05f);
        }
        yield return new WaitForSeconds(0.5f);
        if (i >= 3)
        {
            i = 0;
        }
        else
        {
            StartCoroutine("ViberaionAndShakeForLonger");
        }
    }

    public void Ball()
    {
        Instantiate(Resources.Load("Particles/SphereEye") as GameObject, new Vector3(0f, 7.73f, -6.7f), Quaternion.identity);
    }

    public void BallFire()
    {
        Instantiate(Resources.Load("Particles/Sphere") as GameObject, new Vector3(0.87f, 9.8f, -7.41f), Quaternion.identity);
        Instantiate(Resources.Load("Particles/Sphere") as GameObject, new Vector3(-1.03f, 9.71f, -7.41f), Quaternion.identity);
    }
}
