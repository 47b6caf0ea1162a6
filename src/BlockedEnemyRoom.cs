/*
 * Keeps an obstacle active until EnemyKilled has been called a set number of times, then
 * deactivates it.
 */
using UnityEngine;

public class BlockedEnemyRoom : MonoBehaviour
{
    private Room room;
    public int numberOfEnemiesToKill;
    public int numberOfEnemiesKilled;
    public GameObject obstacle;
    private bool roomCleared;

    void Update()
    {
    }

    private void Start()
    {
        obstacle.SetActive(true);
        roomCleared = false;
        numberOfEnemiesKilled = 0;
    }

    public void EnemyKilled()
    {
        numberOfEnemiesKilled++;
        // Fires once, at exactly the target count. A target of zero or less is never met.
        if(numberOfEnemiesToKill == numberOfEnemiesKilled)
        {
            roomCleared = true;
            obstacle.SetActive(false);
        }
    }

}
