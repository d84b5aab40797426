/*
 * Checks each src/ script through the example's Host, with a fresh car per test: pedal and gear
 * torques, engine RPM, pitch, gear choice, steering, gauges and centre of mass, plus the title,
 * crash, restart and store scripts. Effects are read from fields or from console lines, which the
 * constructor redirects into a buffer after resetting the shared statics.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance per test, but Time, Input, the coroutine list, Console's output and
/// Application.loadedLevel are static and shared, which is why the assembly turns off parallel
/// runs.
/// </summary>
public class GameTests
{
    private readonly StringWriter output = new();
    private readonly arabaKontrolCamaro car = Host.Car();

    public GameTests()
    {
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        // Two seconds of frames let coroutines left by an earlier test finish before output is
        // captured, so their lines can't leak into this test's buffer.
        Host.Run(2, null);
        Console.SetOut(output);
    }

    /// <summary>
    /// The line must be absent at seconds - 0.1 and present by seconds + 0.1: for 1 s, silent
    /// through 58 frames (about 0.906 s), then 13 more frames to about 1.109 s. An empty line means
    /// nothing printed.
    /// </summary>
    private void AssertPrintsAfter(float seconds, string line, Action frame = null)
    {
        Host.Run(seconds - 0.1f, frame);
        Assert.Equal("", output.ToString());
        Host.Run(0.2f, frame);
        Assert.Equal(line, output.ToString().Trim());
    }

    private void AssertRear(float motorTorque, float brakeTorque) =>
        Assert.All(new[] { car.WheelRR, car.WheelRL }, wheel => Assert.Equal((motorTorque, brakeTorque), (wheel.motorTorque, wheel.brakeTorque)));

    [Fact]
    public void TitleLoadsLevelOneAfterATouchThatIsNotEndedAndQuitsOnEscape()
    {
        TitleScreen title = Host.Title();
        // An Ended touch held for two seconds must not start the load.
        Host.Finger(TouchPhase.Ended, 0, 0);
        Host.Run(2, title.Update);
        Host.Finger(TouchPhase.Began, 0, 0);
        title.Update();
        Input.touches = new Touch[0];
        AssertPrintsAfter(1.5f, "Loaded level 1", title.Update);
        Input.heldKeys.Add(KeyCode.Escape);
        title.Update();
        // heldKeys is shared and the constructor doesn't reset it, so the key is released here.
        Input.heldKeys.Clear();
        Assert.EndsWith("The game quits", output.ToString().Trim());
    }

    [Fact]
    public void GearSelectorSwapsButtonsAndReverseLightsAndGasFollowsTheGear()
    {
        Func<bool[]> shown = () => new[] { car.ilerigit.activeSelf, car.gerigit.activeSelf, car.geri.activeSelf, car.geri2.activeSelf };
        car.gasDurum();
        Host.Drive(car);
        AssertRear(car.maxTorque, 0);
        car.ileriVites();
        Assert.Equal(new[] { true, false, true, true }, shown());
        car.gasDurum();
        Host.Drive(car);
        AssertRear(-car.maxTorque, 0);
        car.geriVites();
        Assert.Equal(new[] { false, true, false, false }, shown());
        car.gasDurumoff();
        Host.Drive(car);
        AssertRear(0, 0);
    }

    [Theory]
    [InlineData(796)] // 150 km/h
    [InlineData(-159)] // -30 km/h
    public void GasIsCutAtTopAndReverseSpeed(float rpm)
    {
        car.gasDurum();
        // Roll gives 2π·0.5·796/60 ≈ 41.7 m/s, the 150 km/h of the data; -159 rpm gives about -8.3
        // m/s.
        Host.Roll(car, rpm);
        Host.Drive(car);
        AssertRear(0, 0);
    }

    [Fact]
    public void BrakeSetsTorqueAndLightsAndReleaseClearsGas()
    {
        car.gasDurum();
        // The brake's effects are asserted at once, but the release's only after a frame.
        car.brakeDurum();
        AssertRear(0, 25);
        Assert.All(new[] { car.Lgeri, car.Rgeri }, light => Assert.Equal((Color.red, 0.4f), (light.color, light.intensity)));
        car.brakeDurumoff();
        Host.Drive(car);
        AssertRear(0, 0);
        Assert.Equal(0.2f, car.Rgeri.intensity);
    }

    [Theory]
    [InlineData(300, 500, 1.15f)]
    [InlineData(1000, 1000, 2)]
    public void EngineRpmAndPitchFollowRearWheels(float left, float right, float pitch)
    {
        // 300 and 500 average 400, and × 4.31 that is 1724 RPM with pitch 1.15; 1000 gives 4310
        // RPM with pitch 2, both to two decimals.
        car.WheelRL.rpm = left;
        car.WheelRR.rpm = right;
        Host.Drive(car);
        Assert.Equal((left + right) / 2 * car.GearRatio[0], car.EngineRPM);
        Assert.Equal(pitch, car.GetComponent<AudioSource>().pitch, 2);
    }

    [Theory]
    [InlineData(3000, 1000, 0, 1)]
    [InlineData(1000, 400, 5, 1)]
    [InlineData(1000, 0, 3, 3)]
    public void ShiftGearsTakesTheGearThatFitsOrStays(float engineRpm, float frontLeftRpm, int from, int to)
    {
        car.EngineRPM = engineRpm;
        car.WheelFL.rpm = frontLeftRpm;
        car.CurrentGear = from;
        car.ShiftGears();
        Assert.Equal(to, car.CurrentGear);
    }

    [Fact]
    public void DraggingTheWheelSteersWithinSteerAngleAndLettingGoStraightens()
    {
        // Inside the 200×200 inset; -30 a frame reaches -200 in seven frames, so one second ends
        // at full left lock.
        Host.Finger(TouchPhase.Moved, 100, 100, -30);
        Host.Drive(car, 1);
        Assert.Equal((-car.SteerAngle, -car.SteerAngle), (car.WheelFL.steerAngle, car.WheelFR.steerAngle));
        Input.touches = new Touch[0];
        Host.Drive(car, 1);
        Assert.Equal((0f, 0f), (car.WheelFL.steerAngle, car.WheelFR.steerAngle));
        // (300, 100) is outside the inset, so its drag is ignored.
        Host.Finger(TouchPhase.Moved, 300, 100, 30);
        Host.Drive(car);
        Assert.Equal(0, car.WheelFL.steerAngle);
    }

    [Theory]
    [InlineData(400)]
    [InlineData(-400)]
    public void GaugesFollowEngineRpm(float rpm)
    {
        car.WheelRL.rpm = car.WheelRR.rpm = rpm;
        Host.Drive(car, 2 * Host.FrameTime);
        // For 400: 400 × 4.31 = 1724, × 0.05 = 86.2°; -400 gives the same through the absolute
        // value.
        float angle = Math.Abs(rpm * car.GearRatio[0]) * car.callScript.angleFactor;
        Assert.Equal((angle, angle), (car.callScript.transform.localEulerAngles.z, car.callScript2.transform.localEulerAngles.z));
        // One more frame with both needles unset passes only if nothing throws.
        car.callScript = car.callScript2 = null;
        Host.Drive(car);
    }

    [Fact]
    public void StartScalesCentreOfMassAxisByAxis()
    {
        car.COM.localPosition = new Vector3(1, -0.5f, 0.2f);
        car.transform.localScale = new Vector3(2, 3, 4);
        car.Start();
        Assert.Equal(new Vector3(2, -1.5f, 0.8f), car.GetComponent<Rigidbody>().centerOfMass);
    }

    [Theory]
    [InlineData("Engel", true)]
    [InlineData("Duvar", false)]
    public void CrashIntoEngelShowsImageAndReloadsAfterOneSecond(string name, bool crash)
    {
        Application.loadedLevel = 2;
        EngelScriptii engel = car.GetComponent<EngelScriptii>();
        Host.Crash(engel, new GameObject(name));
        Assert.Equal(crash, engel.Resim.enabled);
        AssertPrintsAfter(1, crash ? "Loaded level 2" : "");
    }

    [Fact]
    public void RestartUnpausesAndReloadsAfterOneSecond()
    {
        Application.loadedLevel = 2;
        // Unless the restart sets timeScale back to 1, Step can't move Time.time and the wait
        // never ends.
        Time.timeScale = 0;
        LevelRestarter restarter = Host.Add<LevelRestarter>("Restart");
        restarter.StartCoroutine_Auto(restarter.OnMouseDown());
        Assert.Equal(1, Time.timeScale);
        AssertPrintsAfter(1, "Loaded level 2");
    }

    [Fact]
    public void StoreButtonOpensTheStorePage()
    {
        Host.Add<StoreLinkOpener>("Store").OnMouseDown();
        Assert.Matches(@"^Opening https://play\.google\.com/store/apps/details\?id=\S+$", output.ToString().Trim());
    }
}
