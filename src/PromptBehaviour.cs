/*
 * Base prompt whose enter, click and exit hooks do nothing until overridden.
 */
using UnityEngine;

public class PromptBehaviour : MonoBehaviour
{
    public virtual void HandleEnter()
    {

    }
    public virtual void HandleClick()
    {

    }
    public virtual void HandleExit()
    {

    }
}
