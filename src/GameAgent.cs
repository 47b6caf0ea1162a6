/*
 * A base component holding animator and locator references, with empty virtual Start, Awake and
 * Update for subclasses to override.
 */
using UnityEngine;

public class GameAgent : MonoBehaviour
{
    public Animator animator;
    public ServiceLocator locator;

    public virtual void Start()
    {

    }

    public virtual void Awake()
    {

    }

    public virtual void Update()
    {

    }
}
