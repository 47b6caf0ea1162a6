using UnityEngine;

/// <summary>
/// Base type for the Guarana and Hawthorn behaviours, so Enemy can find either one with a single
/// GetComponent call.
/// </summary>
public class EnemyBehaviour : MonoBehaviour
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
