/*
 * Melee enemy logic driven through public methods. LookAtPlayer turns the enemy toward the player
 * and starts a random groan at most once every five seconds. Attack damages any non-invincible
 * player in a circle around attackPoint and knocks them sideways away from the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuaranaBehaviour : EnemyBehaviour
{
    public int defaultDamage = 5;
    public Transform player;
    public Vector3 attackOffset;
    public float attackRange = 1f;
    private bool canGroan = true;
    public float knockbackThrust = 20f;

    public LayerMask playerLayer;
    public Transform attackPoint;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Clearing playerDied at start lets LookAtPlayer turn the enemy from the first call.
        GetComponent<Animator>().SetBool("playerDied", false);
    }

    public void LookAtPlayer() {
        if (!GetComponent<Animator>().GetBool("playerDied")) {
            // Rotation 0 is used when the player is to the left and 180 about y when the player is
            // to the right. Equal x keeps the current facing.
            if (transform.position.x > player.position.x) {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            } else if (transform.position.x < player.position.x) {
                transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            }
        }

        // Groaning is not gated by playerDied.
        if (canGroan) {
            StartCoroutine(Groan());
        }
    }

    public void Attack() {  
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, playerLayer);

        foreach (Collider2D player in hitPlayers) {
            if (player.tag == "Player" && !player.GetComponent<IrisBase>().isInvincible) {
                player.GetComponent<IrisBase>().TakeDamage(defaultDamage);
                // The knockback side follows which side of the enemy the player is on. A player at
                // exactly the same x is pushed right.
                if (player.transform.position.x < gameObject.transform.position.x) {
                    player.GetComponent<IrisCollisionsComponent>().Knockback("left", knockbackThrust);
                } else {
                    player.GetComponent<IrisCollisionsComponent>().Knockback("right", knockbackThrust);
                }
            } 
        }
    }

    private IEnumerator Groan() {
		canGroan = false;
        // Integer Random.Range excludes its upper bound, so i is 1, 2 or 3 and one of the three
        // groans always plays.
        int i = Random.Range(1, 4);
        if (i == 1) {
            FindObjectOfType<AudioManager>().Play("Guarana_Groan_1");
        } else if (i == 2) {
            FindObjectOfType<AudioManager>().Play("Guarana_Groan_2");
        } else if (i == 3) {
            FindObjectOfType<AudioManager>().Play("Guarana_Groan_3");
        }
		// canGroan stays false during this wait, so repeated LookAtPlayer calls start no new groan
		// for five seconds.
		yield return new WaitForSeconds(5f);
		canGroan = true;
	}
}
