/*
 * Shakes the attached object once, a fixed time after the scene starts. The shake has two parts:
 * first a short jitter of fixed strength, then a jitter whose length and strength come from the
 * inspector fields. Each part moves the object to random points around the position saved in
 * Start, then puts it back there when the part ends. The static instance field holds the copy that
 * woke most recently.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraShakeIntro : MonoBehaviour
{
    public static CameraShakeIntro instance;
    [Header("Shake Settings")]
    [Range(0, 30)]
    public float _time = 0.2f;
    public float initialTime = 0.2f;
    [Range(0.0f, 2.0f)]
    public float _distance = 0.1f;

    Vector3 startPos;

    [Header("Info")]
    Vector3 _startPos;

    // Tracking variables
    float _timer;
    Vector3 _randomPos;

    [Range(0, 0.1f)]
    public float _delayBetweenShakes;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Saved before any shake begins, so every random offset and every reset is measured from
        // the resting position, and any other movement during a shake is overwritten.
        _startPos = transform.position;
        DamageShake();
    }

    void Update()
    {

    }

    public void DamageShake()
    {
        StartCoroutine(InitialShake());
    }
    IEnumerator InitialShake()
    {
        yield return new WaitForSeconds(7.2f);
        _timer = 0;
        // Time.deltaTime adds one frame's length per loop pass, so with the default initialTime of
        // 0.2 at 60 fps the loop runs about 12 times.
        while (_timer < initialTime)
        {
            _timer += Time.deltaTime;

            // The first part always uses a fixed radius of 0.1; only the second part reads
            // _distance.
            _randomPos = _startPos + UnityEngine.Random.insideUnitSphere * 0.1f;
            transform.position = _randomPos;

            if (_delayBetweenShakes > 0)
                yield return new WaitForSeconds(_delayBetweenShakes);
            else
                yield return null;
        }
        transform.position = _startPos;
        yield return new WaitForSeconds(0.01f);
        _timer = 0;
        while (_timer < _time)
        {
            _timer += Time.deltaTime;

            _randomPos = _startPos + UnityEngine.Random.insideUnitSphere * _distance;
            transform.position = _randomPos;

            if (_delayBetweenShakes > 0)
                yield return new WaitForSeconds(_delayBetweenShakes);
            else
                yield return null;
        }
        transform.position = _startPos;
    }
        /// <summary>
        /// Repeats the second part of the shake after a one-second wait. It shares _timer with
        /// InitialShake, so running both at once would reset each other's progress.
        /// </summary>
        IEnumerator Shake()
    {
        yield return new WaitForSeconds(1f);
        _timer = 0;
        while (_timer < _time)
        {
            _timer += Time.deltaTime;

            _randomPos = _startPos + UnityEngine.Random.insideUnitSphere * _distance;
            transform.position = _randomPos;

            if (_delayBetweenShakes > 0)
                yield return new WaitForSeconds(_delayBetweenShakes);
            else
                yield return null;
        }
        transform.position = _startPos;
    }
}
