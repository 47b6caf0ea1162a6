using UnityEngine;

public class spaceshipFall : MonoBehaviour
{
    float x;
    float y;
    // Start is called before the first frame update
    void Start()
    {
        x = transform.position.x;
        y = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Per frame, not per second: 60 fps moves 6 units on each axis.
        y = y - 0.1f;
        x = x + 0.1f;
        transform.position = new Vector3(x,y,transform.position.z);
    }
}
