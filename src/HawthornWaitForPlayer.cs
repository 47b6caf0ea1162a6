/*
 * Holds the Hawthorn until the player is close enough, then fires inAttackRange. It checks once on
 * entry and again every frame, and clears the trigger on exit.
 */
using UnityEngine;

public class HawthornWaitForPlayer : StateMachineBehaviour
{
    public float attackRange = 20f;

    Transform playerLocation;
    Rigidbody2D hawthornRB;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        hawthornRB = animator.GetComponent<Rigidbody2D>();
        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;

        // The check on entry lets a player who is already in range start the attack without
        // waiting for the first update. It needs a distance of at most attackRange (20 by default)
        // and a height gap under 4.
        if (Vector2.Distance(playerLocation.position, hawthornRB.position) <= attackRange && (Mathf.Abs(hawthornRB.position.y - playerLocation.position.y) < 4f))
        {
            animator.SetTrigger("inAttackRange");
        }
    }

    // Update is called once per frame
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The player transform is found by tag again every frame instead of reusing the one found
        // on entry.
        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;
        if (Vector2.Distance(playerLocation.position, hawthornRB.position) <= attackRange && (Mathf.Abs(hawthornRB.position.y - playerLocation.position.y) < 4f))
        {
            animator.SetTrigger("inAttackRange");
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears the trigger so a value set during the transition does not fire the next time this
        // state is entered.
        animator.ResetTrigger("inAttackRange");
    }


}
