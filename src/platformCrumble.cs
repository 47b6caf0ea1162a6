/*
 * Crumbling platform. While the player stands on it, each contact step starts a delayed check. If
 * the player is still on after CrumbleDelay seconds, the platform fades out through its Animator,
 * plays a rock sound, shakes around its start position, and fades back in FadeInDelay seconds
 * later. StopAllCoroutines at each transition cancels any checks, shake or fade timers still
 * pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class platformCrumble : MonoBehaviour
{
    [Header("Shake Settings")]
    [Range(0, 2)]
    public float _time = 0.2f;
    [Range(0, 2)]
    public float _distance = 0.1f;

    [Header("Info")]
    private Vector3 _startPos;
    private float _timer;
    private Vector3 _randomPos;
    [Range(0.0f, 0.1f)]
    public float _delayBetweenShakes = 0;

    [Header("Additional Settings and Linking")]
    public float CrumbleDelay = 1;
    public float FadeInDelay = 2;
    private bool PlayerOnPlatform = false;
    public ParticleSystem fallingRockPs;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    void Awake()
    {
        // The shake always returns here, so the platform must not be moved after Awake.
        _startPos = transform.position;
    }

    public void OnCollisionStay2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            PlayerOnPlatform = true;
            Debug.Log(PlayerOnPlatform);
            // Contact lasts many physics steps, so many CrumblePlatform coroutines start. The
            // first to find the player still on calls BeginCrumbling, which stops the ones still
            // waiting.
            StartCoroutine(CrumblePlatform());
        }
    }
    public void OnCollisionExit2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            PlayerOnPlatform = false;
            Debug.Log(PlayerOnPlatform);
        }
    }

    void OnValidate()
    {
        // Editor-only clamp: the pause between shake steps never exceeds the whole shake time.
        if (_delayBetweenShakes > _time)
        {
            _delayBetweenShakes = _time;
        }
    }

    IEnumerator FadeInPlatform()
    {
        yield return new WaitForSeconds(FadeInDelay);
        ReconstructPlatform();
    }
    
    IEnumerator CrumblePlatform()
    {
        yield return new WaitForSeconds(CrumbleDelay);
        if (PlayerOnPlatform)
        {
            BeginCrumbling();
        }
    }

    public void ReconstructPlatform()
    {
        StopAllCoroutines();
        GetComponent<Animator>().SetBool("FadeIn", true);
        GetComponent<Animator>().SetBool("FadeOut", false);
    }

    public void BeginCrumbling()
    {
        StopAllCoroutines();
        GetComponent<Animator>().SetBool("FadeOut", true);
        GetComponent<Animator>().SetBool("FadeIn", false);
        FindObjectOfType<AudioManager>().Play("rocks_falling_1");
        StartCoroutine(FadeInPlatform());
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        _timer = 0;
        while (_timer < _time)
        {
            _timer += Time.deltaTime;
            // Each step jumps to a random point within _distance of the start in all three axes,
            // since insideUnitSphere is three-dimensional.
            _randomPos = _startPos + Random.insideUnitSphere * _distance;
            transform.position = _randomPos;
            if (_delayBetweenShakes > 0)
            {
                yield return new WaitForSeconds(_delayBetweenShakes);
            }
            else
            {
                yield return null;
            }
        }
        transform.position = _startPos;
    }

    void PlayCrumbleRocks()
    {
        fallingRockPs.Play();
    }
}
