/*
 * Drives gameplay scenes with host commands and checks each level's behavior: its start state, its
 * clock and objective by mode and level, flight instruments and cameras, what completes or fails
 * it, scoring and coins, the end menus, and skipping. Play sets the active mode, level and plane
 * and loads that mode's scene. Do returns a log that the assertions search for shown (+) and
 * hidden (-) objects and for scene loads in brackets. Time.timeScale and the GameConstants fields
 * carry over between steps within a test, so the order of calls matters.
 */
using System.IO;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using EVP;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartShowsTheLevelAtItsStartPausedOnTheObjective()
    {
        // Mode 4 loads City. The key set here is the one the base class lists as the unlock for
        // mode 4's second level, so levelNoClick 2 starts that level rather than refusing it.
        GameConstants.activeMod = 4;
        PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared, 1);
        Open("LevelSelection");
        var shown = Do("levelNoClick 2");
        Assert.Contains("+cityLevel2", shown);
        Assert.Contains("dialogText: Pass Through the Points without Colliding with SkyScrapers", shown);
        Assert.Equal(100, Host.Find("Player").transform.position.y);
        // The objective dialog freezes time and silences the engine until closeObjDialog restores
        // both.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Script<AudioSource>("engineSound").isPlaying);

        Assert.Contains("-dialog", Do("closeObjDialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Script<AudioSource>("engineSound").isPlaying);

        // Play loads the scene directly, skipping level selection. Only the chosen level's object
        // is active in it.
        Play(3, 2);
        Assert.True(Shown("crashLevel2") && !Shown("crashLevel1"));
        Assert.Equal(100, Host.Find("Player").transform.position.y);
    }

    [Fact]
    public void ClockAndObjectiveAreSetByModeAndLevel()
    {
        // Rows are modes and columns are levels. For example, mode 2 level 3 must store 600 under
        // the "Time" key.
        int[,] seconds = { { 180, 240, 300 }, { 300, 450, 600 }, { 180, 300, 450 }, { 180, 180, 180 }, { 180, 300, 450 } };
        // Each entry is matched as a substring. Mode 3's empty strings match any dialog text.
        string[,] objective =
        {
            { "Repair Shop", "Hangar", "Hangar" }, { "Rings", "Rings", "Rings" }, { "", "", "" },
            { "SkyScrapers", "SkyScrapers", "SkyScrapers" }, { "Sea", "Harbour", "Sea" },
        };
        for (int mode = 1; mode <= 5; mode++)
        {
            for (int level = 1; level <= 3; level++)
            {
                Play(mode, level);
                Assert.Equal(seconds[mode - 1, level - 1], PlayerPrefs.GetInt("Time"));
                Assert.Contains(objective[mode - 1, level - 1], Text("dialogText"));
                // Crash levels start running at once, while every other mode waits paused on its
                // objective.
                Assert.Equal(mode == 3 ? 1 : 0, Time.timeScale);
            }
        }
        // The last pass was mode 5 level 3, so its dialog must hold exactly that sentence and
        // nothing else.
        Assert.Equal("", Text("dialogText").Replace("Land the Plane in the Sea", ""));
    }

    [Fact]
    public void FlyingInstrumentsControlsCamerasAndEffects()
    {
        Play(5, 1, plane: 2);
        Do("closeObjDialog");
        Assert.Equal("100 M", Text("altitude"));
        // The altitude command updates the altitude text in the same step.
        Assert.Contains("altitude: 50 M", Do("altitude 50"));
        // The slider value becomes the aeroplane's maximum engine power one to one.
        Do("slide 80");
        Assert.Equal(80, Script<AeroplaneController>("Player").m_MaxEnginePower);
        Assert.Contains("-buttonControls", Do("toTilt"));
        var shown = Do("toButtons");
        Assert.Contains("+buttonControls", shown);
        Assert.Contains("-tiltControls", shown);

        // With plane 2 active, the object named Arrow stays hidden and Arrow2 is the one checked.
        Assert.False(Shown("Arrow"));
        Assert.True(Shown("plane2") && !Shown("plane1"));
        Do("wait 2");
        var arrow = Host.Find("Arrow2").transform;
        var pointing = arrow.rotation * Vector3.forward;
        var toTarget = (Host.Find("checkpoint1").transform.position - arrow.position).normalized;
        // Both vectors have unit length, so a difference under 0.01 means they are roughly 0.6
        // degrees apart at most.
        Assert.True((pointing - toTarget).magnitude < 0.01f);
        Assert.True(Script<Renderer>("checkpoint1").sharedMaterial.mainTextureOffset.x > 0.9f);

        var cam = Host.Find("mainCam");
        // The first toggle swaps AutoCam for the vehicle camera aimed at planeFixedCam2, and the
        // second toggle reverses the swap.
        Do("toggleCam");
        Assert.False(cam.GetComponent<AutoCam>().enabled);
        Assert.Same(Host.Find("planeFixedCam2").transform, cam.GetComponent<VehicleCameraController>().target);
        Do("toggleCam");
        Assert.True(cam.GetComponent<AutoCam>().enabled);
        Assert.False(cam.GetComponent<VehicleCameraController>().enabled);

        var dialog = Script<Animation>("dialog");
        Gpm.showDialog("Watch the fuel");
        Assert.Equal("Watch the fuel", Text("dialogText"));
        Assert.True(dialog.IsPlaying("dialogScaleUp"));
        // The dialog scales up on show and starts scaling down by 3.1 seconds later.
        Do("wait 3.1");
        Assert.True(dialog.IsPlaying("dialogScaleDown"));

        var before = cam.transform.position;
        Gpm.startShake();
        Do("wait 1.5");
        Assert.NotEqual(before, cam.transform.position);

        Gpm.startFade();
        Do("wait 2");
        // The fade object is found by its scene name. It reaches full alpha by 2 seconds and is
        // clear again 2.1 seconds after that.
        var fade = GameObject.Find("iTween Camera Fade").GetComponent<iTween>();
        Assert.True(fade.alpha > 0.99f);
        Do("wait 2.1");
        Assert.True(fade.alpha < 0.01f);
    }

    [Fact]
    public void ObjectivesCompleteTheirLevel()
    {
        Play(1, 1);
        // Entering the repair-shop checkpoint shows the panel after a delay of between 1 and 1.5
        // seconds.
        Do("closeObjDialog", "enter checkpoint1", "wait 1");
        Assert.False(Shown("levelCompletePanel"));
        Assert.Contains("+levelCompletePanel", Do("wait 0.5"));

        Play(5, 2);
        // After eleven seconds of low readings (2, then 3, then 1), the panel is still hidden. One
        // more second at altitude 1 shows it.
        Do("closeObjDialog", "altitude 2", "wait 5", "altitude 3", "wait 1", "altitude 1", "wait 5");
        Assert.False(Shown("levelCompletePanel"));
        Assert.Contains("+levelCompletePanel", Do("wait 1"));

        Play(5, 3);
        // Sea level 3 completes in the same step the checkpoint is entered.
        Assert.Contains("+levelCompletePanel", Do("closeObjDialog", "enter checkpoint1"));

        Play(3, 1);
        Do("wait 5");
        Assert.Contains("+levelCompletePanel", Do("showComplete"));
    }

    [Fact]
    public void RingsAndCityCheckpointsCountToCompletion()
    {
        Play(2, 1);
        Do("closeObjDialog");
        // Passing 14 of the 15 rings leaves one ring left.
        for (int i = 1; i <= 14; i++) Do("enter ring" + i);
        Do("wait 2");
        Assert.Equal("Rings Left: 1", Text("ringsLeft"));
        Assert.False(Shown("levelCompletePanel"));
        // A ring already passed no longer triggers.
        Assert.StartsWith("no trigger", Do("enter ring1"));
        Assert.Contains("+levelCompletePanel", Do("enter ring15", "wait 0.1"));

        Play(4, 1);
        // Entering the same city checkpoint twice counts once.
        Do("closeObjDialog", "enter checkpoint1", "enter checkpoint1");
        Assert.Equal(1, GameConstants.ringCount);
        for (int i = 2; i <= 9; i++) Do("enter checkpoint" + i);
        Do("wait 2");
        Assert.False(Shown("levelCompletePanel"));
        Assert.Contains("+levelCompletePanel", Do("enter checkpoint10", "wait 1.5"));
    }

    [Fact]
    public void LevelCompleteShowsAndSavesScoreHighScoreAndCoinsThenStops()
    {
        Play(1, 2);
        Do("closeObjDialog", "wait 10", "enter checkpoint1", "wait 2");
        // Completion sets timeScale to 0, so the clock read after the wait still holds the seconds
        // left at completion. For example, 170.6 seconds left on this level gives 300 + 170 = 470.
        int score = 300 + (int)Clock;
        Assert.True(Shown("levelCompletePanel"));
        Assert.Equal(score.ToString(), Text("currentScore"));
        Assert.Equal(score.ToString(), Text("highScore"));
        // Coins are half the score under integer division, so a score of 471 pays 235.
        Assert.Equal(score / 2, PlayerPrefs.GetInt(GameConstants.currency));
        // The high score is also written to the PlayerPrefs file under a key naming the mode and
        // level.
        Assert.Contains("highScore-1-2=" + score, File.ReadAllText("PlayerPrefs.txt"));
        // Clearing mode 1 level 2 sets the unlock for level 3.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.thirdLevelCleared));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Script<AudioSource>("engineSound").isPlaying);
    }

    [Theory]
    [InlineData(1, 150)]
    [InlineData(2, 300)]
    [InlineData(3, 450)]
    public void ScoreIsTheLevelsBaseAndTheSecondsLeft(int level, int basis)
    {
        Play(3, level);
        // After 3 seconds of a 300-second clock on level 2, about 297 seconds remain, which gives
        // a score near 597.
        Do("wait 3", "showComplete");
        Assert.Equal((basis + (int)Clock).ToString(), Text("currentScore"));
    }

    [Fact]
    public void HighScoreIsKeptPerModeAndLevelAndCoinsAddUp()
    {
        Play(3, 1);
        Do("showComplete");
        int first = int.Parse(Text("currentScore"));
        Play(3, 1);
        Do("wait 20", "showComplete");
        int second = int.Parse(Text("currentScore"));
        // The 20-second wait lowers the second score, yet the high score for mode 3 level 1 keeps
        // the first.
        Assert.True(second < first);
        Assert.Equal(first.ToString(), Text("highScore"));

        Play(4, 1);
        Do("closeObjDialog", "wait 30", "showComplete");
        int other = int.Parse(Text("currentScore"));
        // Mode 4 level 1 has its own high score, and the coins from all three runs add up.
        Assert.Equal(other.ToString(), Text("highScore"));
        Assert.Equal(first / 2 + second / 2 + other / 2, PlayerPrefs.GetInt(GameConstants.currency));
    }

    [Fact]
    public void PauseStopsTheClockAndTheClockRunningOutFails()
    {
        Play(1, 1);
        Do("closeObjDialog", "wait 1");
        // Escape opens the pause panel and freezes the clock until the panel is closed.
        Assert.Contains("+pausePanel", Do("key Escape"));
        float left = Clock;
        Do("wait 5");
        Assert.Equal(left, Clock);
        Assert.Contains("-pausePanel", Do("showPausePanel false"));
        Do("wait 1");
        Assert.True(Clock < left);

        // Letting the 180-second clock run out fails the level, and nothing is unlocked.
        Assert.Contains("+levelFailPanel", Do("wait 180"));
        Assert.True(GameConstants.isMissionFailed);
        Assert.False(Shown("levelCompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.secondLevelCleared));
    }

    [Fact]
    public void RestartMenuNextLevelAndRateUs()
    {
        Play(1, 3);
        // The third level has no next level, so the next button is hidden.
        Assert.False(Shown("nextBtn"));
        Play(1, 1);
        Assert.True(Shown("nextBtn"));
        // Restart reloads the level's scene, and the objective dialog shows again.
        Assert.Contains("[Parking]", Do("closeObjDialog", "restart"));
        Assert.True(Shown("dialog"));
        Assert.Contains("ad: show interstitialOnGpEnd", Do("restartWithAd"));
        Assert.Contains("[LevelSelection]", Do("gotoNextLevel"));
        Play(1, 1);
        Assert.Contains("[MainMenu]", Do("gotoMainMenu"));
        Play(1, 1);
        var shown = Do("gotoMainMenuWithAd");
        Assert.Contains("[MainMenu]", shown);
        Assert.Contains("ad: show interstitialOnGpEnd", shown);

        Play(1, 1);
        // rateUsCount starts at 1 in the base class, and of these five calls only the third shows
        // the panel.
        for (int time = 1; time <= 5; time++)
        {
            Assert.Equal(time == 3, Do("showRateUspanel").Contains("+rateUsPanel"));
            Do("closeRateUsPanel");
        }
        Do("showRateUspanel");
        Assert.Contains("OpenURL " + GameConstants.rateUsLink, Do("rateUs"));
        Assert.False(Shown("rateUsPanel"));
        // After rating, the next three calls do not show the panel again.
        Assert.DoesNotContain("+rateUsPanel", Do("showRateUspanel", "showRateUspanel", "showRateUspanel"));
    }

    [Fact]
    public void SkipLevelByRewardedVideoOrPurchase()
    {
        Play(2, 1);
        // The fail panel and the rewarded-video log must both appear within five seconds of the
        // request.
        var shown = Do("closeObjDialog", "showRewardedVideo", "wait 5");
        Assert.Contains("+levelFailPanel", shown);
        Assert.Contains("ad: rewarded video", shown);
        // The ad callback is not a host command, so the test calls it directly on the manager.
        Assert.StartsWith("unknown command", Do("onRewardedVideoComplete"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.fifthCleared));
        Gpm.onRewardedVideoComplete();
        // Skipping mode 2 level 1 sets that mode's level-2 unlock and returns to level selection.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.fifthCleared));
        Assert.Equal("LevelSelection", Scene);

        Play(2, 2);
        // This product both skips the current level and sets the skipAll flag.
        Gpm.PurchaseSuccessfullEvent("store", "mhjg.skiplevels", 0.99f);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.sixthLevelCleared));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.skipAll));
        Assert.Equal("LevelSelection", Scene);
    }
}
