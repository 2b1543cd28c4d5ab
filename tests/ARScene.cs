using UnityEngine;

/// <summary>
/// The AR scene's fixed parts, as its scene file holds them: the camera above the card, looking down, and
/// the three sound players. The fingers' gestures go through the engine's input, one frame each.
/// </summary>
static class ARScene
{
    public static AudioSource Click, Info, Music;

    public static void Build()
    {
        Player.Reset();
        tes.PlayerNum = 0;
        tes.IsLock = false;
        OnClick.isDead = false;
        OnClick.Pm = PlayModel.Singe;
        Duijiao.isZh = true;
        GameObject camera = new GameObject("ARCamera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        camera.transform.eulerAngles = new Vector3(90, 0, 0);
        camera.AddComponent<Camera>();
        Click = Sound<PlayClickMusic>();
        Info = Sound<PlayInfoMusic>();
        Music = Sound<PlayMusic>();
    }

    static AudioSource Sound<T>() where T : MonoBehaviour, new()
    {
        GameObject player = new GameObject(typeof(T).Name);
        player.AddComponent<T>();
        return player.AddComponent<AudioSource>();
    }

    public static void Touch(params Touch[] touches)
    {
        Input.SetTouches(touches);
        Player.Frame();
    }

    public static Touch Finger(TouchPhase phase, Vector2 position, float dx = 0) =>
        new Touch { phase = phase, position = position, deltaPosition = new Vector2(dx, 0) };

    public static Vector2 On(GameObject thing) => Camera.main.WorldToScreenPoint(thing.transform.position);

    public static void Tap(GameObject thing) => TapAt(On(thing));

    public static void TapAt(Vector2 at)
    {
        Touch(Finger(TouchPhase.Began, at));
        Touch(Finger(TouchPhase.Ended, at));
    }

    /// <summary>One finger that lands on the thing, moves dx pixels and lifts.</summary>
    public static void Drag(GameObject thing, float dx)
    {
        Vector2 at = On(thing);
        Touch(Finger(TouchPhase.Began, at));
        Touch(Finger(TouchPhase.Moved, at, dx));
        Touch(Finger(TouchPhase.Ended, at));
    }

    /// <summary>Two fingers moving at this distance apart across the screen's middle.</summary>
    public static void Pinch(float apart) =>
        Touch(Finger(TouchPhase.Moved, new Vector2(960 - apart / 2, 540)), Finger(TouchPhase.Moved, new Vector2(960 + apart / 2, 540)));
}
