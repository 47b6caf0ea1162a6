/*
 * Spawns falling crystals repeatedly. Start launches a coroutine that waits CrystalSpawnDelay
 * seconds, then instantiates one of four prefabs, picked with equal chance, at SpawnPoint's
 * position with no rotation, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingCrystals : MonoBehaviour
{
    public float CrystalSpawnDelay = 0.6f;
    [Header("Crystal Linking Settings")]
    public GameObject Crystal1;
    public GameObject Crystal2;
    public GameObject Crystal3;
    public GameObject Crystal4;

    [Header("Other Options and Linking")]
    public GameObject SpawnPoint;

    void Start()
    {
        StartCoroutine(StartCrystalDropping());
    }


    IEnumerator StartCrystalDropping()
    {
        while (true)
        {
            // The wait comes first, so the first crystal appears one delay after Start. The loop
            // has no exit of its own.
            yield return new WaitForSeconds(CrystalSpawnDelay);
            DropCrystal();
        }
    }

    void DropCrystal()
    {
        // The upper bound is exclusive, so values 0 to 3 map to Crystal1 to Crystal4.
        int whichCrystal = Random.Range(0, 4);
        Vector3 localPos = SpawnPoint.transform.position;
        if (whichCrystal == 0)
        {
            Instantiate(Crystal1, localPos, Quaternion.identity);
        }
        if (whichCrystal == 1)
        {
            Instantiate(Crystal2, localPos, Quaternion.identity);
        }
        if (whichCrystal == 2)
        {
            Instantiate(Crystal3, localPos, Quaternion.identity);
        }
        if (whichCrystal == 3)
        {
            Instantiate(Crystal4, localPos, Quaternion.identity);
        }
    }

   
    
}
