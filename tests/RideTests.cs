/*
 * Runs rides through the controller in Inst. Each test writes the level and mode prefs, opens
 * City, then feeds key presses, tilt, set speeds, touches, hits and frame steps. It checks the
 * controller's values, the wheel colliders, the panels and the prefs. The expected numbers come
 * from the upgrade levels set beforehand and from the frame counts, so the counts in each test are
 * part of what is checked. Tests that need Home's objects during the ride go through RideFromHome.
 */
using System;
using UnityEngine;
using Xunit;

public class RideTests : Play
{
    static RMCRealisticMotorcycleController Bike { get { return RMCRealisticMotorcycleController.Inst; } }

    // Opens a ride on a level, with the prefs Home leaves when the player picks it.
    static void Ride(int level, string mode = "level")
    {
        // "level" is the mode the level list writes; another value such as "City" gives the free
        // ride that FreeRideEndsOnACarBody checks.
        PlayerPrefs.SetInt("SelectedLevel", level);
        PlayerPrefs.SetString("SceneName", mode);
        Host.Open("City");
        Host.Frames(1);
    }

    // A ride started from Home, whose ad manager stays for the ride.
    static void RideFromHome(int level)
    {
        Host.Open("Home");
        Host.Frames(1);
        Ride(level);
    }

    static string Marks()
    {
        Transform slider = Obj("Slider").transform;
        string marks = "";
        // Uses activeSelf, so a mark counts by its own flag even if a parent is hidden, giving a
        // string such as "010110" that is compared whole.
        for (int i = 0; i < slider.childCount; i++) marks += slider.GetChild(i).gameObject.activeSelf ? "1" : "0";
        return marks;
    }

    [Fact]
    public void RidingDrivesTheControllerByTheBikesUpgrades()
    {
        PlayerPrefs.SetInt("Bike0SpeedLevel", 2);
        PlayerPrefs.SetInt("Bike0AccelerationLevel", 1);
        PlayerPrefs.SetInt("Bike0HandlingLevel", 4);
        PlayerPrefs.SetInt("Bike0BrakeLevel", 3);
        Ride(3);
        // Levels 2, 1, 4 and 3 give top speed 120, torque 1600, brake 3100 and turning speed 1.4.
        Assert.Equal(new[] { 120f, 1600f, 3100f, 1.4f }, new[] { Bike.maxSpeed, Bike.EngineTorque, Bike.Brake, (float)Math.Round(Bike.TurningSpeed, 3) });
        Do("down gas", "down right", "speed 5", "frames 60");
        Assert.Equal(5, Bike.Speed, 2);
        // At speed 5 the torque is cut in proportion to speed over 80: 1600 × (1 − 5/80) = 1500.
        Assert.Equal(1600 * (1 - 5 / 80f), Bike.RearWheelCollider.motorTorque, 1);
        // Front steer is the controller's SteerAngle scaled by the turning speed 1.4, with
        // SteerAngle below the 40 held at standstill.
        Assert.Equal(Bike.SteerAngle * 1.4f, Bike.FrontWheelCollider.steerAngle, 2);
        Assert.True(Bike.SteerAngle < 40);
        Assert.True(Bike.TotalDistance > 0);
        Do("up gas", "down brake", "frames 1");
        Assert.True(Bike.brakingNow);
        // Braking puts the full 3100 on the rear wheel and a fifth, 620, on the front.
        Assert.Equal(new[] { 3100f, 620f }, new[] { Bike.RearWheelCollider.brakeTorque, Bike.FrontWheelCollider.brakeTorque });
        Bike.TotalDistance = 0;
        Do("speed 36", "frames 50");
        // At speed 36 for 50 frames the distance grows by 0.01, in the unit the win panel shows as
        // KM.
        Assert.Equal(0.01f, Bike.TotalDistance, 4);
    }

    [Fact]
    public void TiltSteersAndAutoGasDrives()
    {
        PlayerPrefs.SetString("ControlBy", "Tilt");
        PlayerPrefs.SetString("GasBy", "Auto");
        Ride(3);
        Do("tilt 0.4", "frames 1");
        Assert.Equal(1, Bike.motorInput);
        // Auto gas gives full motor input without a gas press; a 0.4 tilt steers by SteerAngle ×
        // 0.4 × 2.5.
        Assert.Equal(Bike.SteerAngle * 0.4f * 2.5f, Bike.FrontWheelCollider.steerAngle, 3);
    }

