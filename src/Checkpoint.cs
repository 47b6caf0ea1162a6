/*
 * Turns a trigger into a one-time checkpoint. The first player contact sets her respawn point
 * here, heals her by 100, plays a sound and particles, and animates a game-saved popup. The popup
 * grows from its starting scale to maxScale, holds for two seconds, shrinks back and is then
 * hidden, with the two coroutines chained.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{

    bool checkpointReached;

    private ParticleSystem ps;

    public GameObject GameSavedPopup;

    public float speed = 2f;

    public float duration = 5f;

    Vector3 minScale;

    Vector3 minScaleAlternate;

    public Vector3 maxScale;

    public bool repeatable;

    void Start()
    {
        checkpointReached = false;
        ps = GetComponentInChildren<ParticleSystem>();
        minScale = GameSavedPopup.transform.localScale;
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        // checkpointReached is never reset, so later visits do nothing.
        if (!checkpointReached && col.gameObject.tag == "Player")
        {

            col.gameObject.GetComponent<IrisBase>().SetRespawnPoint(transform);
            checkpointReached = true;
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("checkpoint_sound");
            ps.Play();
            col.gameObject.GetComponent<IrisBase>().Heal(100);
            StartCoroutine(LerpObject(minScale, maxScale, duration));
         
        }

    }

    public IEnumerator LerpObject(Vector3 a, Vector3 b, float time)
    {
        float i = 0.0f;
        // Progress i climbs by speed / time per second. With speed 2 and duration 5 that is 0.4
        // per second, or 2.5 seconds per phase, and Lerp clamps any overshoot past 1.
        float rate = (1.0f / time) * speed;
        GameSavedPopup.SetActive(true);
        while (i < 1.0)
        {
            i += (Time.deltaTime * rate);
            GameSavedPopup.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        StartCoroutine(ShrinkObject(b, a, duration));
    }

    public IEnumerator ShrinkObject(Vector3 a, Vector3 b, float time){
        float i = 0.0f;
        float rate = (1.0f / time) * speed;
        while (i < 1.0)
        {
            i += (Time.deltaTime * rate);
            GameSavedPopup.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
        GameSavedPopup.SetActive(false);
    }
}
