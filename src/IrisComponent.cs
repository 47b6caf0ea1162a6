using UnityEngine;

/// <summary>
/// Base for the heroine's parts. Subclasses override these Unity callbacks.
/// </summary>
public class IrisComponent : MonoBehaviour
{
    //base player to have a reference to the iris base
    public IrisBase irisBase;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void FixedUpdate()
    {

    }
}
