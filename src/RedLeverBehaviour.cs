/*
 * A lever that answers only to a sword of its own colour and starts a platform moving for a fixed
 * time. While the cooldown runs, the interacted flag blocks new pulls; afterwards the lever
 * animates off, the platform's speed goes back to 0 and it can be pulled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedLeverBehaviour : PuzzleObject
{
    public string LeverColour;
    public GameObject puzzlePlatform;
    private string currentSwordColour;
    private Animator leverAnimator;
    public float leverCooldownPeriod = 2f;
    private bool interacted;

    // Start is called before the first frame update
    void Start()
    {
        interacted = false;
        leverAnimator = this.GetComponent<Animator>();
    }

    public void Interact(string swordColour)
    {
        currentSwordColour = swordColour;
        print(currentSwordColour);
        if (!interacted && this.LeverColour == currentSwordColour)
        {
            interacted = true;
            FindObjectOfType<AudioManager>().Play("lever_on");
            leverAnimator.SetTrigger("switchOn");
            // With the default cooldown of 2 seconds, the platform moves at speed 2.5 for 2
            // seconds.
            puzzlePlatform.GetComponent<movePlatform>().moveSpeed = 2.5f;
            StartCoroutine(leverCooldown());
        }
    }

    private IEnumerator leverCooldown() {
        yield return new WaitForSeconds(leverCooldownPeriod);
        leverAnimator.SetTrigger("switchOff");
        FindObjectOfType<AudioManager>().Play("lever_off");
        puzzlePlatform.GetComponent<movePlatform>().moveSpeed = 0f;
        interacted = false;
    }
}
