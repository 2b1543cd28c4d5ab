/*
 * Checks ScreenArea, which colours a card's plane by whether the plane sits inside the on-screen
 * frame and then reveals the character. Plane builds the card under ARScene's downward camera,
 * turned by the given yaw. The card carries a 0.09 by 0.09 plane whose renderer material name
 * serves as the colour readout, with the hint hidden and the character inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameTests
{
    static ScreenArea Plane(Vector3 cardAt, float cameraYaw)
    {
        ARScene.Build();
        Camera.main.transform.eulerAngles = new Vector3(90, cameraYaw, 0);
        new GameObject("Canvas").AddComponent<CanvasScaler>().referenceResolution = new Vector2(960, 540);
        GameObject target = new GameObject("ImageTarget");
        target.transform.position = cardAt;
        GameObject plane = new GameObject("Plane");
        plane.transform.parent = target.transform;
        plane.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(0.09f, 0, 0.09f)) };
        plane.AddComponent<Renderer>();
        ScreenArea area = plane.AddComponent<ScreenArea>();
        area.St = SeeType.See;
        area.Sp_Green = new Material("green");
        area.Sp_Red = new Material("red");
        area.Sp_Tran = new Material("transparent");
        area.Frame = new GameObject("Frame");
        area.SuccessPlane_Image = new GameObject("Hint");
        area.SuccessPlane_Image.SetActive(false);
        area.NeedShowObj = new GameObject("Character");
        area.NeedShowObj.SetActive(false);
        return area;
    }

    static string Colour(ScreenArea area) => area.GetComponent<Renderer>().material.name;

    [Fact]
    public void TheCardLinedUpInTheFrameTurnsGreenThenShowsTheCharacter()
    {
        // At x = 6 the plane lies off the frame, so it reads red.
        ScreenArea area = Plane(new Vector3(6, 0, 0), 0);
        Player.Run(0.1f);
        Assert.Equal("red", Colour(area));

        area.transform.parent.position = Vector3.zero;
        Player.Frame();
        Assert.Equal("green", Colour(area));
        // Green is followed within 0.25 s by the hint and a transparent plane. Within 0.55 s the
        // frame and hint are gone, the character is shown and St is NoSee.
        Player.Run(0.25f);
        Assert.True(area.SuccessPlane_Image.activeInHierarchy);
        Assert.Equal("transparent", Colour(area));
        Assert.False(area.NeedShowObj.activeInHierarchy);
        Player.Run(0.3f);
        Assert.False(area.Frame.activeInHierarchy || area.SuccessPlane_Image.activeInHierarchy);
        Assert.True(area.NeedShowObj.activeInHierarchy);
        Assert.Equal(SeeType.NoSee, area.St);
    }

    [Fact]
    public void OneCornerOutsideTheFrameKeepsItRed()
    {
        // With the camera turned 45 degrees the square plane sits diagonally on screen, so at (1,
        // 0, 1) a corner leaves the frame and St stays See.
        ScreenArea area = Plane(new Vector3(1, 0, 1), 45);
        Player.Run(0.5f);
        Assert.Equal("red", Colour(area));
        Assert.Equal(SeeType.See, area.St);
    }
}
