/*
 * Bounces an airborne player who lands on the mushroom. It plays the squish animation, knocks her
 * upward with knockbackThrust and restores her jump. Contact while she is grounded is ignored, and
 * a 0.2-second cooldown flag blocks repeat bounces from the same landing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mushroomKnockback : MonoBehaviour
{
    public float knockbackThrust = 25f;
    /// <summary>
    /// Cleared by WaitToBounce 0.2 seconds after a bounce.
    /// </summary>
    bool isBouncing = false;

    Animator animator;
    public void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    public void OnCollisionEnter2D(Collision2D c)
    {
        if(c.gameObject.tag == "Player" && !isBouncing)
        {
            if(c.gameObject.GetComponent<IrisMovementComponent>().m_Grounded)
            {
                return;
            }
            animator.SetTrigger("squish");
            c.gameObject.GetComponent<IrisCollisionsComponent>().Knockback("up", knockbackThrust);
            c.gameObject.GetComponent<IrisMovementComponent>().canJump = true;
            isBouncing = true;
            StartCoroutine(WaitToBounce());
        }
    }

    IEnumerator WaitToBounce()
    {
        yield return new WaitForSeconds(0.2f);
        isBouncing = false;
    }
}
