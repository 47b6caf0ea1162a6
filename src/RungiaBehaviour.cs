/*
 * Holds a flying enemy's tuning values and its hit logic. Attack damages any non-invincible player
 * within attackRange of attackPoint and knocks them sideways away from the enemy. playLeaves plays
 * the damage particles. When the object is selected, a green gizmo circle shows lineOfSite.
 */
using UnityEngine;

public class RungiaBehaviour : MonoBehaviour
{
    /// <summary>
    /// speed and lineOfSite are read by the RungiaFly animator state, which chases the player only
    /// inside lineOfSite and calls Attack on every state update.
    /// </summary>
    public float speed;
    public float lineOfSite;
    Transform player;
    public int defaultDamage = 10;
    public float attackRange = 2f;

    public Vector3 attackOffset;
    public LayerMask playerLayer;

    public Transform attackPoint;

    public ParticleSystem damageParticles;

    public float knockbackThrust;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, lineOfSite);
    }

    public void Attack() {  
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayer);

        foreach (Collider2D player in hitPlayers) {
            if (player.tag == "Player" && !player.GetComponent<IrisBase>().isInvincible) {
                player.GetComponent<IrisBase>().TakeDamage(defaultDamage);
                // A player left of the enemy is pushed left. Otherwise, including at equal x, the
                // player is pushed right.
                if (player.transform.position.x < gameObject.transform.position.x) {
                    player.GetComponent<IrisCollisionsComponent>().Knockback("left", knockbackThrust);
                } else {
                    player.GetComponent<IrisCollisionsComponent>().Knockback("right", knockbackThrust);
                }
            } 
        }
    }

    public void playLeaves(){
        damageParticles.Play();
        rungiaKnockback();
    }

    public void rungiaKnockback() {
    } 

}
