using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject enemySpawner;

    private int enemiesInScene;

    // Start is called before the first frame update
    void Start()
    {
        // The enemy count starts at zero whenever this manager starts.
        enemiesInScene = 0;
    }
}
