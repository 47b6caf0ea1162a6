using System.Collections;
using UnityEngine;

/// <summary>
/// A short hit-stop: StopTime drops the time scale, waits in real time, then lets it climb back to 1.
/// A pause that comes meanwhile (time scale 0) is left alone; the pause menu resumes at full speed.
/// </summary>
public class TimeStop : MonoBehaviour
{
    private float speed;
    private bool restoreTime;

    void Update()
    {
        if (restoreTime && Time.timeScale > 0f)
        {
            // Real time, since scaled time almost stands still during the stop.
            if (Time.timeScale < 1f)
            {
                Time.timeScale += Time.unscaledDeltaTime * speed;
            }
            if (Time.timeScale >= 1f)
            {
                Time.timeScale = 1f;
                restoreTime = false;
            }
        }
    }

    /// <summary>
    /// changeTime is the time scale during the stop, restoreSpeed how much of it comes back per
    /// second, and delay how many real seconds pass before it starts to come back.
    /// </summary>
    public void StopTime(float changeTime, int restoreSpeed, float delay)
    {
        speed = restoreSpeed;
        restoreTime = false;
        StopAllCoroutines();
        Time.timeScale = changeTime;
        StartCoroutine(StartTimeAgain(delay));
    }

    IEnumerator StartTimeAgain(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        restoreTime = true;
    }
}
