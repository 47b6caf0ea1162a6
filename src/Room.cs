/*
 * Groups enemy spawners that run only while the room is active. EnterRoom and ExitRoom flip
 * isRoomActive and start or stop each listed spawner. Each returns early when the room is already
 * in the requested state, so repeated calls do nothing.
 */
using UnityEngine;

public class Room : MonoBehaviour
{

    public Spawner[] enemySpawnPoints;
    public Transform irisSpawnPoint;

    public bool isRoomActive;

    private void Start()
    {
        isRoomActive = false;
    }

    public void EnterRoom()
    {

        if (isRoomActive == true)
        {
            return;
        }

        isRoomActive = true;
        foreach(Spawner s in enemySpawnPoints)
        {
            s.StartSpawning();
        }
    }

    public void ExitRoom()
    {

        if (isRoomActive == false)
        {
            return;
        }
        
        isRoomActive = false;
        foreach (Spawner s in enemySpawnPoints)
        {
            s.StopSpawning();
        }
    }
}
