using UnityEngine;

public class GuaranaDie : StateMachineBehaviour
{   

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        Debug.Log("Death");
        // Needs a child named Leaves2 with a ParticleSystem; the boss is halted first.
        animator.gameObject.transform.Find("Leaves2").GetComponent<ParticleSystem>().Play();
        
    }
}
