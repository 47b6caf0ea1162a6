using UnityEngine;

/// <summary>
/// Puzzle state base. puzzleStarted is only set and never read here.
/// </summary>
public class PuzzleRoom : MonoBehaviour
{
    private PuzzleObject[] puzzleObjects;
    private bool puzzleStarted;

    // Start is called before the first frame update
    void Start()
    {
        puzzleStarted = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Subclasses override this to react to a puzzle object changing.
    /// </summary>
    public virtual void updatePuzzleState(PuzzleObject p)
    {
    }

    public void StartPuzzle()
    {
        puzzleStarted = true;
    }

    public void StopPuzzle()
    {
    }
}
