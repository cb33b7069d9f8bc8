/*
 * Fires one of nineteen Animator triggers, Anim0 to Anim18, chosen at random.
 */
using UnityEngine;

public class PrizeUICharacterAnimManager : MonoBehaviour
{

    int random;

    public void PlayRandomAnim()
    {
        random = Random.Range(0, 19);
        gameObject.GetComponent<Animator>().SetTrigger("Anim" + random);
    }
}
