using UnityEngine;

public class HawthornIdle : StateMachineBehaviour
{

    public float attackRange = 30f;

    Transform playerLocation;
    Rigidbody2D hawthornRB;
    

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        hawthornRB = animator.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;
        // Default reach is 30, wider than the wait state's 20. Boss at y=5 and player at y=2 gives
        // 3, within the limit of 4.
        if (Vector2.Distance(playerLocation.position, hawthornRB.position) <= attackRange && (Mathf.Abs(hawthornRB.position.y - playerLocation.position.y) < 4f))
        {
            animator.SetTrigger("seesPlayer");
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears seesPlayer so a leftover trigger doesn't refire the transition on the next idle.
        animator.ResetTrigger("seesPlayer");
    }


}
