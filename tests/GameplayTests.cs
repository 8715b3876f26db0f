/*
 * Plays the game through Program.Do with the command lines a player types, then checks scene
 * names, object flags, PlayerPrefs, the quality level and behaviour fields. Each test gets a fresh
 * instance whose constructor resets saved values, time scale and the quit flag and captures
 * console output. Its first command loads a scene, which empties the object list that the previous
 * test left behind. Frames last 1/60 s, so frame counts stand for times: 60 frames are one second
 * at time scale 1.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a part of the game in the example's scenes with the commands a player types.
/// </summary>
public class GameplayTests
{
    readonly StringWriter output = new StringWriter();

    public GameplayTests()
    {
        // These statics outlive a test, so each is reset.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quitAsked = false;
        System.Console.SetOut(output);
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    static bool Shown(string name)
    {
        // Reads the object's own flag, not its parents', and finds hidden objects too.
        return Program.Named(name).activeSelf;
    }

    static hudcamera Hud()
    {
        return Program.Named("Game Manager").GetComponent<hudcamera>();
    }

    static void AssertOver(string result, int earning)
    {
        // The host builds nothing for Game Over, so the end shows only in the scene name and the
        // saved result and earning.
        Assert.Equal("Game Over", Program.scene);
        Assert.Equal(result, PlayerPrefs.GetString("GameOver"));
        Assert.Equal(earning, PlayerPrefs.GetInt("Earning"));
    }

    [Fact]
    public void GarageOpensWithSettingsOnFirstVisitSavedQualityAndBalance()
    {
        // With no quality saved, the first visit opens the settings panel on high quality, level
        // 6, and saves the first vehicle as owned.
        Run("cash 1200", "scene Bus Selection");
        Assert.True(Shown("settingpannel"));
        Assert.True(Shown("highimage"));
        Assert.Equal(6, QualitySettings.GetQualityLevel());
        Assert.Equal(" $ 1200", Program.Named("totalEarningTxt").GetComponent<Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1"));

        string[] markers = { "highimage", "mediumimage", "lowimage" };
        int[] levels = { 6, 3, 2 };
        // Saved codes 1 and 2 pick medium at level 3 and low at level 2, and the panel stays
        // closed.
        for (int code = 1; code <= 2; code++)
        {
            PlayerPrefs.SetInt("quality", code);
            Run("scene Bus Selection");
            Assert.False(Shown("settingpannel"));
            foreach (string marker in markers)
            {
                Assert.Equal(marker == markers[code], Shown(marker));
            }
            Assert.Equal(levels[code], QualitySettings.GetQualityLevel());
        }
    }

    [Fact]
    public void BrowsingShowsOneVehicleWrapsHidesEndButtonsAndMovesTheCamera()
    {
        // Going left from the first vehicle wraps to the fourth, whose right button is hidden;
        // going right wraps back and hides the left button.
        Run("scene Bus Selection", "click LeftFun", "frames 1");
        Assert.True(Shown("Bus4"));
        Assert.True(Shown("Specs4"));
        Assert.False(Shown("Bus1"));
        Assert.False(Shown("Specs1"));
        Assert.False(Shown("rightButton"));
        Assert.True(Shown("leftButton"));

        Run("click RightFun", "frames 1");
        Assert.True(Shown("Bus1"));
        Assert.False(Shown("Bus4"));
        Assert.False(Shown("leftButton"));
        Assert.True(Shown("rightButton"));

        float x = Program.Named("Main Camera").transform.position.x;
        Run("click RightFun", "frames 30");
        Assert.True(Shown("leftButton"));
        Assert.True(Shown("rightButton"));
        // After half a second the camera has moved at least 10 toward Bus2 at x = 20, but not past
        // it.
        Assert.InRange(Program.Named("Main Camera").transform.position.x, x + 10, 20);
    }

    [Fact]
    public void BuyingSpendsThePriceOnlyOnConfirmAndWhenAffordable()
    {
        // With 1500 cash, Bus2 costs 1000 and leaves 500, which is less than Bus3's 2000.
        Run("cash 1500", "scene Bus Selection", "click RightFun", "frames 1");
        Assert.True(Shown("lockedImage"));
        Assert.True(Shown("buyBtn"));

        Run("click BuyFun");
        Assert.True(Shown("unlockDialog"));
        Run("click UnlockNoBtn");
        Assert.False(Shown("unlockDialog"));
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalEarning"));

        Run("click BuyFun", "click UnlockYesFun", "frames 1");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
        Assert.False(Shown("lockedImage"));
        Assert.False(Shown("buyBtn"));

        Run("click RightFun", "frames 1", "click BuyFun");
        Assert.True(Shown("insuficientCash"));
        Assert.False(Shown("unlockDialog"));
        Run("click CashOKBtnFun");
        Assert.False(Shown("insuficientCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle3"));
    }

    [Fact]
    public void GoingOnNeedsAnOwnedVehicleAndWaitsForTheAdUnlessPurchased()
    {
        // Going on with the locked Bus2 shows the locked dialogue instead of loading.
        Run("scene Bus Selection", "click RightFun", "frames 1", "click NextBtnFun");
        Assert.True(Shown("lockeddialouge"));
        Assert.False(Shown("loading"));
        Run("click buslockfun");
        Assert.False(Shown("lockeddialouge"));

        Run("click LeftFun", "frames 1", "click NextBtnFun");
        Assert.True(Shown("loading"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
        // The next scene comes between 110 and 130 frames, about two seconds, and the interstitial
        // is shown only then.
        Run("frames 110");
        Assert.Equal("Bus Selection", Program.scene);
        Assert.DoesNotContain("show interstitial", output.ToString());
        Run("frames 20");
        Assert.Equal("Level Selection", Program.scene);
        Assert.Contains("show interstitial", output.ToString());

        PlayerPrefs.SetInt("Purchasing", 1);
        // With Purchasing saved, the click moves on at once, with no frames run.
        Run("scene Bus Selection", "click NextBtnFun");
        Assert.Equal("Level Selection", Program.scene);
    }

    [Fact]
    public void GarageGoesBackToMainMenuAndEscapeAsksToQuit()
    {
        Run("scene Bus Selection", "click BackButtonFun");
        Assert.Equal("Main Menu", Program.scene);

        Run("scene Bus Selection", "frames 1");
        Assert.False(Application.quitAsked);
        // Escape held for one frame in the garage asks to quit.
        Run("key Escape", "frames 1");
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void SettingsSaveAndShowTheChosenQualityAndOpenAndClose()
    {
        string[] markers = { "highimage", "mediumimage", "lowimage" };
        string[] buttons = { "QualityHigh", "QualityMedium", "QualityLow" };
        int[] levels = { 6, 3, 2 };
        foreach (string scene in new[] { "Main Menu", "Bus Selection" })
        {
            Run("scene " + scene, "click settingcross");
            Assert.False(Shown("settingpannel"));
            Run("click settingButton");
            Assert.True(Shown("settingpannel"));
            // Codes 2, 1 and 0 are low, medium and high, at levels 2, 3 and 6, and only the chosen
            // marker shows.
            for (int code = 2; code >= 0; code--)
            {
                Run("click " + buttons[code]);
                Assert.Equal(code, PlayerPrefs.GetInt("quality"));
                Assert.Equal(levels[code], QualitySettings.GetQualityLevel());
                foreach (string marker in markers)
                {
                    Assert.Equal(marker == markers[code], Shown(marker));
                }
            }
        }
    }

    [Fact]
    public void LevelStartsWithTheSavedVehicleControlsAndLevelValues()
    {
        // Vehicle 3 selects Bus3 and shows only it; level 2 places it at CarPosition2 and moves
        // the target to EndPosition2.
        PlayerPrefs.SetInt("Vehicle", 3);
        Run("level 2");
        Assert.Same(Program.Named("Bus3"), Hud().selectedvehicle);
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(Hud().car, c => c.activeSelf));
        Assert.Equal(Program.Named("CarPosition2").transform.position, Program.Named("Bus3").transform.position);
        Assert.Equal(Program.Named("EndPosition2").transform.position, Program.Named("Endpositionparent").transform.position);
        Assert.True(Shown("Patch2"));
        // Level 2 gives 200 s and one life; the range allows for the frame that Load runs.
        Assert.InRange(Hud().levelTime, 199, 200);
        Assert.Equal(1, Hud().lifes);
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(Shown("buttons"));
        Assert.True(Shown("steeringbtn"));

        PlayerPrefs.SetInt("Controls", 1);
        Run("level 1");
        // Level 1 gives 180 s and five lives, and saved Controls 1 switches to the steering wheel
        // with the buttons shown.
        Assert.InRange(Hud().levelTime, 179, 180);
        Assert.Equal(5, Hud().lifes);
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.True(Shown("buttons"));
        Assert.False(Shown("steeringbtn"));
    }

    [Fact]
    public void ControlButtonsSwitchSteeringAndSaveTheChoice()
    {
        Run("level 1", "click SteeringFun");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.True(Shown("buttons"));
        Assert.False(Shown("steeringbtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));

        Run("click BubttonsFun");
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(Shown("buttons"));
        Assert.True(Shown("steeringbtn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Controls"));
    }

    [Fact]
    public void TimerCountsDownEarnsByTimeLeftAndEndsWhenTimeRunsOut()
    {
        // About half a second in, 179 s are shown and the earning is 150; with 120 and 30 s left
        // it becomes 100 and 75.
        Run("level 1", "frames 30");
        Assert.Equal(" 179 sec", Program.Named("timeText").GetComponent<Text>().text);
        Assert.Equal(150, Hud().earning);
        Hud().levelTime = 120;
        Run("frames 1");
        Assert.Equal(100, Hud().earning);
        Hud().levelTime = 30;
        Run("frames 1");
        Assert.Equal(75, Hud().earning);

        // 1850 frames are about 30.8 s, past the 30 s left, so time runs out with no earning.
        Run("frames 1850");
        AssertOver("TimeUp", 0);
    }

    [Fact]
    public void ParkingOverTheTargetFillsProgressAndCompletesTheLevel()
    {
        // Standing over the target for 20 frames, a third of a second, shows the progress filled
        // to about 0.4.
        Run("level 1", "drive Endpositionparent", "frames 20");
        Assert.True(Shown("dropdoneImage1"));
        Image fill = Program.Named("fill1").GetComponent<Image>();
        Assert.InRange(fill.fillAmount, 0.39f, 0.41f);
        // Moving onto the obstacle empties and hides the progress.
        Run("drive Obstacle", "frames 1");
        Assert.Equal(0, fill.fillAmount);
        Assert.False(Shown("dropdoneImage1"));

        // Back on the target, 45 frames are not enough; 15 more complete the level with an earning
        // of 150 and 178 saved as Time.
        Run("drive Endpositionparent", "frames 45");
        Assert.Equal("Level1", Program.scene);
        Run("frames 15");
        AssertOver("LevelComplete", 150);
        Assert.Equal(178, PlayerPrefs.GetInt("Time"));
    }

    [Fact]
    public void HittingAnObstacleEndsTheLevelAsACrash()
    {
        // Hitting the Jump box costs no life, while the Obstacle ends the level as a crash with no
        // earning.
        Run("level 1", "hit Jump", "frames 1");
        Assert.Equal(5, Hud().lifes);
        Run("hit Obstacle", "frames 1");
        AssertOver("Crash", 0);
    }

    [Fact]
    public void JumpTriggerSlowsTimeAndEndTriggerCompletesAfterFiveSeconds()
    {
        Run("level 1", "enter Jump");
        Assert.Equal(0.3f, Time.timeScale);
        Run("exit Jump");
        Assert.Equal(1f, Time.timeScale);

        // After entering the target trigger, completion comes between 290 and 310 frames, about
        // 4.8 to 5.2 s.
        Run("enter Endpositionparent", "frames 290");
        Assert.Equal("Level1", Program.scene);
        Run("frames 20");
        Assert.Equal("Game Over", Program.scene);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void PauseNearlyStopsTheTimerAndItsButtonsResumeRestartOrLeave()
    {
        Run("level 1", "click Pausefunction");
        Assert.True(Shown("pauseDialouge"));
        float left = Hud().levelTime;
        // While paused, 60 frames move the timer by under a thousandth of a second.
        Run("frames 60");
        Assert.InRange(left - Hud().levelTime, 0, 0.001f);
        Run("click Resume");
        Assert.False(Shown("pauseDialouge"));
        Assert.Equal(1f, Time.timeScale);

        hudcamera before = Hud();
        // Restart rebuilds Level1, so a new hudcamera is found, at time scale 1.
        Run("click Pausefunction", "click Restart");
        Assert.NotSame(before, Hud());
        Assert.Equal(1f, Time.timeScale);

        // The level's main-menu button leads to the garage, and so does Escape while paused,
        // without asking to quit.
        Run("click MainMenu");
        Assert.Equal("Bus Selection", Program.scene);
        Run("level 1", "click Pausefunction", "key Escape", "frames 1");
        Assert.Equal("Bus Selection", Program.scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Application.quitAsked);
    }
}
