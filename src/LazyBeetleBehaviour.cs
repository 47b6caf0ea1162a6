/*
 * Patrols back and forth around its starting x. Each frame it also damages a non-invincible player
 * inside its attack circle, unless its animator marks it dead. Start fixes waypoints distance
 * units either side of the spawn point. Update always moves along local left and flips the object
 * at each waypoint, so local left points the other way.
 */
using UnityEngine;

public class LazyBeetleBehaviour : MonoBehaviour
{
    public float speed = 2f;
    public float distance = 12f;
    private bool movingLeft = true;

    public ParticleSystem damageParticles;

    public Transform groundDetection;

    public float force = 500f;

    public int defaultDamage = 2;
    public float attackRange = 2f;

    public float startPosition;
    public float LeftWayPoint;
    public float RightWayPoint;

    public LayerMask playerLayer;
    public Transform attackPoint;

    public float knockbackThrust;
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position.x;
        // With a spawn x of 10 and distance 12, the beetle turns around at -2 and at 22.
        LeftWayPoint = startPosition - distance;
        RightWayPoint = startPosition + distance;
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so the rotation set below decides the world
        // direction.
        transform.Translate(Vector2.left*speed*Time.deltaTime);

        if(transform.position.x > RightWayPoint)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            movingLeft = true;
        }
        else if (transform.position.x < LeftWayPoint)
        {
            // Rotating -180 about y reverses local left, so the beetle heads right until it passes
            // RightWayPoint.
            transform.eulerAngles = new Vector3(0, -180, 0);
            movingLeft = false;
        }

        // Attack runs every frame, so a player in range without isInvincible takes defaultDamage
        // on each frame.
        if(!GetComponent<Animator>().GetBool("enemyIsDead"))
        {
            Attack();
        }
        
    }

    public void Attack() {
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayer);

        foreach (Collider2D player in hitPlayers) {
            if (player.tag == "Player" && !player.GetComponent<IrisBase>().isInvincible) {
                player.GetComponent<IrisBase>().TakeDamage(defaultDamage);

                // The player is pushed to whichever side of the beetle they are on, and to the
                // right at equal x.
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
        LazyBeetleKnockback();
    }

    public void LazyBeetleKnockback() {
        Vector3 direction = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
        direction.y = 0;
        direction = -direction.normalized;
    } 

}
