/*
 * Static hazard that, on contact, deals hazardDamage to the player and knocks them upward. A
 * player whose isDead animator flag is set gets zero damage and zero thrust instead.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    
    /** BEHAVIOUR **/
    /* DAMAGE */
    public int hazardDamage = 25;
    public float knockbackThrust = 25;
    /* HIT DETECTION WITH EVENT LISTENER */
    public void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player") {
            if (c.gameObject.GetComponent<IrisBase>().animator.GetBool("isDead")) {
                c.gameObject.GetComponent<IrisBase>().TakeDamage(0);
                c.gameObject.GetComponent<IrisCollisionsComponent>().Knockback("up", 0);
                // Returning here keeps the full damage and thrust from also landing on a dead
                // player.
                return;
            }
            c.gameObject.GetComponent<IrisBase>().TakeDamage(hazardDamage);
            c.gameObject.GetComponent<IrisCollisionsComponent>().Knockback("up", knockbackThrust);
        }
    }
}