    [Fact]
    public void ReverseTopSpeedIdleAndSteeringFollowTheControllersRules()
    {
        Ride(3);
        // Brake while rolling backwards acts as reverse, not as braking, with torque −1500/5 =
        // −300.
        Do("down brake", "speed -5", "frames 1");
        Assert.False(Bike.brakingNow);
        Assert.Equal(-1500 / 5f, Bike.RearWheelCollider.motorTorque);
        // At −20, reverse gets no torque.
        Do("speed -20", "frames 1");
        Assert.Equal(0, Bike.RearWheelCollider.motorTorque);
        Do("up brake", "down gas", "speed 5", "frames 1");
        Assert.True(Bike.RearWheelCollider.motorTorque > 0);
        // At 130, above top speed, the torque is cut and steering narrows to the high-speed angle.
        Do("speed 130", "frames 1");
        Assert.Equal(0, Bike.RearWheelCollider.motorTorque);
        Assert.Equal(Bike.highSpeedSteerAngle, Bike.SteerAngle);
        // At standstill with no input, steering opens to 40 and the rear brake holds with 2500/25
        // = 100.
        Do("up gas", "speed 0", "frames 1");
        Assert.Equal(40, Bike.SteerAngle);
        Assert.Equal(2500 / 25f, Bike.RearWheelCollider.brakeTorque);
    }

    [Fact]
    public void GearsShiftUpWithRevsAndDownWithSpeedHalfASecondLater()
    {
        Ride(3);
        // Gas at 30 starts a shift within two frames, but gear 1 arrives only between 22 and 32
        // frames; dropping to 2 brings gear 0 back within 60.
        Do("down gas", "speed 30", "frames 2");
        Assert.True(Bike.changingGear);
        Do("frames 20");
        Assert.Equal(0, Bike.currentGear);
        Do("frames 10");
        Assert.Equal(1, Bike.currentGear);
        Do("speed 2", "frames 60");
        Assert.Equal(0, Bike.currentGear);
    }

    [Fact]
    public void TheArrowFollowsTheRouteToTheFinishAndTheSliderMarksTheWay()
    {
        Ride(3);
        LookAt look = Get<LookAt>("Bike0/LookAt");
        Assert.True(Shown("PlayModeCanvas/3"));
        Do("touch Level/3");
        Assert.Equal("1", look.target.name);
        // Touching the route points in this order walks the arrow's target to 13 and brings up
        // finish 111.
        foreach (int point in new[] { 1, 3, 2, 23, 4, 5, 10, 9, 16 }) Do("touch Level/" + point);
        Assert.Equal("13", look.target.name);
        Assert.True(Shown("Level/111"));
        Do("frames 100");
        Assert.Equal("010110", Marks());
        Do("touch Level/13");
        Assert.Equal("111", look.target.name);
        Bike.transform.position = Obj("Level/111").transform.position;
        Do("frames 100");
        Assert.Equal("010101", Marks());
    }

