/*
 * Applies the same parallax scheme on the y axis. The sprite moves by parallaxEffect times the
 * camera's y, and its anchor jumps one sprite height whenever the camera gets that far ahead.
 */
using UnityEngine;

public class ParallaxVertical : MonoBehaviour
{
    private float length;
    private float startPos;
    public GameObject cam;
    public float parallaxEffect;

    void Start()
    {
        startPos = transform.position.y;
        length = GetComponent<SpriteRenderer>().bounds.size.y;
        cam = GameObject.Find("Main Camera");
    }

    void FixedUpdate()
    {
        float distMove = cam.transform.position.y * (1 - parallaxEffect);
        float distToMove = cam.transform.position.y * parallaxEffect;

        transform.position = new Vector3(transform.position.x, startPos + distToMove, transform.position.z);

        // An effect of 0 pins the layer in place, and an effect of 1 moves it exactly with the
        // camera.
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
