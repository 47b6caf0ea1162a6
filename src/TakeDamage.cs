/*
 * On entering the hurt state, plays a leaves particle effect, then pushes the Guarana away from
 * the player every frame at a fixed horizontal speed of 8.
 */
using UnityEngine;

public class TakeDamage : StateMachineBehaviour
{
    public float speed = 10f;

    private ParticleSystem leaves;
    private GuaranaBehaviour Guarana;
    private Transform playerLocation;
    private Rigidbody2D GuaranaRB;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Takes the child at index 17 of the animator's object, so the leaves particle system must
        // stay at that place in the hierarchy.
        leaves = animator.gameObject.GetComponent<Rigidbody2D>().transform.GetChild(17).GetComponent<ParticleSystem>();
        leaves.Play();

        GuaranaRB = animator.GetComponent<Rigidbody2D>();
        Guarana = animator.GetComponent<GuaranaBehaviour>();

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;
        // When the player is to the left the velocity is +8, and when the player is to the right
        // it is -8. If the x positions are equal, the velocity is left unchanged.
        if (GuaranaRB.position.x > playerLocation.position.x)
        {
            GuaranaRB.velocity = new Vector2(8, GuaranaRB.velocity.y);
            Debug.Log("SPEEEEEEEEEED");
        }
        else if (GuaranaRB.position.x < playerLocation.position.x)
        {
            GuaranaRB.velocity = new Vector2(-8, GuaranaRB.velocity.y);
            Debug.Log("SPEEEEEEEEEED + 123");
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears takeDamage over and over while this state is active, so a hit during the
        // knockback does not queue another entry into this state.
        animator.ResetTrigger("takeDamage");
    }
}