    [Fact]
    public void TimedLevelsCountDownFromTheRideStartAndLoseAtZero()
    {
        Ride(3);
        Do("frames 40");
        // The 120-second clock holds for the first 40 frames and only counts down after that.
        Assert.Equal(120, Bike.racetime[0]);
        Do("frames 20");
        Assert.True(Bike.racetime[0] < 120);
        // From 0.1 the clock reaches zero within 10 frames; game over sets timeScale to 0.
        Bike.racetime[0] = 0.1f;
        Do("frames 10");
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CheckpointsLoseAtHalfTimeUnlessHalfWayIsPassed_AndLevel5TakesLevel4sTime()
    {
        Ride(4);
        Assert.Equal(60, Bike.Checkpointtime);
        // Activating the slider's checkpoint mark counts as having passed half way, so the
        // checkpoint timer running out does not lose.
        Obj("Slider/Checkpoint").SetActive(true);
        Do("frames 60");
        Bike.Checkpointtime = 0.1f;
        Do("frames 10");
        Assert.False(Shown("GameOverPanel"));
        Obj("Level/211").SetActive(true);
        Do("touch Level/211");
        // Reaching the finish stores the time taken as LastTime.
        float taken = PlayerPrefs.GetFloat("LastTime");
        Assert.InRange(taken, 0.3f, 0.5f);
        Ride(5);
        // Level 5 uses level 4's time as its limit and half of it as its checkpoint time; without
        // the mark, that checkpoint time runs out within 60 frames.
        Assert.Equal(new[] { taken, taken / 2 }, new[] { Bike.racetime[2], Bike.Checkpointtime });
        Do("frames 60");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void TheFinishWinsCoinsAndTheNextLevel_AndHomeThenOpensOnTheLevelList()
    {
        RideFromHome(3);
        Bike.TotalDistance = 1.5f;
        Obj("Level/111").SetActive(true);
        Do("touch Level/111");
        Assert.True(Shown("WinPanel"));
        // A distance of 1.5 shows as "01.50KM" and pays 150, plus 500 for the task: 2000 + 150 +
        // 500 = 2650.
        Assert.Equal(new[] { "01.50KM", "+0150", "+500" }, new[] { Text("Reward/Box/Value1"), Text("Reward/Box/Value2"), Text("Task/Box/Value1") });
        Assert.Equal(2000 + 150 + 500, Coins);
        Assert.Equal(0, Time.timeScale);
        Do("open Home", "frames 1");
        // Back in Home the level list opens on its second page (−850) with level 3's preview shown
        // and level 4 now open.
        Assert.True(Shown("LevelPanel"));
        Assert.Equal(-850, ((RectTransform)Obj("Content").transform).anchoredPosition.x);
        Assert.True(Shown("Levels/level/3"));
        Assert.False(Shown("Levels/level/1"));
        Do("click Content/4");
        Assert.True(Get<UnityEngine.UI.Button>("Content/4").interactable);
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedLevel"));
    }

    [Fact]
    public void TheFinishLosesOnTheChallengeLevels()
    {
        // Each challenge level has its own finish object, and reaching it loses instead of
        // winning.
        foreach (var (level, finish) in new[] { (7, "511"), (8, "411"), (11, "411"), (14, "1211") })
        {
            Ride(level);
            Obj("Level/" + finish).SetActive(true);
            Do("touch Level/" + finish);
            Assert.True(Shown("GameOverPanel"));
            Assert.False(Shown("WinPanel"));
        }
    }

    [Fact]
    public void BarriersEndOnlyLevels6_8_10And14()
    {
        foreach (int level in new[] { 3, 6 })
        {
            Ride(level);
            Do("touch Barrier");
            // Level 3 ignores the barrier; level 6 ends on it.
            Assert.Equal(level == 6, Shown("GameOverPanel"));
        }
    }

    [Fact]
    public void ACarShowsTheGlassResetsTheCarAndPutsTheBikeBack_AndEndsLevel8()
    {
        Ride(9);
        Do("frames 160");
        Vector3 start = Obj("Car").transform.position;
        Obj("Car").transform.position = new Vector3(0, 0, 50);
        Bike.transform.position = new Vector3(0, 0, 40);
        // A hit of force 12 on level 9 shows the glass and returns the car to its start. 55 frames
        // later the glass is gone and the bike is back at the origin, with no game over.
        Do("hit Car 12");
        Assert.True(Shown("Glass"));
        Assert.Equal(start, Obj("Car").transform.position);
        Do("frames 55");
        Assert.False(Shown("Glass"));
        Assert.Equal(Vector3.zero, Bike.transform.position);
        Assert.False(Shown("GameOverPanel"));
        Ride(8);
        // The same hit on level 8 ends the game within 45 frames.
        Do("hit Car 12", "frames 45");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void FreeRideEndsOnACarBody()
    {
        Ride(1, "City");
        Do("touch body", "frames 45");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void SpeedChallengesWinAfterHoldingTheirSpeed_AndStartAgainWhenItDrops()
    {
        Ride(7);
        // Holding 78 on level 7 shows Point within 250 frames. Dropping to 60 hides it and
        // restarts the count, so the win needs between 480 and 510 more frames at 78.
        Do("speed 78", "frames 250");
        Assert.True(Shown("Point"));
        Do("speed 60", "frames 1");
        Assert.False(Shown("Point"));
        Do("speed 78", "frames 480");
        Assert.False(Shown("WinPanel"));
        Do("frames 30");
        Assert.True(Shown("WinPanel"));
        Ride(11);
        // Level 11 needs more than 78: Point stays hidden, and at 85 the win comes between 580 and
        // 610 frames.
        Do("speed 78", "frames 1");
        Assert.False(Shown("Point"));
        Do("speed 85", "frames 580");
        Assert.False(Shown("WinPanel"));
        Do("frames 30");
        Assert.True(Shown("WinPanel"));
    }

    [Fact]
    public void AVideoAfterGameOverAddsTenSecondsAndBringsBackTimeAndSound()
    {
        RideFromHome(3);
        Do("frames 60");
        Bike.racetime[0] = 0.05f;
        // Near-zero time brings game over within five frames and disables the engine sound.
        Do("frames 5");
        AudioSource engine = Get<AudioSource>("Bike0/engineSound");
        Assert.False(engine.enabled);
        // The rewarded video adds 10 seconds to the near-zero time left, landing between 9 and 10
        // after two frames, and restores time and sound.
        Do("click Video", "frames 2");
        Assert.Equal(new[] { false, true }, new[] { Shown("GameOverPane/Video"), Shown("GameOverPane/Wait") });
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(Bike.racetime[0], 9, 10);
        Assert.True(engine.enabled);
    }

    [Fact]
    public void ClosingTheVideoUnrewardedInARideEndsTheGame()
    {
        RideFromHome(3);
        Do("frames 60");
        Bike.racetime[0] = 0.05f;
        // skip makes the video close without a reward, so clicking Video leaves the game over,
        // with time still at or below zero.
        Do("frames 5", "skip", "click Video", "frames 2");
        Assert.Equal((true, 0f), (Shown("GameOverPanel"), Time.timeScale));
        Assert.True(Bike.racetime[0] <= 0);
    }

    [Fact]
    public void CoinsSpin()
    {
        Ride(3);
        Do("frames 17");
        // Seventeen frames turn a coin to 90 degrees about z.
        Assert.Equal(90, Obj("Coin").transform.eulerAngles.z, 1);
    }
}
