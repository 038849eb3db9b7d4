/*
 * Keeps one static reference, set in Awake, through which other code reaches a music source and a
 * set of clips; music changes by swapping the source's clip and restarting it, while one-shot
 * effects play at the world origin.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
    public static AudioManager instance;

    public AudioSource musicSource;
    public AudioClip menuMusic;
    public AudioClip gameMusic;

    [Header("Menu")]
    public AudioClip playClick;

    [Header("Battle")]
    public AudioClip jump;
    public AudioClip land;
    public AudioClip potionLand;
    public AudioClip explosion;
    public AudioClip playerDeath;
    public AudioClip playerHit;

    [Header("Countdown")]
    public AudioClip countdown3;
    public AudioClip countdown2;
    public AudioClip countdown1;
    public AudioClip countdownFight;

    [Header("Stage Sounds")]
    public AudioClip boulderLand;
    public AudioClip bridgeCreak;

    void Awake()
    {
        // Each AudioManager that wakes overwrites this, so with several in a scene only the latest
        // is reachable.
        instance = this;
    }

    public void PlayMenuMusic()
    {
        musicSource.clip = menuMusic;
        musicSource.Play();
    }

    public void PlayBattleMusic()
    {
        musicSource.clip = gameMusic;
        musicSource.Play();
    }

    public void PlayClip(AudioClip clip)
    {
        // An unassigned clip field is skipped quietly instead of being played.
        if (clip == null)
            return;
        AudioSource.PlayClipAtPoint(clip, Vector3.zero);
    }
}
