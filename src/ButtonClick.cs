/*
 * Bridges UI buttons to the hosting Android activity. Start caches the activity, the objects
 * tagged canDestroy and the screenshot folder the activity reports, so both click handlers rely on
 * Start having run. Return destroys those objects, then calls the activity back; shoot renders the
 * main camera to a PNG in that folder and reports the file name to the activity.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ButtonClick : MonoBehaviour {
    AndroidJavaObject m_activity = null;
    private GameObject[] destroyObjects;

    private string dir = string.Empty;

    void Start()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_activity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        destroyObjects = GameObject.FindGameObjectsWithTag("canDestroy");
        dir = m_activity.Call<string>("getScreentShotDir");
    }

    public void OnClickReturnButton()
    {
        for (int i=0;i< destroyObjects.Length;i++)
        {
            Destroy(destroyObjects[i]);
        }
        m_activity.Call("onBackButtonClick");
    }
    public void OnClickShootScreenButton()
    {
        // The name is the current UTC time in file-time ticks; dir and name are joined with no
        // separator added.
        string name = DateTime.Now.ToFileTimeUtc().ToString() + ".png";
        string filePath = dir+ name;
        Destroy(CaptureCamera(filePath));
        m_activity.Call("screentShotSuccess",name);
    }
    private Texture2D CaptureCamera(string file)
    {
        // 设置截屏区域
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        RenderTexture render = new RenderTexture((int)rect.width, (int)rect.height, 0);  

        Camera.main.targetTexture = render;
        Camera.main.Render();
        // ReadPixels copies from RenderTexture.active, so the camera's render target must be made
        // active before it.
        RenderTexture.active = render;
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        // 依然使用相机完成截图，之后在相机和RenderTexture中解绑
        Camera.main.targetTexture = null;
        RenderTexture.active = null;
        Destroy(render);
        byte[] bytes = tex.EncodeToPNG();
        File.WriteAllBytes(file, bytes);
        return tex;
    }
}
