/*
 * Adds a player component whose Start and Update both do nothing.
 */
using UnityEngine;

public class IrisGraphicsComponent : IrisComponent
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
