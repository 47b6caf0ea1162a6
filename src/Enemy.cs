/*
 * Tracks an enemy's health and applies sword hits by colour. On death it notifies an optional
 * Spawner and BlockedEnemyRoom, plays a sound and drops pickups before the object is removed.
 * Start finds the ServiceLocator, copies the player's z and marks Level_3 as the final level.
 * TakeDamage turns each hit into double or zero damage, updates the child health bar and calls Die
 * when health reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : GameAgent
{
    public int maxHealth;
    public int currentHealth;

    public GameObject ResourceOrb1;
    public GameObject ResourceOrb2;
    public GameObject healthDrop;

    public string DeathSoundName;

    public ColourWeakness weakness1;
    public string enemyDeathAnimationName;

    EnemyBehaviour enemyBehaviour;

    public EnemyHealthBar enemyHealthBar;

    public Spawner spawner;
    public BlockedEnemyRoom blockedRoom;

    public bool isFinalLevel;
    // Start is called before the first frame update
    void Start()
    {
        locator = GameObject.FindWithTag("ServiceLocator").GetComponent<ServiceLocator>();
        animator = gameObject.GetComponent<Animator>();
        if (locator.GetComponent<SceneManagerScript>().GetActiveSceneName() == "Level_3") {
            isFinalLevel = true;
        } else {
            isFinalLevel = false;
        }
        currentHealth = maxHealth;
        enemyBehaviour = gameObject.GetComponent<EnemyBehaviour>();
        Vector3 temp = transform.position;
        // Copying the player's z puts the enemy on the same depth as the player, whatever z it was
        // placed at.
        transform.position = new Vector3(temp.x, temp.y, locator.GetIris().transform.position.z);
        enemyHealthBar = gameObject.GetComponentInChildren<EnemyHealthBar>();
    }

    public void TakeDamage(int damage, string swordColour)
    {
        // Hits after health has reached zero are ignored, so Die runs once per enemy.
        if (currentHealth <= 0) {
            return;
        }
        // A colour string that parses and matches weakness1 doubles the damage, and any other
        // parsed colour deals none. For example, 10 from RED against a RED weakness becomes 20,
        // while 10 from BLUE becomes 0. A string that does not parse leaves the damage unchanged.
        if (System.Enum.TryParse(swordColour, out ColourWeakness weakness)) {
            if (weakness == weakness1) {
                // double damage
                damage *= 2;
                locator.GetAudio().PlayEffectiveImpactSound();
                animator.SetTrigger("takeDamage");
            } else {
                // no damage
                damage = 0;
                locator.GetAudio().PlayIneffectiveImpactSound();
            }
        }
        currentHealth -= damage;
        enemyHealthBar.SetHealth(currentHealth);

        if (currentHealth <= 0)
        {   
            Die();
            return;
        }
    }

    void Die()
    {
        animator.SetTrigger(enemyDeathAnimationName);

        if (spawner != null) {
            spawner.EnemyKilled();
        }

        if (blockedRoom != null) {
            blockedRoom.EnemyKilled();
        }

        // Disabling the collider stops further contacts and hits while the death animation plays.
        GetComponent<Collider2D>().enabled = false;
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play(DeathSoundName);

        // On Level_3, and otherwise with about a 5% chance, the enemy drops health instead of two
        // resource orbs. Either drop is scheduled one second later.
        if(isFinalLevel || Random.value > 0.95)
        {
            Invoke("DropHealthResource", 1f);
        }
        else
        {
            Invoke("DropResource", 1f);
        }
        
        Destroy(gameObject, 1);
    }

    IEnumerator WaitForDeathAnimation()
    {
        yield return new WaitForSeconds(1f);
    }

    public void DropResource()
    {
        Vector3 position = transform.position;
        // Define position to the left of the enemy
        Vector3 orb1Position = new Vector3(position.x, position.y + 2f, position.z);

        // Define position to the right of the enemy
        Vector3 orb2Position = new Vector3(position.x + 2, position.y + 2f, position.z);

        Instantiate(ResourceOrb1, orb1Position, Quaternion.identity);
        Instantiate(ResourceOrb2, orb2Position, Quaternion.identity);
    }

    public void DropHealthResource()
    {
        Vector3 position = transform.position;
        Instantiate(healthDrop, position, Quaternion.identity);
    }

    public enum ColourWeakness
    {
        RED,
        YELLOW,
        BLUE
    }
}
