/*
 * Checks EarthTouch, which responds to taps on a model's collider and to one- and two-finger
 * gestures fed through ARScene. Model builds an animator-type model with the animation and music
 * names that a tap uses. When NeedScaleAndRoundObj is set, it is expected to follow the model's
 * turn and scale.
 */
using UnityEngine;
using Xunit;

public class TouchTests
{
    static EarthTouch Model(string name, string animation, string music)
    {
        GameObject model = new GameObject(name);
        model.AddComponent<BoxCollider>();
        EarthTouch touch = model.AddComponent<EarthTouch>();
        touch.modelType = ModelType.animator;
        touch._animator = model.AddComponent<Animator>();
        touch.AimationName = animation;
        touch.MusicName = music;
        return touch;
    }

    [Fact]
    public void TappingAModelPlaysItsAnimationAndSoundAtTheHostsVolume()
    {
        ARScene.Build();
        // The Music player's volume is taken from the host's SoundValue.
        HostActivity.Current.SoundValue = 0.5f;
        EarthTouch earth = Model("Earth", "Spin", "earth");
        ARScene.Tap(earth.gameObject);
        Assert.True(earth._animator.GetCurrentAnimatorStateInfo(0).IsName("Spin"));
        Assert.Equal("earth", ARScene.Music.clip.name);
        Assert.Equal(0.5f, ARScene.Music.volume);
    }

    [Fact]
    public void InTheOtherModelTypeATapHandsOverToOtherObj()
    {
        ARScene.Build();
        Duijiao.isZh = false;
        EarthTouch open = Model("Open", "Unfold", "book");
        open.gameObject.SetActive(false);
        EarthTouch closed = Model("Closed", "", "");
        // A Normal model does not animate itself. A tap hides it and activates OtherObj, whose
        // animation and music play instead; the music gets _en because isZh is false.
        closed.modelType = ModelType.Normal;
        closed.OtherObj = open.gameObject;
        ARScene.Tap(closed.gameObject);
        Assert.False(closed.gameObject.activeInHierarchy);
        Assert.True(open.gameObject.activeInHierarchy);
        Assert.True(open._animator.GetCurrentAnimatorStateInfo(0).IsName("Unfold"));
        Assert.Equal("book_en", ARScene.Music.clip.name);
    }

    [Fact]
    public void ADragTurnsTheModelAndRunsNoActionNorDoesALaterTapOffIt()
    {
        ARScene.Build();
        EarthTouch earth = Model("Earth", "Spin", "earth");
        earth.NeedScaleAndRoundObj = new GameObject("Moon");
        // The drag starts on the model, so the tap elsewhere must neither animate it nor set a
        // clip. A dx of -10 gives 30 degrees of yaw on both the model and its companion.
        ARScene.Drag(earth.gameObject, -10);
        ARScene.TapAt(new Vector2(10, 10));
        Assert.Equal(30, earth.transform.eulerAngles.y, 3);
        Assert.Equal(30, earth.NeedScaleAndRoundObj.transform.eulerAngles.y, 3);
        Assert.True(earth._animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Assert.Null(ARScene.Music.clip);
    }

    [Fact]
    public void APinchScalesUpWhenTheFingersSpreadAndDownWhenTheyCloseOrStay()
    {
        ARScene.Build();
        EarthTouch earth = Model("Earth", "Spin", "earth");
        earth.NeedScaleAndRoundObj = new GameObject("Moon");
        // 1.1025 is 1.05 × 1.05, so both of the first two pinches count as spreading, each scaling
        // by 1.05. The same distance again divides by 1.05, giving 1.05, and closing to 100
        // divides once more, giving 1.
        ARScene.Pinch(100);
        ARScene.Pinch(200);
        Assert.Equal(1.1025f, earth.transform.localScale.z, 4);
        Assert.Equal(1.1025f, earth.NeedScaleAndRoundObj.transform.localScale.x, 4);
        ARScene.Pinch(200);
        Assert.Equal(1.05f, earth.transform.localScale.x, 4);
        ARScene.Pinch(100);
        Assert.Equal(1, earth.NeedScaleAndRoundObj.transform.localScale.y, 4);
    }
}
