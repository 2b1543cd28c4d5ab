/*
 * Plays one clip at a time on this object's AudioSource at the saved volume; _instance is set only
 * once Start has run.
 */
using UnityEngine;

public class PlayClickMusic : MonoBehaviour
{
    public static PlayClickMusic _instance = null;
    void Start ()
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
}
