/*
 * Hawthorn enemy logic. Attack starts a five-second attack-noise cooldown and damages any
 * non-invincible player near attackPoint, pushing them sideways away from the enemy. shootAttack
 * spawns a projectile with its sound, and playLeaves plays the damaged sound with a leaf burst.
 * Update keeps a separate five-second cute-noise cooldown cycling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HawthornBehaviour : EnemyBehaviour
{
    
    public int defaultDamage = 10;
    public Transform player;
    public Vector3 attackOffset;
    public float attackRange;
    private bool canCuteNoise = true;
    private bool canAttackNoise = true;

    public float knockbackThrust = 20f;

    public LayerMask playerLayer;
    public Transform attackPoint;
    public GameObject projectile;

    public ParticleSystem leaves;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        GetComponent<Animator>().SetBool("playerDied", false);
    }

    // Update is called once per frame
    void Update()
    {
        // A new CuteNoise cycle starts only after the last one has reset the flag, so at most one
        // runs at a time.
        if(canCuteNoise)
        {
            StartCoroutine(CuteNoise());
        }
    }

    public void Attack() {

        if (canAttackNoise)
        {
            // The flag is cleared inside the coroutine, so further Attack calls within five
            // seconds skip this step but still deal damage.
            StartCoroutine(AttackNoise());
        }
        
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayer);

        foreach (Collider2D player in hitPlayers) {
            if (player.tag == "Player" && !player.GetComponent<IrisBase>().isInvincible) {
                player.GetComponent<IrisBase>().TakeDamage(defaultDamage);

                // The knockback side follows which side of the enemy the player is on. A player at
                // the same x is pushed right.
                if (player.transform.position.x < gameObject.transform.position.x) {
                    player.GetComponent<IrisCollisionsComponent>().Knockback("left", knockbackThrust);
                } else {
                    player.GetComponent<IrisCollisionsComponent>().Knockback("right", knockbackThrust);
                }
            } 
        }
    }

    public void shootAttack() {
        // The projectile starts at the Hawthorn's position and chooses its own left or right
        // direction from where the player is.
        Instantiate(projectile, transform.position, Quaternion.identity);
        FindObjectOfType<AudioManager>().Play("hawthorn_projectile");
    }

    private IEnumerator AttackNoise()
    {
        canAttackNoise = false;
        yield return new WaitForSeconds(5f);

        canAttackNoise = true;
    }

    private IEnumerator CuteNoise()
    {
        canCuteNoise = false;
        int i = Random.Range(1, 3);
        yield return new WaitForSeconds(5f);
        
        canCuteNoise = true;
    }

    public void playLeaves() {
        FindObjectOfType<AudioManager>().Play("hawthorn_damaged");
       leaves.Play();
    }

    private void PlayAttackSound()
    {
    }

    private void PlayRollingSound()
    {
    }

    private void PlayShootAttack()
    {
    }

    private void PlayHawthornAppear()
    {
        FindObjectOfType<AudioManager>().Play("hawthorn_appear");
    }
}
