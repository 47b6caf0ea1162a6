/*
 * Clears switchOn when this lever state is left, so a leftover trigger cannot fire it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LeverOn : StateMachineBehaviour
{   
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("switchOn");
    }

}
