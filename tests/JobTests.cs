using System;
using UnityEngine;
using Xunit;

// One short test for each job of JOBS.md, played as a player would.
public class JobTests : Play
{
    [Fact]
    public void SmallMotionsTurnSpinHideLiftAndPush()
    {
        Start("MainMenu");
        Transform light = GameObject.Find("Directional Light").transform;
        double before = Math.Asin(light.rotation.y);
        Do("wait 1");
        Assert.Equal(25, (Math.Asin(light.rotation.y) - before) * 360 / Math.PI, 2);

        Start("Level7");
        GameObject rubble = UnityEngine.Object.Instantiate(Find<Destruction>("House").destructionPiece);
        Transform popup = GameObject.Find("ScorePopup").transform, camera = GameObject.Find("TestCamera").transform;
        float popupY = popup.position.y;
        Do("tilt 1 0", "wait 4.1");
        Assert.False(rubble.activeSelf);
        Assert.Equal(popupY + 205, popup.position.y, 1);
        Assert.True(camera.rotation.x > 1);
        Assert.True(Find<Rigidbody>("Ball").velocity.x > 5);
    }
}
