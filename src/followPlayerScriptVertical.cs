/*
 * Moves this object vertically to follow the Player-tagged object, keeping its starting x and z.
 * Each frame SmoothDamp eases y toward the player's y plus offset.y. smoothSpeed is the smoothing
 * time in seconds, and velocity carries the damping state between frames.
 */
using UnityEngine;

public class followPlayerScriptVertical : MonoBehaviour
{
    private Transform player;
    public Vector3 offset;
    public float smoothSpeed = 0.9f;
    public float startThing = 7.3f;
    private Vector3 originalPosition;
    private Vector3 velocity = Vector3.zero;

    private void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        originalPosition = transform.position;
    }

    private void Update()
    {
        Vector3 newPosition = new Vector3(originalPosition.x, player.position.y + offset.y, originalPosition.z);
        transform.position = Vector3.SmoothDamp(transform.position, newPosition, ref velocity, smoothSpeed);
    }


}
