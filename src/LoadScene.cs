using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public static readonly string PathURL =
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
    "file://" + Application.dataPath + "/StreamingAssets/";
#elif UNITY_ANDROID
     "jar:file://" + Application.dataPath + "!/assets/";
#elif UNITY_IPHONE
        Application.dataPath + "/Raw/";
#else
    string.Empty;
#endif
    private WWW www;
    // The last loaded scene's bundle, unloaded before the next one loads.
    static AssetBundle bundle;
    AndroidJavaObject m_activity = null;
    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_activity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Update is called once per frame
    void Update()
    {
        if (www != null && !www.isDone)
        {
        }
    }

    public void LoadSceneFromPath(string path)
    {

        string name = path.Substring(path.LastIndexOf("/") + 1, (path.LastIndexOf(".") - path.LastIndexOf("/") - 1));
        StartCoroutine(Download(path, name));

    }
    private IEnumerator Download(string path, string name)
    {
        WWW www = new WWW("file://"+path);

        yield return www;

        if (www.error != null)
        {
        }
        else
        {
            int toProgress = 0;
            if (bundle != null)
            {
                bundle.Unload(false);
            }
            bundle = www.assetBundle;
            AsyncOperation op = SceneManager.LoadSceneAsync(name);
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                toProgress = (int)(op.progress * 100);
                m_activity.Call("updateProgress", toProgress);
                yield return null;
            }
            op.allowSceneActivation = true;
        }
        www.Dispose();
    }
    public void AppFinish()
    {
        Application.Quit();
    }
}
