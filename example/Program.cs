// The start: plays the Android host app's part once. It shows the Splash scene, loads the AR scene from a
// bundle file when asked, builds that scene as its scene file would hold it, and runs a short session.
// The host's calls ("host: ...") and the sounds played ("sound: ...") are printed as they happen.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

HostActivity host = HostActivity.Current;
// Stays null until BuildARScene runs on the sceneLoaded event, so it can only be used after the
// scene has loaded.
TrackableBehaviour card = null;
GameObject fighter = null;
ButtonClick buttons = null;

new GameObject("Splash").AddComponent<Splash>();
LoadScene loader = new GameObject("Loader").AddComponent<LoadScene>();
// Activate first destroys every object, including Splash and Loader, then raises this event to
// rebuild the AR scene.
SceneManager.sceneLoaded += (scene, mode) => BuildARScene();
Player.Frame();
// The bundle is loaded only if the Splash frame made the host call loadNext().
if (host.Calls.Contains("loadNext()"))
{
    // WWW takes the file name without its extension as the scene name, so this bundle holds the
    // scene "Earth".
    string bundle = Path.Combine(Path.GetTempPath(), "Earth.unity3d");
    File.WriteAllText(bundle, "the AR scene");
    loader.LoadSceneFromPath(bundle);
}
// The load operation steps three times and then activates, which runs BuildARScene and sets card,
// fighter and buttons.
Player.Run(1);
Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);

card.SetStatus(TrackableBehaviour.Status.TRACKED);
Player.Run(3);
Vector2 onFighter = Camera.main.WorldToScreenPoint(fighter.transform.position);
Input.SetTouches(new Touch { phase = TouchPhase.Began, position = onFighter });
Player.Frame();
Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = onFighter });
Player.Frame();
buttons.OnClickShootScreenButton();
// This strips the "screentShotSuccess(" prefix and the final ")" from the last host call, so
// "screentShotSuccess(a.png)" gives "a.png".
string shot = host.Calls[host.Calls.Count - 1]["screentShotSuccess(".Length..^1];
Console.WriteLine("screenshot file exists: " + File.Exists(host.getScreentShotDir() + shot));
buttons.OnClickReturnButton();
Application.Quit();

void BuildARScene()
{
    // The MainCamera tag lets Camera.main find it; ten units up, pitched 90 degrees, it looks
    // straight down at the target.
    GameObject camera = new GameObject("ARCamera") { tag = "MainCamera" };
    camera.transform.position = new Vector3(0, 10, 0);
    camera.transform.eulerAngles = new Vector3(90, 0, 0);
    camera.AddComponent<Camera>();
    camera.AddComponent<Duijiao>();
    new GameObject("ClickMusic").AddComponent<AudioSource>().gameObject.AddComponent<PlayClickMusic>();
    new GameObject("InfoMusic").AddComponent<AudioSource>().gameObject.AddComponent<PlayInfoMusic>();
    new GameObject("Music").AddComponent<AudioSource>().gameObject.AddComponent<PlayMusic>();
    GameObject canvas = new GameObject("Canvas");
    canvas.AddComponent<CanvasScaler>();
    buttons = canvas.AddComponent<ButtonClick>();

    GameObject target = new GameObject("ImageTarget");
    card = target.AddComponent<TrackableBehaviour>();
    card.TrackableName = "Earth";
    fighter = new GameObject("Fighter") { tag = "canDestroy" };
    fighter.transform.parent = target.transform;
    fighter.AddComponent<BoxCollider>();
    OnClick onClick = fighter.AddComponent<OnClick>();
    onClick.am = fighter.AddComponent<Animator>();
    onClick.MusicName = "kl";
    onClick.normalizedTime = 0.5f;
    target.AddComponent<HHDefaultTrackableEventHandler>().ShowGameObj = fighter;
    // Once the camera has started, SetFocusMode returns true.
    CameraDevice.Instance.Start();
}
