/*
 * Android-only clip player whose volume is read once, in Start, by calling the current activity's
 * getCurrentSoundValue method through the Java bridge.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
    public static PlayMusic _instance = null;
    public AndroidJavaObject m_activity;
    /// <summary>
    /// Stays 1 until Start has queried the activity; later changes on the Java side are not read
    /// again.
    /// </summary>
    float soundValue=1;
    void Start ()
    {
        _instance = this;
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        soundValue = m_activity.Call<float>("getCurrentSoundValue");
    }

    public void Play(AudioClip music)
    {
        AudioSource source = _instance.gameObject.GetComponent<AudioSource>();
        source.clip = music;
        source.volume = soundValue;
        source.Play();
    }
}
