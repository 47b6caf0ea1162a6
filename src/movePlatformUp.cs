/*
 * Moves a platform vertically between two heights by setting its Rigidbody2D's y velocity every
 * frame. It carries the player by parenting her to the platform while they touch. Despite their
 * names, LeftWayPoint is the lower bound, RightWayPoint is the upper bound, and moveRight moves
 * up.
 */
using UnityEngine;

public class movePlatformUp : MonoBehaviour
{

    public Rigidbody2D PlatformRB;

    public float moveSpeed = 2.5f;

    public float startPosition;

    public float LeftWayPoint;

    public float RightWayPoint;

    /// <summary>
    /// Starts false, so the first frame moves down.
    /// </summary>
    private bool movingRight;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = PlatformRB.transform.position.y;

        // Bounds come from the starting y and override inspector values: a y of 2 gives a range of
        // 1 to 12.
        LeftWayPoint = startPosition - 1;

        RightWayPoint = startPosition + 10;
    }

    // Update is called once per frame
    void Update()
    {
        moveBetweenPoints();
    }

    public void moveRight()
    {
        movingRight = true;
        // The x velocity is kept, so only vertical speed is driven.
        PlatformRB.velocity = new Vector2(PlatformRB.velocity.x, moveSpeed);
    }

    public void moveLeft()
    {
        movingRight = false;
        PlatformRB.velocity = new Vector2(PlatformRB.velocity.x, -moveSpeed);
    }

    public void moveBetweenPoints()
    {
        if (PlatformRB.transform.position.y > RightWayPoint)
        {
            movingRight = false;
        }

        if (PlatformRB.transform.position.y < LeftWayPoint)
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

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // The player is parented on contact, so she rides the platform until she leaves it.
            col.gameObject.transform.SetParent(PlatformRB.transform, true);
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.SetParent(null, true);
        }
    }
}
