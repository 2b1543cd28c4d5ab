/*
 * Reads the interface language from the Android activity into the static isZh, which the touch
 * scripts use to pick Chinese or _en audio. Each frame it asks for continuous autofocus until the
 * camera accepts it, then tells the activity once to hide its seek bar.
 */
using UnityEngine;
using Vuforia;
public class Duijiao : MonoBehaviour
{
    public static bool isZh=true;
    bool isDone;
    bool isJujiao;
    private ObjectTracker itracker;
    bool isGone;
    AndroidJavaObject m_activity = null;
    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_activity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        isZh=m_activity.Call<bool>("getLanguageZh");
    }

    // Update is called once per frame
    void Update()
    {
        if (!isJujiao)
        {
            isJujiao = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
        else
        {
            if (!isGone)
            {
                m_activity.Call("seekBarGone");
                isGone = true;
            }
        }
    }
}
