using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HostTests
{
    [Fact]
    public void SplashHandsOverToTheHostOnce()
    {
        Player.Reset();
        new GameObject("Splash").AddComponent<Splash>();
        Player.Run(1);
        Assert.Equal(new[] { "loadNext()" }, HostActivity.Current.Calls);
    }

    [Fact]
    public void DuijiaoTakesTheLanguageAndHidesTheSeekBarOnceTheCameraHasStarted()
    {
        Player.Reset();
        Duijiao.isZh = true;
        HostActivity.Current.LanguageZh = false;
        new GameObject("ARCamera").AddComponent<Duijiao>();
        Player.Run(0.5f);
        Assert.False(Duijiao.isZh);
        Assert.Empty(HostActivity.Current.Calls);

        CameraDevice.Instance.Start();
        Player.Run(0.5f);
        Assert.Equal(new[] { "seekBarGone()" }, HostActivity.Current.Calls);
    }
}
