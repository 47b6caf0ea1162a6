using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeverBehaviour : PuzzleObject
{

    public string LeverColour;

    public GameObject puzzlePlatform;

    public float leverCooldownPeriod = 2f;

    private string currentSwordColour;

    private Animator leverAnimator;


    // Start is called before the first frame update
    void Start()
    {
        leverAnimator = GetComponent<Animator>();
    }

    public void Interact(string swordColour)
    {
        currentSwordColour = swordColour;
        print(currentSwordColour);
        // Only a sword of the lever's colour works it; any other colour does nothing.
        if(LeverColour == currentSwordColour)
        {
            FindObjectOfType<AudioManager>().Play("lever_on");
            leverAnimator.SetTrigger("switchOn");
            // The platform moves at 2.5 while the lever is on, and the cooldown sets it back to
            // zero.
            puzzlePlatform.GetComponent<movePlatformUp>().moveSpeed = 2.5f;
            // A new hit restarts the cooldown, so an earlier one cannot switch the lever off early.
            StopAllCoroutines();
            StartCoroutine(leverCooldown());
        }
    }

    /// <summary>
    /// After leverCooldownPeriod seconds, flips the lever back and halts the platform.
    /// </summary>
    private IEnumerator leverCooldown(){
        yield return new WaitForSeconds(leverCooldownPeriod);
        leverAnimator.SetTrigger("switchOff");
        FindObjectOfType<AudioManager>().Play("lever_off");
        puzzlePlatform.GetComponent<movePlatformUp>().moveSpeed = 0;
    }
}
