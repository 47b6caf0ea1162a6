/*
 * Flies for targetTime seconds toward whichever side the player was on when it spawned. On contact
 * it damages the player and pushes them upward, then destroys itself. It is also destroyed once
 * its time runs out.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private Transform player;
    private Vector3 target;
    public float speed = 10f;
    public float targetTime = 1f;

    public Transform attackPoint;
    public float attackRange;

    public int defaultDamage = 2;

    public LayerMask playerLayer;
    public float knockbackThrust = 0.2f;
    public Vector3 enemyCenter;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Fires 20 units towards the side the player is on, at a fixed z of 933.
        if(player.position.x - transform.position.x < 0f)
        {
            target = new Vector3(transform.position.x - 20, transform.position.y, 933);
        }
        else
        {
            target = new Vector3(transform.position.x + 20, transform.position.y, 933);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // targetTime acts as a lifetime. At the default speed of 10 and 1 second, the projectile
        // covers about 10 of the 20 units to its target.
        targetTime -= Time.deltaTime;

        if(targetTime > 0) 
        {
            // Movement follows the 3D line to target, so any z gap to 933 uses part of the same
            // per-frame distance as x.
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            Attack();
        }

        if(targetTime <= 0)
        {
            DestroyProjectile();
        }
    }

    public void Attack() {
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayer);

        foreach (Collider2D player in hitPlayers) {
            // Unlike the melee enemies, this hit does not check isInvincible.
            if (player.tag == "Player") {
                player.gameObject.GetComponent<IrisBase>().TakeDamage(defaultDamage);
                player.gameObject.GetComponent<IrisCollisionsComponent>().Knockback("up", knockbackThrust);
                DestroyProjectile();
            } 
        }
    }

    void DestroyProjectile()
    {
        Destroy(gameObject);
    }
}
