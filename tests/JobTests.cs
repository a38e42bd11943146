/*
 * Plays each job of the game through the Play base. Start loads a scene, and Do runs commands such
 * as press, wait, key, keyup, hold and tilt in order. The checks read the text Do returns,
 * together with the objects, components and saved preferences left behind.
 */
using System;
using UnityEngine;
using Xunit;

// One short test for each job of JOBS.md, played as a player would.
public class JobTests : Play
{
    [Fact]
    public void MainMenuCreditsPlayAndExitWithItsMusic()
    {
        // Pressing a level number leaves the "playing:" line empty. Coming back through the
        // in-game menu brings the GameManager music back as the screen's last line.
        Start("MainMenu");
        Assert.Contains("playing: GameManager", Do("screen"));
        Assert.Contains("<CreditsImage>", Do("press Credits", "screen"));
        Assert.DoesNotContain("<CreditsImage>", Do("press Back", "screen"));
        Assert.StartsWith("LevelSelection", Do("press Play", "screen"));
        Assert.Contains("playing:\n", Do("press 1", "screen"));
        string menu = Do("press InGameMenu", "press LevelSelect", "press Menu", "screen");
        Assert.StartsWith("MainMenu", menu);
        Assert.EndsWith("playing: GameManager", menu);
        Do("press Exit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void LevelSelectionUnlocksScoresResetsAndLoads()
    {
        Start("LevelSelection");
        // Level 2 starts locked, and pressing "2" finds nothing by that name.
        Assert.Contains("[LevelButton(Clone)] locked\nLevelText: 2", Do("screen"));
        Assert.StartsWith("nothing shown called 2", Do("press 2"));
        // A score of 600 passes the star marks 50 and 500 but not 1500, so Star1 and Star2 show
        // and the next button follows with no Star3.
        PlayerPrefs.SetInt("Level3", 1);
        PlayerPrefs.SetFloat("Level3Score", 600);
        PlayerPrefs.SetFloat("Level3Star1", 50);
        PlayerPrefs.SetFloat("Level3Star2", 500);
        PlayerPrefs.SetFloat("Level3Star3", 1500);
        Assert.Contains("[LevelButton(Clone)]\nLevelText: 3\nScoreText: 600\n<Star1>\n<Star2>\n<LevelButton", Do("press Menu", "press Play", "screen"));
        // Reset clears progress: level 3 locks again with an empty score.
        Assert.Contains("locked\nLevelText: 3\nScoreText: \n", Do("press Reset", "press Menu", "press Play", "screen"));
        Do("press Ad");
        Assert.Contains("advertisement shown", output.ToString());
        Assert.StartsWith("Level1", Do("press 1", "screen"));
    }

    [Fact]
    public void LevelStartSoundThenRunThenEngine()
    {
        Start("Level1");
        string pressed = Do("press StartButton", "screen");
        Assert.Contains("<StartImage>", pressed);
        Assert.Contains("playing: StartEngine\n", pressed);
        string running = Do("wait 1", "screen");
        Assert.DoesNotContain("<StartImage>", running);
        Assert.Contains("TimerText: Time: 29.98", running);
        // The engine sound is still off 1 + 2.9 = 3.9 s after Start and is on by 4.0 s.
        Assert.Contains("playing: StartEngine\n", Do("wait 2.9", "screen"));
        Assert.Contains("playing: Engine StartEngine", Do("wait 0.1", "screen"));
    }

    [Fact]
    public void DrivingAheadTurningAndBoostingOnADesktop()
    {
        Start("Level2");
        Transform dozer = GameObject.Find("Bulldozer").transform;
        // Holding LeftArrow for 0.6 s turns the bulldozer to face -x; holding UpArrow for 2 s then
        // carries it past x = 15.
        Do("press StartButton", "wait 1", "key LeftArrow", "wait 0.6", "keyup LeftArrow");
        Assert.Equal(-1, dozer.forward.x, 2);
        Assert.Contains("Needle angle -31", Do("key UpArrow", "wait 2", "screen"));
        Assert.True(dozer.position.x > 15);
        Assert.DoesNotContain("Needle angle -31", Do("keyup UpArrow", "wait 0.5", "screen"));
        Assert.Contains("BoostSlider = 40", Do("key Space", "wait 1", "screen"));
    }

    [Fact]
    public void CameraFollowsAndGyroViewPausesOnAHandheld()
    {
        // The second argument plays the level as a handheld. While running, the camera stays
        // within 5 of the camspot's z. The gyro view pauses, hides Thrust and sets the camera at z
        // = -40, and after Resume the camera returns within 0.5.
        Start("Level1", true);
        Transform camera = GameObject.Find("Main Camera").transform;
        Do("press StartButton", "wait 1", "hold Thrust", "wait 3");
        Assert.Equal(GameObject.Find("camspot").transform.position.z, camera.position.z, 5.0);
        string gyro = Do("press Gyro", "screen");
        Assert.Contains("Level1 paused", gyro);
        Assert.DoesNotContain("<Thrust>", gyro);
        Assert.Equal(-40, camera.position.z, 2);
        string back = Do("press Gyro", "screen");
        Assert.Contains("[Resume]", back);
        Assert.Contains("<Thrust>", Do("press Resume", "wait 3", "screen"));
        Assert.Equal(GameObject.Find("camspot").transform.position.z, camera.position.z, 0.5);
    }

    [Fact]
    public void TimerCountsDownAndStopsAtZero()
    {
        Start("Level3");
        // 1.5 s after Start, 29.48 s remain; 30 s more runs the clock out, showing results with
        // maxTime left at exactly 0.
        Assert.Contains("TimerText: Time: 29.48", Do("press StartButton", "wait 1.5", "screen"));
        Assert.Contains("<Results>", Do("wait 30", "screen"));
        Assert.Equal(0, Find<Timer>("TimerManager").maxTime);
    }

    [Fact]
    public void DrivingIntoThingsScoresAndDestroys()
    {
        Start("Level1");
        // The first hit scores 150; 1.5 s later the house is wrecked, half the level destroyed and
        // the score past 1000.
        Assert.Contains("Score: Score: 150", Do("press StartButton", "wait 1", "key UpArrow", "wait 2.5", "screen"));
        string wrecked = Do("wait 1.5", "screen");
        Assert.Null(GameObject.Find("House"));
        Assert.Contains("ProcentText: 50%", wrecked);
        Assert.Contains("rubbleSound", wrecked);
        Assert.True(Find<ButtonManager>("ButtonManager").score > 1000);
        Assert.Contains("MushroomSound", Do("wait 1", "screen"));
    }

    [Fact]
    public void ResultsShowStarsKeepTheBestAndUnlock()
    {
        Start("Level2");
        // Two seconds of driving, then running the clock out, scores 150 with one star; the score
        // is saved, level 3 unlocked and driving stopped. Again restarts at 0 with two destruction
        // objects counted.
        string results = Do("press StartButton", "wait 1", "key UpArrow", "wait 2", "keyup UpArrow", "wait 29", "screen");
        Assert.Contains("<Results>\nResultScore: 150\n<Star1>\n[Next]", results);
        Assert.DoesNotContain("[Bomb]", results);
        Assert.False(Find<accelometerMove>("Bulldozer").TimerCanMove);
        Assert.Equal(150, PlayerPrefs.GetFloat("Level2Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.Contains("Score: Score: 0", Do("press Again", "screen"));
        Assert.Equal(2, GameManager.destructionObjectCount);
        Assert.StartsWith("LevelSelection", Do("press StartButton", "wait 31", "press Next", "screen"));
        Assert.Contains("advertisement shown", output.ToString());
    }

    [Fact]
    public void GoalStopsTheTimerAndSavesTimeLeft()
    {
        Start("Level1");
        // Reaching the goal pauses the game and stops the timer; the saved score is time left
        // times 100, so more than 25 s left gives more than 2500.
        string reached = Do("press StartButton", "wait 1", "key RightArrow", "wait 0.6", "keyup RightArrow", "key UpArrow", "wait 3", "screen");
        Assert.Contains("Level1 paused", reached);
        Assert.Contains("[Resume]", reached);
        Timer timer = Find<Timer>("TimerManager");
        Assert.False(timer.timeOn);
        Assert.Equal(timer.maxTime * 100, PlayerPrefs.GetFloat("Level1Score"));
        Assert.True(timer.maxTime > 25);
    }

    [Fact]
    public void InGameMenuPausesResumesAndLeaves()
    {
        Start("Level1");
        string menu = Do("press StartButton", "wait 1", "press InGameMenu", "screen");
        Assert.Contains("Level1 paused", menu);
        Assert.DoesNotContain("<Thrust>", menu);
        Assert.DoesNotContain("[Bomb]", menu);
        // Resume brings back the Bomb button the menu hid, Retry shows the start image again, and
        // Quit sets Host.quit.
        string resumed = Do("press Resume", "screen");
        Assert.StartsWith("Level1\n", resumed);
        Assert.Contains("[Bomb]", resumed);
        Assert.Contains("<StartImage>", Do("press InGameMenu", "press Retry", "screen"));
        Assert.StartsWith("LevelSelection\n", Do("press InGameMenu", "press LevelSelect", "screen"));
        Do("press 1", "press InGameMenu", "press Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void BladeGoesUpAndDown()
    {
        Start("Level1");
        // Each press flips the blade: first up, showing BladeUp, Down and BladeSound, then down,
        // showing BladeDown and Up.
        string up = Do("press Blade", "screen");
        Assert.Contains("blade ~ BladeUp", up);
        Assert.Contains("Blade ~ Down", up);
        Assert.Contains("BladeSound", up);
        string down = Do("press Blade", "screen");
        Assert.Contains("blade ~ BladeDown", down);
        Assert.Contains("Blade ~ Up", down);
    }

    [Fact]
    public void BombIsTapedUntilLevel7WhereTheBarrelBlows()
    {
        Start("Level6");
        // Level 6's bomb has an empty label and blows nothing up. In level 7 it pushes the crate
        // faster than 1, scores at least 30 and removes the barrel within 1.1 s.
        string taped = Do("press Bomb", "screen");
        Assert.Contains("Bomb ~ \n", taped);
        Assert.DoesNotContain("Explosive", taped);

        Start("Level7");
        Assert.Contains("Explosive", Do("press Bomb", "screen"));
        Assert.True(Find<Rigidbody>("Crate").velocity.magnitude > 1);
        Assert.True(Find<ButtonManager>("ButtonManager").scorePoints >= 30);
        Do("wait 1.1");
        Assert.Null(GameObject.Find("Barrel"));
    }

    [Fact]
    public void GasCanFillsTheTankAndGoes()
    {
        Start("Level1");
        string filled = Do("press StartButton", "wait 1", "key UpArrow", "wait 3", "screen");
        Assert.Contains("BoostSlider = 90", filled);
        Assert.Contains("gasPickUp", filled);
        Assert.Null(GameObject.Find("GasCan"));
    }

    [Fact]
    public void CarryingTakesOneCrateAndDropsIt()
    {
        Start("Level7");
        // The lowered blade leaves the crate at x = -0.8. Raised while driving, it carries the
        // crate under CarryingSpot to x = 0.8, and the last press drops it to rest at y = 0.5.
        Do("press StartButton", "wait 1", "press Blade", "wait 1");
        Assert.Contains("Crate at (-0.80, 0.50, -12.00)", Do("press Blade", "screen"));
        Do("key UpArrow", "wait 0.6", "keyup UpArrow", "wait 3");
        Do("press Blade", "key UpArrow", "wait 2", "keyup UpArrow");
        Transform spot = GameObject.Find("CarryingSpot").transform, crate = GameObject.Find("Crate").transform;
        Assert.Equal(spot, crate.parent);
        Assert.Equal(spot.position.z, crate.position.z, 0.5);
        Assert.Contains("Crate at (0.80, 0.50, -12.00)", Do("screen"));
        Do("press Blade", "wait 2");
        Assert.Null(crate.parent);
        Assert.Equal(0.5f, crate.position.y, 2);
    }

    [Fact]
    public void SmallMotionsTurnSpinHideLiftAndPush()
    {
        Start("MainMenu");
        Transform light = GameObject.Find("Directional Light").transform;
        // For a turn about y alone, rotation.y is sin(angle / 2), so asin(y) * 360 / π gives
        // degrees: the light must turn 25° in one second.
        double before = Math.Asin(light.rotation.y);
        Do("wait 1");
        Assert.Equal(25, (Math.Asin(light.rotation.y) - before) * 360 / Math.PI, 2);

        Start("Level7");
        GameObject rubble = UnityEngine.Object.Instantiate(Find<Destruction>("House").destructionPiece);
        Transform popup = GameObject.Find("ScorePopup").transform, camera = GameObject.Find("TestCamera").transform;
        float popupY = popup.position.y;
        // The tilt and 4.1 s of waiting hide the spawned rubble, lift the score popup by 205 and
        // push the ball past 5 along x.
        Do("tilt 1 0", "wait 4.1");
        Assert.False(rubble.activeSelf);
        Assert.Equal(popupY + 205, popup.position.y, 1);
        Assert.True(camera.rotation.x > 1);
        Assert.True(Find<Rigidbody>("Ball").velocity.x > 5);
    }
}
