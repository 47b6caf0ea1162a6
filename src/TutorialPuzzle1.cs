using UnityEngine;

/// <summary>
/// A tutorial room that holds a moving platform reference. It has no behaviour of its own.
/// </summary>
public class TutorialPuzzle1 : PuzzleRoom
{
    public Transform movingPlatform;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
