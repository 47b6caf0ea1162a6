/*
 * Damages the player and knocks them upward when this crystal hits them, then removes the crystal
 * 0.2 seconds later. Landing on the Ground layer freezes the crystal in place and removes it after
 * one second.
 */
using UnityEngine;

public class CrystalHazard : MonoBehaviour
{
    
    /** BEHAVIOUR **/
    /* DAMAGE */
    public int CrystalDamage = 25;
    public float knockbackThrust;
    private Rigidbody2D m_Rigidbody;
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
    }
    /* HIT DETECTION WITH EVENT LISTENER */
    public void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player") {
            // A dead player still gets the calls, but with zero damage and zero thrust, and in
            // that case the crystal is not destroyed.
            if (c.gameObject.GetComponent<IrisBase>().animator.GetBool("isDead")) {
                c.gameObject.GetComponent<IrisBase>().TakeDamage(0);
                c.gameObject.GetComponent<IrisCollisionsComponent>().Knockback("up", 0);
            } else {
                c.gameObject.GetComponent<IrisBase>().TakeDamage(CrystalDamage);
                c.gameObject.GetComponent<IrisCollisionsComponent>().Knockback("up", knockbackThrust);
                Destroy(this.gameObject, 0.2F);
            }
        }
        if (c.gameObject.layer == LayerMask.NameToLayer("Ground")) {
            m_Rigidbody.constraints = RigidbodyConstraints2D.FreezePosition;
            // The OR adds rotation to the frozen position flags, so the crystal neither moves nor
            // turns while it waits to be destroyed.
            m_Rigidbody.constraints |= RigidbodyConstraints2D.FreezeRotation;
            Destroy(this.gameObject, 1F);
        }
    }
}
