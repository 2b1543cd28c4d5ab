using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject m_activity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        // This scene only hands control back to the host activity, once, at Start.
        m_activity.Call("loadNext");
    }
	
	// Update is called once per frame
	void Update () {
      
	}
}
