/*
 * Each time the object is enabled, waits timeToLoad seconds, then asks the SceneManagerScript on
 * the ServiceLocator object to load nextSceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadNext : MonoBehaviour
{
    public string nextSceneName;
    public float timeToLoad = 0.01f;

    void OnEnable()
    {
        StartCoroutine(LoadNextLevel());
    }
    IEnumerator LoadNextLevel()
    {
        yield return new WaitForSeconds(timeToLoad);
        GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().LoadScene(nextSceneName);
        print("WaitAndPrint " + Time.time);
    }
}
