/*
 * Sets the animator's enemyIsDead flag to true as soon as this state is entered.
 */
using UnityEngine;

public class BeetleDie : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("enemyIsDead", true);
    }
}
