// The example host: it plays Unity's part for the scripts in src/, which it runs one after another.
using System;
using UnityEngine;

// Drives each script in src/ by hand, in order, printing what each changes: title screen, pedals,
// engine and gauges, steering, crash, restart and store button. Host builds what a scene would
// hold and calls the frame methods. The Time.Step inside Host.Run also resumes due coroutines, so
// a wait ends only while Run is going.
TitleScreen title = Host.Title();
Host.Run(0.5f, title.Update);
Console.WriteLine($"Title: prompt alpha {title.taptostart.color.a:0.00}; a tap, then Escape");
Host.Finger(TouchPhase.Began, 500, 300);
title.Update();
Host.Finger(TouchPhase.Ended, 500, 300);
Host.Run(2, title.Update);
Input.heldKeys.Add(KeyCode.Escape);
title.Update();

arabaKontrolCamaro car = Host.Car();
WheelCollider rear = car.WheelRR;
// Each call gets one frame. Per the tests, gas before any gear button gives the rear wheels
// +maxTorque, and after ileriVites it gives -maxTorque.
foreach (Action pedal in new Action[] { car.gasDurum, car.gasDurumoff, car.brakeDurum, car.brakeDurumoff, car.ileriVites, car.gasDurum, car.geriVites, car.gasDurum })
{
    pedal();
    Host.Drive(car);
    Console.WriteLine($"{pedal.Method.Name}: rear torque {rear.motorTorque}, brake torque {rear.brakeTorque}, brake lights {car.Lgeri.intensity}");
}
// Roll sets the body's velocity to 2π·0.5·rpm/60: about 62.8 m/s at 1200 rpm, past the 796 rpm
// that the gas test calls 150 km/h.
for (int rpm = 0; rpm <= 1200; rpm += 200)
{
    Host.Roll(car, rpm);
    Host.Drive(car, 2 * Host.FrameTime);
    Console.WriteLine($"Wheels at {rpm} rpm: EngineRPM {car.EngineRPM:0}, gear {car.CurrentGear}, {car.Speed:0} km/h, "
        + $"pitch {car.GetComponent<AudioSource>().pitch:0.00}, gauges {car.callScript.transform.localEulerAngles.z:0.0}° and {car.callScript2.transform.localEulerAngles.z:0.0}°");
}
// (100, 100) is inside the wheel's inset, and 0.1 s is seven frames of +30: 210, clamped to 200,
// which is full lock.
Host.Finger(TouchPhase.Moved, 100, 100, 30);
Host.Drive(car, 0.1f);
Console.WriteLine($"Steering wheel dragged: front wheels at {car.WheelFL.steerAngle}° and {car.WheelFR.steerAngle}°");
Input.touches = new Touch[0];
// Released, the wheel turns back 350/64 ≈ 5.5 per frame and reaches 0 after 37 of the 64 frames.
Host.Drive(car, 1);
Console.WriteLine($"Let go: front wheels at {car.WheelFL.steerAngle}° and {car.WheelFR.steerAngle}°");

EngelScriptii engel = car.GetComponent<EngelScriptii>();
// The coroutine runs to its first wait at once, so the image state prints before any frame; the
// crash test expects the reload once Run passes one second.
Host.Crash(engel, new GameObject("Engel"));
Console.WriteLine($"Crash into Engel: image shown {engel.Resim.enabled}");
Host.Run(1, null);

Time.timeScale = 0;
LevelRestarter restarter = Host.Add<LevelRestarter>("Restart");
// The restart test expects timeScale back at 1 at once; at 0, Step would leave Time.time still and
// the wait would never end.
restarter.StartCoroutine_Auto(restarter.OnMouseDown());
Console.WriteLine($"Restart clicked while paused: timeScale {Time.timeScale}");
Host.Run(1, null);

Host.Add<StoreLinkOpener>("Store").OnMouseDown();

