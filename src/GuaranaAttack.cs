using UnityEngine;

/// <summary>
/// Empty component that holds no state or behaviour.
/// </summary>
public class GuaranaAttack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
