/*
 * Checks the cover page's OnClick_Cover, whose narration, follow-up sounds and camera effect start
 * when the page is enabled. It also checks two small helpers that hide themselves. Page builds the
 * page inactive, so each test chooses when OnEnable fires and can set the voice preference first.
 */
using UnityEngine;
using Xunit;

public class PageTests
{
    static OnClick_Cover Page()
    {
        // Built with the scene: the page enables before any Start has run.
        PlayInfoMusic._instance = null;
        ARScene.Build();
        GameObject page = new GameObject("Page");
        page.SetActive(false);
        OnClick_Cover cover = page.AddComponent<OnClick_Cover>();
        cover.am = page.AddComponent<Animator>();
        cover.AS = page.AddComponent<AudioSource>();
        // cover.AS is expected to start this clip about 0.6 s after the page is enabled.
        cover.AS.clip = Resources.Load("wall") as AudioClip;
        cover.CameraEffectobj = new GameObject("CameraEffect");
        cover.CameraEffectobj.SetActive(false);
        cover.MusicName = "cover";
        cover.normalizedTime = 0.5f;
        return cover;
    }

    [Fact]
    public void ThePageCharacterNarratesThenRunsEachIdleActionOnceAndTurnsWithADrag()
    {
        OnClick_Cover cover = Page();
        cover.gameObject.SetActive(true);
        Assert.True(cover.CameraEffectobj.activeInHierarchy);
        Assert.Equal("cover", ARScene.Info.clip.name);

        // Timeline after enabling: at 0.2 s the cover1 click has played, at 0.6 s AS has started,
        // and by 1.0 s the camera's far clip plane has dropped from 1000 to 1.01.
        Player.Run(0.2f);
        Assert.Equal("cover1", ARScene.Click.clip.name);
        Assert.False(cover.AS.isPlaying);
        Player.Run(0.4f);
        Assert.True(cover.AS.isPlaying);
        Assert.Equal(1000, Camera.main.farClipPlane);
        Player.Run(0.4f);
        Assert.Equal(1.01f, Camera.main.farClipPlane);

        // Resetting these values lets the drag below show that it turns the page without
        // restarting any sound or clip-plane change.
        Camera.main.farClipPlane = 1000;
        cover.AS.Stop();
        ARScene.Click.clip = null;
        // A single moving finger at the screen's middle with dx = -10 is expected to turn the page
        // to a yaw of 30 degrees.
        ARScene.Touch(ARScene.Finger(TouchPhase.Moved, new Vector2(960, 540), -10));
        Player.Run(1);
        Assert.Equal(1000, Camera.main.farClipPlane);
        Assert.False(cover.AS.isPlaying);
        Assert.Null(ARScene.Click.clip);
        Assert.Equal(30, cover.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void TheNarrationFollowsTheVoicePreferenceAndStopsOnDisable()
    {
        OnClick_Cover cover = Page();
        // A voice preference of 0 selects the English clip, which is MusicName plus _en.
        PlayerPrefs.SetInt("IsChina_Voice", 0);
        cover.gameObject.SetActive(true);
        Assert.Equal("cover_en", ARScene.Info.clip.name);
        Assert.True(ARScene.Info.isPlaying);
        cover.gameObject.SetActive(false);
        Assert.False(ARScene.Info.isPlaying);
    }

    [Fact]
    public void TheAnimationEventHandsOverToTheNextObject()
    {
        Player.Reset();
        GameObject first = new GameObject("Intro");
        DelegateForAnimation handOver = first.AddComponent<DelegateForAnimation>();
        handOver.NextShowObj = new GameObject("Main");
        handOver.NextShowObj.SetActive(false);
        // Sends the message an animation event would call; it hides this object and shows
        // NextShowObj.
        first.SendMessage("OnCallBack");
        Assert.False(first.activeInHierarchy);
        Assert.True(handOver.NextShowObj.activeInHierarchy);
    }

    [Fact]
    public void TheHintPlaneHidesItselfAboutASecondAfterItShows()
    {
        Player.Reset();
        GameObject plane = new GameObject("SuccessPlane");
        plane.AddComponent<SuccessPlane>();
        // The plane is still shown at 0.95 s and hidden by 1.05 s.
        Player.Run(0.95f);
        Assert.True(plane.activeInHierarchy);
        Player.Run(0.1f);
        Assert.False(plane.activeInHierarchy);
    }
}
