/*
 * Follows the Player-tagged object horizontally at offset.x, keeping its starting y and z.
 */
using UnityEngine;

public class hubFollowPlayer : MonoBehaviour
{
    private Transform player;
    public Vector3 offset;
    private Vector3 originalPosition;

    private void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        originalPosition = transform.position;
    }

    //Hardcoded to set camera bounds for final hub level
    private void Update()
    {
        Vector3 newPosition = new Vector3(player.position.x + offset.x, originalPosition.y, originalPosition.z);
        // Out-of-range positions are skipped, not clamped, so the object stays where it last was.
        // For example, a target x of 5 leaves it unmoved.
        if(newPosition.x > -4.258633f && newPosition.x < 3.477154f)
        {
            transform.position = newPosition;
        }
    }
}
