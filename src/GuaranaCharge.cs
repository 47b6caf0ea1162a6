using UnityEngine;

public class GuaranaCharge : StateMachineBehaviour
{

    Rigidbody2D GuaranaRB;
    GuaranaBehaviour Guarana;
    public float speed;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GuaranaRB = animator.GetComponent<Rigidbody2D>();
        Guarana = animator.GetComponent<GuaranaBehaviour>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Guarana.Attack();
        // rotation.y is the quaternion component, 0 only when unturned, which faces left as in
        // walk; otherwise the boss charges right.
        if (Guarana.transform.rotation.y == 0)
        {
            // Vertical velocity is zeroed every frame while charging.
            GuaranaRB.velocity = new Vector2(-speed, 0);
            return;
        }
        GuaranaRB.velocity = new Vector2(speed, 0);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Stops horizontal motion on exit but keeps vertical motion.
        GuaranaRB.velocity = new Vector2(0, GuaranaRB.velocity.y);

    }
}
