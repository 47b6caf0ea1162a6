/*
 * Loads a scene by build index in the background while a loading screen shows progress on a slider
 * and as a percentage. At the same time the screen's canvas group fades to full opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public GameObject loadingScreen;
    public Slider slider;
    public Text loadingProgress;
    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex)); //this loads asynchonously(in the background) while the loading screen is displayed
        // The two coroutines run side by side, and the fade reaches alpha 1 after one second
        // however long loading takes.
        StartCoroutine(FadeLoadingScreen(1, 1f));
    }

    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex); //this is what loads the new scene

        loadingScreen.SetActive(true); //this makes the loading screen appear

        while (!operation.isDone)
        {
            // Unity reports load progress up to 0.9 before scene activation, so dividing by 0.9
            // fills the bar at that point; progress 0.45 shows 50%.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progress;
            loadingProgress.text = Mathf.Round(progress * 100f) + "%";
            yield return null;
        }
    }

    IEnumerator FadeLoadingScreen(float targetValue, float duration)
    {
        float startValue = canvasGroup.alpha;
        float time = 0;

        while (time < duration)
        {
            canvasGroup.alpha = Mathf.Lerp(startValue, targetValue, time / duration);
            time += Time.deltaTime;
            yield return null;
        }

        // Sets the exact target, since the last Lerp step stops short of it.
        canvasGroup.alpha = targetValue;
    }
}
