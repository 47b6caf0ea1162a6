/*
 * While the idle state runs, fires seesPlayer when the player comes close, then turns the Guarana
 * toward the player as the state is left. The player and components are looked up once, on entry.
 */
using UnityEngine;

public class GuaranaIdle : StateMachineBehaviour
{

    Transform playerLocation;
    Rigidbody2D GuaranaRB;
    GuaranaBehaviour Guarana;
    public float attackRange = 20f;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;
        GuaranaRB = animator.GetComponent<Rigidbody2D>();
        Guarana = animator.GetComponent<GuaranaBehaviour>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Both tests must pass: the distance is at most attackRange (20 by default) and the height
        // gap is under 4. A player 15 units away but 5 units higher is ignored.
        if (Vector2.Distance(playerLocation.position, GuaranaRB.position) <= attackRange && (Mathf.Abs(GuaranaRB.position.y - playerLocation.position.y) < 4f))
        {
            animator.SetTrigger("seesPlayer");
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears the trigger so one set during the transition is not left pending.
        animator.ResetTrigger("seesPlayer");
        Guarana.LookAtPlayer();
    }
}
