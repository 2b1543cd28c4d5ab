// Replacement for the screenshot package that ScreenShoot uses: it saves a picture of the screen under
// an album folder in the app's data and says when it is done.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static event Action ScreenshotFinishedSaving;

    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return null;
        Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        shot.Apply();
        string album = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(album);
        File.WriteAllBytes(Path.Combine(album, fileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png"), shot.EncodeToPNG());
        if (callback) ScreenshotFinishedSaving?.Invoke();
    }
}
