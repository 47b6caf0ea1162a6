using UnityEngine;

public class GuanaWalk : StateMachineBehaviour
{

    Transform playerLocation;
    Rigidbody2D GuaranaRB;
    GuaranaBehaviour Guarana;
    public float speed = 0.1f;
    public float attackRange = 10f;

    public float startPosition;
    public float LeftWayPoint;
    public float RightWayPoint;

    bool movingRight = false;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GuaranaRB = animator.GetComponent<Rigidbody2D>();
        Guarana = animator.GetComponent<GuaranaBehaviour>();

        // Starts walking left at 2.5 on entry, keeping vertical velocity.
        GuaranaRB.velocity = new Vector2(-2.5f, GuaranaRB.velocity.y);


        // Patrol bounds are re-taken on each entry, 4 units left and 1 right: entering at x=10
        // patrols between 6 and 11.
        startPosition = GuaranaRB.transform.position.x;
        LeftWayPoint = startPosition - 4f;
        RightWayPoint = startPosition + 1f;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerLocation = GameObject.FindGameObjectWithTag("Player").transform;
        // The height test takes the size of the y difference: boss at y=5 and player at y=2 or
        // y=8 gives 3, inside the limit of 4.
        if (Vector2.Distance(playerLocation.position, GuaranaRB.position) <= attackRange && (Mathf.Abs(GuaranaRB.position.y - playerLocation.position.y) < 4f))
        {
            animator.SetTrigger("seesPlayer");
            // Returns so patrol velocity isn't applied on the frame the trigger is set.
            return;
        }
        moveBetweenPoints();

    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears a seesPlayer set again during the transition, then turns to face the player.
        animator.ResetTrigger("seesPlayer");
        Guarana.LookAtPlayer();
    }

    public void moveRight()
    {
        movingRight = true;
        // A 180° turn about y faces right; 0 faces left.
        GuaranaRB.transform.rotation = Quaternion.Euler(0, 180, 0);
        GuaranaRB.velocity = new Vector2(2.5f, GuaranaRB.velocity.y);
    }

    public void moveLeft()
    {
        movingRight = false;
        GuaranaRB.transform.rotation = Quaternion.Euler(0, 0, 0);
        GuaranaRB.velocity = new Vector2(-2.5f, GuaranaRB.velocity.y);
    }

    public void moveBetweenPoints()
    {

        // Passing either bound flips direction; between them the current direction holds.
        if (GuaranaRB.transform.position.x > RightWayPoint)
        {
            movingRight = false;
        }
        if (GuaranaRB.transform.position.x < LeftWayPoint)
        {
            movingRight = true;
        }
        if (movingRight)
        {
            moveRight();
        }
        else
        {
            moveLeft();
        }
    }
}
