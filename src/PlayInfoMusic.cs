/*
 * Singleton for character voice clips: Play replaces whatever clip this object's AudioSource
 * holds, at the saved volume with a default of 1, and Stop halts it.
 */
using UnityEngine;

public class PlayInfoMusic : MonoBehaviour
{
    public static PlayInfoMusic _instance = null;
    // Awake, so that a character enabled with the scene finds it.
    void Awake()
    {
        _instance = this;
    }

    public void Play(AudioClip music)
    {
        AudioSource source = _instance.gameObject.GetComponent<AudioSource>();
        source.clip = music;
        source.volume = PlayerPrefs.GetFloat("Music_Voice_value", 1);
        source.Play();
    }
    public void Stop()
    {
        AudioSource source = _instance.gameObject.GetComponent<AudioSource>();
        source.Stop();
    }
}
