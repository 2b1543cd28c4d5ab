using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Checks the components that talk to the hosting activity. Each one records its calls to
/// HostActivity.Current as strings in Calls, which the tests compare or parse. Every test begins
/// with Player.Reset or ARScene.Build so that it works on a reset player.
/// </summary>
public class HostTests
{
    [Fact]
    public void SplashHandsOverToTheHostOnce()
    {
        Player.Reset();
        new GameObject("Splash").AddComponent<Splash>();
        // One second in, Splash has asked the host for the next screen exactly once.
        Player.Run(1);
        Assert.Equal(new[] { "loadNext()" }, HostActivity.Current.Calls);
    }

    [Fact]
    public void DuijiaoTakesTheLanguageAndHidesTheSeekBarOnceTheCameraHasStarted()
    {
        Player.Reset();
        Duijiao.isZh = true;
        HostActivity.Current.LanguageZh = false;
        // Duijiao takes its language from the host's LanguageZh. It makes no host call until the
        // camera device has started.
        new GameObject("ARCamera").AddComponent<Duijiao>();
        Player.Run(0.5f);
        Assert.False(Duijiao.isZh);
        Assert.Empty(HostActivity.Current.Calls);

        CameraDevice.Instance.Start();
        Player.Run(0.5f);
        Assert.Equal(new[] { "seekBarGone()" }, HostActivity.Current.Calls);
    }

    [Fact]
    public void LoadingABundleReportsRisingProgressThenActivatesItsScene()
    {
        Player.Reset();
        string bundle = Path.Combine(Path.GetTempPath(), "Earth.unity3d");
        // The file's contents do not matter here; the scene name Earth comes from the file name.
        File.WriteAllText(bundle, "the AR scene");
        LoadScene loader = new GameObject("Loader").AddComponent<LoadScene>();
        bool loaded = false;
        SceneManager.sceneLoaded += (scene, mode) => loaded = true;
        Player.Frame();
        loader.LoadSceneFromPath(bundle);
        Player.Run(0.5f);
        Assert.True(loaded);
        Assert.Equal("Earth", SceneManager.GetActiveScene().name);
        // Each call has the form updateProgress(N); the range drops the prefix and the closing
        // bracket, leaving N to parse.
        int[] progress = HostActivity.Current.Calls.Select(call => int.Parse(call["updateProgress(".Length..^1])).ToArray();
        Assert.True(progress.Length > 1);
        // The list must equal its own sorted, de-duplicated copy, so each value is above the one
        // before: 10, 40, 80 passes, while 10, 10, 80 fails.
        Assert.Equal(progress.Distinct().OrderBy(p => p), progress);
        Assert.True(progress.Last() < 90);
    }

    [Fact]
    public void APathToNoFileLoadsNothingAndAppFinishQuits()
    {
        Player.Reset();
        LoadScene loader = new GameObject("Loader").AddComponent<LoadScene>();
        Player.Frame();
        // A file in a missing folder produces no progress calls and no active scene.
        loader.LoadSceneFromPath(Path.Combine(Path.GetTempPath(), "no-such-folder", "Earth.unity3d"));
        Player.Run(0.5f);
        Assert.Empty(HostActivity.Current.Calls);
        Assert.Null(SceneManager.GetActiveScene().name);
        loader.AppFinish();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void TheButtonsSaveAScreenshotForTheHostAndReturnToIt()
    {
        ARScene.Build();
        new GameObject("Character") { tag = "canDestroy" };
        ButtonClick buttons = new GameObject("Canvas").AddComponent<ButtonClick>();
        Player.Frame();
        buttons.OnClickShootScreenButton();
        // The single call is screentShotSuccess(name), and the saved file lies at the host's
        // screenshot directory joined to that name.
        string name = HostActivity.Current.Calls.Single()["screentShotSuccess(".Length..^1];
        byte[] png = File.ReadAllBytes(HostActivity.Current.getScreentShotDir() + name);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        // PNG stores the width and height in bytes 16 to 23, so this fixes the saved image's size.
        Assert.Equal(new byte[] { 0, 0, 7, 128, 0, 0, 4, 56 }, png.Skip(16).Take(8));

        // Return removes objects tagged canDestroy, such as Character, and then calls back to the
        // host.
        buttons.OnClickReturnButton();
        Assert.Null(GameObject.Find("Character"));
        Assert.Equal("onBackButtonClick()", HostActivity.Current.Calls.Last());
    }

    [Fact]
    public void ShootingSavesAPngToTheAlbumAndThenShowsTheTipOfALiveShooterOnly()
    {
        Player.Reset();
        ScreenShoot gone = Shoot();
        Player.Frame();
        // The first shooter is destroyed after its Start has run, so its tip must stay hidden when
        // the live one shoots.
        Object.Destroy(gone.gameObject);
        ScreenShoot shoot = Shoot();
        Player.Frame();
        string album = Path.Combine(Application.persistentDataPath, "ARDouDou");
        // Counts the PNGs in the album first, so files left by earlier runs do not affect the
        // check.
        int before = Directory.Exists(album) ? Directory.GetFiles(album, "*.png").Length : 0;
        shoot.Shoot_Onclick();
        Player.Frame();
        Assert.Equal(before + 1, Directory.GetFiles(album, "*.png").Length);
        Assert.True(shoot.TipsObj.activeInHierarchy);
        Assert.False(gone.TipsObj.activeInHierarchy);
    }

    static ScreenShoot Shoot()
    {
        ScreenShoot shoot = new GameObject("Shoot").AddComponent<ScreenShoot>();
        shoot.TipsObj = new GameObject("Tips");
        shoot.TipsObj.SetActive(false);
        return shoot;
    }
}
