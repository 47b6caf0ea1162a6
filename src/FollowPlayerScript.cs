/*
 * Eases this object toward the Player-tagged object's x plus offset.x while keeping its own
 * starting y and z, so it tracks only horizontally.
 */
using UnityEngine;

public class FollowPlayerScript : MonoBehaviour
{

    private Transform player;

    public Vector3 offset;

    Vector3 originalPosition;
    private Vector3 velocity = Vector3.zero;

    public float smoothSpeed = 0.9f;

    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        originalPosition = transform.position;
    }

    void Update()
    {
        Vector3 targetPos = new Vector3(player.position.x + offset.x, originalPosition.y, originalPosition.z);
        // velocity must persist between frames for SmoothDamp. smoothSpeed is the smoothing time,
        // so larger values follow more slowly.
        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothSpeed);
    }
}
