namespace ZalsaBex
{
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float selfdestruct_in = 4;

    // Start is called before the first frame update
    void Start()
    {
        // Zero keeps the object; otherwise it is removed this many seconds after Start.
        if (selfdestruct_in != 0)
        {
            Destroy(this.gameObject, selfdestruct_in);
        }
    }
}
}
