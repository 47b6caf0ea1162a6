/*
 * Holds Inspector settings for one clip, with volume limited to 0 to 1 and pitch to 0.1 to 3.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;
    public string tag;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;
    public bool playOnAwake;
}
