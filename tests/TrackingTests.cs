/*
 * Checks the two trackable event handlers, which show a card's character while Vuforia tracks the
 * card and hide it when tracking is lost. Card builds the target, its TrackableBehaviour and the
 * handler, and lets the caller wire the character into the handler. It then runs one frame so the
 * handler's Start is done before any status change. ShowsTheCharacterWhileTracked runs the same
 * checks against either handler, using the world angles expected for that handler.
 */
using System;
using UnityEngine;
using Vuforia;
using Xunit;

public class TrackingTests
{
    static (TrackableBehaviour, GameObject) Card<T>(Action<T, GameObject> show) where T : MonoBehaviour, new()
    {
        GameObject target = new GameObject("ImageTarget");
        TrackableBehaviour card = target.AddComponent<TrackableBehaviour>();
        GameObject character = new GameObject("Character");
        character.transform.parent = target.transform;
        character.AddComponent<Renderer>();
        character.AddComponent<BoxCollider>();
        show(target.AddComponent<T>(), character);
        Player.Frame();
        return (card, character);
    }

    static void ShowsTheCharacterWhileTracked<T>(Action<T, GameObject> show, Vector3 angles) where T : MonoBehaviour, new()
    {
        ARScene.Build();
        (TrackableBehaviour card, GameObject character) = Card(show);
        Assert.False(character.activeInHierarchy);

        // These are set before tracking so the test can see the handler clear isDead and choose
        // double mode from PlayerNum 2.
        tes.PlayerNum = 2;
        OnClick.isDead = true;
        // The offset lets the test see tracking reset the local position to zero.
        character.transform.localPosition = new Vector3(1, 0, 0);
        card.SetStatus(TrackableBehaviour.Status.TRACKED);
        Player.Frame();
        Assert.True(character.activeInHierarchy);
        Assert.Equal(Vector3.zero, character.transform.localPosition);
        Assert.Equal(angles, character.transform.eulerAngles);
        Assert.True(character.GetComponent<Renderer>().enabled && character.GetComponent<BoxCollider>().enabled);
        Assert.False(OnClick.isDead);
        Assert.Equal(PlayModel.Double, OnClick.Pm);

        card.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Player.Frame();
        Assert.False(character.activeInHierarchy);
        // Losing the pose also disables the renderer and collider, not only the object.
        Assert.False(character.GetComponent<Renderer>().enabled || character.GetComponent<BoxCollider>().enabled);

        tes.PlayerNum = 1;
        // No frame runs here, so the handler must set Pm inside SetStatus itself; PlayerNum 1
        // gives single mode.
        card.SetStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.Equal(PlayModel.Singe, OnClick.Pm);
    }

    [Fact]
    public void HHShowsTheCharacterWhileTheCardIsTracked() =>
        ShowsTheCharacterWhileTracked<HHDefaultTrackableEventHandler>((h, c) => h.ShowGameObj = c, new Vector3(0, 90, 0));

    [Fact]
    public void ShiWanShowsTheCharacterWhileTheCardIsTracked() =>
        ShowsTheCharacterWhileTracked<ShiWanDefaultTrackableEventHandler>((h, c) => h.ShowGameObj = c, new Vector3(303, 206, 333));

    [Fact]
    public void ALockedCharacterMovesUnderTheCameraAndStaysShownWhenTheCardIsLost()
    {
        ARScene.Build();
        (TrackableBehaviour card, GameObject character) = Card<HHDefaultTrackableEventHandler>((h, c) => h.ShowGameObj = c);
        // With IsLock set, tracking reparents the character under the camera, and losing the card
        // then leaves the character shown there.
        tes.IsLock = true;
        card.SetStatus(TrackableBehaviour.Status.TRACKED);
        Player.Frame();
        Assert.Same(Camera.main.transform, character.transform.parent);

        card.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Player.Run(0.5f);
        Assert.True(character.activeInHierarchy);
        Assert.Same(Camera.main.transform, character.transform.parent);
    }
}
