using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] enemyList;
    public float spawnCooldown;
    public float spawnDelay;
    public bool isSpawning;

    public int enemiesKilled;
    private float timeSinceSpawn;
    private int currentSpawn;
    // Start is called before the first frame update
    void Start()
    {
        isSpawning = false;
        timeSinceSpawn = 0;
        enemiesKilled = 0;
    }

    void FixedUpdate()
    {
        // Clears the flag before the coroutine starts, so only one enemy spawns per cooldown.
        if (isSpawning && currentSpawn < enemyList.Length) {
            isSpawning = false;
            StartCoroutine(Spawn());
        }
    }

    public void EnemyKilled() {
        Debug.Log("Enemy killed");
        enemiesKilled++;
    }

    public void StartSpawning() {
        // Once every entry has spawned, the spawner cannot be started again.
        if (isSpawning || currentSpawn == enemyList.Length) {
            return;
        }
        isSpawning = true;
        Debug.Log("Start Spawn");
    }

    public void StopSpawning() {
        isSpawning = false;
        // A spawn waiting out its cooldown would re-arm the flag, so it is stopped as well.
        StopAllCoroutines();
    }

    IEnumerator Spawn() {
        // Spawns at a random x offset of up to 5 units either side, at the spawner's height.
        var enemy = Instantiate(enemyList[currentSpawn], 
                 new Vector2(this.transform.position.x + Random.Range(-5f, 5f), this.transform.position.y), 
                 this.transform.rotation);
        // Each prefab in enemyList must have an Enemy component so kills are reported back.
        enemy.GetComponent<Enemy>().spawner = this;

        currentSpawn++;
        yield return new WaitForSeconds(spawnCooldown);
        // Re-arms spawning after the cooldown, so the next FixedUpdate spawns the next entry;
        // StopSpawning ends the wait before it gets here.
        isSpawning = true;
    }
}
