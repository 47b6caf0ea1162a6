using UnityEngine;

/// <summary>
/// Animator state that chases the player while within the Rungia's line of sight and tries an
/// attack every frame.
/// </summary>
public class RungiaFly : StateMachineBehaviour
{
    Transform player;

    public RungiaBehaviour rungiaScript;
    public bool isGamePaused;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rungiaScript = animator.GetComponent<RungiaBehaviour>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Movement only happens inside lineOfSite, so a Rungia outside that radius stays where it
        // is in this state.
        if (Vector3.Distance(player.position, animator.transform.position) < rungiaScript.lineOfSite)
        {
            // Aims two units above the player, so the Rungia hovers over the player instead of
            // overlapping them.
            Vector3 target = new Vector3(player.position.x, player.position.y + 2, player.position.z);
            animator.transform.position = Vector3.MoveTowards(animator.transform.position, target, rungiaScript.speed * Time.deltaTime);
            // The flying sound is suppressed while the game is paused, even though the position
            // update above still runs.
            isGamePaused = GameObject.Find("Iris").GetComponent<PlayerInputComponent>().isGamePaused;
            if (!isGamePaused)
            {
                FindObjectOfType<AudioManager>().Play("rungia_flying");
            }
        }

        // Attack runs every frame whatever the distance; it only hits if the player overlaps the
        // attack circle.
        rungiaScript.Attack();
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
