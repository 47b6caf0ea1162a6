/*
 * Rolls the Hawthorn away from the player while the animator stays in this state. It works like
 * the attack roll but with the direction reversed. On entry the velocity sign is set opposite to
 * the player's side. Each frame it calls Attack and plays the rolling sound when the game is not
 * paused. On exit the horizontal velocity is cleared.
 */
using UnityEngine;

public class HawthornRollAway : StateMachineBehaviour
{
    public float speed = 10f;
    Vector3 newLocation;
    HawthornBehaviour Hawthorn;
    Rigidbody2D HawthornRB;
    Transform playerLocation;
    public bool isGamePaused;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        HawthornRB = animator.GetComponent<Rigidbody2D>();
        Hawthorn = animator.GetComponent<HawthornBehaviour>();

        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;
        newLocation = new Vector3(playerLocation.position.x, HawthornRB.transform.position.y, HawthornRB.transform.position.z);

        // With the Hawthorn at x 5 and the player at x 2, speed becomes +10 and it rolls further
        // right. If the x positions are equal, no velocity is set.
        if (HawthornRB.position.x > playerLocation.position.x)
        {
            speed = Mathf.Abs(speed);
            HawthornRB.velocity = new Vector2(speed, HawthornRB.velocity.y);
        }
        else if (HawthornRB.position.x < playerLocation.position.x)
        {
            speed = -Mathf.Abs(speed);
            HawthornRB.velocity = new Vector2(speed, HawthornRB.velocity.y);
        }

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The object named Iris is looked up again every frame to read the current pause state.
        isGamePaused = GameObject.Find("Iris").GetComponent<PlayerInputComponent>().isGamePaused;
        Hawthorn.Attack();
        if (!isGamePaused)
        {
            Debug.Log("POESPOESPOES");
            FindObjectOfType<AudioManager>().Play("hawthorn_rolling");
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only x is zeroed, so any vertical motion such as a fall keeps going after the roll ends.
        HawthornRB.velocity = new Vector2(0, HawthornRB.velocity.y);
    }

}
