using UnityEngine;

public class rotateLazer : MonoBehaviour
{
    public float degreesPerSecond = 20f;

    // Update is called once per frame
    void Update()
    {
        // Positive values turn counter-clockwise about z; multiplying by deltaTime keeps the speed
        // independent of frame rate.
        transform.Rotate(new Vector3(0, 0, degreesPerSecond) * Time.deltaTime);
    }
}
