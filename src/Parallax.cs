/*
 * Moves a sprite by parallaxEffect times the camera's x. Once the camera outruns the sprite by one
 * sprite width, the anchor jumps a width ahead, tiling the layer endlessly.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private float length;
    private float startPos;
    public GameObject cam;
    public float parallaxEffect;

    void Start()
    {
        startPos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
        cam = GameObject.Find("Main Camera");
    }

    void FixedUpdate()
    {
        float distMove = cam.transform.position.x * (1 - parallaxEffect);
        float distToMove = cam.transform.position.x * parallaxEffect;

        transform.position = new Vector3(startPos + distToMove, transform.position.y, transform.position.z);

        // Example: width 20, anchor 0, effect 0.5 and camera x 50 give distMove 25, which is past
        // 20, so the anchor moves to 20.
        if (distMove > startPos + length)
        {
            startPos = startPos + length;
        }
        else if (distMove < startPos - length)
        {
            startPos = startPos - length;
        }

    }
}
