/*
 * Runs the player's three coloured swords. An index cycles through 0, 1 and 2 for red, blue and
 * yellow. Each switch recolours the particle systems and sword renderer, plays a sound, picks a
 * sprite from that colour's level and records the colour name. Attack is gated by its own cooldown
 * flag and by the animator's canAttack bool, which the movement component sets. It then damages
 * enemies and triggers levers inside a circle around attackPoint, passing each one the current
 * colour string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;

public class IrisSwordComponent : IrisComponent
{
    /// <summary>
    /// Set on each accepted attack and cleared only by AttackCooldown, so no new attack starts
    /// until that wait ends.
    /// </summary>
    private bool isAttacking = false;

    //VFX
    public SpriteRenderer swordColourRenderer;
    public LayerMask enemyLayers;
    public LayerMask leverLayer;
    public Transform attackPoint;
    public int swordDamage = 20;
    public int defaultSwordDamage = 20;
    public float attackRange = 0.5f;
    public TrailRenderer slashEffect;
    public float attackCooldown = 0.2f;
    public ParticleSystem ps;
    public ParticleSystem trail;
    public ParticleSystem SwordGlow;
    public ParticleSystem SwordTrail;
    public string swordColour = "RED";
    /// <summary>
    /// Starts at -1 so that a SwitchSwords(0) call, which takes the increment branch, steps it to
    /// 0, red.
    /// </summary>
    private int swordSwitchValue = -1;
    public SpriteResolver swordResolver;
    public override void Start()
    {
        SwitchSwords(0);
    }

    public void ResetSwords()
    {
        // Resetting to -1 before the zero-direction call lands on red again, and the ring UI is
        // reset to match.
        swordSwitchValue = -1;
        SwitchSwords(0);

        irisBase.locator.GetUI().ringOfSwords.ResetSwordGUI();
    }

    public void SwitchSwords(int direction)
    {
        // MainModule is a struct, but its setters write through to the particle system, so setting
        // startColor on these copies changes the live systems.
        ParticleSystem.MainModule settings = ps.main;
        ParticleSystem.MainModule trailSettings = trail.main;
        ParticleSystem.MainModule mainGlow = SwordGlow.main;


        //If we are switching left and our sword switch value is o, switch to 2 -- else check if we are switching right and we are on 2 -- switch to 0 -- else switch to previous node in logic
        if (direction < 0 && swordSwitchValue == 0)
        {
            // Moving left from red wraps to yellow, and the next branch wraps right from yellow to
            // red. Example: at 1 (blue), direction -1 gives 0 (red).
            swordSwitchValue = 2;
        }
        else if (direction > 0 && swordSwitchValue == 2)
        {
            swordSwitchValue = 0;
        }
        else if (direction < 0)
        {
            swordSwitchValue -= 1;
        }
        else
        {
            swordSwitchValue += 1;
        }


        // An index outside 0 to 2 reaches default and nothing is changed.
        switch (swordSwitchValue)
        {
            case 0:
                //--------RED SWORD------------//
                settings.startColor = new Color(255f / 255f, 144f / 255f, 144f / 255f, 255f / 255f);// red
                trailSettings.startColor = new Color(255f / 255f, 144f / 255f, 144f / 255f, 255f / 255f);
                SwordGlow.Stop();
                mainGlow.startColor = new Color(255f / 255f, 144f / 255f, 144f / 255f, 255f / 255f);
                SwordGlow.Play();

                irisBase.locator.GetAudio().PlaySwordSwitch();
                swordColourRenderer.color = new Color(255f / 255f, 144f / 255f, 144f / 255f, 255f / 255f); // red
                // The sprite follows the level of the colour just selected, read from irisBase.
                ResolveSwordSprite(irisBase.redSwordLevel);
                swordColour = "RED";
                break;

            case 1:
                //--------BLUE SWORD------------//
                settings.startColor = new Color(79f / 255f, 199f / 255f, 1f, 255f / 255f); // blue
                trailSettings.startColor = new Color(79f / 255f, 199f / 255f, 1f, 255f / 255f);
                SwordGlow.Stop();
                mainGlow.startColor = new Color(79f / 255f, 199f / 255f, 1f, 255f / 255f);
                SwordGlow.Play();

                irisBase.locator.GetAudio().PlaySwordSwitch();
                swordColourRenderer.color = new Color(79f / 255f, 199f / 255f, 1f, 255f / 255f); // blue
                ResolveSwordSprite(irisBase.blueSwordLevel);
                swordColour = "BLUE";
                break;

            case 2:
                //--------YELLOW SWORD------------//
                settings.startColor = new Color(1f, 1f, 158f / 255f, 255f / 255f); // yellow
                trailSettings.startColor = new Color(1f, 1f, 158f / 255f, 255f / 255f);
                SwordGlow.Stop();
                mainGlow.startColor = new Color(1f, 1f, 158f / 255f, 255f / 255f);
                SwordGlow.Play();

                irisBase.locator.GetAudio().PlaySwordSwitch();
                swordColourRenderer.color = new Color(1f, 1f, 158f / 255f, 255f / 255f); // yellow
                swordColour = "YELLOW";
                ResolveSwordSprite(irisBase.yellowSwordLevel);
                break;

            default:
                break;

        }
    }

    //The logic for attacking -- also checks for collision using a circle collider
    public void Attack()
    {
        //Animation
        bool canAttack = irisBase.animator.GetBool("canAttack");
        // Because canAttack is read from the animator, the animation state can block an attack
        // even after the cooldown has passed.
        if (!isAttacking && canAttack)
        {
            isAttacking = true;
            // The integer overload excludes the upper bound, so alternate is 0 or 1. A value of 1
            // plays the first swing sound and 0 plays the second.
            int alternate = Random.Range(0, 2);
            irisBase.animator.SetTrigger("Attack");
            irisBase.animator.SetInteger("attackAlternate", alternate);
            if (alternate == 1) // hit a
            {
                irisBase.locator.GetAudio().PlaySwordSwing1();
            }
            else // hit b 
            {
                irisBase.locator.GetAudio().PlaySwordSwing2();
            }
            //Detect enemies in attack range
            Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayers);
            Collider2D[] hitLevers = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, leverLayer);

            //Damage hit enemies
            foreach (Collider2D enemy in hitEnemies)
            {
                // A collider must be on an enemy layer and also carry the enemy tag to take
                // damage.
                if (enemy.tag == "enemy")
                {
                    int damage = 0;
                    // Levels above 1 deal a flat 100; otherwise damage is swordDamage plus 10 per
                    // level. With swordDamage 20, level 0 gives 20, level 1 gives 30 and level 2
                    // gives 100.
                    if (irisBase.GetSwordLevel(swordColour) > 1)
                    {
                        damage = 100;
                    }
                    else
                    {
                        damage = swordDamage + (10 * (irisBase.GetSwordLevel(swordColour)));
                    }

                    enemy.GetComponent<Enemy>().TakeDamage(damage, swordColour);
                }
            }

            //Interact with hit levers
            foreach (Collider2D lever in hitLevers)
            {
                // Each lever's tag picks which behaviour component is fetched. Both checks run,
                // but a collider has one tag, so at most one of them fires.
                if (lever.tag == "Lever")
                {
                    Debug.Log("We hit " + lever.name);
                    lever.GetComponent<LeverBehaviour>().Interact(swordColour);
                }
                if (lever.tag == "RedLever")
                {
                    Debug.Log("We hit " + lever.name);
                    lever.GetComponent<RedLeverBehaviour>().Interact(swordColour);
                }
            }

            StartCoroutine(AttackCooldown());
        }
    }

    private IEnumerator AttackCooldown()
    {
        // WaitForSeconds uses scaled time, so the cooldown does not elapse while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(attackCooldown);
        isAttacking = false;
    }

    private void StartSlash()
    {
        SwordTrail.Play();
    }

    private void StopSlash()
    {
        SwordTrail.Stop();
    }

    private void OnDrawGizmosSelected()
    {
        // Without an attack point there is no centre to draw, so the editor circle for attackRange
        // is skipped.
        if (attackPoint == null)
        {
            return;
        }

        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }

    public void SetSwordLevels()
    {
    }

    private void ResolveSwordSprite(int level)
    {
        // Level 0 maps to sword_1 and level 1 to sword_2. Every other value, including anything
        // above 1, uses sword_3.
        if (level == 0)
        {
            swordResolver.SetCategoryAndLabel("swordVariants", "sword_1");
            
        }
        else if (level == 1) {
            swordResolver.SetCategoryAndLabel("swordVariants", "sword_2");
        }
        else
        {
            swordResolver.SetCategoryAndLabel("swordVariants", "sword_3");
        }

        swordResolver.ResolveSpriteToSpriteRenderer();
    }
}
