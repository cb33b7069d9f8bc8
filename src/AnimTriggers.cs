/*
 * Sets the Animator bool JumpDown to true when this object enters a trigger named JumpTrigger, and
 * back to false when it leaves.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour
{
    private Animator animator;

    // Use this for initialization
    private void Start()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // The match is on the exact GameObject name only.
        if (col.gameObject.name == "JumpTrigger")
        {
            animator.SetBool("JumpDown", true);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "JumpTrigger")
        {
            animator.SetBool("JumpDown", false);
        }
    }
}
