/*
 * Pushes the player with a single impulse. Start caches the object's Rigidbody2D and movement
 * component, so Knockback must not run before Start; the collision handler does nothing.
 */
using UnityEngine;

public class IrisCollisionsComponent : IrisComponent
{
    private Rigidbody2D playerRB;
    private IrisMovementComponent irisMovementComponent;

    public void Start()
    {
        playerRB = gameObject.GetComponent<Rigidbody2D>();
        irisMovementComponent = gameObject.GetComponent<IrisMovementComponent>();
    }

    public void Knockback(string direction, float thrust)
    {
        // Zeroing the velocity first makes the push independent of earlier motion. Any direction
        // other than up, left or right leaves the body stopped with no impulse.
        playerRB.velocity = new Vector2(0, 0);
        switch(direction)
        {
            case "up":
                playerRB.AddForce(Vector2.up * thrust, ForceMode2D.Impulse);
                break;
            case "left":
                playerRB.AddForce(Vector2.left * thrust, ForceMode2D.Impulse);
                break;
            case "right":
                playerRB.AddForce(Vector2.right * thrust, ForceMode2D.Impulse);
                break;
        }
    }

    private void OnCollisionEnter2D(Collision2D collider)
    {
       
    }
}
