// A plain stand-in for the Unity engine, which can't run here: only the members that src/ and the
// example call. No physics, rendering or sound; what the engine would measure, the host sets. Time
// and coroutines are real: a WaitForSeconds holds a coroutine until Time.time reaches its end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf = true;
        public GameObject gameObject => this;

        /// <summary>
        /// Only sets the flag; in Unity, an inactive object's components stop getting Update calls.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => new Coroutine { routine = routine }.Resume();
    }

    public class Coroutine
    {
        internal static readonly List<Coroutine> waiting = new();
        internal IEnumerator routine;
        internal float resumeAt;

        internal Coroutine Resume()
        {
            waiting.Remove(this);
            if (routine.MoveNext())
            {
                resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
                waiting.Add(this);
            }
            return this;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;

        // The host's call once a frame: time moves on, then the coroutines that are due resume.
        public static void Step(float frameTime)
        {
            deltaTime = frameTime * timeScale;
            time += deltaTime;
            foreach (Coroutine coroutine in Coroutine.waiting.ToArray())
            {
                if (time >= coroutine.resumeAt)
                    coroutine.Resume();
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Euler angles are kept exactly as set; Unity stores a rotation and reads the angles back
        /// wrapped into 0 to 360.
        /// </summary>
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
    }

    public class Light : Behaviour
    {
        public float intensity;
        public Color color;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass, velocity;
        public float drag;
    }

    public class WheelCollider : Component
    {
        public float rpm, radius = 0.5f, motorTorque, brakeTorque, steerAngle;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        /// <summary>
        /// Tests pixelInset alone, as screen pixels; Unity's GUITexture also offsets and scales
        /// that rect by its transform's position and scale in viewport units.
        /// </summary>
        public bool HitTest(Vector2 point) => point.x >= pixelInset.x && point.x <= pixelInset.x + pixelInset.width
            && point.y >= pixelInset.y && point.y <= pixelInset.y + pixelInset.height;
    }

    public class GUIText : Behaviour
    {
        public Color color;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    }

    public struct Rect
    {
        public float x, y, width, height;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);

        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> heldKeys = new();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>
        /// Only records the index and prints; Unity's LoadLevel replaces the loaded scene.
        /// </summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Console.WriteLine("Loaded level " + index);
        }

        /// <summary>
        /// Prints only; Unity hands the address to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        /// <summary>
        /// Prints only; Unity's Application.Quit closes the running player.
        /// </summary>
        public static void Quit() => Console.WriteLine("The game quits");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
