/*
 * Moves a platform back and forth along x by setting its transform each frame. It carries the
 * player by parenting her to the platform while they touch.
 */
using UnityEngine;

public class movePlatform : MonoBehaviour
{
    public float startPosition;

    public float LeftWayPoint;

    public float RightWayPoint;

    public float moveSpeed = 3f;

    public Rigidbody2D PlatformRB;

    bool moveright = true;

    void Start()
    {
        // Waypoints are recomputed from the starting x, overriding inspector values: an x of 10
        // gives 6 and 14.
        startPosition = PlatformRB.transform.position.x;

        LeftWayPoint = startPosition - 4;

        RightWayPoint = startPosition + 4;
    }

    void Update()
    {
        // The direction flips only after the platform passes a waypoint, so it overshoots by up to
        // one frame's step.
        if (transform.position.x > RightWayPoint)
        {
            moveright = false;
        }

        if (transform.position.x < LeftWayPoint)
        {
            moveright = true;
        }

        if (moveright)
        {
            transform.position = new Vector2(transform.position.x + moveSpeed * Time.deltaTime, transform.position.y);
        }
        else
        {
            transform.position = new Vector2(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y);
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.transform.parent = transform;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        // Clears the parent of any object that stops touching, not only the player.
        col.transform.parent = null;
    }
}