public static class Host
{
    /// <summary>
    /// A power of two, so seconds / FrameTime is exact: 0.5 s is 32 frames and 2 s is 128.
    /// </summary>
    public const float FrameTime = 1 / 64f;

    /// <summary>
    /// Each component gets its own GameObject, so GetComponent on the car finds only what is added
    /// to its body.
    /// </summary>
    public static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    public static TitleScreen Title()
    {
        TitleScreen title = Add<TitleScreen>("TitleScreen");
        title.taptostart = Add<GUIText>("taptostart");
        return title;
    }

    // The car as the scene holds it, after Awake and Start.
    public static arabaKontrolCamaro Car()
    {
        arabaKontrolCamaro car = Add<arabaKontrolCamaro>("Camaro");
        GameObject body = car.gameObject;
        body.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>();
        car.WheelFR = Add<WheelCollider>("WheelFR");
        car.WheelFL = Add<WheelCollider>("WheelFL");
        car.WheelRR = Add<WheelCollider>("WheelRR");
        car.WheelRL = Add<WheelCollider>("WheelRL");
        car.WheelFRT = car.WheelFR.transform;
        car.WheelFLT = car.WheelFL.transform;
        car.WheelRRT = car.WheelRR.transform;
        car.WheelRLT = car.WheelRL.transform;
        car.COM = new GameObject("COM").transform;
        car.COM.localPosition = new Vector3(0, -0.5f, 0.2f);
        car.Lgeri = Add<Light>("Lgeri");
        car.Rgeri = Add<Light>("Rgeri");
        car.geri = new GameObject("geri");
        car.geri2 = new GameObject("geri2");
        car.ilerigit = new GameObject("ilerigit");
        car.gerigit = new GameObject("gerigit");
        car.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
        body.AddComponent<Steering>().wheel = Add<GUITexture>("SteeringWheel");
        // The inset runs from (0, 0) to (200, 200): a touch at (100, 100) hits, and one at (300,
        // 100) misses.
        car.GetComponent<Steering>().wheel.pixelInset = new Rect { width = 200, height = 200 };
        car.callScript = Add<callguitextre>("Needle");
        car.callScript2 = Add<callguitexture2>("Needle2");
        GUITexture resim = Add<GUITexture>("Resim");
        resim.enabled = false;
        body.AddComponent<EngelScriptii>().Resim = resim;
        car.Awake();
        car.Start();
        return car;
    }

    // The car's frames: FixedUpdate, then each Update, then the time step.
    public static void Drive(arabaKontrolCamaro car, float seconds = FrameTime) => Run(seconds, () =>
    {
        car.FixedUpdate();
        car.GetComponent<Steering>().Update();
        car.Update();
        car.callScript?.Update();
        car.callScript2?.Update();
    });

    // Frames for the given seconds, or as many frames when time stands still.
    public static void Run(float seconds, Action frame)
    {
        // Rounds up: 0.1 s gives 6.4, so seven frames; zero or less runs none.
        for (int i = 0; i < seconds / FrameTime; i++)
        {
            frame?.Invoke();
            Time.Step(FrameTime);
        }
    }

    // Stands in for the physics: the wheels turn at rpm and the body moves at their speed.
    public static void Roll(arabaKontrolCamaro car, float rpm)
    {
        car.WheelFL.rpm = car.WheelFR.rpm = car.WheelRL.rpm = car.WheelRR.rpm = rpm;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2 * Mathf.PI * car.WheelRR.radius * rpm / 60);
    }

    // Stands in for the player: one touch at (x, y), moved by dragX since the last frame.
    public static void Finger(TouchPhase phase, float x, float y, float dragX = 0)
    {
        // The array stays until it is replaced or cleared, so the same touch repeats every frame.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2 { x = x, y = y }, deltaPosition = new Vector2 { x = dragX } } };
    }

    public static void Crash(EngelScriptii engel, GameObject other) =>
        engel.StartCoroutine_Auto(engel.OnCollisionEnter(new Collision { gameObject = other }));
}
