using UnityEngine;

/// <summary>
/// Base for objects inside a puzzle room. Interact does nothing here.
/// </summary>
public class PuzzleObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void Interact()
    {
    }

}
