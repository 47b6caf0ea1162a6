/*
 * While this state runs, it checks the attached Enemy's health every frame and sets enemyIsDead
 * once health is zero or below.
 */
using UnityEngine;

public class BeetleWalk : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.gameObject.GetComponent<Enemy>().currentHealth <= 0)
        {
            animator.SetBool("enemyIsDead", true);
        }
    }
}
