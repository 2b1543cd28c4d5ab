/*
 * Shows TipsObj when ScreenshotManager reports a finished save; the handler is attached in Start
 * and detached in OnDestroy, and Shoot_Onclick starts the save coroutine.
 */
using UnityEngine;

public class ScreenShoot : MonoBehaviour {
    public GameObject TipsObj;


    void Start()
    {
        ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
    }

    public void Shoot_Onclick()
    {
        StartCoroutine(ScreenshotManager.Save("MyScreenshot", "ARDouDou",true));
   
    }
    void ScreenshotSaved()
    {
        TipsObj.SetActive(true);
        Debug.Log("screenshot finished saving");
    }
}
