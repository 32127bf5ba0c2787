/*
 * Plays named sound effects and randomly chosen background music through AudioSources added to one
 * object that persists across scene loads. Awake keeps the first instance as the static singleton,
 * gives each Sound its own AudioSource and creates a separate music source. Start picks the first
 * track, and Update starts another random track once the current one ends. Stop does not cut a
 * sound off at once: it queues the name, and each Update fades the queued sources down to silence
 * before stopping them. All volumes are scaled by settings held on myGameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public gameManager myGameManager;
    public Sound[] sounds;
    public Sound[] music;
    public static AudioManager instance;

    private AudioSource musicSource;
    private int musicIndex;
    private bool musicPlaying;
    private List<string> stopQ = new List<string>();

    /// <summary>
    /// The source keeps this volume until the method runs again, so a changed music setting takes
    /// effect only when it is called.
    /// </summary>
    public void setMusicVolume()
    {
        musicSource.volume = music[musicIndex].volume * myGameManager.musicVolume;
    }
    private void playMusic()
    {
        musicSource.clip = music[musicIndex].clip;
        musicSource.pitch = music[musicIndex].pitch;
        musicSource.Play();
        musicPlaying = true;
    }
    /// <summary>
    /// Names must match exactly, and an unknown name is ignored without error.
    /// </summary>
    public void Play(string name, float volume = 1)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
            return;

        // A sound that is already playing is not restarted until it has played for overlapCD
        // seconds; with 0.25, a second call 0.1 s in is dropped.
        if (s.source.isPlaying && s.source.time < s.overlapCD)
            return;

        // Final volume is the base volume times the sound setting times the argument, e.g. 0.8 ×
        // 0.5 × 0.5 = 0.2.
        s.source.volume = s.volume * myGameManager.soundVolume * volume;
        s.source.Play();
    }
    public void Stop(string name)
    {
        stopQ.Add(name);
    }
    /// <summary>
    /// Fades each queued sound by 1 volume unit per second of game time, so a source at volume 1
    /// stops after about one second.
    /// </summary>
    private void FadeOutIntoStop()
    {
        if (stopQ.Count > 0)
        {
            for (int i = 0; i < stopQ.Count; i++)
            {
                Sound s = Array.Find(sounds, sound => sound.name == stopQ[i]);

                if (s != null)
                {
                    if (s.source.volume > 0)
                    {
                        // While timeScale is 0, deltaTime is 0 and the volume would never fall, so
                        // the fade drops a fixed 0.1 per frame instead.
                        if (Time.timeScale > 0)
                            s.source.volume -= 1 * Time.deltaTime;
                        else
                            s.source.volume -= .1f;
                    }
                    else
                    {
                        s.source.Stop();
                        stopQ.Remove(stopQ[i]);
                    }
                }
            }
        }
    }

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            // A duplicate manager removes itself and returns before it adds any AudioSources.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.loop = sound.loop;
        }
        musicSource = gameObject.AddComponent<AudioSource>();
        // Settings load here, before Start calls setMusicVolume, so the first track already uses
        // the saved music volume.
        myGameManager.LoadSettings();
    }
    private void Start()
    {
        // Saved scores and loadout are loaded once at the start of the program, after every
        // manager has woken, so the first save of a session does not write over them.
        myGameManager.LoadScores();
        myGameManager.LoadLoadout();
        musicIndex = UnityEngine.Random.Range(0, music.Length);
        playMusic();
        setMusicVolume();
    }
    private void Update()
    {
        // musicPlaying keeps this from firing before Start has begun the first track; once that
        // track ends and isPlaying turns false, a new random pick can be the same track again.
        if (musicPlaying && !musicSource.isPlaying)
        {
            musicPlaying = false;
            musicIndex = UnityEngine.Random.Range(0, music.Length);
            playMusic();
            setMusicVolume();
        }
        FadeOutIntoStop();
    }
}
