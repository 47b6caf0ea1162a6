/*
 * Holds the player's health, orb counts, sword levels and level-clear flags, and runs what happens
 * when she is hurt, healed, killed or respawned. Awake picks a save name and loads the saved stats
 * through SaveSystem, and Start then pushes health and orbs to the UI, so the loaded values are in
 * place before anything is shown. TakeDamage, Die and Respawn share isInvincible: a hit starts a
 * timed cooldown, death holds it on through the death animation, and Respawn clears it. Enemies
 * learn of death and respawn through a "playerDied" animator flag.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class IrisBase : GameAgent
{

    public int irisCurrentHealth;
    public int irisMaxHealth;
    public int numberOfBlueOrbs;
    public int numberOfRedOrbs;
    public int numberOfYellowOrbs;
    public int maxNumberOfResources = 10;
    public int redSwordLevel;
    public int blueSwordLevel;
    public int yellowSwordLevel;
    public string playerName;
    public bool tutorialCleared;
    public bool level1Cleared;
    public bool level2Cleared;
    public bool level3Cleared;
    public bool isInvincible;
    public bool isPermanentInvincible;
    public float takeDamageCooldownTime;
    public float transValue = 0.5f;
    public GameObject cameraShaker;
    public Vector3 respawnPoint;
    private Renderer[] PlayerChildren;
    public float originalMass;

    public override void Awake()
    {
        GameObject gameHandler = GameObject.Find("Game");
        // The name chosen here is the key LoadPlayerData passes to SaveSystem.LoadIris, so it must
        // be set before the load below.
        if (gameHandler == null)
        {
            playerName = "defaultSave";
        }
        else
        {
            playerName = gameHandler.GetComponent<Game>().playerName;
        }
        locator = GameObject.FindWithTag("ServiceLocator").GetComponent<ServiceLocator>();
        animator = gameObject.GetComponent<Animator>();
        // Renderers are cached once; InvincibleFlash fades only these, so renderers added later
        // will not flash.
        PlayerChildren = gameObject.GetComponentsInChildren<Renderer>();
        LoadPlayerData();
    }

    public override void Start()
    {
        // The spawn position serves as the respawn point until SetRespawnPoint replaces it.
        respawnPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        isInvincible = false;
        locator.GetUI().SetPlayerHealthBar(irisCurrentHealth);
        locator.GetUI().SetResources(numberOfRedOrbs, numberOfBlueOrbs, numberOfYellowOrbs);
        // Layer, isDead and input undo what Die changes, so each scene starts with the player
        // alive and controllable.
        gameObject.layer = LayerMask.NameToLayer("Default");
        animator.SetBool("isDead", false);
        gameObject.GetComponent<PlayerInputComponent>().EnablePlayerInput();
        // Mass is recorded here so Respawn can undo the mass of 200 that Die sets.
        originalMass = gameObject.GetComponent<Rigidbody2D>().mass;
        gameObject.GetComponent<Rigidbody2D>().mass = originalMass;
        // Restores normal game speed when the scene starts.
        Time.timeScale = 1;
    }

    public void LoadPlayerData()
    {
        IrisData data = SaveSystem.LoadIris(playerName);
        // A null result means no save exists for the name, so every stat gets a starting value,
        // such as 100 of 100 health and no orbs.
        if (data == null)
        {
            this.numberOfRedOrbs = 0;
            this.numberOfBlueOrbs = 0;
            this.numberOfYellowOrbs = 0;
            this.irisCurrentHealth = 100;
            this.irisMaxHealth = 100;
            this.redSwordLevel = 0;
            this.blueSwordLevel = 0;
            this.yellowSwordLevel = 0;
            this.playerName = "defaultSave";
            this.tutorialCleared = false;
            this.level1Cleared = false;
            this.level2Cleared = false;
            this.level3Cleared = false;
            this.isPermanentInvincible = false;
        }
        else
        {
            this.numberOfRedOrbs = data.redResourceOrbs;
            this.numberOfBlueOrbs = data.blueResourceOrbs;
            this.numberOfYellowOrbs = data.yellowResourceOrbs;
            this.irisCurrentHealth = data.currentHealth;
            this.irisMaxHealth = data.maxHealth;
            this.redSwordLevel = data.redSwordLevel;
            this.blueSwordLevel = data.blueSwordLevel;
            this.yellowSwordLevel = data.yellowSwordLevel;
            // The stored name replaces the one Awake picked.
            this.playerName = data.playerName;
            this.isPermanentInvincible = data.invincibileCheatActive;
            this.tutorialCleared = data.tutorialCleared;
            this.level1Cleared = data.level1Cleared;
            this.level2Cleared = data.level2Cleared;
            this.level3Cleared = data.level3Cleared;
        }
    }


    /// <summary>
    /// Steps run in order: a hit during the cooldown is ignored entirely; with permanent
    /// invincibility health is untouched but the hurt feedback still plays; otherwise health drops,
    /// and at zero or below Die runs and the feedback is skipped. For example, 30 health taking 40
    /// reaches -10, so Die is called and the bar is not updated.
    /// </summary>
    public void TakeDamage(int damage)
    {
        if (isInvincible)
        {
            return;
        }
        if (!this.isPermanentInvincible)
        {
            irisCurrentHealth -= damage;

            if (irisCurrentHealth <= 0)
            {
                Die();
                return;
            }
        }

        locator.GetUI().SetPlayerHealthBar(irisCurrentHealth);
        animator.SetTrigger("playerHurt");
        locator.GetAudio().PlayPlayerHurtSound();
        locator.GetAudio().PlayTakeDamageSound();
        cameraShaker.GetComponent<CameraShake>().DamageShake();
        GetComponent<TimeStop>().StopTime(0.05f, 10, 0.1f);
        // The cooldown makes further hits ignored for takeDamageCooldownTime seconds.
        StartCoroutine(TakeDamageCooldown());
    }

    /// <summary>
    /// The pickup sound plays even when the count is full. At the cap, which is 10 by default, the
    /// method returns before the UI is told, so a full colour stays at 10. A type other than the
    /// three colours changes no count but still reaches the UI.
    /// </summary>
    public void Collect(Resource r)
    {
        locator.GetAudio().PlayPickupResource();
        if (r.type == "BLUE")
        {
            if (numberOfBlueOrbs == maxNumberOfResources)
                return;

            numberOfBlueOrbs++;
        }

        else if (r.type == "RED")
        {
            if (numberOfRedOrbs == maxNumberOfResources)
                return;
            numberOfRedOrbs++;
        }

        else if (r.type == "YELLOW")
        {
            if (numberOfYellowOrbs == maxNumberOfResources)
                return;

            numberOfYellowOrbs++;
        }

        // pass the resource to the UI
        locator.GetUI().CollectResource(r);
    }

    /// <summary>
    /// Adds hp, clamps the result to irisMaxHealth and returns it; for example, 90 of 100 healed by
    /// 25 gives 100.
    /// </summary>
    public int Heal(int hp)
    {
        irisCurrentHealth += hp;
        if (irisCurrentHealth > irisMaxHealth)
        {
            irisCurrentHealth = irisMaxHealth;
        }
        locator.GetUI().SetPlayerHealthBar(irisCurrentHealth);
        return irisCurrentHealth;
    }

    /// <summary>
    /// Every object tagged "enemy" gets "playerDied" set, which Respawn clears again. Input stays
    /// off until Respawn or the next Start.
    /// </summary>
    public void Die()
    {
        GameObject[] objsWithTagEnemy = GameObject.FindGameObjectsWithTag("enemy");

        animator.SetBool("isDead", true);
        // Iris is temporarily invincible while deat animation plays
        this.isInvincible = true;
        for (int i = 0; i < objsWithTagEnemy.Length; i++)
        {
            objsWithTagEnemy[i].GetComponent<Animator>().SetBool("playerDied", true);
        }

        gameObject.GetComponent<PlayerInputComponent>().DisablePlayerInput();
        locator.GetAudio().PlayDeathSound();

        animator.SetTrigger("Die");
        // Heavy mass and the Enemies layer change how the body collides while dead. Respawn sets
        // mass back to originalMass.
        gameObject.GetComponent<Rigidbody2D>().mass = 200;
        gameObject.layer = LayerMask.NameToLayer("Enemies");
        locator.GetUI().ShowDeathScreen();
    }

    /// <summary>
    /// Both coroutines wait the same takeDamageCooldownTime, so the fade ends when invincibility
    /// ends.
    /// </summary>
    private IEnumerator TakeDamageCooldown()
    {
        isInvincible = true;
        StartCoroutine("InvincibleFlash");
        yield return new WaitForSeconds(takeDamageCooldownTime);
        isInvincible = false;
    }

    private IEnumerator InvincibleFlash()
    {
        //loops through all the sprite renderers in the player game object and reduce opacity - this is how to all make it flash
        foreach (var childRenderer in PlayerChildren)
        {
            childRenderer.material.color = new Color(1f, 1f, 1f, transValue);
        }

        yield return new WaitForSeconds(takeDamageCooldownTime);

        //goes through game game objects after cooldown and changes opacity back to normal
        foreach (var childRenderer in PlayerChildren)
        {
            childRenderer.material.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Colours other than the three known ones read as level 0.
    /// </summary>
    public int GetSwordLevel(string swordColour)
    {
        if (swordColour == "RED")
        {
            return redSwordLevel;
        }

        else if (swordColour == "YELLOW")
        {
            return yellowSwordLevel;
        }

        else if (swordColour == "BLUE")
        {
            return blueSwordLevel;
        }

        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Sets the level outright rather than adding to it, and ignores unknown colours.
    /// </summary>
    public void UpgradeSword(string colour, int level)
    {
        if (colour == "RED")
        {
            redSwordLevel = level;
        }

        else if (colour == "YELLOW")
        {
            yellowSwordLevel = level;
        }

        else if (colour == "BLUE")
        {
            blueSwordLevel = level;
        }
    }

    /// <summary>
    /// Toggles the cheat and saves at once, so the new setting is written without waiting for a
    /// normal save.
    /// </summary>
    public void SetIrisInvincible()
    {
        this.isPermanentInvincible = !this.isPermanentInvincible;
        SaveSystem.SaveIris(this);
    }

    public void SetMaxResources()
    {
        // Fills each count to the cap that Collect stops at.
        numberOfRedOrbs = maxNumberOfResources;
        numberOfBlueOrbs = maxNumberOfResources;
        numberOfYellowOrbs = maxNumberOfResources;
        locator.GetUI().SetResources(numberOfRedOrbs, numberOfBlueOrbs, numberOfYellowOrbs);
    }

    /// <summary>
    /// Values outside 0 to 3 change nothing, and flags are only ever set here, never cleared.
    /// </summary>
    public void ClearLevel(int level)
    {
        if (level == 0)
        {
            this.tutorialCleared = true;
        }
        if (level == 1)
        {
            this.level1Cleared = true;
        }
        if (level == 2)
        {
            this.level2Cleared = true;
        }
        if (level == 3)
        {
            this.level3Cleared = true;
        }
    }

    // functions needed to respawn
    public void Respawn()
    {
        // Health is not restored here; the bar shows whatever irisCurrentHealth holds, which
        // RetryLevel sets before calling.
        this.transform.position = new Vector3(respawnPoint.x, respawnPoint.y, respawnPoint.z);
        gameObject.GetComponent<PlayerInputComponent>().EnablePlayerInput();
        gameObject.GetComponent<Rigidbody2D>().mass = originalMass;
        animator.Play("idle");
        gameObject.layer = LayerMask.NameToLayer("Default");
        animator.SetBool("isDead", false);
        locator.GetUI().SetPlayerHealthBar(irisCurrentHealth);
        gameObject.GetComponent<IrisSwordComponent>().ResetSwords();
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
        {
            enemy.GetComponent<Animator>().SetBool("playerDied", false);
        }
        // Cleared last, ending the invincibility that Die began.
        this.isInvincible = false;
    }

    public void SetRespawnPoint(Transform t)
    {
        // Stores a copy of the position, so later movement of t does not shift the respawn point.
        this.respawnPoint = new Vector3(t.position.x, t.position.y, t.position.z);
    }

}
