/*
 * Inspector settings for one named sound, whose source AudioManager creates in Awake and plays
 * through.
 */
using UnityEngine.Audio;
using UnityEngine;

[System.Serializable]
public class Sound
{

    public string name;

    public AudioClip clip;

    public bool loop;

    [Range(0f, 1f)]
    public float volume = 1;

    [Range(.1f, 3f)]
    public float pitch = 1;

    public float overlapCD = 0.25f;

    public AudioSource source;

}
