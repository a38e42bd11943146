/*
 * xUnit tests that each load a scene through Play.Start, drive it with typed commands, then check
 * component fields, PlayerPrefs values or the text the screen command returns. They share static
 * game state, so they rely on the assembly-wide switch that stops tests running in parallel.
 */
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void StarsLightOnlyAboveEachThreshold()
    {
        Start("Level2");
        var results = Find<ResultCanvasManager>("ResultCanvas");
        // A score of 50 lights no star. 500.9 lights the first two but not the third, and the
        // score text reads "500", so the fraction is cut off rather than rounded up.
        results.Stars(50);
        Assert.False(results.star1.activeSelf);
        results.Stars(500.9f);
        Assert.True(results.star1.activeSelf);
        Assert.True(results.star2.activeSelf);
        Assert.False(results.star3.activeSelf);
        Assert.Equal("500", results.ResultScore.text);
    }

    [Fact]
    public void LevelManagersUnlockAndKeepScoresAsTheirCodeRules()
    {
        Start("Level4");
        // A 32-second wait lets the level finish on its own, and Level5 must still be locked
        // afterwards.
        Do("press StartButton", "wait 32");
        Assert.Equal(0, PlayerPrefs.GetInt("Level5"));

        Start("Level5");
        // A stored best of 999 must survive a weaker run. Finishing Level5 leaves Level2 set to 1.
        PlayerPrefs.SetFloat("Level5Score", 999);
        Do("press StartButton", "wait 32");
        Assert.Equal(0, PlayerPrefs.GetInt("Level6"));
        Assert.Equal(999, PlayerPrefs.GetFloat("Level5Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));

        Start("Level1");
        PlayerPrefs.SetFloat("Level1Score", 999);
        Do("press StartButton", "wait 32");
        Assert.Equal(999, PlayerPrefs.GetFloat("Level1Score"));
    }

    [Fact]
    public void Level1EndsAtEighteenCactusHits()
    {
        Start("Level1");
        // Steering left for 0.6 s before driving forward lines the path up with the cactuses. The
        // final screen must show all 18 hit and the results panel.
        string end = Do("press StartButton", "wait 1", "key LeftArrow", "wait 0.6", "keyup LeftArrow", "key UpArrow", "wait 5", "screen");
        Assert.Contains("cactusCountText: 18/18", end);
        Assert.Contains("<Results>", end);
    }

    [Fact]
    public void SlowerThanItsDurabilityAHouseOnlySounds()
    {
        Start("Level1");
        // With the force lowered to 4, the bulldozer drives past the house (z below -50) without
        // destroying it. It still plays the rubble sound and scores 150.
        Find<accelometerMove>("Bulldozer").maxMoveForce = 4;
        string hit = Do("press StartButton", "wait 1", "key UpArrow", "wait 14", "screen");
        Assert.True(GameObject.Find("Bulldozer").transform.position.z < -50);
        Assert.NotNull(GameObject.Find("House"));
        Assert.Contains("rubbleSound", hit);
        Assert.Contains("Score: Score: 150", hit);
    }

    [Fact]
    public void AFullTankLeavesTheGasCan()
    {
        Start("Level1");
        // A boostGas of 100 counts as a full tank, so driving through the can neither removes it
        // nor plays the pickup sound.
        Find<accelometerMove>("Bulldozer").boostGas = 100;
        string passed = Do("press StartButton", "wait 1", "key UpArrow", "wait 3", "screen");
        Assert.NotNull(GameObject.Find("GasCan"));
        Assert.DoesNotContain("gasPickUp", passed);
    }

    [Fact]
    public void BacksUpOnlyBelowSpeedFive()
    {
        Start("Level2");
        Rigidbody body = Find<Rigidbody>("Bulldozer");
        // Forward is negative z, so 0.1 s after DownArrow the bulldozer is still rolling forward.
        // One second later it has slowed enough to back up (positive z).
        Do("press StartButton", "wait 1", "key UpArrow", "wait 1", "keyup UpArrow", "key DownArrow", "wait 0.1");
        Assert.True(body.velocity.z < 0);
        Do("wait 1");
        Assert.True(body.velocity.z > 0);
    }

    [Fact]
    public void HandheldPedalsDriveAndTiltSteers()
    {
        Start("Level2", true);
        Transform dozer = GameObject.Find("Bulldozer").transform;
        // A tilt of 0.2 turns the heading until forward.x reaches 0.5, and half a second of Boost
        // shows the slider at 50.
        Do("press StartButton", "wait 1", "hold Thrust", "tilt 0.2 0", "wait 1");
        Assert.True(dozer.position.magnitude > 3);
        Assert.Equal(0.5, dozer.forward.x, 2);
        Assert.Contains("BoostSlider = 50", Do("tilt 0 0", "hold Boost", "wait 0.5", "screen"));
        Do("release Boost", "release Thrust", "hold Brake");
        Assert.DoesNotContain("Reverse", Do("screen"));
        Assert.Contains("Reverse", Do("wait 1", "screen"));
        Assert.DoesNotContain("Reverse", Do("release Brake", "screen"));
    }

    [Fact]
    public void GyroDoesNothingOnADesktop()
    {
        Start("Level1");
        // On a desktop, pressing Gyro changes nothing: the same scene and Thrust control stay on
        // screen, and the camera stays at (0, 6, 12).
        string shown = Do("press StartButton", "wait 1", "press Gyro", "screen");
        Assert.StartsWith("Level1\n", shown);
        Assert.Contains("<Thrust>", shown);
        Assert.Contains("Main Camera at (0.00, 6.00, 12.00)", shown);
    }

    [Fact]
    public void AnInGamePauseStopsTheTimer()
    {
        Start("Level1");
        Timer timer = Find<Timer>("TimerManager");
        Do("press StartButton", "wait 2", "press InGameMenu");
        // maxTime is read after the pause, so the two-second wait must leave it unchanged.
        float paused = timer.maxTime;
        Do("wait 2");
        Assert.Equal(paused, timer.maxTime);
    }

    [Fact]
    public void FallingOffTheGroundPutsTheBulldozerBackAtTheStart()
    {
        Start("Level2");
        Transform dozer = GameObject.Find("Bulldozer").transform;
        Do("press StartButton", "wait 1", "key UpArrow", "wait 7", "keyup UpArrow");
        // Steps in 0.02 s waits until the bulldozer has gone off the edge and been placed back
        // above y 0.5. At that moment its velocity must be zero, and a second later it rests at y
        // 1, z 0.
        while (dozer.position.y < 0.5f)
            Do("wait 0.02");
        Assert.Equal(0, Find<Rigidbody>("Bulldozer").velocity.magnitude, 2);
        Do("wait 1");
        Assert.Equal(1, dozer.position.y, 2);
        Assert.Equal(0, dozer.position.z, 2);
    }

    [Fact]
    public void ADesktopClickThrowsTheBodiesAroundThePointHit()
    {
        Start("Level7");
        // A click at screen point (960, 640) must push the barrel to a speed above 1.
        Do("click 960 640");
        Assert.True(Find<Rigidbody>("Barrel").velocity.magnitude > 1);
    }
}
