using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera on each hit that lands. The shake moves the local position, so a parent that
/// follows the player keeps following, and it ends where it rested.
/// </summary>
public class CameraShake : MonoBehaviour
{
    [Header("Shake Settings")]
    [Range(0, 30)]
    public float _time = 0.2f;
    [Range(0.0f, 2.0f)]
    public float _distance = 0.1f;
    [Range(0, 0.1f)]
    public float _delayBetweenShakes;

    [Header("Info")]
    Vector3 _startPos;

    // Tracking variables
    float _timer;
    Vector3 _randomPos;
    bool _shaking;

    public void DamageShake()
    {
        // A hit during a shake starts it again from the same rest position.
        if (!_shaking)
        {
            _startPos = transform.localPosition;
        }
        StopAllCoroutines();
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        _shaking = true;
        _timer = 0;
        while (_timer < _time)
        {
            _timer += Time.deltaTime;

            _randomPos = _startPos + Random.insideUnitSphere * _distance;
            transform.localPosition = _randomPos;

            if (_delayBetweenShakes > 0)
                yield return new WaitForSeconds(_delayBetweenShakes);
            else
                yield return null;
        }
        transform.localPosition = _startPos;
        _shaking = false;
    }
}
