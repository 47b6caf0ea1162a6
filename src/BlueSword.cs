/*
 * Attaches a behaviour whose Start and Update both do nothing.
 */
using UnityEngine;

public class BlueSword : MonoBehaviour 
{
    void Start()
    {
        
    }

   
    void Update()
    {
        
    }
}
