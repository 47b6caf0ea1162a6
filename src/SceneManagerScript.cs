/*
 * Wraps Unity's SceneManager. It loads a scene by name, reloads the active scene by its name and
 * reports the active scene's name. LoadScene and ReloadCurrentScene load synchronously and replace
 * the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerScript : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    private IEnumerator LoadAsyncScene(string sceneName)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);
        // Yields once per frame until the load finishes.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }

        Debug.Log("Loaded");
    }

    public void ReloadCurrentScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public string GetActiveSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
