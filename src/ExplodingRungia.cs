/*
 * Chases the player while they are within lineOfSite until the player touches it. That contact
 * starts a countdown that drains its own health bar by takeDamage each frame and explodes at zero.
 * The explosion pushes away any Player-tagged collider on playerLayer inside fieldOfImpact and
 * damages the player. It also spawns a short-lived effect, plays the explosion sound and triggers
 * the death animation before removing the object after half a second.
 */
using UnityEngine;

public class ExplodingRungia : MonoBehaviour
{
    public float speed;
    public float lineOfSite;
    Transform player;
    public int giveDamage = 10;

    public LayerMask playerLayer;

    public Transform attackPoint;
    public float attackRange = 2f;

    public EnemyHealthBar enemyHealthBar;
    public int maxHealth;
    private int currentHealth;
    private int takeDamage = 3;

    public float fieldOfImpact;

    public float force;

    public GameObject explosionEffect;

    public bool countDownActivated;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        enemyHealthBar = gameObject.GetComponentInChildren<EnemyHealthBar>();
        enemyHealthBar.SetHealth(maxHealth);
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // Chasing stops once the countdown starts. The target is 2 units above the player, and the
        // flying sound is requested on every frame of the chase.
        if (Vector3.Distance(player.position, transform.position) < lineOfSite && countDownActivated == false)
        {
            Vector3 target = new Vector3(player.position.x, player.position.y + 2, player.position.z);
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            FindObjectOfType<AudioManager>().Play("rungia_flying");
        }

        if (countDownActivated == true)
        {
            // The drain is per frame, not per second. With maxHealth 30 and takeDamage 3, health
            // reaches 0 after ten frames and explode runs on the eleventh.
            if (currentHealth > 0)
            {
                currentHealth -= takeDamage;
                enemyHealthBar.SetHealth(currentHealth);
            }
            else
            {
                explode();
            }
            
        }
    }

    void explode()
    {

        Collider2D[] collidersToDestroy = Physics2D.OverlapCircleAll(transform.position, fieldOfImpact, playerLayer);

        foreach (Collider2D nearbyObject in collidersToDestroy)
        {
            if (nearbyObject.tag == "Player")
            {
                // The direction is not normalized, so the push grows with the player's distance
                // from the centre within fieldOfImpact.
                Vector2 direction = nearbyObject.transform.position - transform.position;
                nearbyObject.GetComponent<Rigidbody2D>().AddForce(direction * force);
                // Attack damages the player transform found in Start by giveDamage.
                Attack();
            }
        }

        // Clearing the flag keeps Update out of the countdown branch during the half second before
        // destruction.
        countDownActivated = false;
        GameObject particleEffect = Instantiate(explosionEffect, transform.position, Quaternion.identity);
        FindObjectOfType<AudioManager>().Play("rungia_explode");
        gameObject.GetComponent<Animator>().SetTrigger("rungiaDie");
        Destroy(particleEffect, 0.5f);

        Destroy(gameObject, 0.5f);
    }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, lineOfSite);
            Gizmos.DrawWireSphere(transform.position, fieldOfImpact);
        }

        public void Attack()
    {
        player.GetComponent<IrisBase>().TakeDamage(giveDamage);
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            foreach (Collider2D col in GetComponents<Collider2D>())
            {
                StartExplosionCountDown();
            }
        }
    }

    private void StartExplosionCountDown()
    {
        countDownActivated = true;
    }
}
