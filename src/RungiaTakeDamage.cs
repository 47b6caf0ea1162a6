using UnityEngine;

public class RungiaTakeDamage : StateMachineBehaviour
{
    private RungiaBehaviour rungiaScript;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rungiaScript = animator.GetComponent<RungiaBehaviour>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The target is always 0.4 above the current position, so the Rungia keeps rising at up to
        // 15 units per second for as long as it stays in this state.
        Vector3 target = new Vector3(animator.transform.position.x, animator.transform.position.y + 0.4f, animator.transform.position.z);
        animator.transform.position = Vector3.MoveTowards(animator.transform.position, target, 15 * Time.deltaTime);

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears the trigger so a hit that arrived during this state does not send it straight
        // back into the damage state.
        animator.ResetTrigger("takeDamage");
    }
}
