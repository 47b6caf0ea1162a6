/*
 * Keeps a world-space canvas turned the same way as the main camera after each frame's movement,
 * and makes that camera the canvas's world camera.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public Transform cam;

    private void Start()
    {
        GameObject camera = GameObject.FindWithTag("MainCamera");
        cam = camera.transform;
        GetComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();
    }

    private void LateUpdate()
    {
        transform.LookAt(transform.position + cam.forward);
    }
}
